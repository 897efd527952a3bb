/*
 * Touch handler that also takes skill uses aimed at a target given by serial.
 */
using UnityEngine;

namespace AI
{
	public interface IAIHandler : Input.ITouchHandler
	{
	    void OnUseSkill (int skillId, int targetSerial);
	}
}
