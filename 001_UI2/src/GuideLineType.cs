/*
 * Two guide line styles. Default is 0, the value of an unset field.
 */
using UnityEngine;

public enum GuideLineType
{
	Default,
	Hint
}
