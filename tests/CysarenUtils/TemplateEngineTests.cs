/*
 * Exercises TemplateEngineProcessor, which replaces [$Prefix.Property$] placeholders with property
 * values of the objects passed to Apply. Only properties marked with TemplateEngineSource under
 * that prefix are replaced. A second test covers which variables registered types offer and which
 * property maps to which variable.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Cysaren.TemplateEngine;
using Xunit;

namespace Cysaren.Tests.CysarenUtils
{
    public class TemplateEngineTests
    {
        public class PercentConverter : TypeConverter
        {
            /// <summary>
            /// Formats the value with one decimal in the given culture and appends " %", so 12.34
            /// becomes "12.3 %".
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
            {
                return ((double)pValue).ToString("0.0", pCulture) + " %";
            }
        }

        public class DiskSensor
        {
            [TemplateEngineSource("Host", "Sensor")]
            public string Host { get; set; }

            /// <summary>
            /// This property has no TemplateEngineSource, so its placeholder stays in the text.
            /// </summary>
            public string Secret { get; set; }
        }

        public class DiskSensorData
        {
            [TemplateEngineSource(typeof(DiskSensorData), "FreePercentage", "SensorData")]
            [TypeConverter(typeof(PercentConverter))]
            public double FreePercentage { get; set; }
        }

        [Fact]
        public void ApplySubstitutesTheVariablesOfTheGivenObjects()
        {
            // The invariant culture makes the decimal separator a point in both expected strings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var vProcessor = new TemplateEngineProcessor();
            string vTemplate = "Disk on [$Sensor.Host$] has [$SensorData.FreePercentage$] free. [$SensorData$] [$Sensor.Secret$]";
            var vSensor = new DiskSensor { Host = "srv1", Secret = "x" };
            var vData = new DiskSensorData { FreePercentage = 12.34 };

            // Here the converter shapes the value. With true in the second call, the raw 12.34 is
            // written instead. "[$SensorData$]" names no property and stays as it is.
            Assert.Equal("Disk on srv1 has 12.3 % free. [$SensorData$] [$Sensor.Secret$]", vProcessor.Apply(vTemplate, vSensor, vData));
            Assert.Equal("Disk on srv1 has 12.34 free. [$SensorData$] [$Sensor.Secret$]", vProcessor.Apply(vTemplate, true, vSensor, vData));
        }

        [Fact]
        public void RegisteredTypesOfferTheirVariables()
        {
            var vContext = new TemplateVariableContext { TemplateEngine = new TemplateEngineProcessor() };
            // DiskSensor is registered as offering variables and DiskSensorData only plainly, so
            // only Sensor.Host shows up in Variables.
            vContext.TemplateEngine.AddType(typeof(DiskSensor), TemplateEnumerationOptions.AvailableAsVariable);
            vContext.TemplateEngine.AddType(typeof(DiskSensorData), TemplateEnumerationOptions.Plain);

            var vVariables = vContext.Variables.Select(v => v.Text).ToList();
            Assert.Contains("[$Sensor.Host$]", vVariables);
            Assert.DoesNotContain("[$SensorData.FreePercentage$]", vVariables);
            Assert.Equal("[$Sensor.Host$]", vContext.TemplateEngine.GetVariableForProperty(typeof(DiskSensor).GetProperty("Host"), null));
            // A property without the attribute maps to no variable.
            Assert.Null(vContext.TemplateEngine.GetVariableForProperty(typeof(DiskSensor).GetProperty("Secret"), null));
        }
    }
}
