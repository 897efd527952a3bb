/*
 * Guides the player toward a shot that sets off combos with their own monsters. Each time the
 * current actor is set, any running Do coroutine is stopped and a new one is started. Do asks
 * ArenaHelper for a combo-activating direction, turns the shot-drag UI to it and draws a hint
 * guide line along it. It also marks each own monster the line touches with a red material and a
 * hit-point prefab. A release that fires a shot removes the line and marks and stops the
 * coroutine.
 */
using Common.StaticData;
using Common.StaticInfo;
using DynamicInfo;
using Effect;
using Events;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utility;

namespace Mission.Conditions
{
    public class ShowComboActivatableDirection : AbstractCondition
    {
        private GuideLineRenderer _hintGuideLine;
        /// <summary>
        /// Starts true, so the first actor selection gets the 1.2 second delay. It is set again
        /// whenever the turn passes to a team other than the player's. Later re-selections in the
        /// same turn draw at once.
        /// </summary>
        private bool _changeTurn = true;
        private List<GameObject> _comboMonMarks = new List<GameObject>();
        /// <summary>
        /// Handle of the running Do coroutine. It is kept so that a new actor selection or a shot
        /// can stop it.
        /// </summary>
        YieldInstruction _doRoutine;
        bool _shot = false;

        /// <summary>
        /// Set only by the "HomingMissileCombo" option. It makes Do score directions with
        /// GetHomingComboActivateDirection and fixed counts of 1.
        /// </summary>
        bool _homingMissileCombo = false;

        public ShowComboActivatableDirection()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
            eventHandler.AddHandler(this, EventAttributeType.OnSetCurrentActor, OnSetCurrentActor);
            eventHandler.AddHandler(this, EventAttributeType.OnInputRelease, OnInputRelease);
            _hintGuideLine = GuideLineRenderer.Create(GuideLineType.Hint);

            var eventOption = param.Find(p => p.Type == Common.Types.ConditionParamType.GetOption);
            if (null != eventOption)
            {
                switch (eventOption.Value)
                {
                    case "HomingMissileCombo":
                        _homingMissileCombo = true;
                        break;
                }
            }
        }

        void OnChangeTurn(EventParamType param)
        {
            var onChangeTurnParam = param as OnChangeTurnParam;
            if (onChangeTurnParam.Team != MyInfo.Instance.Team)
            {
                _changeTurn = true;
            }
        }

        void OnSetCurrentActor(EventParamType param)
        {
            var onSetCurrentActorParam = param as OnSetCurrentActorParam;
            var shotMon = actorContainer.GetMonster(onSetCurrentActorParam.Serial);
            // Stops the earlier Do so it does not keep drawing alongside the new one.
            CoroutineManager.StopCoroutine(_doRoutine);
            var delay = 0f;
            if (_changeTurn)
            {
                delay = 1.2f;
                _changeTurn = false;
            }
            _doRoutine = CoroutineManager.StartCoroutine(Do(shotMon, delay));
        }

        /// <summary>
        /// Scores each candidate direction from its list of hit actors and returns the best one. It
        /// returns Vector3.zero when the enemy summoner is missing or there are no candidates.
        /// Example, with the enemy summoner not fainted: a path that hits a combo-ready
        /// HomingMissile ally twice and two enemy monsters scores 10 + 50 + 3 + 3 = 66, because
        /// each ally counts once. If that path is within 10 degrees of an axis, it drops to -34.
        /// </summary>
        Vector3 GetHomingComboActivateDirection(Actor shotOwner, List<System.Tuple<Vector3, List<ActorBase>>> directionData)
        {
            var enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if(null == enemySummoner)
            {
                return Vector3.zero;
            }

            var shotOwnerTeam = shotOwner.Team;
            var lastPickData = new List<System.Tuple<Vector3, int>>();
            for(int i = 0;i< directionData.Count; i++)
            {
                var pickData = directionData[i];
                var calcValue = 0;
                // Only allies are deduplicated. Each repeated entry for an actor of another team
                // adds its points again.
                var uniqueMon = new List<Actor>();
                foreach (var mon in pickData.Item2)
                {
                    var actor = mon as Actor;
                    if (null == actor)
                    {
                        continue;
                    }
                    if(actor.Team == shotOwnerTeam)
                    {
                        if (false == uniqueMon.Contains(actor) && actor.CanComboAction)
                        {
                            calcValue += 10;
                            uniqueMon.Add(actor);
                            if(actor.GetComboActionType() == "HomingMissile")
                            {
                                calcValue += 50;
                            }
                        }
                    }
                    else
                    {
                        // While the enemy summoner is fainted, only hits on summoners score (+6).
                        // Otherwise only hits on non-summoners score (+3).
                        if (enemySummoner.SummonerFaintTurn > 0 && actor.IsSummoner)
                        {
                            //장군 기절하면서 나온 적이 장군 맞췄을 때 가산점
                            calcValue += 6;
                        }
                        else if(enemySummoner.SummonerFaintTurn <= 0 && false == actor.IsSummoner)
                        {
                            calcValue += 3;
                        }
                    }
                }

                // Paths within 10 degrees of left, right, forward or back lose 100 points. They
                // rank below off-axis paths unless their score is more than 100 higher.
                if(Vector3.Angle(pickData.Item1, Vector3.left) < 10f || Vector3.Angle(pickData.Item1, Vector3.right) < 10f
                    || Vector3.Angle(pickData.Item1, Vector3.forward) < 10f || Vector3.Angle(pickData.Item1, Vector3.back) < 10f)
                {
                    calcValue -= 100;
                }
                lastPickData.Add(new System.Tuple<Vector3, int>( pickData.Item1, calcValue));
            }

            if(0 == lastPickData.Count)
            {
                return Vector3.zero;
            }
            // The list is shuffled by random Guid first and then sorted by score. OrderBy is
            // stable, so directions with equal scores stay in random order and ties are broken at
            // random.
            return lastPickData.OrderBy((a) => { return System.Guid.NewGuid(); }).OrderByDescending((value) => value.Item2).First().Item1;
        }

