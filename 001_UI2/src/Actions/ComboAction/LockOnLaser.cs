/*
 * Runs a single-beam combo action that first draws a target line from the owner, then fires a
 * laser that follows a locked-on target. Activate resets the state, draws the line unless a forced
 * target is set, registers barrier targets with the hider, and reads the lock-on target and frame
 * from extendInfos. UpdateAction moves from Wait_For_Hit, where the line is aimed at the lock-on
 * frame, through Wait_Active to Active, and applies damage entries on their exact frames in every
 * state. OnFinish is reached from the follower, or from DoAction when there is no target. It
 * flushes the remaining damage and ends the action.
 */
using System.Collections.Generic;
using Actions.Effect;
using Controllers;
using UnityEngine;
using Utility;

namespace Actions.ComboAction
{
  public class LockOnLaser : ForceLockOnComboAction
  {
    #region ----- Variables -----

    private enum State
    {
      Ready,
      Wait_For_Hit,
      Wait_Active,
      Active
    }

    private Common.StaticData.ComboAction.LockOnLaser _info = null;
    private OwnerFollowerWithBaseHitInfo _follower = null;
    private TargetLineRenderer _renderer = null;
    private LaserHider _hider = null;
    /// <summary>
    /// Taken from the extend entry whose Index is the lock-on constant; stays null when that entry
    /// has no target.
    /// </summary>
    private ActorBase _lockOnTarget = null;
    private int _lockOnFrame = 0;

    private int _currentIndex = 0;
    private State _currentState = State.Ready;

    #endregion ----- Variables -----

    public LockOnLaser(Common.StaticData.ComboAction.ComboActionInfo info)
    {
      _info = (Common.StaticData.ComboAction.LockOnLaser) info;
    }

    public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
    {
      base.Init(owner, damageInfos, extendInfos);

      // The follower's callbacks lead to OnEffectAttach and OnFinish, and OnFinish is what ends
      // the action.
      _follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.LaserInfo, _info.RotateInfo.Time);
      _follower.OnEffectAttach = OnEffectAttach;
      _follower.OnFinish = OnFinish;

      _renderer = new TargetLineRenderer();
      _renderer.Init(owner.gameObject);

      _hider = new LaserHider();

      _currentState = State.Ready;
    }

    public override void Activate(Actor activator)
    {
      base.Activate(activator);
      _currentIndex = 0;
      _currentState = State.Wait_For_Hit;

      // With a forced target the line is not shown, although Update, SetTarget and Stop are still
      // called on the renderer later.
      if (_forceLockOnTarget == null)
        _renderer.Active(owner, activator);

      for (int i = 0; i < damageInfos.Count; i++)
      {
        ActionDamageInfo info = damageInfos[i];
        var enemy = info.Target as Actor;
        if (enemy != null && enemy.Info.ActorInfo.HasBarrier)
        {
          // Each damage target that is an Actor with a barrier is registered with the hider before
          // the beam fires, with a zero direction vector.
          _hider.Active(owner, enemy, Vector3.zero);
        }
      }

      InitDoActionFrame();
      // Resets the lock-on fields before searching, so a target from an earlier activation never
      // carries over.
      InitLockOnTargets();
    }

    public override void UpdateAction(int frameCount)
    {
      if (!IsDoing)
        return;

      // The renderer and the hider are updated in every state, including before the beam fires.
      _renderer.Update();
      _hider.Update();

      // Only one transition happens per call: a frame that reaches both the lock-on and the
      // do-action frames moves to Wait_Active now and runs DoAction on the next call.
      if (_currentState == State.Wait_For_Hit)
      {
        if (_lockOnFrame <= frameCount)
        {
          _currentState = State.Wait_Active;
          _renderer.SetTarget(_lockOnTarget);
        }
      }
      else if (_currentState == State.Wait_Active && doActionFrame <= frameCount)
      {
        DoAction();
      }

      // Damage is applied in every state, not only Active, so hits scheduled before the beam fires
      // still land on their exact frames; entries must be ordered by Frame because the loop stops
      // at the first mismatch.
      while (damageInfos.Count > _currentIndex)
      {
        var damageInfo = damageInfos[_currentIndex];
        if (damageInfo.Frame == frameCount)
        {
          if (damageInfo.Target != null && damageInfo.Damage > 0)
          {
            DoHitCameraShake(damageInfo.Target);
            owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.ComboAction, null);
          }

          _currentIndex++;
        }
        else
          break;
      }

      // The follower advances only after DoAction has set Active.
      if (_currentState != State.Active)
        return;
      var deltaTime = Time.fixedDeltaTime;
      _follower.Update(deltaTime);
    }

    /// <summary>
    /// Starts the beam by rotating toward the defender, launching the follower with Vector3.up as
    /// its direction, binding it to the defender and stopping the line after the laser's start
    /// time.
    /// </summary>
    private void OnSetTarget(ActorBase defender)
    {
      _currentState = State.Active;
      owner.RotateByInfo(_info.RotateInfo, defender.transform);
      owner.PlayComboActionAnimation();
      ShowBodyEffect();

      _follower.Follow(Vector3.up, owner.IsStrongComboAction);
      _follower.SetTarget(defender.gameObject);

      _renderer.Stop(_info.LaserInfo.StartTime);
    }

    private void OnEffectAttach()
    {
      // Without a follower target, no shake happens at all.
      if (_follower.Target == null)
        return;

      if (damageInfos.Count == 0)
        DoHitCameraShake();
    }

    private void OnFinish()
    {
      // Applies every unprocessed entry right away, with a shake and a hit, skipping null targets
      // and non-positive damage.
      while (_currentIndex < damageInfos.Count)
      {
        var info = damageInfos[_currentIndex];
        if (info.Target != null && info.Damage > 0f)
        {
          DoHitCameraShake(info.Target);
          owner.Hit(info.Target, info.Damage, Common.Types.AttackType.ComboAction, null);
        }

        _currentIndex++;
      }
      _hider.Stop();
      IsDoing = false;
    }

    private void InitLockOnTargets()
    {
      // If no lock-on entry exists, Find returns the default, so Target is null and the lock-on
      // target stays cleared.
      _lockOnTarget = null;
      _lockOnFrame = 0;
      var info = extendInfos.Find(e => e.Index == Common.Constants.Action.LockOnIndex);
      if (info.Target != null)
      {
        _lockOnTarget = info.Target;
        _lockOnFrame = info.Frame;
      }
    }

    private void DoAction()
    {
      _currentState = State.Active;
      // Without a lock-on target the beam never fires: the line stops and OnFinish flushes the
      // damage and ends the action in the same call.
      if (_lockOnTarget == null)
      {
        _renderer.Stop(_info.LaserInfo.StartTime);
        OnFinish();
        return;
      }
      OnSetTarget(_lockOnTarget);
    }
  }
}
