// Written for the project (missing from the repo): the log text ConfiguredObjects writes when an event comes from an unexpected sender.
namespace Cysaren.ServerSentinel.Model
{
    internal static class VariableProvider
    {
        public const string widgetid = "The event comes from an unexpected sender; it is ignored.";
    }
}
