/*
 * Holds the lobby's card catalogue as a singleton created on first access. Static actor and skill
 * data are turned once into MonsterModel, SummonerModel and SkillModel entries, and each one is
 * also added to the combined ElementList. Login data then fills in counts and levels. The lists
 * start empty and are built from OnSetData, so lookups return null until it has run. The same
 * object sits in a typed list and in ElementList, so a change made through either list is seen by
 * both.
 */
using System;
using System.Collections.Generic;
using Common.StaticData.Actor;
using Common.StaticInfo;
using Events;
using Net.WWW.Model;
using UI2.Lobby.Models;
using UI2.Lobby.Deck.View;

namespace UI2.Lobby.Deck
{
    public class DeckModel
    {
        private static DeckModel _instance;

        public List<MonsterModel> MonsterList = new List<MonsterModel>();
        
        public List<SkillModel> SkillList = new List<SkillModel>();
        
        public List<SummonerModel> SummonerList = new List<SummonerModel>();

        /// <summary>
        /// Union of the three typed lists, filled in the same pass as them; GetElementModel and the
        /// deck screen search it by id.
        /// </summary>
        public List<ElementModel> ElementList = new List<ElementModel>();
        
        /// <summary>
        /// Assigned from login data in OnSetData and null before that.
        /// </summary>
        public List<DeckInfo> DeckList;

        public int SelectDeckNo;

        public static DeckModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DeckModel();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Replaces the deck data on every call. An empty SkillList marks that the catalogue has
        /// not been built yet, so a repeated login refreshes counts and levels without adding
        /// duplicate entries.
        /// </summary>
        public void OnSetData(OnInitPlayerInfoParam param)
        {
            DeckList = param.LoginInfo.DeckList;
            SelectDeckNo = param.LoginInfo.PlayerInfo.UsingDeck;

            if (SkillList.Count == 0)
            {
                OnSetSdb();
            }

            List<MonsterCapsuleModel> monsterCapsuleModels = param.LoginInfo.MonsterList;
            // Each owned entry is matched against skills first and then monsters. Summoners are
            // not searched here, and an id found in neither list is ignored.
            for (int i = 0; i < monsterCapsuleModels.Count; i++)
            {
                SkillModel skillModel = SkillList.Find(x => x.Id == monsterCapsuleModels[i].Id);
                if (skillModel != null)
                {
                    skillModel.Count = monsterCapsuleModels[i].Count;
                    skillModel.Level = monsterCapsuleModels[i].Level;
                }
                else
                {
                    MonsterModel monsterModel = MonsterList.Find(x => x.Id == monsterCapsuleModels[i].Id);
                    if (monsterModel != null)
                    {
                        monsterModel.Count = monsterCapsuleModels[i].Count;
                        monsterModel.Level = monsterCapsuleModels[i].Level;
                    }
                }
            }
        }

        /// <summary>
        /// Skips hidden actors. Actor keys below 100 become summoners, except key 0, which is
        /// skipped. Every other key becomes a monster with level 0 and count 0.
        /// </summary>
        private void OnSetSdb()
        {
            List<int> summonerActorIds = new List<int>();
            Dictionary<int, ActorInfo>.ValueCollection ActorInfoValues = StaticInfoManager.Instance.ActorInfos.GetList();
            foreach (var actorInfo in ActorInfoValues)
            {
                if (actorInfo.IsHide)
                {
                    continue;
                }

                int actorKey = actorInfo.Key;
                if (actorKey < 100)
                {
                    if (actorKey == 0)
                    {
                        continue;
                    }
                    SummonerModel _summonerModel = new SummonerModel(actorKey);
                    SummonerList.Add(_summonerModel);
                    // Collects each summoner's SummonerSkillId rather than its actor key; the
                    // skill pass below checks skill ids against it.
                    summonerActorIds.Add(_summonerModel.SummonerSkillId);
                    ElementList.Add(_summonerModel);

                }
                else
                {
                    MonsterModel _monsterModel = new MonsterModel(actorKey, 0, 0);
                    MonsterList.Add(_monsterModel);
                    ElementList.Add(_monsterModel);
                }
            }

            // Skills are built after actors because the last constructor argument, true when the
            // skill id belongs to a summoner, needs the complete id list. Every skill is added,
            // whatever its IsUsable value.
            Dictionary<int, global::Common.StaticData.Skill.SkillInfo>.ValueCollection skillInfoValues = StaticInfoManager.Instance.SkillInfos.GetList();

            foreach (var skillInfo in skillInfoValues)
            {
                int skillKey = skillInfo.Key;
                SkillModel _skillModel = new SkillModel(skillKey, 0, 0, skillInfo.IsUsable, summonerActorIds.Contains(skillKey));
                SkillList.Add(_skillModel);
                ElementList.Add(_skillModel);
            }
        }

        public SkillModel GetSkill(int id)
        {
            // Each lookup returns the first model with the id, or null when none has it.
            return SkillList.Find(x => x.Id == id);
        }

        public MonsterModel GetMonster(int id)
        {
            return MonsterList.Find(x => x.Id == id);
        }
        public SummonerModel GetSummoner(int id)
        {
            return SummonerList.Find(x => x.Id == id);
        }

        public ElementModel GetElementModel(int id)
        {
            return ElementList.Find(x => x.Id == id);
        }

        /// <summary>
        /// Adds to the first list holding the id, in monster, skill, summoner order, and stops
        /// there. An unknown id changes nothing, and a negative count subtracts.
        /// </summary>
        public void OnAddCount(int id, int count)
        {
            MonsterModel monsterModel = MonsterList.Find(x => x.Id == id);
            if (monsterModel != null)
            {
                monsterModel.Count += count;
                return;
            }
            SkillModel skillModel = SkillList.Find(x => x.Id == id);
            if (skillModel != null)
            {
                skillModel.Count += count;
                return;
            }
            SummonerModel summonerModel = SummonerList.Find(x => x.Id == id);
            if (summonerModel != null)
            {
                summonerModel.Count += count;
                return;
            }
        }
    }
}
