// Written for the project (missing from the repo): size texts as ApplicationStatus shows them.
namespace Cysaren.DataModel.Utils
{
    internal static class StringHelper
    {
        public static string BytesToUnits(long pBytes)
        {
            return pBytes.ConvertBytesToHumanReadableSizeString();
        }
    }
}
