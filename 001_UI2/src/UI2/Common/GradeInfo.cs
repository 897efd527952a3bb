/*
 * Lazily created lookup from each of four monster grades to a display colour and a localized name,
 * built once on first Instance access.
 */
using Common.Types;
using UI2.Lobby;
using System.Collections.Generic;
using UnityEngine;

namespace UI2.Common {
    /// <summary>
    /// Plain holder for one grade's colour, name and grade value.
    /// </summary>
    public class GradeModel {
        public Color32 Color;
        public string Name;
        public MonsterGrade Grade;

        public GradeModel(Color32 color, string name, MonsterGrade grade) {
            Color = color;
            Name = name;
            Grade = grade;
        }
    }

    public class GradeInfo {
        private Dictionary<MonsterGrade, GradeModel> GradeList = new Dictionary<MonsterGrade, GradeModel>();
        private static GradeInfo _instance;
        /// <summary>
        /// Names are read from Localizing at construction, so the singleton keeps whatever language
        /// was active at that moment.
        /// </summary>
        public GradeInfo() {

            var common = new GradeModel(UIStaticInfo.Instance.GRADE_COMMON_COLOR, Localizing.Instance.Grade_Common.GetValue(), MonsterGrade.Common);
            GradeList.Add(MonsterGrade.Common, common);

            var rare = new GradeModel(UIStaticInfo.Instance.GRADE_RARE_COLOR, Localizing.Instance.Grade_Rare.GetValue(), MonsterGrade.Rare);
            GradeList.Add(MonsterGrade.Rare, rare);

            var epic = new GradeModel(UIStaticInfo.Instance.GRADE_EPIC_COLOR, Localizing.Instance.Grade_Epic.GetValue(), MonsterGrade.Epic);
            GradeList.Add(MonsterGrade.Epic, epic);

            var legendary = new GradeModel(UIStaticInfo.Instance.GRADE_LEGNDARY_COLOR, Localizing.Instance.Grade_Legendary.GetValue(), MonsterGrade.Legendary);
            GradeList.Add(MonsterGrade.Legendary, legendary);
        }

        public static GradeInfo Instance {
            get {
                if (_instance == null) {
                    _instance = new GradeInfo();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Indexing the dictionary throws KeyNotFoundException for any grade other than Common,
        /// Rare, Epic and Legendary.
        /// </summary>
        public GradeModel GetInfo(MonsterGrade grade) {
            return GradeList[grade];
        }
    }
}
