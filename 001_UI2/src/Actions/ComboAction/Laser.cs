/*
 * Runs a combo action that fires one beam per configured laser entry from the owner, advanced
 * frame by frame through UpdateAction. Activate resets the counters and sets Wait_Active. When the
 * do-action frame arrives, UpdateAction plays the animation, rotates the owner, starts every
 * follower along its direction and turns on the hider for barrier-carrying targets. Later updates
 * move the followers and apply damage entries on their exact frames, in list order. Each follower
 * reports completion through OnFinish, and the call that completes the last follower flushes the
 * remaining damage and ends the action.
 */
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.ComboAction;
using Controllers;
using UnityEngine;
using Utility;

namespace Actions.ComboAction
{
  public class Laser : ForceLockOnComboAction
  {
    #region ----- Variables -----

    private enum State
    {
      Ready,
      Wait_Active,
      Active
    }

    private Common.StaticData.ComboAction.Laser _info = null;
    private List<OwnerFollowerWithBaseHitInfo> _followers = null;
    private LaserHider _hider = null;

    /// <summary>
    /// Index of the next unapplied entry in damageInfos; both UpdateAction and OnFinish advance it,
    /// so each entry is applied at most once.
    /// </summary>
    private int _currentIndex = 0;
    /// <summary>
    /// Counts follower completions; the action ends when this reaches the follower count.
    /// </summary>
    private int _finishCount = 0;
    private State _currentState = State.Ready;

    #endregion ----- Variables -----

    public Laser(ComboActionInfo info)
    {
      _info = (Common.StaticData.ComboAction.Laser) info;
    }

    public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
    {
      base.Init(owner, damageInfos, extendInfos);

      _followers = new List<OwnerFollowerWithBaseHitInfo>();
      for (int i = 0; i < _info.LaserInfos.Count; i++)
      {
        // Followers are built in LaserInfos order, so follower i and LaserInfos[i] describe the
        // same beam in UpdateAction.
        var follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.LaserInfos[i], _info.RotateInfo.Time);
        follower.OnEffectAttach = OnEffectAttach;
        follower.OnFinish = OnFinish;
        _followers.Add(follower);
      }

      _hider = new LaserHider();
    }

    public override void Activate(Actor activator)
    {
      base.Activate(activator);

      // Resetting both counters lets the same instance run again after an earlier activation.
      _currentIndex = 0;
      _finishCount = 0;
      InitDoActionFrame();
      _currentState = State.Wait_Active;
    }

    public override void UpdateAction(int frameCount)
    {
      if (!IsDoing)
        return;

      // The block runs once per activation, because it sets Active and later frames no longer
      // match Wait_Active.
      if (_currentState == State.Wait_Active && frameCount >= doActionFrame)
      {
        _currentState = State.Active;
        owner.PlayComboActionAnimation();
        ShowBodyEffect();

        // A forced lock-on target takes priority; otherwise the rotation info is applied relative
        // to the activator's transform.
        if (_forceLockOnTarget != null)
          owner.RotateToTarget(_forceLockOnTarget.transform, _info.RotateInfo.Time);
        else
          owner.RotateByInfo(_info.RotateInfo, activator.transform);

        for (int i = 0; i < _followers.Count; i++)
        {
          // The authored 2D direction maps onto the XZ plane with zero height, e.g. (3, 4) becomes
          // (3, 0, 4) and normalizes to (0.6, 0, 0.8).
          Vector3 dirVec = new Vector3(_info.LaserInfos[i].WorldDirection.X, 0f, _info.LaserInfos[i].WorldDirection.Y);
          // Beam directions are authored from the home side; White owners mirror them so the beam
          // still points at the other team.
          if (owner.Team == Common.Types.TeamType.White)
            dirVec *= -1f;
          dirVec.Normalize();

          if (_forceLockOnTarget != null)
            _followers[i].SetTarget(_forceLockOnTarget.gameObject);

          _followers[i].Follow(dirVec, owner.IsStrongComboAction);
        }

        // The hider reads LaserInfos at extend.Index, so that Index must be a valid laser index
        // whenever the entry's target is an Actor with a barrier.
        for (int i = 0; i < extendInfos.Count; i++)
        {
          var extend = extendInfos[i];
          Actor enemy = extend.Target as Actor;
          if (enemy != null && enemy.Info.ActorInfo.HasBarrier)
          {
            Vector3 dirVec = new Vector3(_info.LaserInfos[extend.Index].WorldDirection.X, 0f, _info.LaserInfos[extend.Index].WorldDirection.Y);
            if (owner.Team == Common.Types.TeamType.White)
              dirVec *= -1f;
            _hider.Active(owner, enemy, dirVec);
          }
        }
      }

      // Followers and damage advance only once Active; nothing moves during Wait_Active.
      if (_currentState != State.Active)
        return;

      // Followers advance by the fixed timestep on each call, whatever real time has passed.
      var deltaTime = Time.fixedDeltaTime;
      for (int i = 0; i < _followers.Count; i++)
      {
        _followers[i].Update(deltaTime);
      }

      // An entry is applied only on the exact frame it names, and the loop stops at the first
      // entry that does not match; entries left behind are applied by OnFinish.
      while (damageInfos.Count > _currentIndex)
      {
        var damageInfo = damageInfos[_currentIndex];
        if (damageInfo.Frame == frameCount)
        {
          // An entry with a null target still advances the index, so later entries can be reached.
          if (damageInfo.Target != null)
          {
            DoHitCameraShake(damageInfo.Target);
            owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.ComboAction, null);
          }
          _currentIndex++;
        }
        else
          break;
      }
    }

    /// <summary>
    /// Shakes the camera without a target only when the damage list is empty; otherwise shakes come
    /// with each hit.
    /// </summary>
    private void OnEffectAttach()
    {
      if (damageInfos.Count == 0)
        DoHitCameraShake();
    }

    private void OnFinish()
    {
      _finishCount++;
      // With three followers, the third call reaches 3 >= 3 and ends the action; the earlier calls
      // only count.
      if (_finishCount >= _followers.Count)
      {
        // Remaining entries are applied at once, skipping null targets and non-positive damage, so
        // scheduled hits still land when the beams end before their frames.
        while (_currentIndex < damageInfos.Count)
        {
          var info = damageInfos[_currentIndex];
          if (info.Target != null && info.Damage > 0f)
            owner.Hit(info.Target, info.Damage, Common.Types.AttackType.ComboAction, null);
          _currentIndex++;
        }

        IsDoing = false;
        _hider.Stop();
        _forceLockOnTarget = null;
      }
    }
  }
}
