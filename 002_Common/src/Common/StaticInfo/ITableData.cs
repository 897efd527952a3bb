/*
 * Table row that exposes its Key and a Replace taking another row of the same key type.
 */
namespace Common.StaticInfo
{
    public interface ITableData<T>
    {
        T Key { get; }

        void Replace(ITableData<T> target);
    }
}
