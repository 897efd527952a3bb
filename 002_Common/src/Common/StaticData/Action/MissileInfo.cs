/*
 * Serializable missile definition: table and damage types, direction and offset, interval, radius,
 * distance, timing, and a penetration count defaulting to 1. It also holds effects and lists
 * filled from repeated MoveParam and SplashInfo elements. DirectionInfo, unlike Offset, starts
 * null.
 */
using System;
using System.Collections.Generic;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class MissileInfo
	{
		public ActionTableType TableType;
		public DamageType DamageType;
		public OffsetInfo DirectionInfo;
		public OffsetInfo Offset = new OffsetInfo();

		public float HitInterval;
		public float Radius;
		public float Distance;

		public float StartTime;
		public float ActivateTime;

        public int MaxPenetrateCount = 1;

		public VAHeader EffectPath;
		public VAHeader StrongEffectPath;

		[XmlElement("MoveParam")]
		public List<MoveParamInfo> MoveParams = new List<MoveParamInfo>();
		[XmlElement("SplashInfo")]
		public List<SplashInfo> SplashInfos = new List<SplashInfo>();
	}
}
