/*
 * Keeps the skills active on one actor and forwards frames, arrivals, hits and turn changes to
 * each of them. A skill joins the list when activated and leaves it through its own OnSkillEnd
 * event.
 */
using System.Collections.Generic;
using Common.Types;
using Skill;

namespace Controllers
{
    /// <summary>
    /// The skills running on one actor: each frame, arrival, hit and turn is passed on to them,
    /// in the order they were activated, until the skill ends.
    /// </summary>
    public class SkillController
    {
        private readonly Actor _owner;
        private readonly List<SkillImpl> _skills = new List<SkillImpl>();

        public SkillController(Actor owner)
        {
            _owner = owner;
        }

        public void ActiveSkill(SkillImpl skill)
        {
            // A skill already in the list is activated again without a second subscription, so its
            // end is handled only once.
            if (!_skills.Contains(skill))
            {
                _skills.Add(skill);
                skill.OnSkillEnd += OnSkillEnd;
            }

            skill.ActiveSkill(_owner);
        }

        public void FixedUpdate(int frameCount)
        {
            // Iterates a copy because a skill may end during its own update and remove itself
            // through OnSkillEnd.
            foreach (var skill in _skills.ToArray())
            {
                skill.UpdateAction(frameCount);
                // For each skill the action is stepped before its movement.
                skill.UpdateMove(frameCount);
            }
        }

        public void Arrived()
        {
            foreach (var skill in _skills.ToArray())
                skill.Arrived();
        }

        public void Hit(ActorBase defender, bool isBackAttack)
        {
            foreach (var skill in _skills.ToArray())
                skill.Hit(defender, isBackAttack);
        }

        public void TurnStart(TeamType currentTurnTeam)
        {
            foreach (var skill in _skills.ToArray())
                skill.TurnStart(currentTurnTeam);
        }

        public void TurnEnd(TeamType currentTurnTeam)
        {
            foreach (var skill in _skills.ToArray())
                skill.TurnEnd(currentTurnTeam);
        }

        private void OnSkillEnd(SkillImpl skill)
        {
            skill.OnSkillEnd -= OnSkillEnd;
            _skills.Remove(skill);
        }
    }
}
