/*
 * Holds one loaded object of type T, read from resourcePath joined with its own file path.
 */
using Common.NLog;

namespace Common.StaticInfo
{
    /// <summary>
    /// A table that is one object. A failed load keeps the object loaded before.
    /// </summary>
    public class SpecificInfo<T> : ISpecificInfo
    {
        private readonly string _path;
        /// <summary>
        /// Holds default(T), which Get returns, until the lambda in Init assigns it.
        /// </summary>
        private T _info;

        Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        public SpecificInfo(string path)
        {
            _path = path;
        }

        public T Get()
        {
            return _info;
        }

        public void Init(string resourcePath, bool isBinary = false, bool isReload = false)
        {
            // Plain string joining, so resourcePath must end with a separator, for example "Data/"
            // + "Item.json".
            string filePath = resourcePath + _path;

            _logger.Debug($"Init: {typeof(T).Name} path : {filePath}, isBinary : {isBinary}, isReload : {isReload}");

            // isBinary picks the binary or the text reader. The assignment runs inside the lambda
            // given to StaticFile.Load.
            StaticFile.Load(_logger, filePath, () => _info = isBinary ? StaticFile.ReadBinary<T>(filePath) : StaticFile.Read<T>(filePath));
        }
    }
}
