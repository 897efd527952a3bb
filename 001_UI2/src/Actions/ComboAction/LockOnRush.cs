/*
 * Runs a combo action in which the owner rushes at a locked-on target, with a target line and a
 * trail effect, while damage entries are applied on schedule. Activate resets every per-run field
 * and reads the rush target and frames from the first two extend entries. It sets the end frame to
 * the larger of the last damage entry's frame and the last extend entry's frame. UpdateAction aims
 * the line on the lock-on frame and calls DoAction at the do-action frame. It then applies due
 * damage with a wall-hit effect and processes the remaining extend entries. At the end frame it
 * detaches the trail and ends the action.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.ComboAction;
using Controllers;
using Effect;
using UnityEngine;
using Utility;

namespace Actions.ComboAction
{
  public class LockOnRush : ForceLockOnComboAction
  {
    #region ----- Variables -----

    private enum State
    {
      Wait_Active,
      Active
    }

    private Common.StaticData.ComboAction.LockOnRush _info = null;
    private TargetLineRenderer _renderer = null;
    private Actor _owner = null;
    private ActorBase _rushTarget = null;

    /// <summary>
    /// Last frame passed to UpdateAction, stored even while the action is idle, and compared with
    /// _endFrame to end the action.
    /// </summary>
    private int _currentFrame = 0;
    private int _lockOnFrame = 0;
    private int _rushStartFrame = 0;
    /// <summary>
    /// Zero tells DoAction there is nothing scheduled, and the action then ends at once.
    /// </summary>
    private int _endFrame = 0;
    private int _currentDamageIndex = 0;
    /// <summary>
    /// Serial returned by EffectManager for the trail, used to detach it at the end; stays 0 when
    /// no trail was attached.
    /// </summary>
    private int _trailEffectSerial = 0;
    private State _currentState = State.Wait_Active;

    #endregion ----- Variables -----

    public LockOnRush(Common.StaticData.ComboAction.LockOnRush info)
    {
      _info = info;
    }

    public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
    {
      base.Init(owner, damageInfos, extendInfos);

      _owner = owner;
      _renderer = new TargetLineRenderer();
      _renderer.Init(owner.gameObject);
      _endFrame = 0;
    }

    public override void Activate(Actor activator)
    {
      base.Activate(activator);

      _currentState = State.Wait_Active;
      _currentFrame = 0;
      _rushTarget = null;
      _lockOnFrame = 0;
      _rushStartFrame = 0;
      _endFrame = 0;
      _currentDamageIndex = 0;

      _trailEffectSerial = 0;
      if (_forceLockOnTarget == null)
        _renderer.Active(owner, activator);

      InitDoActionFrame();
      InitTarget();

      if (damageInfos.Count > 0)
      {
        // Only the last entry is read, so damage entries are expected in Frame order; e.g. a last
        // damage frame of 40 and a last extend frame of 45 give an end frame of 45.
        _endFrame = damageInfos[damageInfos.Count - 1].Frame;
      }
      if (extendInfos.Count > 0)
      {
        _endFrame = Mathf.Max(_endFrame, extendInfos[extendInfos.Count - 1].Frame);
        // 락온 프레임, 대시 시작 프레임 인덱스 건너 뜀
        currentExtendIndex += 2;
      }
    }

    public override void UpdateAction(int frameCount)
    {
      _currentFrame = frameCount;
      if (!IsDoing)
        return;

      var deltaTime = Time.fixedDeltaTime;

      _renderer.Update();

      // Exact match: the line is aimed only on the lock-on frame itself, whatever the current
      // state.
      if (_lockOnFrame == frameCount)
      {
        _renderer.SetTarget(_rushTarget);
      }

      if (_currentState == State.Wait_Active && doActionFrame <= frameCount)
      {
        DoAction();
      }

      if (_currentState != State.Active)
        return;

      while (damageInfos != null && damageInfos.Count > _currentDamageIndex)
      {
        var damageInfo = damageInfos[_currentDamageIndex];
        // Every hit that is already due is applied in this update.
        if (damageInfo.Frame <= frameCount)
        {
          if (damageInfo.Target != null && damageInfo.Damage > 0f)
          {
            // Each hit that lands stops the target line before the shake and the damage.
            _renderer.Stop();
            DoHitCameraShake(damageInfo.Target);
            owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.ComboAction, null);
            // The effect sits at the midpoint, e.g. a target at (4, 0, 0) and the owner at (0, 0,
            // 2) give (2, 0, 1).
            Vector3 pos = (damageInfo.Target.transform.position + owner.transform.position) / 2f;
            EffectManager.Instance.Attach(_owner.transform, pos,
              _owner.IsStrongComboAction
                ? _info.RushInfo.StrongRushHitWallEffectPath?.GetValue()
                : _info.RushInfo.RushHitWallEffectPath?.GetValue());
          }

          _currentDamageIndex++;
        }
        else
          break;
      }

      ApplyExtendInfo(frameCount);

      // This check runs only once Active, so the action cannot end before DoAction has run.
      if (_currentFrame >= _endFrame)
      {
        IsDoing = false;
        EffectManager.Instance.Detach(_trailEffectSerial);
        _renderer.Stop();
      }
    }

    private void InitTarget()
    {
      // A missing target logs an error and returns before the start frame is read, leaving
      // _rushTarget null so DoAction skips the rotation.
      if (extendInfos.Count > 0)
      {
        if (extendInfos[0].Target == null)
        {
          Debug.LogError("LockOnRush target not found!");
          return;
        }
        _rushTarget = extendInfos[0].Target;
        _lockOnFrame = extendInfos[0].Frame;
      }

      if (extendInfos.Count > 1)
      {
        var rushStartFrame = extendInfos[1];
        _rushStartFrame = rushStartFrame.Frame;
      }
    }

    private void DoAction()
    {
      _currentState = State.Active;
      if (_rushTarget != null)
        owner.RotateByInfo(_info.RotateInfo, _rushTarget.transform);
      owner.PlayComboActionAnimation();
      ShowBodyEffect();

      // An end frame of 0, e.g. when both lists are empty, ends the action here without attaching
      // a trail.
      if (_endFrame == 0)
        IsDoing = false;
      else
        _trailEffectSerial = EffectManager.Instance.Attach(_owner.gameObject,
            _owner.IsStrongComboAction ? _info.RushInfo.StrongRushTrailEffectPath?.GetValue() : _info.RushInfo.RushTrailEffectPath?.GetValue());
    }
  }
}
