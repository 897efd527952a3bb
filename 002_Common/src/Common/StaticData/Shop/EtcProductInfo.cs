/*
 * Shop entry keyed by an integer id, with a type, a list of integer parameters and a localized
 * description.
 */
using System;
using System.Collections.Generic;
using Common.Locale;
using Common.Types;
using System.Xml.Serialization;

namespace Common.StaticData.Shop
{
    [Serializable]
    public class EtcProductInfo : IntegerKeyData
    {
        public ShopEtcType Type;

        public List<int> IntValues;

        public LocaleType Description;
    }
}
