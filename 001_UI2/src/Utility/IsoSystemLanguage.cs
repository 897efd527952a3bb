/*
 * Reads the device's system language from Application.systemLanguage and returns a two-letter
 * upper-case country code picked for that language. Several languages map to the same code: Basque
 * and Spanish both give ES. Any language without its own case, Unknown included, gives US.
 */
namespace Utility
{
	using UnityEngine;

	public class IsoSystemLanguage
	{
		public static string Get()
		{
			// This starting value is never returned, because every case, including default,
			// assigns country before breaking.
			string country = "KR";

			switch (Application.systemLanguage)
			{
				case SystemLanguage.Afrikaans:
					country = "AF";
					break;
				case SystemLanguage.Arabic:
					country = "EG";
					break;
				case SystemLanguage.Basque:
					country = "ES";
					break;
				case SystemLanguage.Belarusian:
					country = "BY";
					break;
				case SystemLanguage.Bulgarian:
					country = "BG";
					break;
				case SystemLanguage.Catalan:
					country = "EG";
					break;
				// Simplified, Traditional and plain Chinese all give CN, so the variant cannot be
				// recovered from the result.
				case SystemLanguage.ChineseSimplified:
					country = "CN";
					break;
				case SystemLanguage.ChineseTraditional:
					country = "CN";
					break;
				case SystemLanguage.Chinese:
					country = "CN";
					break;
				case SystemLanguage.Czech:
					country = "CZ";
					break;
				case SystemLanguage.Danish:
					country = "DK";
					break;
				case SystemLanguage.Dutch:
					country = "NL";
					break;
				// English gives US, the same code as the default branch, so the result alone
				// cannot tell English from an unmapped language.
				case SystemLanguage.English:
					country = "US";
					break;
				case SystemLanguage.Estonian:
					country = "EE";
					break;
				case SystemLanguage.Faroese:
					country = "FO";
					break;
				case SystemLanguage.Finnish:
					country = "FI";
					break;
				case SystemLanguage.French:
					country = "FR";
					break;
				case SystemLanguage.German:
					country = "DE";
					break;
				case SystemLanguage.Greek:
					country = "GR";
					break;
				case SystemLanguage.Hebrew:
					country = "IL";
					break;
				case SystemLanguage.Hungarian:
					country = "HU";
					break;
				case SystemLanguage.Icelandic:
					country = "IS";
					break;
				case SystemLanguage.Indonesian:
					country = "ID";
					break;
				case SystemLanguage.Italian:
					country = "IT";
					break;
				case SystemLanguage.Japanese:
					country = "JP";
					break;
				case SystemLanguage.Korean:
					country = "KR";
					break;
				case SystemLanguage.Latvian:
					country = "LV";
					break;
				case SystemLanguage.Lithuanian:
					country = "LT";
					break;
				case SystemLanguage.Norwegian:
					country = "NO";
					break;
				case SystemLanguage.Polish:
					country = "PL";
					break;
				case SystemLanguage.Portuguese:
					country = "PT";
					break;
				case SystemLanguage.Romanian:
					country = "RO";
					break;
				case SystemLanguage.Russian:
					country = "RU";
					break;
				case SystemLanguage.SerboCroatian:
					country = "RS";
					break;
				case SystemLanguage.Slovak:
					country = "SK";
					break;
				case SystemLanguage.Slovenian:
					country = "SI";
					break;
				case SystemLanguage.Spanish:
					country = "ES";
					break;
				case SystemLanguage.Swedish:
					country = "SE";
					break;
				case SystemLanguage.Thai:
					country = "TH";
					break;
				case SystemLanguage.Turkish:
					country = "TR";
					break;
				case SystemLanguage.Ukrainian:
					country = "UA";
					break;
				case SystemLanguage.Vietnamese:
					country = "VN";
					break;
				// Unknown shares the default branch, so every SystemLanguage value not listed
				// above yields US.
				case SystemLanguage.Unknown:
				default:
					country = "US";
					break;
			}

			// Every branch assigns a two-character literal, so the result is never null, empty or
			// longer than two characters.
			return country;
		}
	}
}
