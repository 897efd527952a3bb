/*
 * Loads one asset of type T from BundleManager by path and holds it; Get returns null if Init
 * failed or was not called.
 */
using UnityEngine;

namespace Pool.Info
{
	public class ScriptableObject<T>
		where T : UnityEngine.ScriptableObject
	{
		private T _data;

		public void Init(string path)
		{
			_data = BundleManager.Load<T>(path);

			if (_data == null)
			{
				Debug.LogError(
					string.Format("ScriptaleObject {0} Init failed, path : {1}",
						typeof(T).Name, path));
			}
		}

		public T Get()
		{
			return _data;
		}
	}
}
