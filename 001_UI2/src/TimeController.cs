/*
 * Declares a MonoBehaviour component that has no members.
 */
using UnityEngine;

using Common.Types;

public class TimeController : MonoBehaviour
{

}
