// Stand-in for Google.Protobuf's ReflectionUtil.ReflectionHelper, which the package (3.25.1) keeps
// internal: the protocol files create it only to keep generic code for ahead-of-time builds.
namespace Google.Protobuf.Reflection
{
    public static class ReflectionUtil
    {
        public sealed class ReflectionHelper<T1, T2>
        {
        }
    }
}
