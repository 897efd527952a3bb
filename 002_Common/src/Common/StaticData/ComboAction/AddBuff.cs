/*
 * Combo action data naming a buff by id; it reports zero hits for both damage and tooltips.
 */
using System;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("AddBuff")]
    public class AddBuff : ComboActionInfo
    {
        public string BuffId;

        public override int HitCount
        {
            get { return 0; }
        }
    }
}
