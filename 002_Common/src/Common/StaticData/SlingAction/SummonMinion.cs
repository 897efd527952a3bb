using System;
using System.Collections.Generic;

using MessagePack;

using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    /// <summary>
    /// 미니언 소환 욕망의 액션 유저에게도 액션을 적용한 이유는 몬스터 도감에서 2킬이 걸렸을때
    /// 몬스터 하나만 소환되는 문제가 있어요.
    /// 
    /// 두번째 킬 부터 소환 액션을 사용하는지에 대한 체크를 하는 것 처럼 보이기 때문에
    /// 원래라면 몬스터측 액션만 사용해도 되는 문제를
    /// 유저측 액션도 영향을 주도록 설정했어요.
    /// 
    /// 밸런스 문제를 주의해 주세요.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType("SummonMinion")]
    public class SummonMinion : SlingActionInfo
    {
        public int AliveTurn;
        [System.Xml.Serialization.XmlElement("SummonInfo")]
        public List<SummonMinionInfo> SummonInfos;

        /// <summary>
        /// Summoning deals no direct hits, so it counts as 0 hits.
        /// </summary>
        public override int HitCount
        {
            get
            {
                return 0;
            }
        }
    
    }
}
