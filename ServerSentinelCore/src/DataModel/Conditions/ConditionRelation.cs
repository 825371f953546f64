/*
 * Decides whether one property of a sensor's data meets a comparison against a stored value, and
 * describes that rule as readable text. ActionRequired reads the named property by reflection and
 * converts DateTime values to tick counts. It then passes Operator, the current string and Value
 * to ConditionOperatorType.Evaluate. For the CHANGED and NOT_CHANGED operators,
 * PropertyChangedEvaluation compares the sensor's current value with a previous value that the
 * caller keeps through a ref parameter. That previous value is loaded from the last persisted
 * sensor data the first time. NHibernate maps the class as a joined subclass of
 * ConditionSensorData keyed by Condition_Id.
 */
namespace Cysaren.DataModel.Conditions
{

    /// <summary>Class that defines a condition between a PropertyName and its expected value.</summary>
    [NHibernate.Mapping.Attributes.JoinedSubclassAttribute(0, ExtendsType = typeof(Conditions.ConditionSensorData))]
    [NHibernate.Mapping.Attributes.KeyAttribute(1, Column = "Condition_Id")]
    public class ConditionRelation : Conditions.ConditionSensorData
    {
        private const string Exec_HumanReadable_Start_TriggerUpon19 = "Triggers upon \"";
        private const string Exec_HumanReadable_End_ThanOperatorValue25 = "\"";
        private const string Exec_HumanReadable_Start_Triggered_26 = "";
        private const string Exec_HumanReadable_End_Than24 = "";


        /// <summary>
        /// Property name passed to OnPropertyChanged when Operator changes, so listeners can
        /// compare against this constant instead of a literal.
        /// </summary>
        public const string cPropertyOperator = "Operator";

        public const string cVariableConditionOperator = "%Condition.Operator%";

        /// <summary><see cref="Cysaren.DataModel.Conditions.ConditionRelation.Operator"/></summary>
        private ConditionOperator m_Operator;

        /// <summary>The operator that is used to compare PropertyName and Value.</summary>
        [Cysaren.TemplateEngine.TemplateEngineToolStripIconAttribute("lesser16")]
        [Cysaren.TemplateEngine.TemplateEngineSourceAttribute("Operator", "Condition")]
        [System.ComponentModel.Description("The operator that is used to compare PropertyName and Value.")]
        [NHibernate.Mapping.Attributes.PropertyAttribute(TypeType = typeof(ConditionOperatorType))]
        [System.ComponentModel.Category("2 ConditionSensorData")]
        public virtual ConditionOperator Operator
        {
            get
            {
                return this.m_Operator;
            }
            set
            {
                // Assigning the value already held returns early, so no change notification is
                // raised for a no-op assignment.
                if ((this.m_Operator == value))
                {
                    return;
                }
                this.m_Operator = value;
                OnPropertyChanged(cPropertyOperator);
            }
        }

        /// <summary>Constructor.</summary>
        public ConditionRelation()
        {
            // Goes through the setter, so a notification is raised unless the backing field's
            // default already equals NOT_EQUAL.
            Operator = ConditionOperator.NOT_EQUAL;
        }

