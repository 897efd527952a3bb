/*
 * Declares the contract for loading and showing achievements, unlocking one by key and reporting
 * numeric progress, plus an enum naming two local achievement kinds.
 */
using System.Collections.Generic;
using Common.Types;

namespace Achievement
{
    public interface IAchievementController
    {
        void LoadAchievements();
        void ShowAchievementBoard();
        int GetNumericAchieveStep(List<NumericStep> steps);
        int GetProgressNumber(string key, int maxValue);
        void Achieve(string key);
        /// <summary>
        /// Progress is passed both as a raw number and as a percentage, so callers must supply
        /// both.
        /// </summary>
        void SetProgress(string key, int number, double progressPercentage);
    }

    public enum LocalAchievementType
    {
        MysticOrb,
        TierLeague
    }
}
