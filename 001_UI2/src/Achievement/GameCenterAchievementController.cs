/*
 * Keeps a local cache of Game Center achievement percentages and answers progress queries from it.
 * Initialize loads once: LoadAchievements fills the cache from Social.LoadAchievements and then
 * sends OnPlatformAchievementLoaded, so listeners should read progress only after that event.
 * Achieve and SetProgress change the cache. Callers pass game-side keys, which become cache ids by
 * adding a "grp." prefix and removing hyphens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

using Events;

namespace Achievement
{
    public class GameCenterAchievementController : IAchievementController
    {
        bool _initialized = false;

        readonly string LogPrefix = "[PlatformAchievement]";

        /// <summary>
        /// Percent complete per id, as loaded from Social or set locally; the step search treats
        /// 100 or more as complete.
        /// </summary>
        Dictionary<string, double> _progressValues = new Dictionary<string, double>();

        public GameCenterAchievementController() { }

        public void Initialize()
        {
            Debug.Log(string.Format("{0}Initialize", LogPrefix));

            // The log line above prints on every call, but only the first call loads.
            if (_initialized)
            {
                return;
            }

            _initialized = true;

            LoadAchievements();
        }

        void Log(string str)
        {
            Debug.Log(str);
        }

        /// <summary>
        /// Before Initialize has run, errors are written at normal log level instead of as errors.
        /// </summary>
        void LogError(string str)
        {
            if (_initialized)
            {
                Debug.LogError(str);
            }
            else
            {
                Debug.Log(str);
            }
        }

        public void LoadAchievements()
        {
            Log(string.Format("{0}Try Load Achievements, user authenticated : {1}", LogPrefix, UnityEngine.Social.localUser.authenticated));

            // The descriptions are only logged; nothing from them is cached.
            UnityEngine.Social.LoadAchievementDescriptions(delegate (IAchievementDescription[] descriptions)
            {
                Log(string.Format("{0}AchievementDescription list :", LogPrefix));

                foreach (IAchievementDescription desc in descriptions)
                {
                    Debug.Log(string.Format("{0} AchievementDescription : {1}, Id : {2}, Title : {3}, ", LogPrefix, desc, desc.id, desc.title) +
                        string.Format("Desc1 : {0}, Desc2 : {1}", desc.achievedDescription, desc.unachievedDescription));
                }
            });

            UnityEngine.Social.LoadAchievements(delegate (IAchievement[] achievements)
            {
                Log(string.Format("{0}Achievement list :", LogPrefix));

                // With an empty list the loaded event is still sent, so handlers waiting for it,
                // such as the welcome award, run.
                if (achievements.Length == 0)
                {
                    Log(string.Format("{0}No Achievements.", LogPrefix));

                    Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnPlatformAchievementLoaded, new EventParamType());

                    return;
                }

                foreach (IAchievement achievement in achievements)
                {
                    Log(string.Format("{0}Achievement loaded, {1}", LogPrefix, achievement));

                    // Assigning replaces an id that is already present, for example when this is
                    // called again after Initialize.
                    _progressValues[achievement.id] = achievement.percentCompleted;
                }

                // NOTE : After achievement received, Fire event.

                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnPlatformAchievementLoaded, new EventParamType());

                LogAchievements();
            });
        }

        public void ShowAchievementBoard()
        {
            UnityEngine.Social.ShowAchievementsUI();

            LogAchievements();
        }

        public void LogAchievements()
        {
            Log(string.Format("{0}Start write logs...", LogPrefix));

            foreach (KeyValuePair<string, double> elem in _progressValues)
            {
                Log(string.Format("{0}{1} progress : {2}", LogPrefix, elem.Key, elem.Value));
            }
        }

        /// <summary>
        /// Returns the index of the first step whose id is missing or below 100, or steps.Count
        /// when every step is at 100 or more. For example, a 10-step at 100 and a 15-step at 40
        /// give index 1.
        /// </summary>
        public int GetNumericAchieveStep(List<NumericStep> steps)
        {
            for (int index = 0; index < steps.Count; ++index)
            {
                NumericStep step = steps[index];
                int number = step.Number;
                string key = GetPlatformDependentKey(step.Key);

                if (!_progressValues.ContainsKey(key))
                {
                    Log(string.Format("{0}No {1} progressValue.", LogPrefix, step.Key));
                    return index;
                }

                double progressValue = _progressValues[key];

                if (progressValue >= 100)
                {
                    continue;
                }

                return index;
            }

            return steps.Count;
        }

        /// <summary>
        /// Turns the cached percentage back into a count against maxValue, rounded to the nearest
        /// integer: 30 percent of 10 gives 3. A missing id gives 0.
        /// </summary>
        public int GetProgressNumber(string key, int maxValue)
        {
            key = GetPlatformDependentKey(key);
            if (!_progressValues.ContainsKey(key))
            {
                return 0;
            }

            double progressValue = _progressValues[key];

            return Mathf.RoundToInt((float)(progressValue / 100 * maxValue));
        }

        /// <summary>
        /// Marks the achievement complete in the cache only. An unknown id is first added at 0 and
        /// then set to 100.
        /// </summary>
        public void Achieve(string key)
        {
            key = GetPlatformDependentKey(key);
            if (!_progressValues.ContainsKey(key))
            {
                Log(string.Format("{0}No {1} progressValue.", LogPrefix, key));
                _progressValues.Add(key, 0);
            }

            _progressValues[key] = 100;
        }

        /// <summary>
        /// For example, "a-b" becomes "grp.ab".
        /// </summary>
        string GetPlatformDependentKey(string key)
        {
            return "grp." + key.Replace("-", string.Empty);
        }

        /// <summary>
        /// The value is first stored under the key as passed and then under the prefixed id. A
        /// missing prefixed entry starts at 0 and takes the new percentage. Once the prefixed entry
        /// reaches 100 it keeps its value, whatever later calls pass.
        /// </summary>
        public void SetProgress(string key, int number, double progressPercentage)
        {
            Log(string.Format("{0}Try set progress, key : {1}, number : {2}, progress : {3}", LogPrefix, key, number, progressPercentage));

            _progressValues[key] = progressPercentage;

            key = GetPlatformDependentKey(key);

            if (!_progressValues.ContainsKey(key))
            {
                Log(string.Format("{0}No {1} progressValue.", LogPrefix, key));
                _progressValues.Add(key, 0);
            }

            if (_progressValues[key] >= 100)
            {
                return;
            }

            _progressValues[key] = progressPercentage;
        }
    }
}
