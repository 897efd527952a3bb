using System;
using System.Collections.Generic;
using Common.Locale;
using Common.Types;
using System.Xml.Serialization;

namespace Common.StaticData.Shop
{
    [Serializable]
    public class ProductInfo : IntegerKeyData
    {
        public List<PaymentType> UsablePayTypes;

        /// <summary>
        /// 골드로 산다면 사용할 금액.
        /// </summary>
        public int GoldPrice;
        /// <summary>
        /// 엘릭시로 산다면 사용할 금액.
        /// </summary>
        public int ElixirPrice;
        /// <summary>
        /// 보석으로 산다면 사용할 금액.
        /// </summary>
        public int JewelPrice;

        /// <summary>
        /// 골드 구매 시 얻는 양.
        /// </summary>
        public int GoldAmount;
        /// <summary>
        /// 엘릭시르 구매 시 얻는 양.
        /// </summary>
        public int ElixirAmount;
        /// <summary>
        /// 보석 구매 시 얻는 양.
        /// </summary>
        public int JewelAmount;

        /// <summary>
        /// 큐브 획득 시 이 큐브 타입을 넣는다.
        /// </summary>
        public CubeType CubeType;
        /// <summary>
        /// 큐브 획득 시 이 큐브의 Id를 넣는다.
        /// </summary>
        public int CubeId;
        /// <summary>
        /// 큐브 획득 시 이 큐브의 등급을 넣는다.
        /// </summary>
        public ConsumeGrade CubeGrade;
        /// <summary>
        /// 큐브 획득 시 이 큐브의 수량을 넣는다.
        /// </summary>
        public int CubeCount;
        /// <summary>
        /// 큐브 획득 시 이 큐브의 레벨을 넣는다.
        /// </summary>
        public int CubeLevel;
        /// <summary>
        /// 큐브 구매 시 이 큐브 상품이 노출할 큐브의 Id를 넣는다.
        /// </summary>
        public int CubeDisplayId;

        
        /// <summary>
        /// 상점에 진열되는 빈 큐브 갯수.
        /// </summary>
        public int EmptyCube;
        /// <summary>
        /// 미스틱 오브의 배터리 생명력 수량.
        /// </summary>
        public int Battery;
        
        /// <summary>
        /// 에테 상품(성별, 닉변, 결주 ... ) 노출여부.
        /// </summary>
        public int EtcId;

        /// <summary>
        /// 구매 유형.
        /// </summary>
        public BuyLimitType BuyLimitType;
        /// <summary>
        /// 구매 제한.
        /// </summary>
        public int BuyLimitCount;

        /// <summary>
        /// 상품의 이미지.
        /// </summary>
        public string Image;

        public LocaleType Name;
        public LocaleType Description;
    }
}
