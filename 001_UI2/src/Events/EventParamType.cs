namespace Events
{
    /// <summary>
    /// The param of an event that carries no data, and the base of every event param.
    /// </summary>
    public class EventParamType
    {
    }
}
