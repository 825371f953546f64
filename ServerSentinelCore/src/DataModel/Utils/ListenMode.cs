namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// Where an <see cref="EventDispatcher{T}"/> listens for events.
    /// </summary>
    public enum ListenMode
    {
        Unicast,
        Promiscous,
        Service,
        GUI,
    }
}
