using Common.Types;

namespace Common.Simulation
{
    /// <summary>
    /// At Frame the owner's move becomes Type and slows by DampingSpeed.
    /// </summary>
    public class MoveExtendInfo
    {
        public int Frame;
        public MoveActiveType Type;
        public float DampingSpeed;
    }
}
