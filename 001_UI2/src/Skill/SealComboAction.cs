/*
 * Runs a skill that marks a target, attacks at a set frame and then seals combos. The state moves
 * Ready to Hit to Active. Either the first Actor hit becomes the target, gaining a marking effect
 * and an OnShowSkillMarking message, or Arrived makes the owner the target. UpdateAction waits for
 * the first Attack result's frame and fires DoAttackSkillAction once. ProcessDamage then applies
 * Damage results as their frames arrive and seals combos on each Actor hit. TurnEnd ends the skill
 * once _remainTurn is 0 or less.
 */
using UnityEngine;
using Effect;
using Events;
using Common.StaticData.Skill;
using Common.Types;
using Controllers;
using Types;
using System.Collections;

namespace Skill
{
  /// <summary>
  /// Skill that marks its first hit target, then at the Attack result frame applies HP
  /// results and seals combo attacks on each damaged actor for SealedTurn turns.
  /// </summary>
  public class SealComboAction : SkillImpl
  {
    /// <summary>
    /// Ready means no target yet. Hit means a target is chosen and waiting for the attack frame.
    /// Active means the attack has fired and damage results are being applied.
    /// </summary>
    private enum State
    {
      Ready,
      Hit,
      Active,
    }

    private Common.StaticData.Skill.SealComboAction _staticInfo;
    /// <summary>
    /// Serial of the area effect attached by DelayedAttachEffect. TurnEnd detaches it when it ends
    /// the skill.
    /// </summary>
    private int _effectSerial;
    /// <summary>
    /// Set by the first Hit whose defender is an Actor, so later hits are ignored until ActiveSkill
    /// resets it.
    /// </summary>
    private bool _attached;
    /// <summary>
    /// Frame of the first Attack result. UpdateAction fires the attack once frameCount reaches it.
    /// </summary>
    private int _activeFrameCount;
    private Actor _target;
    private State _currentState;
    private int _markingEffectSerial;

    public override void SetInfo(int id, int level, int serial)
    {
      base.SetInfo(id, level, serial);
      // This is a direct cast, so static data of another type throws InvalidCastException here
      // instead of leaving _staticInfo null.
      _staticInfo = (Common.StaticData.Skill.SealComboAction)_intergrateInfo;
    }

    public override void SetSkillResult(System.Collections.Generic.List<SkillResultInfo> infos)
    {
      base.SetSkillResult(infos);
      _activeFrameCount = 0;
      // Only the first Attack result sets the trigger frame; with none, _activeFrameCount
      // stays 0 and the attack fires on the first update after Hit.
      int attackFrameIndex = _resultInfos.FindIndex(e => e.Param.Key == Common.Types.SkillResultParameterType.Attack);
      if (attackFrameIndex != -1)
      {
        _activeFrameCount = _resultInfos[attackFrameIndex].FrameCount;
      }
    }

    public override void ActiveSkill(Actor target)
    {
      base.ActiveSkill(target);
      _remainTurn = _staticInfo.AliveTurn;
      _attached = false;
      _currentState = State.Ready;
    }

    public override void Hit(ActorBase defender, bool isBackAttack)
    {
      if (_attached)
      {
        return;
      }

      Actor target = defender as Actor;
      if (target == null)
      {
        return;
      }

      // This is set before the state check. So after Arrived has already picked the owner, the
      // first Actor hit still blocks later hits but adds no mark.
      _attached = true;
      if (_currentState != State.Ready)
      {
        return;
      }

      _currentState = State.Hit;
      _target = target;
      _markingEffectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(_target.gameObject, _staticInfo.MarkingEffectPath?.GetValue());

      Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(defender.Serial, _staticInfo.Id));
    }

    public override void UpdateAction(int frameCount)
    {
      if (!IsDoing)
      {
        return;
      }

      // Example: if the first Attack result is at frame 30, calls for frames 0 to 29 return at the
      // next check. At frame 30 the attack fires, the state becomes Active, and damage processing
      // starts in the same call.
      if (_activeFrameCount <= frameCount && _currentState == State.Hit)
      {
        DoAttackSkillAction();
        _currentState = State.Active;
      }
      
      if (_currentState != State.Active)
      {
        return;
      }

      ProcessDamage(frameCount);

      // Example: ProcessTime 1.0 and AliveTime 0.5 give 1.5 s. With a fixed step of 0.02 s, frame
      // 75 and every later frame clear IsDoing.
      if (frameCount * Time.fixedDeltaTime >= _staticInfo.ProcessTime + _staticInfo.AliveTime)
      {
        IsDoing = false;
      }
    }

    public override void DoAttackSkillAction()
    {
      base.DoAttackSkillAction();

      Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _target.Serial));

      // The mark is removed when the attack fires, and its serial is reset to 0.
      Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_markingEffectSerial);
      _markingEffectSerial = 0;

      if (!_staticInfo.IsSingleTarget)
      {
        // The target position is read now, so the area effect appears where the target stood at
        // attack time. It is placed under the owner after the start time plus the animation delay.
        CoroutineManager.StartCoroutine(DelayedAttachEffect(_staticInfo.ShotAction.SkillAtk_StartTime + _staticInfo.ShotAction.SkillAtk_Animation_DelayTime, _target.transform.position));
      }
    }

    private IEnumerator DelayedAttachEffect(float time, Vector3 attackedPosition)
    {
      yield return new WaitForSeconds(time);
      _effectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(this.Owner.transform, attackedPosition, _staticInfo.AreaEffectPath?.GetValue());
    }

    public override void Arrived()
    {
      base.Arrived();


      // If no hit has marked a target, the owner becomes the target so UpdateAction can still fire
      // the attack. No marking effect is attached on this path.
      if (_currentState == State.Ready)
      {
        _target = Owner;
        _currentState = State.Hit;
      }
    }

    public override void TurnEnd(TeamType currentTurnTeam)
    {
      // Rewinds the result cursor and clears the results, so the next turn's SetSkillResult is
      // processed from its start.
      _index = 0;
      base.TurnEnd(currentTurnTeam);
      _resultInfos?.Clear();

      if (_remainTurn <= 0)
      {
        Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_effectSerial);
        SkillEnd();
      }
    }

    private void ProcessDamage(int frameCount)
    {
      while (_index < _resultInfos.Count)
      {
        var info = _resultInfos[_index];
        // Non-Damage entries and entries without an actor are skipped permanently, even if their frame
        // is still ahead.
        if (info.HitActor == null || info.Param.Key != Common.Types.SkillResultParameterType.Damage)
        {
          _index++;
          continue;
        }

        // Results are assumed to be in frame order; the first future Damage entry stops processing
        // until a later frame.
        if (info.FrameCount > frameCount)
        {
          break;
        }

        DoHitCameraShake();

        // float.Parse throws FormatException if the damage value is not numeric.
        Owner.Hit(info.HitActor, float.Parse(info.Param.Value), Common.Types.AttackType.Skill, _staticInfo.HitEffectPath?.GetValue(), Id);

        Actor actor = info.HitActor as Actor;
        // Only Actor hits are sealed; other ActorBase targets only take damage.
        actor?.SealComboAction(_staticInfo.SealedTurn);

        _index++;
      }
    }
  }
}
