/*
 * Xunit tests of condition evaluation: single relation operators applied to string values, a
 * ConditionList joining two relations on a file sensor's Size, a status enum compared with a
 * stored name, and an action's weekly exclusion window. Each case only builds its input and checks
 * the result of one call.
 */
using System;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Time;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Xunit;

namespace Cysaren.Tests.Core
{
    public class ConditionRuleTests
    {
        /// <summary>
        /// By these cases, EQUAL and CONTAINS ignore case, the numeric operators give false rather
        /// than throwing when the property value does not parse, and GREATER_EQUAL and LESSER
        /// differ only at equal values.
        /// </summary>
        [Theory]
        [InlineData(ConditionOperator.EQUAL, "Running", "running", true)]
        [InlineData(ConditionOperator.NOT_EQUAL, "Running", "running", false)]
        [InlineData(ConditionOperator.CONTAINS, "disk full", "FULL", true)]
        [InlineData(ConditionOperator.NOT_CONTAINS, "disk full", "FULL", false)]
        [InlineData(ConditionOperator.GREATER, "10", "9", true)]
        [InlineData(ConditionOperator.GREATER_EQUAL, "9", "9", true)]
        [InlineData(ConditionOperator.LESSER, "9", "9", false)]
        [InlineData(ConditionOperator.LESSER_EQUAL, "8", "9", true)]
        [InlineData(ConditionOperator.GREATER, "not a number", "9", false)]
        [InlineData(ConditionOperator.MATCHES_REGEX, "error 42", @"error \d+", true)]
        [InlineData(ConditionOperator.MATCHES_REGEX, "warning", @"error \d+", false)]
        [InlineData(ConditionOperator.YOUNGER, "637265664000000000", "637134336000000000", true)]   // 2020-06-01 younger than the date 2020-01-01
        [InlineData(ConditionOperator.OLDER, "637265664000000000", "637134336000000000", false)]
        public void Evaluate_RelationOperators(ConditionOperator pOperator, string pPropertyValue, string pValue, bool pExpected)
        {
            Assert.Equal(pExpected, ConditionEvaluation.Evaluate(pOperator, pPropertyValue, pValue));
        }

        [Fact]
        public void Evaluate_NullValue_Throws()
        {
            // A null comparison value must throw, not give false.
            Assert.Throws<ArgumentNullException>(() => ConditionEvaluation.Evaluate(ConditionOperator.EQUAL, "x", null));
        }

        [Theory]
        [InlineData(SententialConnective.AND, 150, false)]
        [InlineData(SententialConnective.AND, 250, true)]
        [InlineData(SententialConnective.OR, 150, true)]
        [InlineData(SententialConnective.OR, 50, false)]
        [InlineData(SententialConnective.XOR, 150, true)]
        [InlineData(SententialConnective.XOR, 250, false)]
        public void ConditionList_Connectives(SententialConnective pConnective, long pSize, bool pExpected)
        {
            var lSensor = new FileSensor { Name = "list" };
            var lData = (FileSensorData)lSensor.SensorData;
            lData.Size = pSize;
            var lList = new ConditionList { Connective = pConnective };
            lList.Conditions.Add(new ConditionRelation { PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "100" });
            lList.Conditions.Add(new ConditionRelation { PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "200" });

            Assert.Equal(pExpected, lList.ActionRequired(lSensor, lData));
        }

        [Theory]
        [InlineData(SensorStatus.ERROR, "ERROR")]
        public void ConditionRelation_StatusFlag_MatchesTheStoredName(SensorStatus pStatus, string pValue)
        {
            var lSensor = new FileSensor { Name = "status" };
            // The enum value is set here, and the relation compares the stored text "ERROR" with
            // it. The case passes only if the enum is matched by its name.
            lSensor.SensorData.StatusFlag = pStatus;

            Assert.True(new ConditionRelation { PropertyName = "StatusFlag", Operator = ConditionOperator.EQUAL, Value = pValue }.ActionRequired(lSensor, lSensor.SensorData));
        }

        [Theory]
        [InlineData(2020, 1, 6, 8, 0, true)]    // Monday 08:00: first quarter of the span
        [InlineData(2020, 1, 6, 9, 59, true)]   // Monday 09:59: last quarter
        [InlineData(2020, 1, 6, 10, 0, false)]  // Monday 10:00: the span has ended
        [InlineData(2020, 1, 6, 7, 59, false)]
        [InlineData(2020, 1, 7, 9, 0, false)]   // Tuesday
        public void Action_ExclusionTimes_MondayEightToTen(int pYear, int pMonth, int pDay, int pHour, int pMinute, bool pExpected)
        {
            var lTimes = new ExclusionTimes();
            // The span is counted in quarter hours: a begin of 32 is 08:00 and a count of 8 is two
            // hours. Minutes from 08:00 through 09:59 on a Monday are excluded, and 10:00 is not,
            // so the end is exclusive.
            lTimes.ExcludedTimeSpans.Add(new ExcludeTimeSpan { DayOfWeek = DayOfWeek.Monday, QuartersBegin = 8 * 4, QuartersCount = 2 * 4 });
            var lAction = new ActionWriteToFile { ExclusionTimes = lTimes };

            Assert.Equal(pExpected, lAction.IsWithinExcludedTime(new DateTime(pYear, pMonth, pDay, pHour, pMinute, 0)));
        }
    }
}
