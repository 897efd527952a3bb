/*
 * Collects per-match statistics in static fields and prints them to the Unity console.
 * OnArenaStart stamps the start time and clears the counters and the dead list, so it must run
 * before the other callbacks of a match. OnTurnChanged and OnMonsterDead accumulate data while the
 * match runs, and OnArenaEnd stamps the end time that Log subtracts from the start time. Log then
 * splits the recorded deaths by team and reports a count for each size class.
 */
using Common.Types;
using DynamicInfo;
using UnityEngine;
using Utility;

namespace Logger
{
    public static class ArenaLogger
    {
        /// <summary>
        /// Both stamps come from Time.time, so the played duration is measured in scaled game
        /// seconds.
        /// </summary>
        private static float _startTime = 0.0f;
        private static float _endTime = 0.0f;

        private static int _myTurnCount = 0;
        private static int _totalTurnCount = 0;

        private static System.Collections.Generic.List<Actor> _deadMonsters = new System.Collections.Generic.List<Actor>();

        public static void OnArenaStart()
        {
            _startTime = Time.time;

            _myTurnCount = 0;
            _totalTurnCount = 0;

            _deadMonsters.Clear();
        }

        public static void OnArenaEnd()
        {
            _endTime = Time.time;
        }

        public static void OnTurnChanged(TeamType team)
        {
            // Every turn change adds to the total, but only changes to the local player's team add
            // to the player's count. For example, four changes alternating between teams give a
            // player count of 2 and a total of 4.
            if (SingletonMonoBehaviour<MyInfo>.Instance.Team == team)
                _myTurnCount++;

            _totalTurnCount++;
        }

        public static void OnMonsterDead(Actor monster)
        {
            // Summoners are left out, so the dead list and the size counts cover only non-summoner
            // actors.
            if (monster.IsSummoner)
                return;

            _deadMonsters.Add(monster);
        }

        public static void Log()
        {
            // TimeSpan formatting prints an elapsed 75.5 seconds as 00:01:15.5000000.
            Debug.Log("Played Time : " + System.TimeSpan.FromSeconds((double)(_endTime - _startTime)));
            Debug.Log("My team : " + SingletonMonoBehaviour<MyInfo>.Instance.Team.ToString());

            Debug.Log(string.Format("My turn count : {0}, Total turn count : {1}", _myTurnCount, _totalTurnCount));

            var myMonsters = _deadMonsters.FindAll(mon => mon.Team == TeamType.Black);
            var otherMonsters = _deadMonsters.FindAll(mon => mon.Team == TeamType.White);

            LogDeadMonsters(TeamType.Black, myMonsters);
            LogDeadMonsters(TeamType.White, otherMonsters);
        }

        private static void LogDeadMonsters(TeamType team, System.Collections.Generic.List<Actor> monsters)
        {
            string str = string.Empty;
            // Each size is counted in its own pass over the list. An actor whose size is none of
            // the three appears in no count.
            var smallCount = monsters.FindAll(m => m.Info.ActorInfo.PusingInfo.SizeType == Common.Types.SizeType.Small).Count;
            var mediumCount = monsters.FindAll(m => m.Info.ActorInfo.PusingInfo.SizeType == Common.Types.SizeType.Medium).Count;
            var largeCount = monsters.FindAll(m => m.Info.ActorInfo.PusingInfo.SizeType == Common.Types.SizeType.Large).Count;

            str += string.Format("Small size dead count : {0}, ", smallCount);
            str += string.Format("Medium size dead count : {0}, ", mediumCount);
            str += string.Format("Large size dead count : {0}", largeCount);

            Debug.Log(string.Format("[{0} dead list] {1}", team, str));
        }
    }
}
