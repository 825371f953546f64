/*
 * Turns sensor, condition and action text templates into finished notification or status text, and
 * formats single property values through their type converters. AccessibleEvents registers the
 * runtime types of its objects with TemplateEngineProcessor.Default. It then swaps well-known
 * template variables and the status placeholder for fixed variable names and condition text, and
 * applies the default processor to the result. Variable lookup goes through the lazily created
 * TemplateEngine instance, while type registration and Apply use the shared
 * TemplateEngineProcessor.Default, so the two can be different objects. The GetFormattedValue
 * overloads all end in CreateFormattedObject and turn a NullReferenceException into an empty
 * FormattedObject.
 */
using System;
using System.Linq;
using Cysaren.TemplateEngine;
using System.Reflection;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Actions;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using System.Resources;
using Cysaren.Utils;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.DataModel.Sensors;

namespace Cysaren.DataModel {
    /// <summary>
    /// Static state lives in m_TemplateEngine and in TemplateEngineProcessor.Default, so every
    /// caller in the process shares the same registrations.
    /// </summary>
    public static class TemplateEngineWrapper {
        const string cSensorData = "[$SensorData$]";

        /// <summary>
        /// Backing field for TemplateEngine. It stays null until the first get or an explicit set.
        /// </summary>
        static TemplateEngineProcessor m_TemplateEngine = null;

        /// <summary>
        /// The getter creates a processor on first use. Setting null makes the next get build a
        /// fresh one.
        /// </summary>
        public static TemplateEngineProcessor TemplateEngine {
            get {
                if (m_TemplateEngine == null)
                    m_TemplateEngine = new TemplateEngineProcessor();
                return m_TemplateEngine;
            }
            set {
                m_TemplateEngine = value;
            }
        }

        /// <summary>
        /// A null assembly is ignored. Any other assembly becomes a resource source of the
        /// RemoteResourceHelper singleton.
        /// </summary>
        public static void AddAssembly(Assembly pAssembly) {
            if (pAssembly != null)
                Utils.RemoteResourceHelper.RemoteResourceInstance.AddResourceSource(pAssembly);
        }

