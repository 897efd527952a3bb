/*
 * Holds one team type, StartTeam, which can be set in the Unity inspector.
 */
using UnityEngine;

namespace VirtualEnv
{
	public class DirectorEditorTeamSetter : MonoBehaviour
	{
		[SerializeField] public Common.Types.TeamType StartTeam;
	}
}
