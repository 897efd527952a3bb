/*
 * Drives a two-team arena through server messages and frame stepping to check how skills and shot
 * actions play out. Each test builds the arena with Start, delivers an ActiveInstanceSkillResult
 * or a ShotResult, runs frames until a frame count or condition is reached, then asserts HP, flags
 * and captured events. The Receiver registered in the constructor records MP, cool time, combo and
 * sling events so tests can check what was raised and when. Shots carry damage twice: as per-frame
 * entries and as the final HP in the monster sync. The tests check that HP changes at the listed
 * frame, not earlier, and ends at the synced value.
 */
using System.Collections.Generic;
using Common.Types;
using Controllers;
using Dratavex.Network.Protocol;
using Events;
using UnityEngine;
using Xunit;
using SkillResultInfo = Dratavex.Network.Protocol.SkillResultInfo;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Vector2 = Dratavex.Network.Protocol.Vector2;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    /// <summary>
    /// Skills cast on the arena from the server's results, and the combo, sling and projectile
    /// rules the actions rest on, with the shipped tables.
    /// </summary>
    public class SkillTests : ArenaTestBase
    {
        /// <summary>
        /// Serials used in the arena messages; Start gives the black team a monster and a partner
        /// and the white team one monster.
        /// </summary>
        private const int BlackSummoner = 1;
        private const int BlackMonster = 11;
        private const int BlackPartner = 12;
        private const int WhiteSummoner = 2;
        private const int WhiteMonster = 21;

        /// <summary>
        /// xUnit builds a new test class instance per test, so these lists start empty in every
        /// test.
        /// </summary>
        private readonly Receiver _events = new Receiver();

        public SkillTests()
        {
            // Registered before Start runs, so events raised while the arena and first turn are
            // set up are recorded too.
            EventSystem.Instance.Register(_events);
            // Only these two skill classes are registered, one per skill the tests cast: 10002 as
            // StatusDelta and 10003 as ChainFireBall.
            RegisterSkill<Skill.StatusDelta>("prefab/Skill/StatusDelta");
            RegisterSkill<Skill.ChainFireBall>("prefab/Skill/ChainFireBall");
        }

        /// <summary>
        /// The black monster (actor 101) sits at (0,-4) and the partner at (2,-2), both with 100
        /// HP. The white monster (actor 102) sits at (0,4). The chain slash test passes 102 so the
        /// partner uses that actor.
        /// </summary>
        private void Start(int partnerId = 103)
        {
            var arena = Arena(BlackSummoner, WhiteSummoner);
            arena.TeamBlack.Monsters.Add(Monster(BlackMonster, 101, TeamType.Black, 0, -4, 100));
            arena.TeamBlack.Monsters.Add(Monster(BlackPartner, partnerId, TeamType.Black, 2, -2, 100));
            arena.TeamBlack.Skills.Add(new ArenaInfo.Types.Skill { Id = 10002, Level = 1 });
            arena.TeamBlack.Skills.Add(new ArenaInfo.Types.Skill { Id = 10003, Level = 1 });
            arena.TeamWhite.Monsters.Add(Monster(WhiteMonster, 102, TeamType.White, 0, 4, 100));

            // Team, then arena, then the black monster's turn, so every Shot below is fired by the
            // turn's active monster.
            Deliver(new TeamInfo { Team = TeamType.Black });
            Deliver(arena);
            BeginTurn(Turn(TeamType.Black, BlackMonster));
        }

        /// <summary>
        /// Builds one result entry; the key goes over the wire as its int value and the position is
        /// left at zero.
        /// </summary>
        private static SkillResultInfo Result(int frame, int target, SkillResultParameterType key, string value)
        {
            return new SkillResultInfo
            {
                FrameCount = frame,
                TargetSerial = target,
                Param = new SkillResultInfo.Types.Parameter { Key = (int)key, Value = value },
                Position = new Vector2(),
            };
        }

        /// <summary>
        /// The black monster's shot: a short move up the field that stops by frame 20, with the
        /// white monster's HP as the server ends the turn with.
        /// </summary>
        private static ShotResult Shot(int whiteHp)
        {
            // The monster moves from (0,-4) at speed 10 and stops at (0,-1) on frame 20, matching
            // its sync entry below.
            var shot = new ShotResult { Pid = 1, MonsterSerial = BlackMonster };
            shot.Positions.Add(new ShotResult.Types.PositionInfo { FrameCount = 0, OwnerSerial = BlackMonster, Position = new Vector2 { X = 0, Y = -4 }, Direction = new Vector2 { X = 0, Y = 1 }, Speed = 10 });
            shot.Positions.Add(new ShotResult.Types.PositionInfo { FrameCount = 20, OwnerSerial = BlackMonster, Position = new Vector2 { X = 0, Y = -1 }, Direction = new Vector2 { X = 0, Y = 1 }, Speed = 0 });
            shot.MonsterSyncInfos.Add(Sync(BlackMonster, 0, -1, 100));
            // The white HP passed in is the turn's final value, for example 100 - 15 after a
            // single 15-damage combo hit.
            shot.MonsterSyncInfos.Add(Sync(WhiteMonster, 0, 4, whiteHp));
            return shot;
        }

        private void RunUntilFrame(int frame)
        {
            // Frame counts are absolute, so callers pass the frame numbers written in the
            // delivered messages.
            RunUntil(() => FrameController.Instance.FrameCount >= frame);
        }

        private static T RunningSkill<T>() where T : Skill.SkillImpl
        {
            // The true argument includes inactive children, so a skill is still found after it has
            // stopped doing.
            return GameObject.Find("Skills").GetComponentInChildren<T>(true);
        }

        [Fact]
        public void SkillCastFromTheServersResultBuffsItsTargetSpendsMpAndLastsUntilItsEndFrame()
        {
            Start();
            Assert.False(Actor(BlackMonster).IsStrongNormalHit);

            // The end frame is counted from the current frame, so the buff lasts 30 frames after
            // delivery whatever frame Start left off on.
            int endFrame = FrameController.Instance.FrameCount + 30;
            var result = new ActiveInstanceSkillResult { OwnerSerial = BlackMonster, SkillId = 10002, TargetSerial = BlackMonster, SkillSerial = 5 };
            result.Results.Add(Result(0, BlackMonster, SkillResultParameterType.Buff, "1"));
            result.Results.Add(Result(endFrame, BlackMonster, SkillResultParameterType.EndFrame, "0"));
            Deliver(result);
            RunFrames(2);

            var skill = RunningSkill<Skill.StatusDelta>();
            Assert.Equal(5, skill.Serial);
            Assert.True(Actor(BlackMonster).IsStrongNormalHit);
            Assert.False(Actor(WhiteMonster).IsStrongNormalHit);
            var spent = Assert.Single(_events.Mp, p => p.Reason == ChangeMpReason.ActiveSkill);
            // Written as 3 - 2: the MP left after the active skill's spend, raised once with
            // reason ActiveSkill.
            Assert.Equal(3 - 2, spent.Mp);
            Assert.Contains(_events.CoolTimes, p => p.SkillId == 10002 && p.CoolTime == 2);

            // The skill is still doing on the frame before its EndFrame entry and stops exactly on
            // that frame.
            RunUntilFrame(endFrame - 1);
            Assert.True(skill.IsDoing);
            RunUntilFrame(endFrame);
            Assert.False(skill.IsDoing);
        }

        [Fact]
        public void ComboActionActivatesOnThePartnerAtItsTouchFrameAndHitsOnItsDamageFrame()
        {
            Start();
            var shot = Shot(100 - 15);
            shot.ComboActionActivates.Add(new ShotResult.Types.ComboActionActivateInfo { FrameCount = 5, TargetSerial = BlackPartner });
            shot.ComboActionExtends.Add(new ShotResult.Types.ComboActionExtendInfo { FrameCount = 8, OwnerSerial = BlackPartner, Index = Common.Constants.Action.DoActionIndex, Position = new Vector2() });
            shot.ComboActionDamages.Add(new ShotResult.Types.ComboActionDamageInfo { FrameCount = 12, OwnerSerial = BlackPartner, Index = 0, TargetSerial = WhiteMonster, Damage = 15 });
            Deliver(shot);

            // Activation is listed at frame 5, so at frame 4 no combo event may have been raised
            // yet.
            RunUntilFrame(4);
            Assert.Empty(_events.Combos);
            RunUntilFrame(11);
            Assert.Equal(BlackPartner, Assert.Single(_events.Combos).Serial);
            // The combo is active by frame 11 but its hit is due at 12, so HP must still be full.
            Assert.Equal(100, Actor(WhiteMonster).Hp);
            RunUntilFrame(12);
            Assert.Equal(85, Actor(WhiteMonster).Hp);

            RunUntil(() => _sender.Sent.Exists(m => m is FinishTurn));
            // HP stays at 85 after the turn finishes: the synced HP agrees with the applied hit,
            // and the hit is not counted twice.
            Assert.Equal(85, Actor(WhiteMonster).Hp);
        }

        [Fact]
        public void ChainSlashDealsBothHitsDueOnItsLastFrame()
        {
            Start(102);
            var shot = Shot(100 - 15 - 10);
            shot.ComboActionActivates.Add(new ShotResult.Types.ComboActionActivateInfo { FrameCount = 5, TargetSerial = BlackPartner });
            shot.ComboActionExtends.Add(new ShotResult.Types.ComboActionExtendInfo { FrameCount = 8, OwnerSerial = BlackPartner, Index = Common.Constants.Action.DoActionIndex, Position = new Vector2() });
            shot.ComboActionDamages.Add(new ShotResult.Types.ComboActionDamageInfo { FrameCount = 12, OwnerSerial = BlackPartner, Index = 0, TargetSerial = WhiteMonster, Damage = 15 });
            shot.ComboActionDamages.Add(new ShotResult.Types.ComboActionDamageInfo { FrameCount = 12, OwnerSerial = BlackPartner, Index = 1, TargetSerial = WhiteMonster, Damage = 10 });
            Deliver(shot);

            // Both hits are listed for frame 12; the test only requires the 25 total by frame 20,
            // the shot's last position frame.
            RunUntilFrame(11);
            Assert.Equal(100, Actor(WhiteMonster).Hp);
            RunUntilFrame(20);
            Assert.Equal(75, Actor(WhiteMonster).Hp);
        }

        [Fact]
        public void SlingActionOnTheTouchedTargetDealsItsHitsAndTheRestWhenItsSlashEnds()
        {
            Start();
            var shot = Shot(100 - 25 - 5);
            shot.SlingActionActivates.Add(new ShotResult.Types.SlingActionActivateInfo { FrameCount = 10, TargetSerial = WhiteMonster });
            shot.SlingActionDamages.Add(new ShotResult.Types.SlingActionDamageInfo { FrameCount = 14, OwnerSerial = BlackMonster, Index = 0, TargetSerial = WhiteMonster, Damage = 25 });
            // This second hit is listed at frame 500, well after the turn should finish, to show
            // it is applied when the slash ends rather than at its frame.
            shot.SlingActionDamages.Add(new ShotResult.Types.SlingActionDamageInfo { FrameCount = 500, OwnerSerial = BlackMonster, Index = 1, TargetSerial = WhiteMonster, Damage = 5 });
            Deliver(shot);

            RunUntilFrame(13);
            // The sling event carries the shooter's serial, not the touched target's, and no
            // damage is applied before frame 14.
            Assert.Equal(BlackMonster, Assert.Single(_events.Slings).Serial);
            Assert.Equal(100, Actor(WhiteMonster).Hp);
            RunUntilFrame(14);
            Assert.Equal(75, Actor(WhiteMonster).Hp);

            RunUntil(() => _sender.Sent.Exists(m => m is FinishTurn));
            // The turn ends before frame 500, yet HP reaches 70, so the late 5-damage hit was
            // applied when the slash ended.
            Assert.True(FrameController.Instance.FrameCount < 500);
            Assert.Equal(70, Actor(WhiteMonster).Hp);
        }

        [Fact]
        public void SlashThatHitsNothingStillEndsAndTheTurnFinishes()
        {
            Start();
            var shot = Shot(100);
            // A sling on the white monster with no damage entries, and the synced HP unchanged at
            // 100.
            shot.SlingActionActivates.Add(new ShotResult.Types.SlingActionActivateInfo { FrameCount = 10, TargetSerial = WhiteMonster });
            Deliver(shot);

            RunUntilFrame(10);
            Assert.Equal(BlackMonster, Assert.Single(_events.Slings).Serial);
            RunUntil(() => _sender.Sent.Exists(m => m is FinishTurn));
            Assert.Equal(100, Actor(WhiteMonster).Hp);
        }

        /// <summary>
        /// Our summoner's fire ball, 40 damage on the white monster, once its projectile is on its way.
        /// </summary>
        private Skill.ChainFireBall FireBallInFlight()
        {
            Start();
            // Cast by the black summoner, not a monster; the Attack entry and the 40-damage entry
            // are both listed at frame 0.
            var result = new ActiveInstanceSkillResult { OwnerSerial = BlackSummoner, SkillId = 10003, TargetSerial = WhiteMonster, SkillSerial = 6 };
            result.Results.Add(Result(0, WhiteMonster, SkillResultParameterType.Attack, "0"));
            result.Results.Add(Result(0, WhiteMonster, SkillResultParameterType.Damage, "40"));
            Deliver(result);

            var skill = RunningSkill<Skill.ChainFireBall>();
            var projectile = skill.GetComponentInChildren<Projectile.HomingMissile>(true);
            // Runs until the projectile is more than one unit from the summoner, so it is known to
            // be in flight when returned.
            RunUntil(() => (projectile.transform.position - Actor(BlackSummoner).transform.position).magnitude > 1f);
            return skill;
        }

        [Fact]
        public void ProjectileDealsItsDamageOnlyOnReachingItsTarget()
        {
            var skill = FireBallInFlight();
            var projectile = skill.GetComponentInChildren<Projectile.HomingMissile>(true);
            // Damage is listed at frame 0, but HP is still 100 while the projectile flies.
            Assert.Equal(100, Actor(WhiteMonster).Hp);
            Assert.True(skill.IsDoing);

            RunUntil(() => !skill.IsDoing);
            Assert.Equal(60, Actor(WhiteMonster).Hp);
            // By the time the skill stops, HP is 60 and the projectile is within one unit of the
            // target, tying the hit to arrival.
            Assert.True((projectile.transform.position - Actor(WhiteMonster).transform.position).magnitude < 1f);
        }

        [Fact]
        public void ProjectileWhoseTargetIsGoneStillEndsItsSkill()
        {
            var skill = FireBallInFlight();
            // The target's game object is destroyed mid-flight; the skill must still stop doing.
            Object.Destroy(Actor(WhiteMonster).gameObject);

            RunUntil(() => !skill.IsDoing);
        }

        [Fact]
        public void InstantBuffSkillStacksItsBuffOnce()
        {
            Start();
            var result = new ActiveInstanceSkillResult { OwnerSerial = BlackMonster, SkillId = 10002, TargetSerial = BlackMonster, SkillSerial = 5 };
            result.Results.Add(Result(0, BlackMonster, SkillResultParameterType.Buff, "1"));
            result.Results.Add(Result(FrameController.Instance.FrameCount + 30, BlackMonster, SkillResultParameterType.EndFrame, "0"));
            Deliver(result);
            RunFrames(10);

            // Reads the private buff list through reflection: the actor's _buffCont BuffController
            // and its _buffs list.
            var buffs = Field<System.Collections.IList>(Field<BuffController>(Actor(BlackMonster), "_buffCont"), "_buffs");
            // Ten frames after a single Buff entry there is exactly one buff, and its StackCount
            // is 1.
            Assert.Equal(1, Field<int>(Assert.Single(buffs), "StackCount"));
        }

        private class Receiver
        {
            public readonly List<OnChangeMpParam> Mp = new List<OnChangeMpParam>();
            public readonly List<OnSkillCoolTimeChangeParam> CoolTimes = new List<OnSkillCoolTimeChangeParam>();
            public readonly List<OnComboActionActivateParam> Combos = new List<OnComboActionActivateParam>();
            public readonly List<OnSlingActionActivateParam> Slings = new List<OnSlingActionActivateParam>();

            [Event(EventAttributeType.OnChangeMp)]
            private void OnChangeMp(OnChangeMpParam param)
            {
                // Stores a fresh object with the two fields copied, so the record does not depend
                // on the param object after the call. The other handlers keep the object itself.
                Mp.Add(new OnChangeMpParam { Mp = param.Mp, Reason = param.Reason });
            }

            [Event(EventAttributeType.OnSkillCoolTimeChange)]
            private void OnSkillCoolTimeChange(OnSkillCoolTimeChangeParam param)
            {
                CoolTimes.Add(param);
            }

            [Event(EventAttributeType.OnComboActionActivate)]
            private void OnComboActionActivate(OnComboActionActivateParam param)
            {
                Combos.Add(param);
            }

            [Event(EventAttributeType.OnSlingActionActivate)]
            private void OnSlingActionActivate(OnSlingActionActivateParam param)
            {
                Slings.Add(param);
            }
        }
    }
}
