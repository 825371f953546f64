// Written for the project: the event arguments WatchConfig raises GUIInitializationFinished with (Cysaren.Data.EventArgs<T>),
// kept internal here while the support library does not hold the type (then the imported one is hidden by this one).
namespace Cysaren.Data
{
    internal class EventArgs<T> : System.EventArgs
    {
    }
}
