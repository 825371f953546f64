// Constants of SensorData that its properties and text representations use.
namespace Cysaren.ServerSentinel.Core.Sensors
{
    public partial class SensorData
    {
        /// <summary>The property holding the status of a check (conditions on the status use it).</summary>
        public const string cPropertySensorStatus = cPropertyStatusFlag;

        /// <summary>The property holding the status of a check.</summary>
        public const string PROPERTYNAME_CHECK_SENSORSTATUS = cPropertyStatusFlag;

        private const string NewlineToBrHtml = "<br/>";

        private const string HtmlNewLine = "<br/>";

        private const string BrHtml = "<br/>";

        private const string LabelHttp = "<p>";

        private const string BoldHttp = "<b>";

        private const string EndBoldHttp = "</b>";

        private const string BoldColonHttp = ": ";

        /// <summary>
        /// Type names of properties that the property descriptors of sensor data skip.
        /// </summary>
        private static class Registry
        {
            /// <summary>Properties of the registry/proxy infrastructure types are not sensor values.</summary>
            internal const string cTypePrefixContains = "Proxy";
        }
    }
}
