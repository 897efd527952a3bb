/*
 * These helpers assign a new value through a ref only when it differs from the current one, and
 * return whether the field changed.
 */
namespace UiParticles
{
	using UnityEngine;

	internal static class SetPropertyUtility
	{
		public static bool SetColor(ref Color currentValue, Color newValue)
		{
			// Every channel is compared with exact float equality, so even a tiny difference
			// counts as a change.
			if (
				(currentValue.r == newValue.r)
				&& (currentValue.g == newValue.g)
				&& (currentValue.b == newValue.b)
				&& (currentValue.a == newValue.a))
			{
				return false;
			}

			currentValue = newValue;
			return true;
		}

		public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
		{
			if (currentValue.Equals(newValue))
			{
				return false;
			}

			currentValue = newValue;
			return true;
		}

		public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
		{
			// Two nulls count as equal. A null current value with a non-null new value counts as a
			// change without Equals being called.
			if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
			{
				return false;
			}

			currentValue = newValue;
			return true;
		}
	}
}
