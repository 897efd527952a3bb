/*
 * Init contract shared by the tables that MonoStaticInfoManager loads together.
 */
namespace Common.StaticInfo
{
    public interface IStaticTableInfo
    {
        void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false);
    }
}
