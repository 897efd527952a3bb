/*
 * Serializable minion summon entry: an Id and a spawn offset created per instance.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class SummonMinionInfo
	{
		public int Id;

        public OffsetInfo Offset = new OffsetInfo();
	}
}
