/*
 * Automatic action whose SplashInfos list gets one entry per SplashInfo element; it serializes
 * under the XML type name IntervalActionBomb.
 */
using System;
using System.Collections.Generic;

using Common.Types;
using Common.Logic;

using Common.StaticData.Action;

using System.Xml.Serialization;

using MessagePack;
using Newtonsoft.Json;

namespace Common.StaticData.AutoAction
{
	[Serializable]
	[XmlType("IntervalActionBomb")]
	public class IntervalActionBomb : AutoActionInfo
	{
		[XmlElement("SplashInfo")]
		public List<SplashInfo> SplashInfos = new List<SplashInfo>();
	}
}
