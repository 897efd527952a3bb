using System.Collections.Generic;
using Common.Types;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// One result of a skill from the server: at FrameCount, HitActor is affected as Param says,
    /// at Position on the ground.
    /// </summary>
    public class SkillResultInfo
    {
        public int FrameCount;
        public ActorBase HitActor;
        public KeyValuePair<SkillResultParameterType, string> Param;
        public Vector3 Position;
    }
}