        /// <summary>Returns a value indicating if the condition was triggered by pSensorData.</summary>
        public override bool ActionRequired(Cysaren.ServerSentinel.Core.Sensors.Sensor pSensor, Cysaren.ServerSentinel.Core.Sensors.SensorData pSensorData)
        {
            // A missing property name is logged as a warning and counts as not triggered instead
            // of raising an error.
            if ((this.PropertyName == null))
            {
                logger.WarnFormat(System.Globalization.CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Resources.ActionExecute.Exec_Condition_Sensor_ActionRequired_Error_PropertyNameIsNull50, Name, Id, pSensor.Name, pSensor.Id);
                return false;
            }
            // The value is read as a string first. The PropertyInfo lookup below separately
            // confirms that the property exists on the runtime type and throws
            // ConditionEvaluationException when it does not.
            string lcurrentValue = Cysaren.DataModel.Utils.ReflectiveAccess.GetProperty(pSensorData, this.PropertyName);
            System.Reflection.PropertyInfo lPropertyInfo = pSensorData.GetType().GetProperty(this.PropertyName);
            if ((lPropertyInfo == null))
            {
                throw new ConditionEvaluationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Exec_Conditions_Relation_ActionRequired_Exception_PropertyNameNotFound72, PropertyName));
            }
            // When the property carries a DualPropertyAttribute with a non-empty StringProperty,
            // the compared string comes from that companion property. The DateTime check below
            // still looks at the type of PropertyName itself.
            Cysaren.DataModel.Attributes.DualPropertyAttribute lAttribute = Cysaren.ExtensionMethods.SystemExtensions.GetAttribute<Cysaren.DataModel.Attributes.DualPropertyAttribute>(lPropertyInfo);
            if ((lAttribute != null))
            {
                if ((string.IsNullOrEmpty(lAttribute.StringProperty) == false))
                {
                    lcurrentValue = Cysaren.DataModel.Utils.ReflectiveAccess.GetProperty(pSensorData, lAttribute.StringProperty);
                }
            }
            // DateTime strings are parsed with the current culture and replaced by their Ticks
            // count, so Evaluate compares numbers. Value is passed unchanged, so for such
            // properties it must also hold a tick count, which matches how
            // GetHumanReadableDescription reads it.
            if (Cysaren.DataModel.Utils.ReflectiveAccess.GetPropertyType(pSensorData, PropertyName).Equals(typeof(System.DateTime)))
            {
                return ConditionOperatorType.Evaluate(Operator, System.DateTime.Parse(lcurrentValue, System.Globalization.CultureInfo.CurrentCulture).Ticks.ToString(System.Globalization.NumberFormatInfo.CurrentInfo), Value);
            }
            return ConditionOperatorType.Evaluate(Operator, lcurrentValue, Value);
        }

        /// <summary>Returns a human readable description.</summary>
        public override string GetHumanReadableDescription(string pMessage, System.Type pSensorDataType)
        {
            // The type is checked before any reflection because GetProperty is called on it
            // directly.
            if ((pSensorDataType == null))
            {
                throw new System.ArgumentNullException(Cysaren.DataModel.Time.UserControlSingleTimespan.err_PropertiesNotFound_1359);
            }
            try
            {
                System.Reflection.PropertyInfo lProperty = pSensorDataType.GetProperty(this.PropertyName);
                // A property not found on the given type yields an empty description, not an
                // exception.
                if ((lProperty == null))
                {
                    return string.Empty;
                }
                string lPropertyDisplayName = Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(lProperty);
                string lOperatorDisplayName = Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(this.Operator);
                // This starts as the property-and-operator text from the template. The CHANGED and
                // NOT_CHANGED branches replace it completely because those operators have no
                // comparison value.
                string valueString = string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Exec_HumanReadable_PropertyOperatorTemplate, lPropertyDisplayName, lOperatorDisplayName);
                if ((Operator == ConditionOperator.CHANGED))
                {
                    // Joins the opening text, the property display name, a closing quote with a
                    // space, the localized change wording and a final constant. Value plays no
                    // part for these operators.
                    string[] lParts = new string[] {
                                Exec_HumanReadable_Start_TriggerUpon19,
                                lPropertyDisplayName,
                                "\" ",
                                Cysaren.ServerSentinel.Core.Properties.Resources.HasChanged,
                                Exec_HumanReadable_End_ThanOperatorValue25};
                    valueString = string.Concat(lParts);
                    return (Exec_HumanReadable_Start_Triggered_26 + valueString + Exec_HumanReadable_End_Than24);
                }
                if ((Operator == ConditionOperator.NOT_CHANGED))
                {
                    string[] lParts = new string[] {
                                Exec_HumanReadable_Start_TriggerUpon19,
                                lPropertyDisplayName,
                                "\" ",
                                Cysaren.ServerSentinel.Core.Properties.Resources.ConditionOperatorNOT_CHANGED,
                                Exec_HumanReadable_End_ThanOperatorValue25};
                    valueString = string.Concat(lParts);
                    return (Exec_HumanReadable_Start_Triggered_26 + valueString + Exec_HumanReadable_End_Than24);
                }
                // Formatted once up front. It is used for non-DateTime properties and for DateTime
                // properties whose Value is not a tick count.
                string lFormattedValue = TemplateEngineWrapper.GetFormattedValue(lProperty, Value, true).ToString();
                if ((lProperty.PropertyType == typeof(System.DateTime)))
                {
                    long lTicks;
                    // A tick count in Value is shown as a span in its largest nonzero unit only.
                    // For example, 90000000000 ticks is 9000 seconds, or 2 h 30 min. Days is 0 and
                    // Hours is 2, so the text shows 2 hours and the minutes are dropped.
                    if (long.TryParse(Value, out lTicks))
                    {
                        System.TimeSpan lTimeSpan = new System.TimeSpan(lTicks);
                        if ((lTimeSpan.Days != 0))
                        {
                            valueString = (valueString + string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.DataModel.Editors.EditSensorHttp.Exec_TimespanFormat_ValueTemplateDays1318, Cysaren.ServerSentinel.Core.Properties.Resources.Than, lTimeSpan.Days, Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(TimeSpanUnit.Days)));
                        }
                        else if ((lTimeSpan.Hours != 0))
                        {
                            valueString = (valueString + string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.DataModel.Editors.EditSensorHttp.Exec_TimespanFormat_ValueTemplateHours1321, Cysaren.ServerSentinel.Core.Properties.Resources.Than, lTimeSpan.Hours, Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(TimeSpanUnit.Hours)));
                        }
                        else if ((lTimeSpan.Minutes != 0))
                        {
                            valueString = (valueString + string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.DataModel.Editors.EditSensorHttp.Exec_TimespanFormat_ValueTemplateMinutes1316, Cysaren.ServerSentinel.Core.Properties.Resources.Than, lTimeSpan.Minutes, Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(TimeSpanUnit.Minutes)));
                        }
                        else
                        {
                            // This is the fallback for spans under one minute. A span below one
                            // second shows as 0 seconds.
                            valueString = (valueString + string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.DataModel.Editors.EditSensorHttp.Exec_TimespanFormat_ValueTemplateSeconds1313, Cysaren.ServerSentinel.Core.Properties.Resources.Than, lTimeSpan.Seconds, Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(TimeSpanUnit.Seconds)));
                        }
                    }
                    else
                    {
                        valueString = (valueString + lFormattedValue);
                    }
                }
                else
                {
                    valueString = (valueString + lFormattedValue);
                }
                // pMessage receives an empty string as argument 0 and the built text as argument
                // 1, so the caller's format string decides where the text appears.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, pMessage, string.Empty, valueString);
            }
            catch (System.Reflection.AmbiguousMatchException lException)
            {
                // Only AmbiguousMatchException is handled here. GetProperty throws it when several
                // properties share the name, for example when a derived type hides an inherited
                // one. After logging, the method falls through to return an empty string.
                logger.ErrorFormat(Cysaren.DataModel.Editors.EditSensorHttp.Error_Conditions_Relation_ExecuteHumanReadableDescription_Template52, PropertyName, pSensorDataType, lException);
            }
            return string.Empty;
        }

        /// <summary>Returns the result of a sensor comparison that is used exlusively by Changed and Not Changed operators.</summary>
        protected override bool? PropertyChangedEvaluation(Cysaren.ServerSentinel.Core.Sensors.Sensor pSensor, ref string pLastValue)
        {   
            // Null tells the caller that this evaluation does not apply, because the operator is
            // not a change operator.
            if ((this.Operator != ConditionOperator.CHANGED) && (this.Operator != ConditionOperator.NOT_CHANGED))
            {
                return null;
            }
            // A null pLastValue means no previous value has been kept yet. It is seeded from the
            // most recent persisted sensor data, read under the SessionAccess lock in a
            // ReadCommitted transaction.
            if ((pLastValue == null))
            {
                /* Set pLastValue the first time to the value of the previous SensorData */
                try
                {
                    using (ISynchronizeSession session = Cysaren.DataModel.Service.WatchConfig.Instance.SessionAccess.Lock)
                    {
                        using (NHibernate.ISession nHibernateLiveSession = Cysaren.DataModel.Service.WatchConfig.Instance.SessionFactory.OpenSession())
                        {
                            using (NHibernate.ITransaction transaction = nHibernateLiveSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                            {
                                // Any failure in this block, such as having no persisted entry to
                                // index, makes the method return false. pLastValue stays null, so
                                // the next call tries to seed it again.
                                Cysaren.ServerSentinel.Core.Sensors.SensorData lNextLastData = pSensor.GetLastPersistedSensorData(nHibernateLiveSession, 1)[0];
                                pLastValue = Cysaren.DataModel.Utils.ReflectiveAccess.GetProperty(lNextLastData, this.PropertyName);
                                nHibernateLiveSession.Transaction.Commit();
                            }
                            nHibernateLiveSession.Close();
                        }
                    }
                }
                catch
                {
                    /* If any error occurs, continue as if there is no previous data. During next iteration it will be fixed. */
                    return false;
                }
            }
            bool lResult;
            try
            {
                // The current value comes from pSensor.SensorData, not from the sensor data passed
                // to ActionRequired.
                string lNextLastValue = Cysaren.DataModel.Utils.ReflectiveAccess.GetProperty(pSensor.SensorData, this.PropertyName);
                if (Cysaren.DataModel.Utils.ReflectiveAccess.GetPropertyType(pSensor.SensorData, this.PropertyName).Equals(typeof(System.DateTime)))
                {
                    // DateTime values are compared by ticks, so equal instants written as
                    // different strings still match. pLastValue is then set to the raw string and
                    // not the ticks, so it can be parsed again on the next call.
                    lResult = ConditionEvaluation.Evaluate(ConditionOperator.EQUAL, System.DateTime.Parse(lNextLastValue, System.Globalization.CultureInfo.CurrentCulture).Ticks.ToString(System.Globalization.CultureInfo.CurrentCulture), System.DateTime.Parse(pLastValue, System.Globalization.CultureInfo.CurrentCulture).Ticks.ToString(System.Globalization.CultureInfo.CurrentCulture));
                    pLastValue = lNextLastValue;
                }
                else
                {
                    lResult = ConditionEvaluation.Evaluate(ConditionOperator.EQUAL, lNextLastValue, pLastValue);
                    pLastValue = lNextLastValue;
                }
                // The EQUAL result is inverted for CHANGED and returned as-is for NOT_CHANGED. For
                // example, with a last value of "5" and a current value of "7", EQUAL is false, so
                // CHANGED yields true, NOT_CHANGED yields false, and pLastValue becomes "7".
                if ((Operator == ConditionOperator.CHANGED))
                {
                    return (lResult == false);
                }
                return lResult;
            }
            catch (System.Exception)
            {
            }
            // An exception while reading or parsing ends here with null. pLastValue keeps its
            // earlier value because it is assigned only after the comparison succeeds.
            return null;
        }

        /// <summary>Returns a string that represents the compared PropertyName of the Sensor, its operator and expected value.</summary>
        public override string ToString()
        {
            // The resource format receives PropertyName, the Operator enum value and Value as
            // arguments 0 to 2.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Resources.ActionExecute.Str_Cond_Relation_ToString_TargetIdItemId46, PropertyName, Operator, Value);
        }

        /// <summary>Determines wether this ConditionRelation has been modified in comparison to another.</summary>
        public virtual bool IsModified(ConditionRelation pOldCondition)
        {
            bool lModfied;
            // The base comparison runs first. If it reports a modification, true is returned
            // without looking at Operator.
            lModfied = base.IsModified(pOldCondition);
            if (lModfied)
            {
                return lModfied;
            }
            // The Equals result is inverted below: matching operators return false for unmodified,
            // and differing operators return true.
            lModfied = Operator.Equals(pOldCondition.Operator);
            if (lModfied)
            {
                return false;
            }
            return true;
        }
    }
}
