/*
 * Abstract base for automatic actions: table and damage types, a delay, freeze settings, a moving
 * flag, and rotate and client info created per instance. IntervalActionBomb is its one registered
 * subtype, under XmlInclude and MessagePack Union tag 0.
 */
using System;

using Common.Types;

using Common.StaticData.Action;

using System.Xml.Serialization;

using MessagePack;

using Newtonsoft.Json;

namespace Common.StaticData.AutoAction
{
	[Serializable]
	[XmlInclude(typeof(IntervalActionBomb))]
	[XmlType("AutoActionInfo")]
	[Union(0, typeof(IntervalActionBomb))]
	public abstract class AutoActionInfo : IntegerKeyData
	{
		public ActionTableType TableType;
		public DamageType DamageType;

		public float DelayActionTime;

		public HitFreezeInfo FreezeInfo;

		public bool IsMovingAction = false;

		public ActionRotateInfo RotateInfo = new ActionRotateInfo();

		public ActionClientInfo ClientInfo = new ActionClientInfo();
	}
}
