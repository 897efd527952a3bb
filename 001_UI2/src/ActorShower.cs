using UnityEngine;

using Common.Types;
using Common.StaticInfo;
using Common.StaticData.Monster;

/// <summary>
/// Holds no behaviour.
/// </summary>
public class ActorShower : MonoBehaviour
{

}
