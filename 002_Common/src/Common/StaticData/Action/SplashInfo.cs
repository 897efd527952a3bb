/*
 * Hit definition extending BaseHitInfo with a radius and its own push settings.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class SplashInfo : BaseHitInfo
	{
		public float Radius;

		public PushInfo PushInfo = new PushInfo();
	}
}
