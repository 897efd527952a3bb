/*
 * Hit definition extending BaseHitInfo with radius, distance, a world direction and push settings.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class LaserInfo : BaseHitInfo
	{
		public float Radius;
		public float Distance;
		public Vector2 WorldDirection;

		public PushInfo PushInfo = new PushInfo();
	}
}
