/*
 * A component whose empty Awake adds no behavior.
 */
using UnityEngine;

public class UIScale : MonoBehaviour
{
	private void Awake()
	{
	}
}
