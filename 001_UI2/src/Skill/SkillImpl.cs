/*
 * Base class for a battle skill that plays out a list of SkillResultInfo entries. SetInfo binds
 * the static SkillInfo by id, SetSkillResult loads the results and marks the skill as running, and
 * ActiveSkill records the owner and resets counters; subclasses then drive the frames through
 * UpdateAction and UpdateMove. Presentation goes through the owner team's summoner: animations,
 * sounds, delayed speech bubbles, and effects attached through EffectManager. The effect serials
 * are kept in fields so later calls can detach them. TurnEnd counts turns down on the owner's
 * turns and removes the active effects at zero, SkillEnd clears the serial and raises OnSkillEnd,
 * and ForceEnd does the whole teardown at once.
 */
namespace Skill
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Common.StaticInfo;
    using Common.StaticData.Skill;
    using Common.Types;
    using Cameras;
    using DynamicInfo;
    using Common.StaticData;
    using Effect;
    using Events;
    using Controllers;
    public abstract class SkillImpl : MonoBehaviour
    {


        /// <summary>
        /// Listeners receive the finishing instance, so one handler can tell several skills apart.
        /// </summary>
        public delegate void OnSkillEndFunc(SkillImpl skill);

        /// <summary>
        /// Raised only from SkillEnd, through a null-conditional call, so having no subscriber is
        /// allowed.
        /// </summary>
        public event OnSkillEndFunc OnSkillEnd = null;

        /// <summary>
        /// Reused across activations so a skill of any type but None does not allocate a new event parameter
        /// each time it fires.
        /// </summary>
        protected OnInstantSkillActiveParam _instantSkillActiveParam = null;
        /// <summary>
        /// SetSkillResult refills this same list object instead of replacing it, so subclasses that
        /// search or clear it always work on the current results.
        /// </summary>
        protected List<SkillResultInfo> _resultInfos = new List<SkillResultInfo>();

        /// <summary>
        /// Set by ActiveSkill. TurnEnd, DoAttackSkillAction and the effect coroutines dereference
        /// it without a check, so ActiveSkill must run first; only ForceEnd tolerates a null owner.
        /// </summary>
        protected Actor Owner = null;
        /// <summary>
        /// Reset to zero on each activation; subclasses such as AlchemistSkill advance it by fixed
        /// steps.
        /// </summary>
        protected float _time = 0.0f;

        protected int _index = 0;
        /// <summary>
        /// Cached in SetInfo; subclasses cast it to their own static data type, so SetInfo must run
        /// before any activation.
        /// </summary>
        protected SkillInfo _intergrateInfo = null;

        public int Id { get; set; }

        protected int _monsterActiveSkillEffectSerial = 0;

        protected YieldInstruction _applyEffectCoroutine = null;
        protected bool _isDoingAction = false;
        protected float _delayTime = 0.0f;
        private int _moveResultIndex = 0;
        protected int _level = 0;
        public int Level { get { return _level; } }

        /// <summary>
        /// Serials returned by EffectManager.Attach; zero means nothing is attached, which is why
        /// most detach calls check for nonzero first.
        /// </summary>
        protected int _activeMonsterEffectSerial = 0;
        protected int _activeSummonerEffectSerial = 0;
        protected int _intervalActionSummonerEffectSerial = 0;
        /// <summary>
        /// Turns left before expiry. Subclasses set it on activation, and TurnEnd lowers it only
        /// when the ending turn belongs to the owner's team.
        /// </summary>
        protected int _remainTurn = 0;
        public int RemainTurn { get { return _remainTurn; } }

        /// <summary>
        /// Raised by SetSkillResult when results arrive; subclasses lower it when their per-frame
        /// work is done, and UpdateAction overrides return early while it is false.
        /// </summary>
        public bool IsDoing { get; set; }

        protected int _serial = 0;
        public int Serial { get { return _serial; } }

        /// <summary>
        /// Reads the static table on every access, unlike _intergrateInfo, which is cached once in
        /// SetInfo.
        /// </summary>
        public SkillInfo Info
        {
            get
            {
                return StaticInfoManager.Instance.SkillInfos[Id];
            }
        }

        /// <summary>
        /// Must precede ActiveSkill: it sets id, level and serial and caches the static info that
        /// activation and presentation read.
        /// </summary>
        public virtual void SetInfo(int id, int level, int serial)
        {
            Id = id;
            _level = level;
            _serial = serial;

            _intergrateInfo = StaticInfoManager.Instance.SkillInfos[id];
        }


        /// <summary>
        /// Changes only level and serial; Id and the cached static info stay as SetInfo left them.
        /// </summary>
        public void Init(int level, int serial)
        {
            _serial = serial;
            _level = level;
        }

        /// <summary>
        /// In a mono stage the mono table is used, otherwise the regular one; both are keyed by
        /// skill id, current level and the requested parameter type.
        /// </summary>
        protected SkillTable GetTable(SkillParamType paramType)
        {
            return MyInfo.Instance.IsMonoStage
                ? MonoStaticInfoManager.Instance.SkillTable.Get(new SkillKeyType(Id, _level, paramType))
                : StaticInfoManager.Instance.SkillTable.Get(new SkillKeyType(Id, _level, paramType));
        }


        /// <summary>
        /// Resets the move cursor so UpdateMove starts from the first result. IsDoing is only ever
        /// raised here, so an empty list leaves it unchanged.
        /// </summary>
        public virtual void SetSkillResult(List<SkillResultInfo> infos)
        {
            _moveResultIndex = 0;
            _resultInfos.Clear();
            _resultInfos.AddRange(infos);

            if (_resultInfos != null && _resultInfos.Count != 0)
            {
                IsDoing = true;
            }
        }


        public virtual void ActiveSkill(Actor owner)
        {
            Owner = owner;

            _time = 0.0f;
            // Time and action index restart for each activation; Owner is replaced by the new
            // caller.
            _index = 0;

            // Skills of type None fire without the instant-skill event; every other type announces itself
            // with its team flag.
            if (_intergrateInfo.InstantSkillType != InstantSkillType.None)
            {
                // Created on the first activation and reused afterwards.
                if (_instantSkillActiveParam == null)
                {
                    _instantSkillActiveParam = new OnInstantSkillActiveParam();
                }

                _instantSkillActiveParam.SkillId = Id;
                _instantSkillActiveParam.IsMyTeam = MyInfo.Instance.IsOurTeam(Owner);

                EventSystem.Instance.SendMessage(EventAttributeType.OnInstantSkillActive, _instantSkillActiveParam);
            }
        }

        public virtual void Shot()
        {
        }

        public virtual void Hit(ActorBase defender, bool isBackAttack)
        {
        }

        public virtual void GotHit(Actor attacker, float damage)
        {
        }

        public virtual void TurnStart(TeamType currentTurnTeam)
        {
        }

        /// <summary>
        /// Runs at every team's turn end and turns the summoner back to its TowardDir over half a
        /// second. Example: with _remainTurn 2, the owner's two turn ends take it to 1 and then 0,
        /// an enemy turn between them leaves it alone, and only the second owner turn end detaches
        /// the active effects.
        /// </summary>
        public virtual void TurnEnd(TeamType currentTurnTeam)
        {
            _index = 0;

            var summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

            summoner.RotateInSeconds(Quaternion.LookRotation(summoner.TowardDir), 0.5f);

            if (currentTurnTeam == Owner.Team)
                _remainTurn--;

            if (RemainTurn <= 0)
            {
                if (_activeMonsterEffectSerial != 0)
                {
                    EffectManager.Instance.Detach(_activeMonsterEffectSerial);
                }
                if (_activeSummonerEffectSerial != 0)
                {
                    EffectManager.Instance.Detach(_activeSummonerEffectSerial);
                }
            }

            // The interval-action effect is detached at every turn end, whatever the countdown
            // says.
            EffectManager.Instance.Detach(_intervalActionSummonerEffectSerial);
        }

        public virtual void Arrived()
        { }

        /// <summary>
        /// The base answer is always Select, whatever the owner and target.
        /// </summary>
        public virtual ToggleSkillResult CanActive(Actor owner, Actor enemyTarget = null)
        {
            return ToggleSkillResult.Select;
        }

        /// <summary>
        /// The serial is zeroed before notifying, so listeners already see Serial as 0.
        /// </summary>
        protected void SkillEnd()
        {
            _serial = 0;
            OnSkillEnd?.Invoke(this);
        }

        /// <summary>
        /// Plays the summoner's attack animation and its per-summoner voice at once, then starts
        /// two coroutines: the speech bubble after the shared delay, and the shot effects after
        /// SkillAtk_StartTime.
        /// </summary>
        public virtual void DoAttackSkillAction()
        {
            var summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);
            summoner.AnimationController.Skill_Attack(_intergrateInfo.SummonerSkillAttackAnimationIndex);
            EffectManager.Instance.PlayUISound(_intergrateInfo.ShotAction.SpeechSoundCollection.Get(summoner.Id));

            CoroutineManager.StartCoroutine(ShowSpeechBubble());
            CoroutineManager.StartCoroutine(AttachEffect(_intergrateInfo.ShotAction.SkillAtk_StartTime, _intergrateInfo.ShotAction.SkillAtk_Summoner_Effect_Path?.GetValue(), _intergrateInfo.ShotAction.SkillAtk_Monster_Effect_Path?.GetValue()));
        }

        /// <summary>
        /// Any interval-action effect still held is detached before the new one is attached, so the
        /// field never leaves one orphaned; the speech bubble follows after SpeechBubbleDelay.
        /// </summary>
        public virtual IEnumerator DoDirectingIntervalAction()
        {
            var summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

            summoner.AnimationController.Skill_Attack(_intergrateInfo.IntervalAction.SummonerAnimationIndex);
            EffectManager.Instance.PlayUISound(_intergrateInfo.IntervalAction.SpeechSoundCollection.Get(summoner.Id));

            if (_intervalActionSummonerEffectSerial != 0)
            {
                EffectManager.Instance.Detach(_intervalActionSummonerEffectSerial);
            }

            _intervalActionSummonerEffectSerial = EffectManager.Instance.Attach(summoner.gameObject, _intergrateInfo.IntervalAction.Summoner_Effect?.GetValue());

            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.Skill.SpeechBubbleDelay);

            EventSystem.Instance.SendMessage(EventAttributeType.OnShowSpeechBubble, new OnShowSpeechBubbleParam(OnShowSpeechBubbleParam.SpeechType.Skill, Id, MyInfo.Instance.IsOurTeam(Owner), _intergrateInfo.IntervalAction.SpeechText.GetValue(), _intergrateInfo.ActionMessage));
        }

        public IEnumerator ShowSpeechBubble()
        {
            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.Skill.SpeechBubbleDelay);

            // When there is no speech text or it is empty, the skill name is shown instead.
            string speechText = _intergrateInfo.SpeechText?.GetValue();

            if (string.IsNullOrEmpty(speechText))
            {
                speechText = _intergrateInfo.Name.GetValue();
            }
            EventSystem.Instance.SendMessage(EventAttributeType.OnShowSpeechBubble, new OnShowSpeechBubbleParam(OnShowSpeechBubbleParam.SpeechType.Skill, Id, MyInfo.Instance.IsOurTeam(Owner), speechText, _intergrateInfo.ActionMessage));
        }

        public virtual void ReadyToActive(Actor target)
        {
        }

        public virtual void CancelToActive()
        {
        }

        /// <summary>
        /// After the delay, each non-null path replaces the previous effect of its kind: summoner
        /// effects go on the summoner and monster effects go on the owner. A null path leaves the
        /// existing effect and its serial as they were.
        /// </summary>
        public IEnumerator AttachEffect(float delay, VAPathInfo summonerEffect, VAPathInfo monsterEffect = null)
        {
            yield return new WaitForSeconds(delay);

            // The summoner is looked up after the wait, so the attach uses whatever summoner
            // exists at that moment.
            var summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

            if (summonerEffect != null)
            {
                if (_activeSummonerEffectSerial != 0)
                {
                    EffectManager.Instance.Detach(_activeSummonerEffectSerial);
                }
                _activeSummonerEffectSerial = EffectManager.Instance.Attach(summoner.gameObject, summonerEffect);
            }

            if (monsterEffect != null)
            {
                if (_activeMonsterEffectSerial != 0)
                {
                    EffectManager.Instance.Detach(_activeMonsterEffectSerial);
                }
                _activeMonsterEffectSerial = EffectManager.Instance.Attach(Owner.gameObject, monsterEffect);
            }
        }

        /// <summary>
        /// Both shake helpers return the holder from CameraShaker so callers can keep it; the shake
        /// ids come from the static info.
        /// </summary>
        protected Shake.ShakeHolder DoHitCameraShake()
        {
            return CameraShaker.Instance.StartShake(_intergrateInfo.HitCameraShakeId);
        }

        protected Shake.ShakeHolder DoNoHitCameraShake()
        {
            return CameraShaker.Instance.StartShake(_intergrateInfo.NoHitCameraShakeId);
        }


        /// <summary>
        /// The default waits one frame and finishes; SummonerCounterTrap overrides it to run its
        /// volley.
        /// </summary>
        public virtual IEnumerator DoIntervalAction()
        {
            yield return null;
        }


        /// <summary>
        /// Tears everything down in a fixed order: the summoner faces forward, all three effects
        /// are detached, _remainTurn is zeroed for the TurnEnd call, and then the skill ends.
        /// </summary>
        public virtual void ForceEnd()
        {
            // If the owner or its container is missing, only SkillEnd runs, so listeners are still
            // notified.
            var summoner = Owner?.GetActorContainer()?.GetSummoner(Owner.Team);

            if (summoner == null)
            {
                SkillEnd();
                return;
            }
            summoner.RotateInSeconds(Quaternion.LookRotation(summoner.TowardDir), 0.5f);

            if (_activeMonsterEffectSerial != 0)
            {
                EffectManager.Instance.Detach(_activeMonsterEffectSerial);
            }

            if (_activeSummonerEffectSerial != 0)
            {
                EffectManager.Instance.Detach(_activeSummonerEffectSerial);
            }

            if (_intervalActionSummonerEffectSerial != 0)
            {
                EffectManager.Instance.Detach(_intervalActionSummonerEffectSerial);
                // Reset so the TurnEnd call below does not reuse this serial.
                _intervalActionSummonerEffectSerial = 0;
            }

            // TurnEnd then decrements the value to -1 on the owner's own team, so its expiry
            // branch runs.
            _remainTurn = 0;
            TurnEnd(Owner.Team);
            SkillEnd();
        }

        public virtual void UpdateAction(int frameCount)
        {
        }

        /// <summary>
        /// Applies every Arrive result whose frame has been reached. Results are assumed ordered by
        /// FrameCount, because the loop stops at the first future Arrive. The saved index is that of
        /// the last applied entry, so it is applied again on the next call.
        /// </summary>
        public virtual void UpdateMove(int frameCount)
        {
            // Example: with Arrive results at frames 3 and 7 and frameCount 5, the frame-3 actor
            // is moved, the index stays on that entry, and the loop returns at the frame-7 entry.
            for (int i = _moveResultIndex; i < _resultInfos.Count; i++)
            {
                var resultInfo = _resultInfos[i];

                // Non-Arrive entries are skipped without stopping the scan.
                if (resultInfo.Param.Key != SkillResultParameterType.Arrive)
                    continue;

                if (resultInfo.FrameCount > frameCount)
                    return;

                _moveResultIndex = i;
                // Entries without an actor still move the index forward.
                if (resultInfo.HitActor != null)
                    resultInfo.HitActor.transform.position = resultInfo.Position;
            }
        }

        /// <summary>
        /// Applies the shared flag rule below to this instance's cached static info.
        /// </summary>
        public virtual List<Actor> GetPickableActors(ActorContainer actorContainer, TeamType ownerTeam)
        {
            return GetPickableActorsDefault(_intergrateInfo, actorContainer, ownerTeam);
        }

        /// <summary>
        /// InstantSkillType is a bit flag set; each set bit adds its group, so a value with
        /// MyTeam_Monster and MyTeam_Summoner yields the allied monsters followed by the summoner.
        /// </summary>
        public static List<Actor> GetPickableActorsDefault(SkillInfo skillInfo, ActorContainer actorContainer, TeamType ownerTeam)
        {
            var actors = new List<Actor>();

            if ((skillInfo.InstantSkillType & InstantSkillType.MyTeam_Monster) != 0)
                actors.AddRange(actorContainer.GetMonsters(ownerTeam));

            if ((skillInfo.InstantSkillType & InstantSkillType.MyTeam_Summoner) != 0)
                actors.Add(actorContainer.GetSummoner(ownerTeam));

            // Enemy groups come from the opposite team. A type of None sets no bit, so the result
            // is an empty list.
            if ((skillInfo.InstantSkillType & InstantSkillType.Enemy_Monster) != 0)
                actors.AddRange(actorContainer.GetMonsters(Types.Helper.GetEnemyTeam(ownerTeam)));

            if ((skillInfo.InstantSkillType & InstantSkillType.Enemy_Summoner) != 0)
                actors.Add(actorContainer.GetSummoner(Types.Helper.GetEnemyTeam(ownerTeam)));

            return actors;
        }
    }
}
