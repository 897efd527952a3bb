namespace Google.Protobuf.Reflection
{
    public static class ReflectionUtil
    {
        public sealed class ReflectionHelper<T1, T2>
        {
        }
    }
}
