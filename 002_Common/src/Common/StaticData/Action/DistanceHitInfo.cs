/*
 * Hit definition extending BaseHitInfo with a distance and its own PushInfo instance.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class DistanceHitInfo : BaseHitInfo
	{
		public float Distance;

		public PushInfo PushInfo = new PushInfo();
	}
}
