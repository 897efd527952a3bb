/*
 * Combo action data that carries a target body effect and contributes no hits to any count.
 */
using System;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
	[XmlType("Acceleration")]
	public class Acceleration : ComboActionInfo
	{
		public VAHeader TargetBodyEffect;

		public override int HitCount
		{
			get { return 0; }
		}
	}
}
