/*
 * Four ListViewGroup subclasses each supply a list of cut-point values and a list of caption
 * strings, built from resource strings. Each class keeps its two lists in static fields, so all
 * instances of that class share them. Static properties fill and cache the lists, and the
 * overridden Values() and Descriptions() copy them into new arrays. Every caption list holds one
 * entry more than its value list, and its first caption starts with ListViewComparerLess.
 * CheckTimeGroup rebuilds its values from the current clock on every read; the other lists are
 * built once and reused.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Core = Cysaren.ServerSentinel.Core;

#endregion

namespace Cysaren.DataModel
{
    /// <summary>
    /// The cut points are tick counts measured back from DateTime.Now, so they descend: the newest
    /// (10 ms ago) comes first and the oldest (one month ago) comes last.
    /// </summary>
    public class CheckTimeGroup : ListViewGroup
    {
        #region ctor

        #endregion ctor

        #region Fields

        /// <summary>
        /// This field is replaced on every GroupValues read, so it only holds the list from the
        /// latest read; a list returned by an earlier read is not updated.
        /// </summary>
        private static IList<object> m_GroupValues;
        /// <summary>
        /// This field is null until the first GroupDescription read and is then reused for every
        /// later read.
        /// </summary>
        private static IList<string> m_GroupDescription;

        #endregion Fields

        #region Properties

        #region statisch

        /// <summary>
        /// The `new` modifier hides any base member with this name, so code holding a ListViewGroup
        /// reference reaches this list through Values() instead.
        /// </summary>
        public new static IList<Object> GroupValues
        {
            get
            {
                // The clock is read once, so all six cut points are offset from the same instant
                // and their spacing stays exact even if time moves on while the list is built.
                var t = DateTime.Now;
                // Unlike the caption getter, this getter has no null check, because the cut points
                // must follow the current time and a cached list would go stale.
                m_GroupValues = new List<object>();
                // Convert.ToDateTime on a DateTime returns it unchanged. Ticks are 100-nanosecond
                // units, so with t at 12:00:00.000 this entry is 11:59:59.990, which is 100,000
                // ticks below t.Ticks.
                m_GroupValues.Add(Convert.ToDateTime(t).AddMilliseconds (-10).Ticks);
                m_GroupValues.Add(Convert.ToDateTime(t).AddSeconds(-1).Ticks);
                m_GroupValues.Add(Convert.ToDateTime(t).AddMinutes(-1).Ticks);
                m_GroupValues.Add(Convert.ToDateTime(t).AddHours(-1).Ticks);
                // With t at 12:00 on 15 March, this entry is 12:00 on 14 March, and the next entry
                // is 12:00 on 15 February.
                m_GroupValues.Add(Convert.ToDateTime(t).AddDays(-1).Ticks);
                // AddMonths clamps to the last valid day of the month, so from 31 March it gives
                // 28 or 29 February at the same time of day.
                m_GroupValues.Add(Convert.ToDateTime(t).AddMonths(-1).Ticks);
                return m_GroupValues;
            }
        }

        /// <summary>
        /// This list holds seven captions against the six values of GroupValues. Only the first
        /// caption has the ListViewComparerLess prefix; unlike in the numeric groups, the last
        /// caption has no ListViewComparerMore prefix.
        /// </summary>
        public new static IList<String> GroupDescription
        {
            get
            {
                // The list is built only on the first read, so the resource strings are looked up
                // then. Later changes to the UI culture do not reach captions that are already
                // cached.
                if (m_GroupDescription != null) return m_GroupDescription;
                m_GroupDescription = new List<string>();
                // Each caption joins two or more resource strings with no separator added, so any
                // spacing must come from the resources themselves.
                m_GroupDescription.Add(Resources.ListViewComparerLess + Core.Resources.ActionExecute.Time1Sec);
                m_GroupDescription.Add(Core.Resources.ActionExecute.Time10Sec + Core.Resources.ActionNotificationNetSend.TimeSec);
                m_GroupDescription.Add(Core.Resources.ActionExecute.Time30Sec + Core.Resources.ActionNotificationNetSend.TimeMin);
                m_GroupDescription.Add(Core.Resources.ActionExecute.Time1Min + Core.Resources.ActionNotificationNetSend.TimeHalfHour);
                m_GroupDescription.Add(Core.Resources.ActionExecute.Time30Min + Core.Resources.ActionNotificationNetSend.TimeHour + Resources.Day);
                m_GroupDescription.Add(Core.Resources.ActionExecute.Time12Hour + Resources.Day + Core.Resources.ActionExecute.Time2Day + Resources.Month);
                m_GroupDescription.Add(Core.Resources.ActionExecute.Time7Day + Resources.Month);
                return m_GroupDescription;
            }
        }

        #endregion statisch

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each call reads GroupValues again, so the array reflects the clock at the moment of the
        /// call and two calls can return different ticks.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// ToArray copies the cached list, so changing the returned array leaves the stored
        /// captions untouched.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }

        #endregion Methods
    }

    /// <summary>
    /// The cut points are the numbers 1 to 100, boxed as long. CountGroup holds the same numbers
    /// boxed as int, and once boxed the two kinds are not interchangeable.
    /// </summary>
    public class CountLongGroup : ListViewGroup
    {
        #region ctor

        #endregion ctor

        #region Fields

        /// <summary>
        /// This field is filled on the first GroupValues read and is then shared by every instance
        /// of this class.
        /// </summary>
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription;

        #endregion Fields

        #region Properties

        #region statisch

        public new static IList<object> GroupValues
        {
            get
            {
                // The getter returns the same list object every time, so anything added to or
                // removed from it through IList shows up in every later Values() call.
                if (m_GroupValues != null) return m_GroupValues;
                m_GroupValues = new List<object>();
                // The L suffix boxes an Int64, so unboxing these values as int throws
                // InvalidCastException.
                m_GroupValues.Add(1L);
                m_GroupValues.Add(5L);
                m_GroupValues.Add(10L);
                m_GroupValues.Add(15L);
                m_GroupValues.Add(20L);
                m_GroupValues.Add(25L);
                m_GroupValues.Add(30L);
                m_GroupValues.Add(40L);
                m_GroupValues.Add(50L);
                m_GroupValues.Add(60L);
                m_GroupValues.Add(70L);
                m_GroupValues.Add(80L);
                m_GroupValues.Add(90L);
                m_GroupValues.Add(100L);
                return m_GroupValues;
            }
        }

        /// <summary>
        /// There are fifteen captions for fourteen cut points. The first starts with
        /// ListViewComparerLess and the last with ListViewComparerMore, and each caption in between
        /// joins two resource strings.
        /// </summary>
        public new static IList<String> GroupDescription
        {
            get
            {
                if (m_GroupDescription != null) return m_GroupDescription;
                m_GroupDescription = new List<string>();
                m_GroupDescription.Add(Resources.ListViewComparerLess + Core.Resources.ActionExecute.CountLong1K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong5K + Core.Resources.ActionNotificationNetSend.CountLong1K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong10K + Core.Resources.ActionNotificationNetSend.CountLong5K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong15K + Core.Resources.ActionNotificationNetSend.CountLong10K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong20K + Core.Resources.ActionNotificationNetSend.CountLong15K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong25K + Core.Resources.ActionNotificationNetSend.CountLong20K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong30K + Core.Resources.ActionNotificationNetSend.CountLong25K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong40K + Core.Resources.ActionNotificationNetSend.CountLong30K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong50K + Core.Resources.ActionNotificationNetSend.CountLong40K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong60K + Core.Resources.ActionNotificationNetSend.CountLong50K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong70K + Core.Resources.ActionNotificationNetSend.CountLong60K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong80K + Core.Resources.ActionNotificationNetSend.CountLong70K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong90K + Core.Resources.ActionNotificationNetSend.CountLong80K);
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountLong100K + Core.Resources.ActionNotificationNetSend.CountLong90K);
                m_GroupDescription.Add(Resources.ListViewComparerMore + Core.Resources.ActionExecute.CountLong100K);
                return m_GroupDescription;
            }
        }

        #endregion statisch

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a new array on each call, filled from the cached list.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Returns a copy, so the caller cannot change the shared captions through the array.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }

        #endregion Methods
    }

    /// <summary>
    /// The cut points are the same as in CountLongGroup but boxed as Int32. The inline comments on
    /// the captions record the range each caption covers.
    /// </summary>
    public class CountGroup : ListViewGroup
    {
        #region ctor

        #endregion ctor

        #region Fields

        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription;

        #endregion Fields

        #region Properties

        #region statisch

        public new static IList<Object> GroupValues
        {
            get
            {
                if (m_GroupValues != null) return m_GroupValues;
                m_GroupValues = new List<object>();
                // Plain integer literals box as Int32, so object.Equals against a boxed long
                // returns false even when the numbers are equal.
                m_GroupValues.Add(1);
                m_GroupValues.Add (5);
                m_GroupValues.Add(10);
                m_GroupValues.Add(15);
                m_GroupValues.Add(20);
                m_GroupValues.Add(25);
                m_GroupValues.Add(30);
                m_GroupValues.Add(40);
                m_GroupValues.Add(50);
                m_GroupValues.Add(60);
                m_GroupValues.Add(70);
                m_GroupValues.Add(80);
                m_GroupValues.Add(90);
                m_GroupValues.Add(100);
                return m_GroupValues;
            }
        }

        public new static IList<String> GroupDescription
        {
            get
            {
                if (m_GroupDescription != null) return m_GroupDescription;
                m_GroupDescription = new List<string>();
                // Worked example: a count of 7 satisfies 5 <= count < 10, so it belongs to the
                // third caption. That caption lies between the cut points 5 and 10, at indexes 1
                // and 2 of GroupValues; in general, caption i spans values[i-1] up to values[i].
                m_GroupDescription.Add(Resources.ListViewComparerLess + Core.Resources.ActionExecute.CountPh1);//count < 1
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh5 + Core.Resources.ActionNotificationNetSend.Count1 );// 1<= count < 5
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh10 + Core.Resources.ActionNotificationNetSend.Count5 );// 5<= count < 10
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh15 + Core.Resources.ActionNotificationNetSend.Count10 );// 10<= count < 15
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh20 + Core.Resources.ActionNotificationNetSend.Count15 );// 15<= count < 20
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh25 + Core.Resources.ActionNotificationNetSend.Count20 );// 20<= count < 25
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh30 + Core.Resources.ActionNotificationNetSend.Count25 );// 25<= count < 30
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh40 + Core.Resources.ActionNotificationNetSend.Count30 );// 30<= count < 40
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh50 + Core.Resources.ActionNotificationNetSend.Count40 );// 40<= count < 50
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh60 + Core.Resources.ActionNotificationNetSend.Count50 );// 50<= count < 60
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh70 + Core.Resources.ActionNotificationNetSend.Count60 );// 60<= count < 70
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh80 + Core.Resources.ActionNotificationNetSend.Count70 );// 70<= count < 80
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh90 + Core.Resources.ActionNotificationNetSend.Count80 );// 80<= count < 90
                m_GroupDescription.Add(Core.Resources.ActionExecute.CountPh100 + Core.Resources.ActionNotificationNetSend.Count90 );// 90<= count < 100
                m_GroupDescription.Add(Resources.ListViewComparerMore + Core.Resources.ActionExecute.CountPh100 );// 100 <= count
                return m_GroupDescription;
            }
        }

        #endregion statisch

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a new array copied from the cached Int32 values.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Returns a new array copied from the cached captions.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }

        #endregion Methods
    }

    /// <summary>
    /// The values match CountLongGroup's boxed longs. Unlike the other classes, GroupDescription
    /// here also has a setter, so the captions can be replaced from outside.
    /// </summary>
    public class LengthGroup : ListViewGroup
    {
        #region ctor

        #endregion ctor

        #region Fields

        /// <summary>
        /// Because this field is static, assigning through the setter changes the captions for
        /// every LengthGroup at once.
        /// </summary>
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription;

        #endregion Fields

        #region Properties

        #region statisch

        public new static IList<Object> GroupValues
        {
            get
            {
                if (m_GroupValues != null) return m_GroupValues;
                m_GroupValues = new List<object>();
                m_GroupValues.Add (1L);
                m_GroupValues.Add(5L);
                m_GroupValues.Add(10L);
                m_GroupValues.Add(15L);
                m_GroupValues.Add(20L);
                m_GroupValues.Add(25L);
                m_GroupValues.Add(30L);
                m_GroupValues.Add(40L);
                m_GroupValues.Add(50L);
                m_GroupValues.Add(60L);
                m_GroupValues.Add(70L);
                m_GroupValues.Add(80L);
                m_GroupValues.Add(90L);
                m_GroupValues.Add(100L);
                return m_GroupValues;
            }
        }

        /// <summary>
        /// The getter rebuilds the default fifteen captions whenever the field is null, so setting
        /// it to null brings the defaults back on the next read.
        /// </summary>
        public new static IList<String> GroupDescription
        {
            get
            {
                if (m_GroupDescription != null) return m_GroupDescription;
                m_GroupDescription = new List<string>();
                m_GroupDescription.Add(Resources.ListViewComparerLess + Core.Resources.ActionExecute.LengthChar1);//count < 1
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar5 + Core.Resources.ActionNotificationNetSend.LengthChar1);// 1<= count < 5
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar10 + Core.Resources.ActionNotificationNetSend.LengthChar5);// 5<= count < 10
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar15 + Core.Resources.ActionNotificationNetSend.LengthChar10);// 10<= count < 15
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar20 + Core.Resources.ActionNotificationNetSend.LengthChar15);// 15<= count < 20
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar25 + Core.Resources.ActionNotificationNetSend.LengthChar20);// 20<= count < 25
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar30 + Core.Resources.ActionNotificationNetSend.LengthChar25);// 25<= count < 30
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar40 + Core.Resources.ActionNotificationNetSend.LengthChar30);// 30<= count < 40
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar50 + Core.Resources.ActionNotificationNetSend.LengthChar40);// 40<= count < 50
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar60 + Core.Resources.ActionNotificationNetSend.LengthChar50);// 50<= count < 60
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar70 + Core.Resources.ActionNotificationNetSend.LengthChar60);// 60<= count < 70
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar80 + Core.Resources.ActionNotificationNetSend.LengthChar70);// 70<= count < 80
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar90 + Core.Resources.ActionNotificationNetSend.LengthChar80);// 80<= count < 90
                m_GroupDescription.Add(Core.Resources.ActionExecute.LengthChar100 + Core.Resources.ActionNotificationNetSend.LengthChar90);// 90<= count < 100
                m_GroupDescription.Add(Resources.ListViewComparerMore + Core.Resources.ActionExecute.LengthChar100);// 100 <= count
                return m_GroupDescription;
            }
            // The setter stores the given list as is and does not copy it or check its length.
            // Descriptions() then returns however many entries the list has, even if that is no
            // longer GroupValues.Count + 1.
            set { m_GroupDescription = value; }
        }

        #endregion statisch

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a new array copied from the cached long values.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Reads through the property, so a list assigned with the setter is what gets copied here.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }

        #endregion Methods
    }
}
