/*
 * Declares a MonoBehaviour component with an empty body.
 */
using UnityEngine;

using Common.Types;
using Common.StaticInfo;

public class ActorShower : MonoBehaviour
{

}
