/*
 * Empty marker component that is allowed at most once per GameObject.
 */
using UnityEngine;

namespace Logger
{
	[DisallowMultipleComponent]
	public class NLogConfig : MonoBehaviour
    {
    }
}
