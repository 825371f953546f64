// Written for the project (missing from the repo): the HTML fragment that ends the HTML view of the HTTP sensor data.
namespace Cysaren.ServerSentinel.Core.Sensors
{
    internal static class ResourceExecute
    {
        public const string cHtmlCloseUpperCase = "</UL>";
    }
}
