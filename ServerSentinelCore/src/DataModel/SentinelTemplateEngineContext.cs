using System;
using Cysaren.TemplateEngine;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Adds a specific TemplateEngine for ServerSentinel containing special types of ServerSentinel I.E. ISensor ICondition.
    /// </summary>
    public class SentinelTemplateEngineContext : TemplateVariableContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SentinelTemplateEngineContext"/> class.
        /// </summary>
        /// <param name="pSensorType">Type of the sensor.</param>
        /// <param name="pSensorDataType">Type of the sensor data.</param>
        /// <param name="pConditionType">Type of the condition.</param>
        /// <param name="pActionType">Type of the action.</param>
        public SentinelTemplateEngineContext(Type pSensorType, Type pSensorDataType, Type pConditionType, Type pActionType)
        {
            TemplateEngine = new TemplateEngineProcessor();
            TemplateEngine.AddType(pSensorType, TemplateEnumerationOptions.AvailableAsVariable);
            TemplateEngine.AddType(pConditionType,TemplateEnumerationOptions.AvailableAsVariable);
            TemplateEngine.AddType(pSensorDataType, TemplateEnumerationOptions.AvailableAsVariable);
            TemplateEngine.AddType(pActionType, TemplateEnumerationOptions.AvailableAsVariable);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="SentinelTemplateEngineContext"/> class.
        /// </summary>
        /// <param name="pSensorType">Type of the sensor.</param>
        /// <param name="pSensorDataType">Type of the sensor data.</param>
        /// <param name="pConditionType">Type of the condition.</param>
        public SentinelTemplateEngineContext(Type pSensorType, Type pSensorDataType, Type pConditionType)
        {
            TemplateEngine = new TemplateEngineProcessor();
            TemplateEngine.AddType(pSensorType, TemplateEnumerationOptions.AvailableAsVariable);
            TemplateEngine.AddType(pSensorDataType, TemplateEnumerationOptions.AvailableAsVariable);
            TemplateEngine.AddType(pConditionType, TemplateEnumerationOptions.AvailableAsVariable);
        }
    }
}
