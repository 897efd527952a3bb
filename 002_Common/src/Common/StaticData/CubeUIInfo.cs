/*
 * Display data for one cube grade. It is keyed by Grade, so each ConsumeGrade maps to a single
 * entry.
 */
using System;
using Common.Locale;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public class CubeUIInfo : IStaticData<ConsumeGrade>
    {
        public ConsumeGrade Grade;
        public LocaleType Name;
        public VAHeader MakeEffectPathHeader;
        public int MinCardKindCount;

        public ConsumeGrade Key { get { return Grade; } }
    }
}
