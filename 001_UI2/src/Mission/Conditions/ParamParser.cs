/*
 * Provides extension methods that read one typed value from a condition's parameter list. Each
 * getter finds the first parameter of the requested type through Find, which throws when there is
 * none, and then parses its text.
 */
using System.Collections.Generic;
using Common.Types;
using Common.StaticData.Mission;

namespace Mission.Conditions
{
    public static class ParamParser
    {
        private static ConditionParam Find(List<ConditionParam> param, ConditionParamType type)
        {
            var condition = param.Find(p => p.Type == type);
            if (condition == null)
                throw new System.Exception(string.Format("Param not found, type : {0}", type));

            return condition;
        }

        public static int GetInt(this List<ConditionParam> param, ConditionParamType type)
        {
            ConditionParam condition = Find(param, type);
            // int.Parse uses the current culture and throws on text that is not an integer.
            return int.Parse(condition.Value);
        }

        public static string GetString(this List<ConditionParam> param, ConditionParamType type)
        {
            ConditionParam condition = Find(param, type);
            return condition.Value;
        }

        public static TeamType GetTeam(this List<ConditionParam> param)
        {
            ConditionParam condition = Find(param, ConditionParamType.Team);
            // Enum.Parse is case-sensitive here, so the text must exactly match a TeamType member
            // name or be a numeric value.
            return (TeamType)System.Enum.Parse(typeof(TeamType), condition.Value);
        }

        public static float GetFloat(this List<ConditionParam> param, ConditionParamType type)
        {
            ConditionParam condition = Find(param, type);
            // The invariant culture fixes the decimal separator, so 1.5 parses as 1.5 on any
            // device locale.
            return float.Parse(condition.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static bool GetBool(this List<ConditionParam> param, ConditionParamType type)
        {
            ConditionParam condition = Find(param, type);
            // bool.Parse accepts only true or false, ignoring case and surrounding whitespace.
            return bool.Parse(condition.Value);
        }
    }
}
