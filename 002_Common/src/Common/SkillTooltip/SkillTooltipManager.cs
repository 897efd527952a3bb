/*
 * Caches one tooltip object per (skillId, level, isMono) key in a lazily created singleton. On the
 * first use of a key, both public getters build a tooltip through Helper.MakeSkillTooltipInstance
 * and call Init on it. After that they answer from the cached object.
 */
using System;
using System.Collections.Generic;
using Common.Types;

namespace Common.SkillTooltip {
    public class SkillTooltipManager {
        private static SkillTooltipManager _instance;

        /// <summary>
        /// The Tuple key compares all three parts by value, so (5, 2, true) and (5, 2, false) are
        /// separate entries.
        /// </summary>
        private Dictionary<Tuple<int, int, bool>, ISkillTooltip> tooltips;

        public static SkillTooltipManager Instance
        {
            get {
                // Init has to run before any use, because the dictionary is created there rather
                // than in a constructor.
                if (_instance == null) {
                    _instance = new SkillTooltipManager();
                    _instance.Init();
                }

                return _instance;
            }
        }

        public void Init()
        {
            tooltips = new Dictionary<Tuple<int, int, bool>, ISkillTooltip>();
        }

        public List<KeyValuePair<SkillTooltipType, float>> GetTooltipNumbers(int skillId, int level, bool isMono)
        {
            var key = new Tuple<int, int, bool>(skillId, level, isMono);
            if (!tooltips.ContainsKey(key)) {
                var tooltip = Helper.MakeSkillTooltipInstance(skillId, level, isMono);
                // A null from the factory is returned as null and not cached, so the factory runs
                // again on the next request for that key.
                if (tooltip == null)
                    return null;
                
                tooltip.Init();
                tooltips.Add(key, tooltip);
            }

            return tooltips[key].GetToolTipNumbers();
        }
        
        /// <summary>
        /// Shares the cache with GetTooltipNumbers, so whichever getter runs first for a key
        /// creates and initialises the tooltip for both.
        /// </summary>
        public List<KeyValuePair<SkillTooltipType, List<int>>> GetIntegerList(int skillId, int level, bool isMono)
        {
            var key = new Tuple<int, int, bool>(skillId, level, isMono);
            if (!tooltips.ContainsKey(key)) {
                var tooltip = Helper.MakeSkillTooltipInstance(skillId, level, isMono);
                if (tooltip == null)
                    return null;
                
                tooltip.Init();
                tooltips.Add(key, tooltip);
            }

            return tooltips[key].GetIntegerList();
        }
    }
}
