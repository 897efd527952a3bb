/*
 * Runs a trap that damages and seals combos. ActiveSkill takes effect only once per instance and
 * sets the lifetime. SetSkillResult stores the results but clears IsDoing. DoIntervalAction then
 * sends OnTrapSkillActivate, starts the attack, waits SkillAtk_StartTime, and applies every stored
 * result as damage. It seals combos on each Actor hit for SealComboTurn turns, and TurnEnd ends
 * the skill at every turn end.
 */
using System.Collections;
using UnityEngine;
using Common.StaticData.Skill;
using Common.Types;
using Controllers;
using Types;
using Events;

namespace Skill
{
  class SealComboActionTrap : SkillImpl
  {
    Common.StaticData.Skill.SealComboActionTrap _staticInfo;
    /// <summary>
    /// Nothing in this class clears it, so repeated ActiveSkill calls on one instance are ignored.
    /// </summary>
    bool _isActivated = false;
    Actor _summoner;

    public override void SetInfo(int id, int level, int serial)
    {
      base.SetInfo(id, level, serial);
      _staticInfo = _intergrateInfo as Common.StaticData.Skill.SealComboActionTrap;
    }

    public override void SetSkillResult(System.Collections.Generic.List<SkillResultInfo> infos)
    {
      base.SetSkillResult(infos);
      // Keeps the trap out of the running skills counted by IsAllEnd and GetDoingSkills. Its
      // damage comes from DoIntervalAction instead.
      IsDoing = false;
    }

    public override void ActiveSkill(Actor owner)
    {
      if (_isActivated)
        return;

      base.ActiveSkill(owner);

      _isActivated = true;
      _remainTurn = _staticInfo.AliveTurn;
      _summoner = owner.GetActorContainer().GetSummoner(owner.Team);
    }

    public override void TurnEnd(TeamType currentTurnTeam)
    {
      base.TurnEnd(currentTurnTeam);
      _resultInfos?.Clear();

      SkillEnd();
    }

    public override IEnumerator DoIntervalAction()
    {
      // With no results, the coroutine finishes at once with no event and no attack.
      if (_resultInfos.Count > 0)
      {
        Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnTrapSkillActivate, new OnTrapSkillActivateParam(Owner.Team, Id));

        base.DoAttackSkillAction();

        yield return new WaitForSeconds(_staticInfo.ShotAction.SkillAtk_StartTime);

        while (_index < _resultInfos.Count)
        {
          var info = _resultInfos[_index];
          // Unlike SealComboAction, the parameter key is not checked: every result that has an
          // actor is parsed and applied as damage.
          if(info.HitActor == null)
          {
            Debug.Log("[SealComboAction] HitActor is null ");
            _index++;
            continue;
          }

          DoHitCameraShake();

          Owner.Hit(info.HitActor, float.Parse(info.Param.Value), Common.Types.AttackType.Skill, _staticInfo.HitEffectPath?.GetValue(), Id);

          Actor actor = info.HitActor as Actor;
          if(actor!=null)
          {
            actor.SealComboAction(_staticInfo.SealComboTurn);

            Debug.Log( string.Format("[SealComboActionTrap] Target : {0}, SealedTurn : {1}", actor.Id , _staticInfo.SealComboTurn));
          }            

          _index++;
        }
      }
    }
  }
}
