namespace TapticPlugin
{
	/// <summary>
	/// Taptic Engine feedback style (iOS 10)
	/// </summary>
	public enum NotificationFeedback
	{
		/// <summary>
		/// A notification feedback sound indicating that a task has completed successfully.
		/// </summary>
		Success = 0,

		/// <summary>
		/// A notification feedback sound indicating that a task has failed.
		/// </summary>
		Failure,

		/// <summary>
		/// A notification feedback sound indicating that a task has produced a warning.
		/// </summary>
		Warning,
	}

	/// <summary>
	/// Taptic Engine impact style (iOS 10)
	/// </summary>
	public enum ImpactFeedback
	{
		/// <summary>
		/// A collision between small, light user interface elements.
		/// </summary>
		Light = 0,

		/// <summary>
		/// A collision between moderately sized user interface elements.
		/// </summary>
		Medium,

		/// <summary>
		/// A collision between large, heavy user interface elements.
		/// </summary>
		Heavy,
	}

	/// <summary>
	/// Every private method below has an empty body, so these public calls do nothing and IsSupport
	/// always returns false.
	/// </summary>
	public static class TapticManager
	{
		/// <summary>
		/// The enum is passed as its declared index (Success 0, Failure 1, Warning 2), so
		/// reordering the enum changes the value sent.
		/// </summary>
		public static void Notification(NotificationFeedback feedback)
		{
			_unityTapticNotification((int)feedback);
		}

		public static void Impact(ImpactFeedback feedback)
		{
			_unityTapticImpact((int)feedback);
		}

		public static void Selection()
		{
			_unityTapticSelection();
		}

		public static bool IsSupport()
		{
			return _unityTapticIsSupport();
		}

#region imports
		private static void _unityTapticNotification(int type) { }

		private static void _unityTapticSelection() { }

		private static void _unityTapticImpact(int style) { }

		private static bool _unityTapticIsSupport() { return false; }
#endregion
	}
}
