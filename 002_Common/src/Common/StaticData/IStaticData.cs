/*
 * Exposes the Key that identifies each static data entry.
 */
namespace Common.StaticData
{
    public interface IStaticData<T>
    {
        T Key { get; }
    }
}
