/*
 * Lets a Unity coroutine wait on a Task by yielding once per frame until the task ends, then logs
 * any fault.
 */
namespace Utility
{
	using System.Collections;
	using System.Threading.Tasks;
	using UnityEngine;

	public static class TaskExtension
	{
		public static IEnumerator WaitCoroutine(this Task task)
		{
			while (task.IsCompleted == false && task.IsCanceled == false)
			{
				yield return null;
			}
			if (task.IsFaulted)
			{
				Debug.LogException(task.Exception);
			}
		}
	}
}
