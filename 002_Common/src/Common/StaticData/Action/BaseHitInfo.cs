/*
 * Serializable base for hit definitions: a table type defaulting to Damage, a damage type
 * defaulting to None, hit interval and cap, timing, effect headers, and an offset created per
 * instance.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

using MessagePack;
using Newtonsoft.Json;

namespace Common.StaticData.Action
{
	[Serializable]
	public class BaseHitInfo
	{
		public ActionTableType TableType = ActionTableType.Damage;

		public DamageType DamageType = DamageType.None;

		public float HitInterval;
		public int MaxHitCount;

		public float StartTime;
		public float TotalProcessTime;

		public VAHeader EffectPath;
		public VAHeader StrongEffectPath;

		public OffsetInfo Offset = new OffsetInfo();
	}
}
