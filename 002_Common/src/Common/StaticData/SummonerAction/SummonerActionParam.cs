/*
 * Integer-keyed table row holding one float Damage value.
 */
using MessagePack;

namespace Common.StaticData.SummonerAction
{
    public class SummonerActionParam : IntegerKeyTable
    {
        public float Damage;
    }
}
