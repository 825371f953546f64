// Written for the project (missing from the repo): formatted resource texts of the database settings controls.
using System.Globalization;

namespace Cysaren.DataModel.dbsettingscontrols
{
    internal static class ResLoc
    {
        public static string GetString(string pKey, params object[] pArgs)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceString.ResourceManager.GetString(pKey, CultureInfo.CurrentUICulture) ?? pKey, pArgs);
        }
    }
}
