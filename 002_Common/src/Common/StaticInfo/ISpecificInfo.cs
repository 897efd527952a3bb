/*
 * Loads a single-object info from a folder, as text or binary.
 */
namespace Common.StaticInfo
{
    public interface ISpecificInfo
    {
        void Init(string resourcePath, bool isBinary = false, bool isReload = false);
    }
}
