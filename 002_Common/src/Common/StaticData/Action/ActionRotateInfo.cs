/*
 * Serializable record pairing an ActionRotateType with a float Time.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class ActionRotateInfo
	{
		public ActionRotateType Type;
		public float Time;
	}
}
