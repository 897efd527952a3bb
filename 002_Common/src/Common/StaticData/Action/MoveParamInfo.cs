/*
 * Serializable pair of a start time and a move speed, one per MoveParam element.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class MoveParamInfo
	{
		public float StartTime;
		public float MoveSpeed;
	}
}
