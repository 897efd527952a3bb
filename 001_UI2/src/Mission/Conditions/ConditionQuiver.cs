/*
 * Defines the mission condition types. During Init, each condition subscribes to mission events
 * through the shared MissionEventHandler or directly to actor events. It reports progress through
 * its public callbacks, mainly OnClearCondition. AbstractCondition stores the parameters, handler,
 * container and step controller that subclasses read. Its Release unregisters the condition from
 * the handler, and subclasses that hook actor events detach those as well. Turn conditions raise a
 * momentary flag, and the timed condition clears after a coroutine wait. The hit and kill
 * conditions track a set of actors and clear when that set is hit or emptied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Common.Types;
using Common.StaticData.Mission;
using Events;
using Utility;

namespace Mission.Conditions
{
    public abstract class AbstractCondition
    {
        /// <summary>
        /// Subclass constructors set this. The two turn waits mark themselves OnlyFail, and the
        /// other conditions keep the enum's default value.
        /// </summary>
        public ConditionType Type;
        /// <summary>
        /// Callbacks are public fields that the owner assigns. Every raise in this file checks for
        /// null first, so a callback left unassigned is skipped.
        /// </summary>
        public Action<AbstractCondition> OnClearCondition = null;
        public Action<int> OnResetMission = null;
        public Action<bool> OnEndMission = null;
        public Action<bool> OnStopTurnEnd = null;

        protected List<ConditionParam> param = null;
        protected MissionEventHandler eventHandler = null;
        protected ActorContainer actorContainer = null;
        protected StepController stepController = null;
    
        public AbstractCondition() : base()
        {
        }

        /// <summary>
        /// Subclasses call this first, so the stored fields are set before they register their own
        /// handlers.
        /// </summary>
        public virtual void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
        	this.param = param;
        	this.eventHandler = eventHandler;
        	this.stepController = stepController;
        	this.actorContainer = actorContainer;
        }

        public virtual void Release()
        {
            // Depends on Init having stored the event handler.
            eventHandler.Unregister(this);
        }

        public virtual void OnClearStep()
        {

        }
    }

    public class WaitForTurnEnd : AbstractCondition, IFlagableCondition
    {
        public bool Flag { get; private set; }
        public Action OnFlag { get; set; }

        public WaitForTurnEnd() : base()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            eventHandler.AddHandler(this, EventAttributeType.OnFinishTurn, OnFinishTurn);
        }

        /// <summary>
        /// Flag is true only while OnFlag runs. A listener that reads Flag inside the callback sees
        /// true, and any later reader sees false.
        /// </summary>
        public void OnFinishTurn(EventParamType param)
        {
            Flag = true;

            if (OnFlag != null)
                OnFlag();

            Flag = false;
        }
    }

    public class WaitForChangeTurn : AbstractCondition, IFlagableCondition
    {
        public bool Flag { get; private set; }
        public Action OnFlag { get; set; }

        public WaitForChangeTurn() : base()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
        }

        /// <summary>
        /// Uses the same momentary flag as WaitForTurnEnd, but turn changes trigger it instead of
        /// turn finishes.
        /// </summary>
        public void OnChangeTurn(EventParamType param)
        {
            Flag = true;

            if (OnFlag != null)
                OnFlag();

            Flag = false;
        }
    }

    public class WaitForNSeconds : AbstractCondition, IStartableCondition
    {
        public WaitForNSeconds() : base()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            // The Time parameter is read as whole seconds, so a value of 3 waits three seconds.
            // Text that is not an integer throws.
            _second = int.Parse(param.Find(p => p.Type == ConditionParamType.Time).Value);
        }

        /// <summary>
        /// This class is not a MonoBehaviour, so the wait passes only if the owner runs this
        /// enumerator as a coroutine.
        /// </summary>
        public IEnumerator Start()
        {
            yield return new WaitForSeconds(_second);

            if (OnClearCondition != null)
                OnClearCondition(this);
        }

        private int _second = 0;
    }

    public class SlingHitEnemy : AbstractCondition
    {
        public SlingHitEnemy() : base()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            // The targets are the enemy actors present at Init, and actors added later are not
            // watched.
            _targets.AddRange(actorContainer.GetActors(SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.GetEnemyTeamType()));

            for (int i = 0; i < _targets.Count; i++)
                _targets[i].OnDamaged += OnDamaged;
        }

        public override void Release()
        {
            base.Release();

            for (int i = 0; i < _targets.Count; i++)
            {
                if (_targets[i] != null)
                    _targets[i].OnDamaged -= OnDamaged;
            }
        }

        private void OnDamaged(Actor attacker, ActorBase defender, AttackType attackType)
        {
            // Only normal attacks count. The _isCleared latch makes the condition clear at most
            // once, however many hits follow.
            if (attackType != AttackType.Normal || _isCleared)
                return;

            _isCleared = true;

            if (OnClearCondition != null)
                OnClearCondition(this);
        }

        private bool _isCleared = false;
        private List<ActorBase> _targets = new List<ActorBase>();
    }

 	public class KillAllMonstersOrKillSummoner : AbstractCondition
    {
        private Actor _targetSummoner = null;
        private List<Actor> _targetMonsters = new List<Actor>();

        public KillAllMonstersOrKillSummoner() : base()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            // Only enemy monsters still alive at Init are tracked.
            _targetMonsters.AddRange(actorContainer.GetMonsters(SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.GetEnemyTeamType()).FindAll(mon => !mon.IsDead));

            foreach (var monster in _targetMonsters)
                monster.OnDead += OnDead;

            _targetSummoner = actorContainer.GetSummoner(SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.GetEnemyTeamType());

            // The turn-end check is registered only when an enemy summoner exists.
            if (_targetSummoner != null)
            {
           		eventHandler.AddHandler(this, EventAttributeType.OnTurnEndAvailable, OnTurnEndAvailable);
                _targetSummoner.OnDead += OnDead;
            }
        }

        public override void Release()
        {
            base.Release();

            foreach (var monster in _targetMonsters)
            {
                if (monster != null)
                    monster.OnDead -= OnDead;
            }

            if (_targetSummoner != null)
                _targetSummoner.OnDead -= OnDead;
        }

        private void OnTurnEndAvailable(EventParamType param)
        {
            // With no summoner the null-conditional comparison is false. With a summoner, the
            // condition clears only when its Hp is exactly zero.
            if (_targetSummoner?.Hp == 0)
            {
                if (OnClearCondition != null)
                    OnClearCondition(this);
            }
        }

        private void OnDead(ActorBase deadActor)
        {
            // Unsubscribes first, so each actor reports to this condition at most once.
            deadActor.OnDead -= OnDead;
            var monster = deadActor as Actor;

            // A dead actor that is not an Actor is ignored.
            if (monster == null)
                return;

            // A summoner death clears the condition at once. Any other death removes that monster,
            // and the last tracked monster's death clears the condition. With three tracked
            // monsters, the third death clears it.
            if (deadActor == _targetSummoner)
            {
                if (OnClearCondition != null)
                    OnClearCondition(this);

                return;
            }

            _targetMonsters.Remove(monster);

            if (_targetMonsters.Count == 0)
            {
                if (OnClearCondition != null)
                    OnClearCondition(this);
            }
        }
    }   

    public class KillTargetEnemys : AbstractCondition
    {
    	private List<ActorBase> _targets = new List<ActorBase>();

        public KillTargetEnemys() : base()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

			// Every TargetActorId parameter adds one id, and all of the listed actors must die
			// before the condition clears.
			List<int> targetIds = param.Where(p => p.Type == ConditionParamType.TargetActorId).Select(p => int.Parse(p.Value)).ToList();

            if (targetIds.Count == 0)
            {
                UnityEngine.Debug.LogError("No target actor id!");
                return;
            }

            var targetActors = actorContainer.GetActors(SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.GetEnemyTeamType());
            for (int i = 0; i < targetIds.Count; i++)
            {
                // Each id matches the first enemy actor that has that Id.
                var targetActor = targetActors.Find(enemy => enemy.Id == targetIds[i]);
                if (targetActor == null)
                {
                    UnityEngine.Debug.LogError(string.Format("Target enemy not found, Id : {0}", targetIds[i]));
                    // Stops at the first id with no matching enemy, and the targets matched before
                    // it stay subscribed.
                    return;
                }

                targetActor.OnDead += OnDead;
                _targets.Add(targetActor);
            }
        }

        public override void Release()
        {
            base.Release();

            for (int i = 0; i < _targets.Count; i++)
            {
                if (_targets[i] != null)
                    _targets[i].OnDead -= OnDead;
            }
        }

        private void OnDead(ActorBase deadActor)
        {
            deadActor.OnDead -= OnDead;

            // Clears when the last subscribed target dies.
            _targets.Remove(deadActor);

            if (_targets.Count == 0)
            {
                if (OnClearCondition != null)
                    OnClearCondition(this);
            }
        }
    }

    public class KillAllEnemys : AbstractCondition
    {
        private List<Actor> _targets = new List<Actor>();

        public KillAllEnemys() : base()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            var enemyTeam = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.GetEnemyTeamType();
        	// The target set is the live enemy monsters plus the enemy summoner when there is one.
        	_targets.AddRange(actorContainer.GetMonsters(enemyTeam).FindAll(mon => !mon.IsDead));
        	if (actorContainer.GetSummoner(enemyTeam) != null)
        	    _targets.Add(actorContainer.GetSummoner(enemyTeam));

            // With no targets the condition clears at once inside Init and registers no handler.
            // Only a callback assigned before Init sees this clear.
            if (_targets.Count == 0)
            {
                if (OnClearCondition != null)
                    OnClearCondition(this);

                return;
            }

			// Deaths arrive here as OnDead mission events matched by serial, not through actor
			// events as in the other kill conditions.
			eventHandler.AddHandler(this, EventAttributeType.OnDead, OnDead);
        }

        public void OnDead(EventParamType param)
        {
            OnDeadParam _conditionParam = param as OnDeadParam;

            // A death event for a serial that is not in the set leaves the set unchanged.
            var targetActor = _targets.Find(actor => actor.Serial == _conditionParam.Serial);
            if (targetActor != null)
                _targets.Remove(targetActor);

            if (_targets.Count == 0)
            {
                if (OnClearCondition != null)
                    OnClearCondition(this);
            }
        }
    }
}
