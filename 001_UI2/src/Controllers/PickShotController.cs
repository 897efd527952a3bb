/*
 * Tracks which monsters of each team may shoot and switches the actor that takes the shot.
 * SetShotableMonsters rebuilds both teams' lists from remaining-turn maps, and CanShot checks
 * membership. ChangeShotActor makes a monster the current actor, readies input for it, shows the
 * shotable effects and announces the change.
 */
using System.Collections.Generic;
using Common.Types;
using Events;
using UnityEngine;

namespace Controllers {
    public class PickShotController {

        private ActorContainer _actorContainer;
        private TurnController _turnController;
        private Input.InputHandler _inputHandler;
        /// <summary>
        /// Both team lists are created in the constructor, so lookups by Black or White always find
        /// a list.
        /// </summary>
        private readonly Dictionary<TeamType, List<Actor>> _shotableMonsters = new Dictionary<TeamType, List<Actor>>();

        public PickShotController(ActorContainer actorContainer, TurnController turnController, Input.InputHandler inputHandler) {
            _actorContainer = actorContainer;
            _turnController = turnController;
            _inputHandler = inputHandler;
            _shotableMonsters.Add(TeamType.Black, new List<Actor>());
            _shotableMonsters.Add(TeamType.White, new List<Actor>());
        }

        public void ChangeShotActor(int serial, bool autoSetting) {
            var actor = _actorContainer.GetMonster(serial);
            if(actor == null) {
                Debug.Log($"[ChangeShotActor] target is null. Serial : {serial}");
                return;
            }

            // Set first, because input is readied for CurrentTurnActor, which is read back from
            // the container.
            _actorContainer.SetCurrentTurnActor(actor.Team, actor.Serial);
            _turnController.SetShotMonster(actor);
            _inputHandler.ReadyToShot(_actorContainer.CurrentTurnActor);
            _actorContainer.ShowShotableEffectAll(true);
            EventSystem.Instance.SendMessage(EventAttributeType.OnSetCurrentActor, new OnSetCurrentActorParam(actor.Team, actor.Serial, autoSetting));
        }

        public void AddShotedMonster(Actor actor) {
            // No duplicate check is made; CanShot is true either way.
            _shotableMonsters[actor.Team].Add(actor);
        }

        public bool CanShot(Actor actor) {
            return _shotableMonsters[actor.Team].Contains(actor);
        }

        public void SetShotableMonsters(TeamType currentTeam, Dictionary<int, int> blackShotRemainTurns, Dictionary<int, int> whiteShotRemainTurns, int turnCount) {
            // Both teams are rebuilt from scratch on each call.
            _shotableMonsters[TeamType.Black].Clear();
            _shotableMonsters[TeamType.White].Clear();

            ApplyShotable(blackShotRemainTurns);
            ApplyShotable(whiteShotRemainTurns);

            EventSystem.Instance.SendMessage(EventAttributeType.OnSetShotable, new OnSetShotableParam(blackShotRemainTurns, whiteShotRemainTurns));
        }

        private void ApplyShotable(Dictionary<int, int> shotRemainTurns) {
            foreach(var pair in shotRemainTurns) {
                var monster = _actorContainer.GetMonster(pair.Key);
                // Dead monsters are skipped, and their shotable flag is left unchanged.
                if(monster.IsDead) {
                    continue;
                }
                // Keys are serials and values are remaining turns, e.g. {5: 0, 7: 2} makes 5
                // shotable and 7 not.
                monster.SetShotable(pair.Value <= 0);
                if(pair.Value <= 0) {
                    _shotableMonsters[monster.Team].Add(monster);
                }
            }
        }
    }
}
