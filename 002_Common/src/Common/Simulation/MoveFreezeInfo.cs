namespace Common.Simulation
{
    /// <summary>
    /// From StartFrame until EndFrame the owner moves at Speed times its normal pace.
    /// </summary>
    public class MoveFreezeInfo
    {
        public int StartFrame;
        public int EndFrame;
        public float Speed;
    }
}
