/*
 * Init contract for static infos, with truncate and reload flags.
 */
namespace Common.StaticInfo
{
    public interface IStaticInfo
    {
        void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false);
    }
}
