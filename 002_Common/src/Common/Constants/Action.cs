namespace Common.Constants
{
    /// <summary>
    /// The Index values that mark the steps of an action in its result's extend infos.
    /// </summary>
    public static class Action
    {
        public const int DoActionIndex = 0;
        public const int EndActionIndex = 1;
        public const int LockOnIndex = 2;
        public const int PushTargetIndex = 3;
        public const int PushCollidedIndex = 4;
        public const int PushEndedIndex = 5;
    }
}
