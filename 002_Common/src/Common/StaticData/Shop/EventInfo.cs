/*
 * Shop event entry with a type, one integer, one float and one string parameter, and a localized
 * name.
 */
using System;
using Common.Locale;
using Common.Types;
using System.Xml.Serialization;

namespace Common.StaticData.Shop
{
    public class EventInfo : IntegerKeyData
    {
        public ShopEventType Type;

        public int IntValue;

        public float FloatValue;

        public string StringValue;

        public LocaleType Name;
    }
}
