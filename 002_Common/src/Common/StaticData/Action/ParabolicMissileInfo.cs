/*
 * Serializable parabolic missile definition: table and damage types, a start time, and one
 * HeightInfo per XML element giving distance, arrival time and a height graph prefab path. It also
 * holds a splash and effect headers. HeightInfos and SplashInfo start null.
 */
using System;
using System.Collections.Generic;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class ParabolicMissileInfo
	{
		[Serializable]
		public class HeightInfo
		{
			public float Distance;
			public float ArriveTime;
			public string HeightGraphPrefabPath;
		}

		public ActionTableType TableType;
		public DamageType DamageType;
		

		public float StartTime;

		[XmlElement("HeightInfo")]
		public List<HeightInfo> HeightInfos;

		public SplashInfo SplashInfo;

		public VAHeader EffectPath;
		public VAHeader StrongEffectPath;
	}
}
