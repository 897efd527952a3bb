/*
 * Seals the opposing summoner's skills. The first activation gives the enemy team's summoner
 * SealSkillTurn turns of sealing plus the target effect. It then clears IsDoing at once and sends
 * OnTrapSkillActivate. Later activations of the same instance do nothing, and any TurnEnd ends the
 * skill.
 */
using UnityEngine;
using Common.StaticData.Skill;
using Common.Types;
using Controllers;
using Types;
using Events;

namespace Skill
{
  class SealSkillTrap : SkillImpl
  {
    Common.StaticData.Skill.SealSkillTrap _staticInfo;
    bool _isActivated = false;
    Actor _summoner;

    public override void SetInfo(int id, int level, int serial)
    {
      base.SetInfo(id, level, serial);
      _staticInfo = _intergrateInfo as Common.StaticData.Skill.SealSkillTrap;
    }

    public override void SetSkillResult(System.Collections.Generic.List<SkillResultInfo> infos)
    {
      base.SetSkillResult(infos);
    }

    public override void ActiveSkill(Actor owner)
    {
      if (_isActivated)
        return;

      base.ActiveSkill(owner);
      _isActivated = true;

      var opponentTeam = Types.Helper.GetEnemyTeam(owner.Team);
      var opponent = owner.GetActorContainer().GetSummoner(opponentTeam);

      opponent.SealSkill(_staticInfo.SealSkillTurn, _staticInfo.TargetSealEffectPath?.GetValue());
      // The seal is applied instantly, so the skill stops counting as running right after
      // activation.
      IsDoing = false;

      Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnTrapSkillActivate, new OnTrapSkillActivateParam(Owner.Team, Id));
    }

    public override void TurnEnd(TeamType currentTurnTeam)
    {
      base.TurnEnd(currentTurnTeam);
      _resultInfos?.Clear();

      SkillEnd();
    }
  }
}
