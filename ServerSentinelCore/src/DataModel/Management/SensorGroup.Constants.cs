// Names of the group values that SensorGroup refreshes (see NotifyChanges).
namespace Cysaren.DataModel.Management
{
    public partial class SensorGroup
    {
        private static class PROPERTYNAME_SENSORGROUP
        {
            internal const string TYPE = "Type";

            internal const string LASTRESULTSTRING = "Result";

            internal const string LASTCHECKTIME = "LastCheck";
        }
    }
}
