using System;
using Common.Types;
using DynamicInfo;
using Events;

namespace Controllers
{
    /// <summary>
    /// HP and shield of one actor. Damage is taken from the shield first, and HP stays between 0
    /// and the max. Reaching 0 only marks the actor dead: its death is handled at the turn end
    /// through ProcessDead, except a death brought by a server sync, which the actor handles at
    /// once. Each change is sent to the UI, summoners' under their own events.
    /// </summary>
    public class HpController
    {
        private readonly Actor _owner;
        private bool _isDeadProcessed;

        public int Hp { get; private set; }
        public int Shield { get; private set; }

        public HpController(Actor owner)
        {
            _owner = owner;
            _owner.OnRevive += (revivedActor, hpRate) => Revive(hpRate);
        }

        public void Init(int hp, int shield)
        {
            Hp = hp;
            Shield = shield;
            _isDeadProcessed = Hp <= 0;
        }

        public void ChangeHp(int delta, ChangeHpReason reason)
        {
            int oldHp = Hp;
            int oldShield = Shield;

            if (delta < 0)
            {
                int absorbed = Math.Min(Shield, -delta);
                Shield -= absorbed;
                Hp = Math.Max(0, Hp + delta + absorbed);
            }
            else
            {
                Hp = Math.Min(_owner.MaxHp, Hp + delta);
            }

            Notify(Hp - oldHp, Shield - oldShield, reason);
        }

        public void Sync(int hp, int shield)
        {
            int oldHp = Hp;
            int oldShield = Shield;

            Hp = hp;
            Shield = shield;

            if (Hp > 0)
                _isDeadProcessed = false;
            else if (oldHp > 0)
                _isDeadProcessed = true;

            if (Hp != oldHp || Shield != oldShield)
                Notify(Hp - oldHp, Shield - oldShield, ChangeHpReason.Sync);
        }

        public void Revive(float hpRate)
        {
            int oldHp = Hp;

            Hp = Math.Max(1, (int)(_owner.MaxHp * hpRate));
            _isDeadProcessed = false;

            Notify(Hp - oldHp, 0, ChangeHpReason.Sync);
        }

        public bool NeedProcessDead()
        {
            return Hp <= 0 && !_isDeadProcessed;
        }

        public void ProcessDead()
        {
            _isDeadProcessed = true;
            _owner.ProcessDead();
        }

        public void TurnEnd()
        {
        }

        private void Notify(int deltaHp, int deltaShield, ChangeHpReason reason)
        {
            if (_owner.IsSummoner)
            {
                var param = new OnChangeSummonerHpParam { Current = Hp, Max = _owner.MaxHp, Reason = reason };
                var eventType = MyInfo.Instance.IsOurTeam(_owner) ? EventAttributeType.OnChangeSummonerHp : EventAttributeType.OnChangeEnemySummonerHp;
                EventSystem.Instance.SendMessage(eventType, param);
            }
            else
            {
                EventSystem.Instance.SendMessage(EventAttributeType.OnChangeActorHp, new OnChangeActorHpParam
                {
                    Serial = _owner.Serial,
                    Current = Hp,
                    DeltaHp = deltaHp,
                    Max = _owner.MaxHp,
                    Shield = Shield,
                    DeltaShield = deltaShield,
                });
            }
        }
    }
}
