/*
 * Compares a sensor property's text value against a condition's configured value using one of
 * several operators. Evaluate rejects null inputs and then picks a comparison by operator:
 * case-insensitive text equality and containment, numeric comparisons handed to
 * EvaluateNumerically, regular-expression matching through EvaluateRegex, and age checks that read
 * both strings as tick counts. Parse failures and unrecognised cases return false instead of
 * throwing. The change-based operators always return false here.
 */
using System;
using Cysaren.ServerSentinel.Core.Resources;
using log4net;
using System.Globalization;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel.Conditions
{
    public static class ConditionEvaluation
    {
        internal static readonly ILog logger = LogManager.GetLogger(typeof(ConditionEvaluation));
        

        /// <summary>
        /// Evaluates the specified property value.
        /// </summary>
        /// <param name="pConditionOperator">The condition operator.</param>
        /// <param name="pPropertyValue">The property value.</param>
        /// <param name="pValue">The value to compare the PropertyValue with.</param>
        /// <returns>
        /// true if the comparison of PropertyValue and Value results positively rendering 
        /// the <see cref="Condition"/> to be <see cref="ConditionEvaluateState.Success"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// is thrown if the property value or the value is null.
        /// </exception>
        public static bool Evaluate(ConditionOperator pConditionOperator, String pPropertyValue, String pValue)
        {
            
            if (pPropertyValue == null)
            {
                throw new ArgumentNullException("pPropertyValue");
            }

            if (pValue == null)
            {
                throw new ArgumentNullException("pValue");
            }

            logger.DebugFormat("evaluating -{0}- {1} -{2}-", pPropertyValue, pConditionOperator, pValue);

            switch (pConditionOperator)
            {
                case ConditionOperator.EQUAL:
                    // EQUAL and NOT_EQUAL use a current-culture, case-insensitive comparison, so
                    // "ok" equals "OK".
                    return pPropertyValue.Equals(pValue, StringComparison.CurrentCultureIgnoreCase);
                case ConditionOperator.NOT_EQUAL:
                    return !pPropertyValue.Equals(pValue, StringComparison.CurrentCultureIgnoreCase);
                case ConditionOperator.CONTAINS:
                    return pPropertyValue.Contains(pValue, StringComparison.CurrentCultureIgnoreCase);
                case ConditionOperator.NOT_CONTAINS:
                    // NOT_CONTAINS upper-cases both strings in the current culture and then uses
                    // the plain Contains, rather than the comparison-aware extension that CONTAINS
                    // calls.
                    return !pPropertyValue.ToUpper(CultureInfo.CurrentCulture).Contains(pValue.ToUpper(CultureInfo.CurrentCulture));
                case ConditionOperator.GREATER:
                case ConditionOperator.GREATER_EQUAL:
                case ConditionOperator.LESSER:
                case ConditionOperator.LESSER_EQUAL:
                    {
                        try
                        {
                            double lPropertyValueDouble = Double.Parse(pPropertyValue, CultureInfo.CurrentCulture);
                            double lValueDouble;
                            // pValue cannot be null here, so only an empty string reaches this
                            // branch and is treated as 0: GREATER with property "5" and value ""
                            // evaluates 5 > 0, which is true.
                            if (String.IsNullOrEmpty(pValue))
                            {
                                lValueDouble = 0;
                            }
                            else
                            {
                                lValueDouble = Double.Parse(pValue, CultureInfo.CurrentCulture);
                            }
                            return EvaluateNumerically(pConditionOperator, lPropertyValueDouble, lValueDouble);
                        }
                        catch (FormatException lException)
                        {
                            // Parse errors are only logged; control then reaches the break and
                            // Evaluate returns false.
                            logger.ErrorFormat(SensorLoadFromXml.CannotConvertStringToNumber, pPropertyValue, pValue, lException.Message);
                        }
                        catch (OverflowException lException)
                        {
                            logger.ErrorFormat(SensorFileReference.CannotConvertStringToNumber, pPropertyValue, pValue, lException.Message);
                        }
                    }
                    break;
                case ConditionOperator.MATCHES_REGEX:
                    // The pattern comes from the condition's configured value, and a new regex is
                    // built on every call.
                    return EvaluateRegex(pPropertyValue, pValue);
                case ConditionOperator.YOUNGER:
                    {
                        long lMinutesLong;
                        long lPropertyValueLong;
                        // Value is read as a tick count, so one hour is 36,000,000,000 ticks. If
                        // either string is not a whole number, the case breaks and false is
                        // returned.
                        if (long.TryParse(pValue, out lMinutesLong))
                        {
                            TimeSpan lSpan = new TimeSpan(lMinutesLong);
                            if (long.TryParse(pPropertyValue, out lPropertyValueLong))
                            {
                                // A span over 365 days is treated as an absolute point in time
                                // instead, so the check becomes whether the property time is later
                                // than that moment.
                                if (lSpan.TotalDays > 365)
                                {
                                    return new DateTime(lPropertyValueLong) > new DateTime(lMinutesLong);
                                }
                                // The property's age is measured against local now: a property 30
                                // minutes old with a one-hour span gives 30 min < 60 min, which is
                                // true.
                                TimeSpan lDiffSpan = DateTime.Now - new DateTime(lPropertyValueLong);
                                if (lDiffSpan.Ticks < lSpan.Ticks)
                                {
                                    return true;
                                }
                                return false;
                            }
                        }
                    }
                    break;
                case ConditionOperator.OLDER:
                    {
                        long lMinutesLong;
                        long lPropertyValueLong;
                        if (long.TryParse(pValue, out lMinutesLong))
                        {
                            if (long.TryParse(pPropertyValue, out lPropertyValueLong))
                            {
                                TimeSpan lSpan = new TimeSpan(lMinutesLong);
                                // This mirrors YOUNGER: above 365 days the value is an absolute
                                // moment, and the property must be earlier than it.
                                if (lSpan.TotalDays > 365)
                                {
                                    return new DateTime(lPropertyValueLong) < new DateTime(lMinutesLong);
                                }
                                TimeSpan lDiffSpan = DateTime.Now - new DateTime(lPropertyValueLong);
                                // The comparison is strict, so an age exactly equal to the span
                                // counts as neither younger nor older.
                                if (lDiffSpan.Ticks > lSpan.Ticks)
                                {
                                    return true;
                                }
                                return false;
                            }
                        }
                    }
                    break;
                // CHANGED and NOT_CHANGED are never true from this method.
                case ConditionOperator.CHANGED:
                    return false;
                case ConditionOperator.NOT_CHANGED:
                    return false;
                default:
                    logger.WarnFormat(Cysaren.ServerSentinel.Core.Resources.ActionExecute.LogicalEvaluationFailed, pConditionOperator);
                    return false;
            }
            return false;                         
        }

        /// <summary>
        /// Evaluate only calls this with one of the four numeric operators, so the default throw is
        /// not reached from there.
        /// </summary>
        private static Boolean EvaluateNumerically(ConditionOperator pConditionOperator, double pPropertyValue, double pValue)
        {
            switch (pConditionOperator)
            {
                case ConditionOperator.GREATER:
                    return pPropertyValue > pValue;
                case ConditionOperator.GREATER_EQUAL:
                    return pPropertyValue >= pValue;
                case ConditionOperator.LESSER:
                    return pPropertyValue < pValue;
                case ConditionOperator.LESSER_EQUAL:
                    return pPropertyValue <= pValue;
                default:
                    throw new ArgumentException("pConditionOperator");
            }
        }

        private static bool EvaluateRegex(string pPropertyValue, String pValue)
        {
            // Searches case-insensitively anywhere in the property value, so the pattern need not
            // match the whole string unless it is anchored. An invalid pattern throws
            // ArgumentException from the Regex constructor.
            return new System.Text.RegularExpressions.Regex(pValue, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled).Match(pPropertyValue).Success;
        }
    }
}
