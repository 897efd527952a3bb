using System;
using System.Collections.Generic;

/// <summary>
/// Plain data for one platform's version entry. Every member is a settable auto-property, so
/// nothing is validated here.
/// </summary>
[Serializable]
public class VersionInfo
{
	/// <summary>
	/// 비고.
	/// </summary>
	public string Desc { get; set; }

	/// <summary>
	/// 플랫폼.
	/// </summary>
	public string Platform { get; set; }

	/// <summary>
	/// 버전 리스트.
	/// </summary>
	public List<string> Versions { get; set; }

	/// <summary>
	/// url.
	/// </summary>
	public string Url { get; set; }

	/// <summary>
	/// assetbundle url.
	/// </summary>
	public string AssetBundleUrl { get; set; }

	/// <summary>
	/// 체크 url.
	/// </summary>
	public string CheckUrl { get; set; }
}
