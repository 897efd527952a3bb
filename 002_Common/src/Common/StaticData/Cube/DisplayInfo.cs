using System;

using Common.Logic;

using Common.Locale;

namespace Common.StaticData.Cube
{
	/// <summary>
	/// Integer-keyed display record holding a cube description.
	/// </summary>
	[Serializable]
	public class DisplayInfo : IntegerKeyData
	{
		public LocaleType Description;
    }
}
