/*
 * Event payload that carries one model of any type T to handlers.
 */
namespace Events
{
    public class GenericEventParamType<T> : EventParamType
    {
        public T Model;

        public GenericEventParamType(T model)
        {
            Model = model;
        }
    }
}
