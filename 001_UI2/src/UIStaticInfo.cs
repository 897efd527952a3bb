/*
 * Holds shared Color32 values for currencies, item grades and max level behind a singleton.
 * Instance creates the object on first access and then returns that same object each time.
 */
using UnityEngine;

public class UIStaticInfo
{
	private static UIStaticInfo _instance;

	public readonly Color32 ELIXIR_COLOR = new Color32(byte.MaxValue, 70, 169, byte.MaxValue);

	public readonly Color32 GOLD_COLOR = new Color32(byte.MaxValue, 217, 122, byte.MaxValue);

	public readonly Color32 JEWEL_COLOR = new Color32(92, 242, 249, byte.MaxValue);

	public readonly Color32 JEWEL_LIGHT_COLOR;

	public readonly Color32 GRADE_COMMON_COLOR = new Color32(217, 217, 217, byte.MaxValue);

	public readonly Color32 GRADE_RARE_COLOR = new Color32(45, 199, byte.MaxValue, byte.MaxValue);

	public readonly Color32 GRADE_EPIC_COLOR = new Color32(byte.MaxValue, 59, 247, byte.MaxValue);

	public readonly Color32 GRADE_LEGNDARY_COLOR = new Color32(byte.MaxValue, 191, 59, byte.MaxValue);

	/// <summary>
	/// It has the same RGBA value as ELIXIR_COLOR.
	/// </summary>
	public readonly Color32 MAX_LEVEL_COLOR = new Color32(byte.MaxValue, 70, 169, byte.MaxValue);

	public static UIStaticInfo Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UIStaticInfo();
			}
			return _instance;
		}
	}
}
