/*
 * Host aliases; Local is the only one.
 */
namespace Types
{
    public enum HostAlias
    {
        Local,
    }
}
