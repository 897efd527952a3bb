using System.Collections.Generic;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;

namespace Controllers
{
    /// <summary>
    /// The buffs on one actor. A buff lasts its AliveTurn turns of the owner's team; adding it
    /// again stacks onto it and renews its turns, or with isReset starts it over. A buff that
    /// raises a kind of damage makes that attack strong, as strong mode does for all of them.
    /// </summary>
    public class BuffController
    {
        private class Buff
        {
            public BuffInfo Info;
            public int Level;
            public int StackCount;
            public int RemainTurn;
        }

        private readonly Actor _owner;
        private readonly List<Buff> _buffs = new List<Buff>();
        private bool _isStrongMode;

        public BuffController(Actor owner)
        {
            _owner = owner;
        }

        public void AddBuff(string buffId, int level, int stackCount, bool isReset)
        {
            var info = StaticInfoManager.Instance.BuffInfos[buffId];
            var buff = _buffs.Find(b => b.Info.Id == buffId);

            if (buff == null)
            {
                buff = new Buff { Info = info };
                _buffs.Add(buff);
            }
            else if (!isReset)
            {
                stackCount += buff.StackCount;
            }

            buff.Level = level;
            buff.StackCount = stackCount;
            buff.RemainTurn = info.AliveTurn;
        }

        public void TurnEnd(TeamType currentTurn)
        {
            if (currentTurn != _owner.Team)
                return;

            for (int i = 0; i < _buffs.Count; ++i)
                _buffs[i].RemainTurn--;

            _buffs.RemoveAll(b => b.RemainTurn <= 0);
        }

        public void SetStrongMode(bool active)
        {
            _isStrongMode = active;
        }

        public bool IsStrongNormalHit()
        {
            return _isStrongMode || HasBuff(StatusType.NormalDamageRate, StatusType.AddNormalDamageToMonster, StatusType.AddNormalDamageToSummoner);
        }

        public bool IsStrongComboAction()
        {
            return _isStrongMode || HasBuff(StatusType.ComboDamageRate, StatusType.ComboDamageToMonster, StatusType.ComboDamageToSummoner);
        }

        public bool IsStrongSlingAction()
        {
            return _isStrongMode || HasBuff(StatusType.SlingActionDamageRate, StatusType.SlingActionDamageToMonster, StatusType.SlingActionDamageToSummoner);
        }

        private bool HasBuff(params StatusType[] types)
        {
            return _buffs.Exists(b => b.Info.TypeList.Exists(t => System.Array.IndexOf(types, t) >= 0));
        }
    }
}
