/*
 * Runs a combo action that launches one missile per configured missile entry, either at fixed
 * positions or toward a locked-on target. Activate resets the state and draws the target line
 * unless a forced target is set. InitTarget then reads the lock-on target and frame, and collects
 * fallback positions when there is no target or the target is the activator. UpdateAction aims the
 * line at the lock-on frame and launches the missiles at the do-action frame. From then on it
 * updates the missiles and applies every damage entry whose frame has passed. When a missile
 * finishes and none is still active, the remaining damage is applied and the action ends.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.ComboAction;
using Controllers;
using Pool;
using Pool.Info;
using UnityEngine;
using Utility;

namespace Actions.ComboAction
{
  public class LockOnMissile : ForceLockOnComboAction
  {
    #region ----- Variables -----

    private enum State
    {
      Ready,
      Wait_For_Hit,
      Wait_Active,
      Active
    }

    private Common.StaticData.ComboAction.LockOnMissile _info = null;
    private List<MoveTargetPositionWithMissileInfo> _missiles = null;
    /// <summary>
    /// Destinations by missile index; filled only when there is no usable lock-on target, so
    /// missile i goes to position i when one exists.
    /// </summary>
    private List<Vector3> _missilePositions = null;
    private TargetLineRenderer _renderer = null;
    private ActorBase _missileTarget = null;

    /// <summary>
    /// Frame at which the line is aimed at the target; stays 0 when no lock-on entry has a target,
    /// so Wait_For_Hit ends on the first update at a non-negative frame.
    /// </summary>
    private int _shootFrame = 0;
    private int _currentIndex = 0;
    private State _currentState = State.Ready;

    #endregion ----- Variables -----

    public LockOnMissile(ComboActionInfo info)
    {
      _info = (Common.StaticData.ComboAction.LockOnMissile) info;
    }

    public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
    {
      base.Init(owner, damageInfos, extendInfos);

      _missiles = new List<MoveTargetPositionWithMissileInfo>();
      _missilePositions = new List<Vector3>();
      _renderer = new TargetLineRenderer();
      _renderer.Init(owner.gameObject);

      for (int i = 0; i < _info.MissileInfos.Count; i++)
      {
        // Each missile gets its index i, the same index GetMissileEndFrame later looks up.
        var moveTarget = new MoveTargetPositionWithMissileInfo(owner.gameObject, _info.MissileInfos[i], i);
        moveTarget.OnEffectAttach = OnEFfectAttach;
        moveTarget.OnFinished = OnFinish;
        moveTarget.OnArrived = OnArrive;
        _missiles.Add(moveTarget);
      }

      _currentState = State.Ready;
      _currentIndex = 0;
    }

    public override void Activate(Actor activator)
    {
      base.Activate(activator);
      if (_forceLockOnTarget == null)
        _renderer.Active(owner, activator);

      // Cleared before InitTarget so positions do not pile up across activations.
      _missilePositions.Clear();
      _currentState = State.Wait_For_Hit;
      _currentIndex = 0;
      InitTarget();
      InitDoActionFrame();
    }

    public override void UpdateAction(int frameCount)
    {
      if (!IsDoing)
        return;

      _renderer.Update();

      // Only one transition happens per call, so the missiles launch at the earliest on the update
      // after the line is aimed.
      if (_currentState == State.Wait_For_Hit)
      {
        if (_shootFrame <= frameCount)
        {
          _currentState = State.Wait_Active;
          _renderer.SetTarget(_missileTarget);
        }
      }
      else if (_currentState == State.Wait_Active && doActionFrame <= frameCount)
      {
        DoAction();
      }

      if (_currentState != State.Active)
        return;

      var deltaTime = Time.fixedDeltaTime;
      for (int i = 0; i < _missiles.Count; i++)
      {
        _missiles[i].Update(deltaTime, frameCount);
      }

      // Applies every entry whose frame has passed, e.g. with entries at frames 10, 12 and 20 and
      // frameCount 15, the first two apply and the loop stops at the third.
      while (_currentIndex < damageInfos.Count && damageInfos[_currentIndex].Frame <= frameCount)
      {
        var opponentInfo = damageInfos[_currentIndex];
        Hit(opponentInfo.Target, opponentInfo.Damage);
        _currentIndex++;
      }
    }

    private void OnEFfectAttach()
    {
      // The line is hidden as soon as any missile reports its effect attached.
      _renderer.Stop();
    }

    private void OnArrive(MoveTargetPositionWithMissileInfo obj)
    {
    }

    private void OnFinish(MoveTargetPositionWithMissileInfo obj)
    {
      // Returns while any missile is still active, so only the call that finds all missiles
      // inactive ends the action.
      for (int i = 0; i < _missiles.Count; i++)
      {
        if (_missiles[i].Active)
          return;
      }

      IsDoing = false;
      // Remaining entries go through Hit, which skips null actors and non-positive damage.
      while (_currentIndex < damageInfos.Count)
      {
        var opponentInfo = damageInfos[_currentIndex];
        Hit(opponentInfo.Target, opponentInfo.Damage);
        _currentIndex++;
      }
    }

    private void InitTarget()
    {
      var info = extendInfos.Find(e => e.Index == Common.Constants.Action.LockOnIndex);
      _missileTarget = null;
      _shootFrame = 0;
      if (info.Target != null)
      {
        _missileTarget = info.Target;
        _shootFrame = info.Frame;
      }

      // Positions are used when there is no target or the target shares the activator's serial;
      // the loop starts at 1 and skips negative indices, so entry 0 and entries with a negative
      // Index never add a position.
      if (_missileTarget == null || _missileTarget.Serial == activator.Serial)
      {
        for (int i = 1; i < extendInfos.Count; i++)
        {
          var ix = extendInfos[i];
          if (ix.Index < 0)
            continue;
          _missilePositions.Add(ix.Position);
        }
      }
    }

    /// <summary>
    /// Returns the Frame of the extend entry whose Index equals the missile index; it throws when
    /// the list is not longer than the index, e.g. index 3 with 3 entries.
    /// </summary>
    private int GetMissileEndFrame(int index)
    {
      if (extendInfos.Count <= index)
      {
        throw new System.ArgumentOutOfRangeException(string.Format("ExtendInfo count is smaller then index, {0}", index));
      }

      return extendInfos.Find(info => info.Index == index).Frame;
    }

    private void Hit(ActorBase actor, float damage)
    {
      if (damage <= 0f || actor == null)
        return;

      // The shake is driven from the whole damage list rather than from the actor being hit.
      DoHitCameraShakeFrom(damageInfos);
      owner.Hit(actor, damage, Common.Types.AttackType.ComboAction, null);
    }

    private void DoAction()
    {
      _currentState = State.Active;
      if (_missileTarget != null)
        owner.RotateByInfo(_info.RotateInfo, _missileTarget.transform);
      // Missile i flies to a collected position when one exists for i, otherwise it homes on the
      // target with its end frame looked up by i, and with neither it is not launched.
      for (int i = 0; i < _missiles.Count; i++)
      {
        if (i < _missilePositions.Count)
          _missiles[i].Go(_missilePositions[i], owner.IsStrongComboAction);
        else if (_missileTarget != null)
          _missiles[i].Go(_missileTarget.transform, GetMissileEndFrame(i), owner.IsStrongComboAction);
      }
      owner.PlayComboActionAnimation();
      ShowBodyEffect();
    }
  }
}
