// Written for the project (missing from the repo): the separator characters the notification texts use.
namespace Cysaren.ServerSentinel.Core.Actions
{
    internal static class SpecialChars
    {
        public const string TAB = "\t";
    }
}
