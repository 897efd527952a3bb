/*
 * Serializable notice text for one locale: a title and description lines.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DynamicInfo
{
	[System.Serializable]
	public class NoticeInfo
	{
		public SystemLanguage locale;
		public string title;
		public List<string> desc;
	}
}
