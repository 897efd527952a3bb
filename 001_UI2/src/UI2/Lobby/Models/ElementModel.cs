/*
 * Plain data records for collectable elements: a base with shared fields and three subclasses
 * whose constructors fill those fields by id from static info tables. Monsters and summoners read
 * the actor table, and skills read the skill table. Each constructor also sets Type to its own
 * element kind.
 */
using UnityEngine;
using Common.Types;
using Common.StaticInfo;
using DynamicInfo;


namespace UI2.Lobby.Models
{
    public class ElementModel
    {
        public int Level;
        public int Count;
        public int Id;
        public ElementType Type;
        public bool IsHide;
        public bool IsUsable;
        public string NameStr;
        public int MinimumArena;
        public MonsterGrade Grade;
        /// <summary>
        /// Only SkillModel assigns this, so it stays 0 for monsters and summoners.
        /// </summary>
        public int UseingCost;
    }

    public class MonsterModel : ElementModel
    {
        public MonsterModel(int id, int level, int count)
        {
            Id = id;
            Level = level;
            Count = count;
            Type = ElementType.Monsetr;
            var info = StaticInfoManager.Instance.ActorInfos[id];
            IsHide = info.IsHide;
            IsUsable = info.IsUsable;
            NameStr = info.CharacterName.GetValue();
            MinimumArena = info.MinimumArena;
            Grade = info.MonsterGrade;
        }
    }

    public class SkillModel : ElementModel
    {
        public bool IsSummonerSkill;
        public int OwnerActorId;

        public SkillModel(int id, int level, int count, bool isUsable, bool isSummonerSkill = false)
        {
            Id = id;
            Level = level;
            Count = count;
            Type = ElementType.Skill;
            IsSummonerSkill = isSummonerSkill;
            // Usability comes from the caller here, while the monster and summoner constructors
            // take it from static info.
            IsUsable = isUsable;
            var info = StaticInfoManager.Instance.SkillInfos[id];
            IsHide = info.IsHide;
            NameStr = info.Name.GetValue();
            MinimumArena = info.MinimumArena;
            Grade = info.SkillGrade;
            UseingCost = info.UsingCost;
            OwnerActorId = info.OwnerActorId;
        }
    }

    public class SummonerModel : ElementModel
    {
        public int SummonerSkillId;

        public SummonerModel(int id)
        {
            Id = id;
            // Summoners always start at level 1, and Count is left at its default of 0.
            Level = 1;
            Type = ElementType.Summoner;
            var info = StaticInfoManager.Instance.ActorInfos[id];
            IsHide = info.IsHide;
            IsUsable = info.IsUsable;
            NameStr = info.CharacterName.GetValue();
            MinimumArena = info.MinimumArena;
            Grade = info.MonsterGrade;
            // Links the summoner to its skill entry in the skill table.
            SummonerSkillId = info.SummonerSkillId;
        }
    }
}