        /// <summary>
        /// Registers TimeTemplateObject with every enumeration option, then adds the executing
        /// assembly as a resource source.
        /// </summary>
        public static void Initialize() {
            AddType(typeof(TimeTemplateObject), TemplateEnumerationOptions.All);

            AddAssembly(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Registers on TemplateEngineProcessor.Default, not on the TemplateEngine property, so
        /// these registrations are the ones Apply sees.
        /// </summary>
        public static void AddType(Type pType, TemplateEnumerationOptions pTemplateEngineSourceAttribute) {
            TemplateEngineProcessor.Default.AddType(pType, pTemplateEngineSourceAttribute);
        }

        /// <summary>
        /// Rewrites pValue in two steps. First, the status placeholder becomes the condition's
        /// readable description: the Augmentation text when ConsecutiveMatches is not 1 (for
        /// example 3), and the NotMet text when it is exactly 1. Second, the template spellings of
        /// four sensor and sensor-data properties, taken from pMessageTemplate, become fixed
        /// variable names.
        /// </summary>
        static string ReplaceDefaultVariables(string pValue, Sensor pSensor, Condition pCondition, bool pToHTML, string pMessageTemplate) {
            string localValue = pValue;

            String status = String.Empty;
            if (pCondition.ConsecutiveMatches != 1)
                status = pCondition.GetHumanReadableDescription(Cysaren.ServerSentinel.Core.Properties.Resources.ActionSensorStatusAugmentation, pSensor.SensorData.GetType());
            else
                status = pCondition.GetHumanReadableDescription(Cysaren.ServerSentinel.Core.Properties.Resources.ActionSensorStatusAugmentationNotMet, pSensor.SensorData.GetType());

            localValue = localValue.Replace(Cysaren.ServerSentinel.Core.Resources.ActionExecute.SensorStatusConditions, status);

            // The property name is pValue itself after ReplacePropertyConstants, looked up on the
            // sensor's runtime type.
            string sensorString = TemplateEngine.GetVariableForProperty(pSensor.GetType().GetProperty(pValue.ReplacePropertyConstants()), pMessageTemplate);

            string sensorShortString = TemplateEngine.GetVariableForProperty(pSensor.GetType().GetProperty("XPathExpression"), pMessageTemplate);
            string sensorDataParamString = TemplateEngine.GetVariableForProperty(pSensor.SensorData.GetType().GetProperty("Parameter"), pMessageTemplate);
            string sensorDataStringShort = TemplateEngine.GetVariableForProperty(pSensor.SensorData.GetType().GetProperty("ValueShortString"), pMessageTemplate);

            // Each replacement is skipped when its variable text is null or empty, because
            // String.Replace throws on a null or empty old value.
            if (!String.IsNullOrEmpty(sensorString))
                localValue = localValue.Replace(sensorString, SensorHelper.HTMLVariableName);

            if (!String.IsNullOrEmpty(sensorShortString))
                localValue = localValue.Replace(sensorShortString, SensorHelper.SensorShortHTMLVariableName);
            if (!String.IsNullOrEmpty(sensorDataParamString))
                localValue = localValue.Replace(sensorDataParamString, SensorData.SensorDataHTMLVariableName);
            if (!String.IsNullOrEmpty(sensorDataStringShort))
                localValue = localValue.Replace(sensorDataStringShort, SensorData.ShortSensorDataHTMLVariableName);

            return localValue;
        }

        /// <summary>
        /// Uses the notification's own MessageTemplate as the template for variable lookup.
        /// </summary>
        static string ReplaceDefaultVariables(string pValue, Sensor pSensor, ActionNotification pAction, Condition pCondition, bool pToHTML) {
            return ReplaceDefaultVariables(pValue, pSensor, pCondition, pToHTML, pAction.MessageTemplate);
        }

        /// <summary>
        /// Does the same status substitution as ReplaceDefaultVariables. It returns that text
        /// unchanged unless the action is an ActionNotification and HTML is requested. In that case
        /// the text is wrapped in a paragraph holding the fixed message, the status placeholder,
        /// the constant-replaced original text, the substituted text and the warning head and body,
        /// each part separated by newlines.
        /// </summary>
        static string ReplaceSensorData(string pValue, Sensor pSensor, Cysaren.ServerSentinel.Core.Actions.Action pAction, Condition pCondition, bool pToHTML) {
            string localValue = pValue;

            String status = String.Empty;
            if (pCondition.ConsecutiveMatches != 1)
                status = pCondition.GetHumanReadableDescription(Cysaren.ServerSentinel.Core.Properties.Resources.ActionSensorStatusAugmentation, pSensor.SensorData.GetType());
            else
                status = pCondition.GetHumanReadableDescription(Cysaren.ServerSentinel.Core.Properties.Resources.ActionSensorStatusAugmentationNotMet, pSensor.SensorData.GetType());

            localValue = localValue.Replace(Cysaren.ServerSentinel.Core.Resources.ActionExecute.SensorStatusConditions, status);
            ActionNotification actionNotification = pAction as ActionNotification;

            if (actionNotification == null || !pToHTML)
                return localValue;

            string message = "<P>" + Cysaren.ServerSentinel.Core.Resources.Notification.ActionFixedMessage + Environment.NewLine;
            message = message + Cysaren.ServerSentinel.Core.Resources.ActionExecute.SensorStatusConditions + Environment.NewLine;
            message += pValue.ReplacePropertyConstants();
            message += localValue;
            message = message + Environment.NewLine + Cysaren.ServerSentinel.Core.Resources.Warnung.WarningMessageHead + Environment.NewLine + Cysaren.ServerSentinel.Core.Resources.Warnung.WarningBody;
            return message;
        }

        /// <summary>
        /// Plain-text form with the plain-value flag off.
        /// </summary>
        public static String AccessibleEvents(String pTranslateValue, Sensor pSensor, SensorData pSensorData, Condition pCondition, Cysaren.ServerSentinel.Core.Actions.Action pAction) {
            return AccessibleEvents(pTranslateValue, pSensor, pSensorData, pCondition, pAction, false);
        }
        /// <summary>
        /// Same as the full overload with pUsePlainValue false.
        /// </summary>
        public static String AccessibleEvents(String pTranslateValue, Sensor pSensor, SensorData pSensorData, Condition pCondition, Cysaren.ServerSentinel.Core.Actions.Action pAction, bool pHTML) {
            return AccessibleEvents(pTranslateValue, pSensor, pSensorData, pCondition, pAction, pHTML, false);
        }

        /// <summary>
        /// Calls GetType on all four arguments to register them, so none of them may be null.
        /// </summary>
        public static String AccessibleEvents(String pTranslateValue, Sensor pSensor, SensorData pSensorData, Condition pCondition, Cysaren.ServerSentinel.Core.Actions.Action pAction, bool pHTML, bool pUsePlainValue) {
            AddType(pSensor.GetType(), TemplateEnumerationOptions.Plain);
            AddType(pCondition.GetType(), TemplateEnumerationOptions.Plain);
            AddType(pSensorData.GetType(), TemplateEnumerationOptions.Plain);
            AddType(pAction.GetType(), TemplateEnumerationOptions.Plain);

            String localValue = pTranslateValue;
            // Notification actions use their MessageTemplate and an Apply overload without the
            // plain-value flag, so pUsePlainValue has no effect on this path.
            ActionNotification notification = pAction as ActionNotification;
            if (notification != null) {
                localValue = ReplaceDefaultVariables(localValue, pSensor, notification, pCondition, pHTML);
                localValue = TemplateEngineProcessor.Default.Apply(localValue, pSensor, pSensorData, pCondition);
                if (pHTML) {
                    // Newlines in the rendered text become <BR> before the wrapper is built, so
                    // the wrapper's own separators stay as Environment.NewLine.
                    localValue = localValue.Replace(Environment.NewLine, "<BR>");
                    string message = "<P>" + Cysaren.ServerSentinel.Core.Resources.Notification.ActionFixedMessage + Environment.NewLine;
                    message = message + Cysaren.ServerSentinel.Core.Resources.ActionExecute.SensorStatusConditions + Environment.NewLine;
                    // The original untranslated template goes in with only its property constants
                    // replaced, ahead of the rendered text.
                    message += pTranslateValue.ReplacePropertyConstants();
                    message += localValue;
                    message = message + Environment.NewLine + Cysaren.ServerSentinel.Core.Resources.Warnung.WarningMessageHead + Environment.NewLine + Cysaren.ServerSentinel.Core.Resources.Warnung.WarningBody;
                    localValue = message;
                }
            } else {
                // Without a notification, the input text is its own message template for variable
                // lookup, and the plain-value flag is passed on to Apply.
                localValue = ReplaceDefaultVariables(localValue, pSensor, pCondition, pHTML, localValue);
                localValue = TemplateEngineProcessor.Default.Apply(localValue, pUsePlainValue, pSensor, pSensorData, pCondition);
            }

            return localValue;
        }

        /// <summary>
        /// Registration is optional. For sensor data, when the base type implements
        /// IGenerateSubClassInterface, the base type is registered in place of the given type. For
        /// example, a generated subclass registers its interface-bearing parent. The context is
        /// still built with the original pSensorDataType.
        /// </summary>
        public static SentinelTemplateEngineContext CreateTemplateContext(Type pSensorType, Type pSensorDataType, Type pConditionType, Type pActionType, bool pAddType) {
            if (pAddType) {
                AddType(pSensorType, TemplateEnumerationOptions.Plain);
                AddType(pConditionType, TemplateEnumerationOptions.Plain);
                if (pSensorDataType.BaseType != null && typeof(IGenerateSubClassInterface).IsAssignableFrom(pSensorDataType.BaseType))
                    AddType(pSensorDataType.BaseType, TemplateEnumerationOptions.Plain);
                else
                    AddType(pSensorDataType, TemplateEnumerationOptions.Plain);

                AddType(pActionType, TemplateEnumerationOptions.Plain);
            }
            return new SentinelTemplateEngineContext(pSensorType, pSensorDataType, pConditionType, pActionType);
        }


        /// <summary>
        /// A converter is used only when the attribute is present, the created instance is a
        /// BaseFormattedTypeConverter, and the property passes the Always visibility check.
        /// Otherwise the result is plain ToString text with a null second argument.
        /// </summary>
        private static FormattedObject CreateFormattedObject(PropertyInfo pProperty, object pObject, TypeConverterAttribute attr, int pUnitIndex, bool pOnlyValue) {
            BaseFormattedTypeConverter converter;
            if (attr != null) {
                converter = System.Activator.CreateInstance(Type.GetType(attr.ConverterTypeName)) as BaseFormattedTypeConverter;
                if (converter != null) {
                    if (VisibilityAttribute.CheckForVisibility(pProperty, Visibility.Always)) {
                        // When pOnlyValue is set, pObject already is the value. Otherwise it is
                        // the owner, and the property is read from it.
                        if (pOnlyValue == true) {
                            // A unit index of -1 leaves the unit choice to the converter's
                            // single-argument FormatObject.
                            if (pUnitIndex == -1)
                                return converter.FormatObject(pObject);
                            else
                                return converter.FormatObject(pObject, pUnitIndex);
                        }
                        else {
                            if (pUnitIndex == -1)
                                return converter.FormatObject(pProperty.GetValue(pObject, null));
                            else
                                return converter.FormatObject(pProperty.GetValue(pObject, null), pUnitIndex);
                        }
                    }
                }
            }
            // If the value, or the property read from the owner, is null, ToString throws a
            // NullReferenceException, which the public overloads catch.
            if (pOnlyValue)
                return new FormattedObject(pObject.ToString(), null);
            else
                return new FormattedObject(pProperty.GetValue(pObject, null).ToString(), null);
        }

        /// <summary>
        /// Any NullReferenceException raised during lookup or formatting, including one from a null
        /// pProperty, yields an empty FormattedObject with a null second argument.
        /// </summary>
        public static FormattedObject GetFormattedValue(PropertyInfo pProperty, object pObject, bool pOnlyValue) {
            try {
                TypeConverterAttribute attr = pProperty.GetAttribute<TypeConverterAttribute>(true);
                return CreateFormattedObject(pProperty, pObject, attr, -1, pOnlyValue);
            } catch (NullReferenceException) {
                return new FormattedObject(String.Empty, null);
            }
        }

        /// <summary>
        /// Always reads the property from pObject and formats it in the given unit, where -1 means
        /// the converter default.
        /// </summary>
        public static FormattedObject GetFormattedValue(PropertyInfo pProperty, object pObject, int pUnitIndex) {
            try {
                TypeConverterAttribute attr = pProperty.GetAttribute<TypeConverterAttribute>(true);
                return CreateFormattedObject(pProperty, pObject, attr, pUnitIndex, false);
            } catch (NullReferenceException) {
                return new FormattedObject(String.Empty, null);
            }
        }

        /// <summary>
        /// Combines an explicit unit index with the choice of formatting pObject itself or its
        /// property value.
        /// </summary>
        public static FormattedObject GetFormattedValue(PropertyInfo pProperty, object pObject, int pUnitIndex, bool pOnlyValue) {
            try {
                TypeConverterAttribute attr = pProperty.GetAttribute<TypeConverterAttribute>(true);
                return CreateFormattedObject(pProperty, pObject, attr, pUnitIndex, pOnlyValue);
            } catch (NullReferenceException) {
                return new FormattedObject(String.Empty, null);
            }
        }

        /// <summary>
        /// Reads the property from pObject and lets the converter choose the unit.
        /// </summary>
        public static FormattedObject GetFormattedValue(PropertyInfo pProperty, object pObject) {
            return GetFormattedValue(pProperty, pObject, false);
        }

        /// <summary>
        /// Builds a context without an action type and registers no types, so callers must register
        /// them beforehand if Apply needs them.
        /// </summary>
        public static SentinelTemplateEngineContext CreateTemplateContext(Type pSensorType, Type pSensorDataType, Type pConditionType) {
            return new SentinelTemplateEngineContext(pSensorType, pSensorDataType, pConditionType);
        }
    }
}
