/*
 * Turns game events into platform achievement progress through
 * PlatformAchievementManager.Instance. Init must be called on the singleton before any handler can
 * run, because it registers the instance with the EventSystem, which dispatches to methods by
 * their Event attribute. Each achievement family is a list of NumericStep thresholds. Handlers
 * either report an absolute count against every threshold (monsters, skills, gold, elixir, level)
 * or add one to each threshold's stored count (kills). Welcome, win and lose are one-off Achieve
 * calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Common.Types;
using Events;

namespace Achievement
{
    /// <summary>
    /// One threshold of an achievement family: Number is the count that the helpers below treat as
    /// 100 percent, and Key is the achievement id passed to the platform manager.
    /// </summary>
    public class NumericStep
    {
        public int Number;
        public string Key;

        public NumericStep(int number, string key)
        {
            Number = number;
            Key = key;
        }
    }

    public class AchievementHandler
    {
        // Singleton
        private static AchievementHandler _instance;
        private AchievementHandler() { }

        /// <summary>
        /// Created on first read; the private constructor makes this the only way to get an
        /// instance.
        /// </summary>
        public static AchievementHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AchievementHandler();
                }

                return _instance;
            }
        }

        // NumericSteps
        List<NumericStep> _collectMonsterAcievements = new List<NumericStep>()
        {
            new NumericStep(10,     AchievementIds.achievement_collect_10_monsters),
            new NumericStep(15,     AchievementIds.achievement_collect_15_monsters),
        };

        /// <summary>
        /// Steps are listed in ascending Number; the single-step helpers below treat the first
        /// incomplete entry, as reported by the platform manager, as the current target.
        /// </summary>
        List<NumericStep> _collectSkillAcievements = new List<NumericStep>()
        {
            new NumericStep(10,     AchievementIds.achievement_collect_10_skills),
            new NumericStep(15,     AchievementIds.achievement_collect_15_skills),
        };

        List<NumericStep> _collectGoldAchievements = new List<NumericStep>()
        {
            new NumericStep(10000,   AchievementIds.achievement_collect_10000_gold),
            new NumericStep(100000,   AchievementIds.achievement_collect_100000_gold),
        };

        List<NumericStep> _collectElixirAchievements = new List<NumericStep>()
        {
            new NumericStep(10000,      AchievementIds.achievement_collect_10000_elixir),
            new NumericStep(100000,     AchievementIds.achievement_collect_100000_elixir),
        };

        List<NumericStep> _achivePlayerLevelAchievements = new List<NumericStep>()
        {
            new NumericStep(3,      AchievementIds.achievement_achieve_player_level_3),
            new NumericStep(5,      AchievementIds.achievement_achieve_player_level_5),
            new NumericStep(7,      AchievementIds.achievement_achieve_player_level_7),
        };

        List<NumericStep> _killMonsterAchievements = new List<NumericStep>()
        {
            new NumericStep(5,      AchievementIds.achievement_kill_5_monsters),
            new NumericStep(10,     AchievementIds.achievement_kill_10_monsters),
            new NumericStep(100,    AchievementIds.achievement_kill_100_monsters),
            new NumericStep(1000,   AchievementIds.achievement_kill_1000_monsters),
        };

        /// <summary>
        /// Registration is what lets the EventSystem find the Event-attributed handlers on this
        /// instance, so events sent before this call do not reach it.
        /// </summary>
        public void Init()
        {
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.Register(this);
        }

        /// <summary>
        /// Adds one to the current step only, the first step the manager reports as not complete.
        /// The count is rebuilt from the stored progress: a 10-step read back as 3 becomes 4 and is
        /// reported as 40 percent. When every step is complete the index equals steps.Count, so the
        /// early return also keeps the indexer below in range.
        /// </summary>
        static void IncreaseNumericStep(List<NumericStep> steps)
        {
            int goldStepIndex = PlatformAchievementManager.Instance.GetNumericAchieveStep(steps);

            if (goldStepIndex == steps.Count)
            {
                // completed all steps, then do not anything
                return;
            }

            NumericStep goldStep = steps[goldStepIndex];
            int currGold = PlatformAchievementManager.Instance.GetProgressNumber(goldStep.Key, goldStep.Number);
            int nextGold = currGold + 1;

            float nextPercent = (float)nextGold / (float)goldStep.Number;
            PlatformAchievementManager.Instance.SetProgress(goldStep.Key, nextGold, nextPercent * 100);
        }

        /// <summary>
        /// Adds one to every step, complete or not, so each threshold keeps its own counter. For
        /// example, the first kill turns 0 into 1 on every step, giving 20 percent for the 5-step
        /// and 10 percent for the 10-step. A completed step keeps counting, so its reported
        /// percentage can go past 100.
        /// </summary>
        static void IncreaseNumericStepAll(List<NumericStep> steps)
        {
            for (int i = 0; i < steps.Count; ++i)
            {
                NumericStep step = steps[i];

                int prevNum = PlatformAchievementManager.Instance.GetProgressNumber(step.Key, step.Number);
                int nextNum = prevNum + 1;

                float nextPercent = (float)nextNum / (float)step.Number;
                PlatformAchievementManager.Instance.SetProgress(step.Key, nextNum, nextPercent * 100);
            }
        }

        /// <summary>
        /// Reports an absolute value against the current step only. For example, 12 collected with
        /// the 10-step complete goes to the 15-step as 80 percent.
        /// </summary>
        static void ProcessNumericStep(List<NumericStep> steps, int number)
        {
            int stepIndex = PlatformAchievementManager.Instance.GetNumericAchieveStep(steps);

            if (stepIndex == steps.Count)
            {
                // completed all steps, then do not anything
                return;
            }

            PlatformAchievementManager.Instance.SetProgress(
                steps[stepIndex].Key,
                number,
                ((float)number / (float)steps[stepIndex].Number) * 100);
        }

        /// <summary>
        /// Reports the same absolute value to every step, so the percentage can go past 100. For
        /// example, gold 25000 gives 250 for the 10000 step and 25 for the 100000 step.
        /// </summary>
        static void ProcessNumericStepAll(List<NumericStep> steps, int number)
        {
            for (int i = 0; i < steps.Count; ++i)
            {
                NumericStep ns = steps[i];
                PlatformAchievementManager.Instance.SetProgress(
                    ns.Key,
                    number,
                    ((float)number / (float)ns.Number) * 100);
            }
        }

        /// <summary>
        /// Grants the welcome achievement each time this event arrives, including after an empty
        /// platform list.
        /// </summary>
        [Event(EventAttributeType.OnPlatformAchievementLoaded)]
        public void OnPlayformAchievementLoaded(EventParamType param)
        {
            PlatformAchievementManager.Instance.Achieve(AchievementIds.achievement_hello);
        }

        /// <summary>
        /// Counts owned entries, meaning those with nonzero Count and Level. A monster must also
        /// have an ActorInfo of type Monster, while a skill only needs a SkillInfo entry. Missing
        /// deck data logs an error and reports nothing.
        /// </summary>
        [Event(EventAttributeType.OnOpenCube)]
        public void OnOpenCube(OnOpenCubeParam param)
        {
            if (UI2.Lobby.Deck.DeckModel.Instance == null ||
                UI2.Lobby.Deck.DeckModel.Instance.MonsterList == null ||
                UI2.Lobby.Deck.DeckModel.Instance.SkillList == null)
            {
                Debug.LogError("DeckModel or MonsterList or SkillList is null!");
                return;
            }

            int monsterCount = 0;
            for (int i = 0; i < UI2.Lobby.Deck.DeckModel.Instance.MonsterList.Count; ++i)
            {
                UI2.Lobby.Models.MonsterModel model = UI2.Lobby.Deck.DeckModel.Instance.MonsterList[i];

                if (model.Count == 0 || model.Level == 0)
                {
                    continue;
                }

                if (Common.StaticInfo.StaticInfoManager.Instance.ActorInfos.Exist(model.Id))
                {
                    Common.StaticData.Actor.ActorInfo info = Common.StaticInfo.StaticInfoManager.Instance.ActorInfos[model.Id];

                    if (info.Type == Common.Types.ActorType.Monster)
                    {
                        ++monsterCount;
                    }
                }
            }

            int skillCount = 0;
            for (int i = 0; i < UI2.Lobby.Deck.DeckModel.Instance.SkillList.Count; ++i)
            {
                UI2.Lobby.Models.SkillModel model = UI2.Lobby.Deck.DeckModel.Instance.SkillList[i];

                if (model.Count == 0 || model.Level == 0)
                {
                    continue;
                }

                if (Common.StaticInfo.StaticInfoManager.Instance.SkillInfos.Exist(model.Id))
                {
                    ++skillCount;
                }
            }

            ProcessNumericStepAll(_collectMonsterAcievements, monsterCount);
            ProcessNumericStepAll(_collectSkillAcievements, skillCount);
        }

        /// <summary>
        /// The values are current totals, not deltas, so every change reports the whole amount
        /// again to every step.
        /// </summary>
        [Event(EventAttributeType.OnChangeNumericPlayerInfo)]
        public void OnChangeNumericPlayerInfo(OnChangeNumericPlayerInfoParam param)
        {
            // gold
            ProcessNumericStepAll(_collectGoldAchievements, param.NumericPlayerInfo.Gold);

            // elixir
            ProcessNumericStepAll(_collectElixirAchievements, param.NumericPlayerInfo.Elixir);

            // player level
            ProcessNumericStepAll(_achivePlayerLevelAchievements, param.NumericPlayerInfo.Level);
        }

        /// <summary>
        /// MatchType is tested as a flag set. An exact INDIVIDUAL value, or any value with the TEAM
        /// bit, counts as PVP; any other match type makes the kill and result handlers do nothing.
        /// </summary>
        bool IsPVPMatch
        {
            get
            {
                return (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == ArenaMatchType.INDIVIDUAL)
                    || ((Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType & ArenaMatchType.TEAM) != 0);
            }
        }

        /// <summary>
        /// A death counts as a kill only when the dead unit is outside the local player's team and
        /// the match is PVP; each such death adds one to every kill threshold.
        /// </summary>
        [Event(EventAttributeType.OnDead)]
        public void OnDead(OnDeadParam param)
        {
            if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsOurTeam(param.Team))
            {
                return;
            }

            if (!IsPVPMatch)
            {
                return;
            }

            IncreaseNumericStepAll(_killMonsterAchievements);
        }

        /// <summary>
        /// A stage outside PVP awards neither win nor lose.
        /// </summary>
        [Event(EventAttributeType.OnStageResult)]
        public void OnStageResult(OnStageResultParam param)
        {
            if (!IsPVPMatch)
            {
                return;
            }

            if (param.IsWin)
            {
                // win achievement
                PlatformAchievementManager.Instance.Achieve(AchievementIds.achievement_win);
            }
            else
            {
                // lose achievement
                PlatformAchievementManager.Instance.Achieve(AchievementIds.achievement_lose);
            }
        }
    }
}