        private IEnumerator Do(Actor shotMonster, float delay)
        {
            // Only the player's own monsters get a hint; an enemy or an unknown serial ends the
            // routine without drawing.
            if (null == shotMonster || false == MyInfo.Instance.IsOurTeam(shotMonster))
            {
                yield break;
            }

            var direction = Vector3.zero;
            if (_homingMissileCombo)
            {
                direction = ArenaHelper.GetComboActivatableDirection(shotMonster, GetHomingComboActivateDirection, 1, 1, 1);
            }
            else
            {
                direction = ArenaHelper.GetComboActivatableDirection(shotMonster, ArenaHelper.GetBestShotDirection, shotMonster.GuideLineMonsterBoundCount,
                   StaticInfoManager.Instance.ArrowInfo.GuideLine.WallBoundCount, 2);
            }
            Debug.Log("Selected Direction : "+ direction);
            // A zero direction means no path was found. Nothing is drawn, and marks from an
            // earlier run stay until the next run or shot clears them.
            if (Vector3.zero == direction)
            {
                yield break;
            }

            // The direction search has already run; only the drawing waits for the delay.
            yield return new WaitForSeconds(delay);

            for (int i = 0; i < _comboMonMarks.Count; i++)
            {
                GameObject.Destroy(_comboMonMarks[i]);
            }
            _comboMonMarks.Clear();

            // Gives the unsigned 0 to 180 degree angle a sign from the cross product. For
            // direction right (1,0,0) the cross y is 1, so the angle becomes -90; left gives y =
            // -1 and +90.
            var angle = Vector3.Angle(Vector3.forward, direction);
            angle *= Vector3.Cross(Vector3.forward, direction).y < 0 ? 1 : -1;
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeShotDragUIAngle, new OnChangeShotDragUIAngle(angle));

            var ourMonsters = new List<ActorBase>(actorContainer.GetActors(shotMonster.Team));
            ourMonsters.Remove(shotMonster);

            // Resets teammates other than the shooter and summoners to the main material. This
            // clears the red tint from an earlier run before ApplyTouchActor applies new tints.
            ourMonsters.RemoveAll(actorBase => actorBase is Actor && (actorBase as Actor).IsSummoner == true);
            ourMonsters.ForEach(mon => {
                mon.SetMaterialType(Controllers.ActorMaterialType.Main);
            });

            var info = StaticInfoManager.Instance.ArrowInfo.GuideLine;
            var hitPositions = ArenaHelper.GetGuideLinePositions(shotMonster, direction, 
                shotMonster.GuideLineMonsterBoundCount, info.WallBoundCount, shotMonster.MaxGuideLineBoundCount, ApplyTouchActor);

            _hintGuideLine.Active(true);
            _hintGuideLine.SetPosition(hitPositions, shotMonster.Info.MoveInfo.AttackSize, false);
        }

        /// <summary>
        /// Called back by GetGuideLinePositions for each actor the line touches. Only non-summoner
        /// actors on the player's team are tinted and marked. Each mark is stored in _comboMonMarks
        /// so it can be destroyed later.
        /// </summary>
        private void ApplyTouchActor(ActorBase actorBase)
        {
            Actor actor = actorBase as Actor;
            if(null == actor || false == MyInfo.Instance.Team.Equals(actor.Team) || actor.IsSummoner)
            {
                return;
            }
            actor.SetMaterialType(Controllers.ActorMaterialType.RedXray);
            GameObject hintObj = GameObject.Instantiate(BundleManager.Load<GameObject>("prefab:Arrows/GuideLine/Guide_HitPoint_Hint"));
            hintObj.transform.position = actor.transform.position;
            _comboMonMarks.Add(hintObj);
        }

        void OnInputRelease(EventParamType param)
        {
            var onHideShotDragPointParam = param as OnInputReleaseParam;
            // A release that does not fire a shot leaves the hint in place.
            if (false == onHideShotDragPointParam.IsShot)
            {
                return;
            }

            _hintGuideLine.Active(false);

            for (int i = 0; i < _comboMonMarks.Count; i++)
            {
                GameObject.Destroy(_comboMonMarks[i]);
            }
            _comboMonMarks.Clear();

            CoroutineManager.StopCoroutine(_doRoutine);
        }
    }
}
