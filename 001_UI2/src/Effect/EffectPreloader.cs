/*
 * Warms the effect prefab cache before an arena starts. PreloadRoutine walks the black team, the
 * white team and the global effect table. For each monster, summoner or skill, it looks up static
 * info by id and collects, by reflection, every VAHeader reachable through public fields. Each
 * header's path info goes to EffectManager.Preload. The walk yields a frame whenever the cached
 * prefab count reaches a new multiple of LoadCountPerFrame. Every nested routine is started
 * through CoroutineManager and awaited in turn, so loading is sequential.
 */
namespace Effect
{
    using Dratavex.Network.Protocol;
    using Common.StaticData;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;

    public static class EffectPreloader
    {
        /// <summary>
        /// A frame is yielded each time the cached count lands on a new multiple of this value.
        /// </summary>
        private static readonly int LoadCountPerFrame = 10;
        /// <summary>
        /// Count seen after the previous header. It is static and shared by all nested routines,
        /// reset by PreloadRoutine, and logged as the total at the end.
        /// </summary>
        private static int _prevLoadedCount = 0;
        /// <summary>
        /// Elapsed time uses Time.time, so it is measured in scaled game time.
        /// </summary>
        public static IEnumerator PreloadRoutine(ArenaInfo info)
        {
            var startTime = Time.time;

            _prevLoadedCount = 0;
            yield return CoroutineManager.StartCoroutine(Preload(info.TeamBlack));
            yield return CoroutineManager.StartCoroutine(Preload(info.TeamWhite));
            yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(Common.StaticInfo.StaticInfoManager.Instance.EffectInfo)));

            var elapsed = Time.time - startTime;

            Debug.Log(string.Format("Preload end, LoadedCount : {0}, ElaspsedSeconds : {1}", _prevLoadedCount, elapsed));
        }

        /// <summary>
        /// Within a team, monsters load first, then the summoner, then skills. Ids of 0 and missing
        /// static entries are skipped by the routines below.
        /// </summary>
        public static IEnumerator Preload(ArenaInfo.Types.TeamContext team)
        {
            for (int i = 0; i < team.Monsters.Count; ++i)
            {
                yield return CoroutineManager.StartCoroutine(Preload(team.Monsters[i]));
            }

            yield return CoroutineManager.StartCoroutine(PreloadSummoner(team.Summoner));

            for (int i = 0; i < team.Skills.Count; ++i)
            {
                yield return CoroutineManager.StartCoroutine(Preload(team.Skills[i]));
            }
        }

        private static IEnumerator PreloadSummoner(ArenaInfo.Types.Monster summoner)
        {
            // A missing summoner or an id of 0 ends the routine without loading.
            if (summoner == null || summoner.Id == 0) { yield break; }

            var summonerInfo = Common.StaticInfo.StaticInfoManager.Instance.ActorInfos[summoner.Id];
            if (summonerInfo == null) { yield break; }

            yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(summonerInfo)));

            // The summoner's own effects load first. A summoner action or skill id of 0 means
            // there is none to load.
            if (summonerInfo.SummonerActionInfoId != 0)
            {
                var actionInfo = Common.StaticInfo.StaticInfoManager.Instance.SummonerActionInfos[summonerInfo.SummonerActionInfoId];
                if (actionInfo != null)
                {
                    yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(actionInfo)));
                }
            }

            if (summonerInfo.SummonerSkillId != 0)
            {
                var skillInfo = Common.StaticInfo.StaticInfoManager.Instance.SkillInfos[summonerInfo.SummonerSkillId];
                if (skillInfo != null)
                {
                    yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(skillInfo)));
                }
            }
        }

        private static IEnumerator Preload(ArenaInfo.Types.Monster monster)
        {
            if (monster == null || monster.Id == 0) { yield break; }

            var monsterInfo = Common.StaticInfo.StaticInfoManager.Instance.ActorInfos[monster.Id];
            if (monsterInfo == null) { yield break; }

            yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(monsterInfo)));

            // Combo and sling actions are loaded only when their ids are non-zero.
            if (monsterInfo.ComboActionInfoId != 0)
            {
                yield return CoroutineManager.StartCoroutine(PreloadComboAction(monsterInfo.ComboActionInfoId));
            }

            if (monsterInfo.SlingActionInfoId != 0)
            {
                yield return CoroutineManager.StartCoroutine(PreloadSlingAction(monsterInfo.SlingActionInfoId));
            }
        }

        private static IEnumerator PreloadComboAction(int id)
        {
            var comboActionInfo = Common.StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];
            if (comboActionInfo == null) { yield break; }

            yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(comboActionInfo)));
        }

        private static IEnumerator PreloadSlingAction(int id)
        {
            var slingActionInfo = Common.StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];
            if (slingActionInfo == null) { yield break; }
            
            yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(slingActionInfo)));
        }

        private static IEnumerator Preload(ArenaInfo.Types.Skill skill)
        {
            if (skill == null || skill.Id == 0) { yield break; }

            var skillInfo = Common.StaticInfo.StaticInfoManager.Instance.SkillInfos[skill.Id];
            if (skillInfo == null) { yield break; }
            
            yield return CoroutineManager.StartCoroutine(Preload(GetEffectList(skillInfo)));
        }

        /// <summary>
        /// Walks the collected headers and skips null entries, which AddEffectListRecursive keeps
        /// for unset fields.
        /// </summary>
        private static IEnumerator Preload(List<VAHeader> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                var header = list[i];
                if (header == null) { continue; }

                var loadedCount = EffectManager.Instance.Preload(header.GetValue());
                // Example with the value 10: counts of 9 then 10 yield after the second header. A
                // following header that adds nothing leaves 10, equal to the previous count, so
                // there is no second yield. A jump from 9 to 11 yields nothing.
                if (_prevLoadedCount != loadedCount && loadedCount % LoadCountPerFrame == 0)
                {
                    Debug.Log(string.Format("Effect Preload Count : {0}", loadedCount));

                    yield return null;
                }

                _prevLoadedCount = loadedCount;
            }
        }

        /// <summary>
        /// Flattens all VAHeader values reachable from info into a new list, which may include
        /// nulls.
        /// </summary>
        private static List<VAHeader> GetEffectList(object info)
        {
            var result = new List<VAHeader>();

            AddEffectListRecursive(info, result);

            return result;
        }

        /// <summary>
        /// Checks only public instance fields. A VAHeader field is taken as is, a list field has
        /// each element searched, and other class-typed fields are searched recursively. Value-type
        /// fields are ignored. The VAHeader test comes first, so a header's own fields are never
        /// searched.
        /// </summary>
        private static void AddEffectListRecursive(object info, List<VAHeader> result)
        {
            if (info == null) { return; }

            var type = info.GetType();
            var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);

            foreach (var f in fields)
            {
                if (f.FieldType == typeof(VAHeader))
                {
                    result.Add((VAHeader)f.GetValue(info));
                }
                else
                {
                    if (typeof(IList).IsAssignableFrom(f.FieldType))
                    {
                        object list = f.GetValue(info);
                        // A null list is skipped, and a null element returns at the top of the
                        // next call.
                        if (list == null) { continue; }
                        foreach (var o in (list as IList))
                        {
                            AddEffectListRecursive(o, result);
                        }
                    }
                    else if (f.FieldType.IsClass)
                    {
                        AddEffectListRecursive(f.GetValue(info), result);
                    }
                }
            }
        }
    }
}
