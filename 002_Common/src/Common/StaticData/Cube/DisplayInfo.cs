using System;

using Common.Logic;

using Common.Locale;

namespace Common.StaticData.Cube
{
	/// <summary>
	/// Integer-keyed display record that adds no fields of its own.
	/// </summary>
	[Serializable]
	public class DisplayInfo : IntegerKeyData
	{
    }
}
