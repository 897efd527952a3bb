/*
 * Recursive hierarchy helpers: a depth-first search for a descendant by name that returns the
 * first match or null, and an ancestor check that walks up parent links.
 */
namespace Utility
{
	using UnityEngine;

	public static class TransformExtention
	{
		public static Transform FindRecursive(this Transform transform, string name)
		{
			foreach (Transform t in transform)
			{
				if (t.name == name)
				{
					return t;
				}

				Transform result = t.FindRecursive(name);
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}

		public static bool IsChildOfRecursive(this Transform child, Transform parent)
		{
			// If parent is null, the walk returns true on reaching the root, so any transform
			// counts as a descendant of null.
			if (child.parent == parent)
			{
				return true;
			}

			if (child.parent == null)
			{
				return false;
			}

			return child.parent.IsChildOfRecursive(parent);
		}
	}
}
