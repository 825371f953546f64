// Written for the project: the hidden-string decoder FTPDirectorySensor calls; it decodes nothing (see README).
namespace Cysaren.DataModel.Sensors
{
    internal static class FTIUErrorCorrection
    {
        internal static string IM(string pKey)
        {
            return string.Empty;
        }
    }
}
