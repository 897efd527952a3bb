/*
 * Hit definition extending BaseHitInfo with radius, distance, speed steps from repeated MoveParam
 * elements, and push settings.
 */
using System;
using System.Collections.Generic;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class PushAreaInfo : BaseHitInfo
	{
		public float Radius;
		public float Distance;

		[XmlElement("MoveParam")]
		public List<MoveParamInfo> MoveParams = new List<MoveParamInfo>();

		public PushInfo PushInfo = new PushInfo();
	}
}
