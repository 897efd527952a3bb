/*
 * Serializable curved missile definition: start, homing and hit times, rotation speed, start
 * offset, shot direction with a random flag, and effect headers. Each MoveParam XML element
 * becomes one MoveParams entry.
 */
using System;
using System.Collections.Generic;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class CurvedMissileInfo
	{
		public DamageType DamageType;

		public float StartTime;
		public float HomingStartTime;
		public float HitTime;
		public float RotateSpeed;

		public bool IsRotateModel = true;

		public OffsetInfo StartOffset = new OffsetInfo();

		public Vector2 ShotDirection;
        public bool IsRandomDirection = false;

		public VAHeader EffectPath;
		public VAHeader StrongEffectPath;
		public VAHeader MoveStartEffectPath;

		[XmlElement("MoveParam")]
		public List<MoveParamInfo> MoveParams = new List<MoveParamInfo>();
	}
}
