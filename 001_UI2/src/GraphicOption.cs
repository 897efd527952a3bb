/*
 * Three graphic levels numbered Low 0, Middle 1 and High 2, so integer comparisons follow that
 * order.
 */
using UnityEngine;

public enum GraphicOption
{
	Low,
	Middle,
	High
}
