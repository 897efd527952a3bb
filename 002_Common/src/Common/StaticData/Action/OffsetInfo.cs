/*
 * Serializable three-axis offset tagged with an OffsetType.
 */
using System;

using Common.Types;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class OffsetInfo
	{
		public OffsetType Type;

		public float X;
		public float Y;
		public float Z;
	}
}
