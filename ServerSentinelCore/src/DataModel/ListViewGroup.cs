/*
 * Grouping scales for list view columns: each concrete group exposes ascending threshold values
 * and matching range labels through the IListViewGroup methods. Each class builds both lists
 * lazily in static fields on first access and then serves the cached lists, while Values and
 * Descriptions hand out array copies. Each group holds one more label than values, because n
 * thresholds split the axis into n+1 ranges with open-ended first and last bands.
 */
using System.Linq;
using System.Collections.Generic;
using Cysaren.ServerSentinel.Core.Properties;


namespace Cysaren.DataModel
{
    /// <summary>
    /// Adds no state of its own; it only requires the two arrays that describe the bands.
    /// </summary>
    public abstract class ListViewGroup : IListViewGroup
    {
        #region Implementation of IListViewGroup

        public abstract string[] Descriptions();
        public abstract object[] Values();

        #endregion
    }

    public class ResponseTimeGroup : ListViewGroup
    {
        /// <summary>
        /// Shared by every ResponseTimeGroup instance and null until GroupValues is first read.
        /// </summary>
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription;

        #region Overrides of ListViewGroup

        public static IList<object> GroupValues
        {
            get
            {
                // Built once and then reused. The returned list is the cached object itself, so
                // changes made through it are seen by every later reader.
                if (m_GroupValues != null) return m_GroupValues;
                m_GroupValues = new List<object>();
                // Thresholds are boxed longs in milliseconds, ascending from 5ms to one day
                // (86400000 = 24 * 3600000).
                m_GroupValues.Add(5L);
                m_GroupValues.Add(10L);
                m_GroupValues.Add(100L);
                m_GroupValues.Add(1000L);
                m_GroupValues.Add(10000L);
                m_GroupValues.Add(60000L);
                m_GroupValues.Add(600000L);
                m_GroupValues.Add(3600000L);
                m_GroupValues.Add(36000000L);
                m_GroupValues.Add(86400000L);
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription != null) return m_GroupDescription;
                m_GroupDescription = new List<string>();
                // Label i reads as the range ending at value i. For example, 250ms lies between
                // 100L and 1000L and matches "100ms - 1000ms" at index 3, and the last label
                // covers anything past the final value.
                m_GroupDescription.Add(Resources.ListViewComparerLess + " 5ms");
                m_GroupDescription.Add("5ms - 10ms");
                m_GroupDescription.Add("10ms - 100ms");
                m_GroupDescription.Add("100ms - 1000ms");
                m_GroupDescription.Add("1s - 10s");
                m_GroupDescription.Add("10s - 1min");
                m_GroupDescription.Add("1m - 10m");
                m_GroupDescription.Add("10m - 1h");
                m_GroupDescription.Add("1h - 10h");
                // Resource text is joined in only once, at first access, so a later culture change
                // does not relabel the cached bands.
                m_GroupDescription.Add("10h - 1 " + Resources.Day);
                m_GroupDescription.Add(Resources.ListViewComparerMore + " 1 " + Resources.Day);
                return m_GroupDescription;
            }
        }

        public override object[] Values()
        {
            // Returns a fresh array on each call, so callers cannot alter the cached list through
            // the result.
            return GroupValues.ToArray();
        }

        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }

        #endregion
    }

    public class TimeGroup : ListViewGroup
    {
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription;

        #region Overrides of ListViewGroup

        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues != null) return m_GroupValues;
                m_GroupValues = new List<object>();
                // Uses the same millisecond bands as ResponseTimeGroup without the 5ms step, but
                // stored as boxed ints rather than longs, so code comparing against these objects
                // sees Int32 values.
                m_GroupValues.Add(10);
                m_GroupValues.Add(100);
                m_GroupValues.Add(1000);
                m_GroupValues.Add(10000);
                m_GroupValues.Add(60000);
                m_GroupValues.Add(600000);
                m_GroupValues.Add(3600000);
                m_GroupValues.Add(36000000);
                m_GroupValues.Add(86400000);
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription != null) return m_GroupDescription;
                m_GroupDescription = new List<string>();
                // Ten labels for nine thresholds, starting with under 10ms and ending with over
                // one day.
                m_GroupDescription.Add(Resources.ListViewComparerLess + " 10ms");
                m_GroupDescription.Add("10ms - 100ms");
                m_GroupDescription.Add("100ms - 1000ms");
                m_GroupDescription.Add("1s - 10s");
                m_GroupDescription.Add("10s - 1min");
                m_GroupDescription.Add("1m - 10m");
                m_GroupDescription.Add("10m - 1h");
                m_GroupDescription.Add("1h - 10h");
                m_GroupDescription.Add("10h - 1 " + Resources.Day);
                m_GroupDescription.Add(Resources.ListViewComparerMore + " 1 " + Resources.Day);
                return m_GroupDescription;
            }
        }

        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }

        #endregion
    }

    public class TimeDoubleGroup : ListViewGroup
    {
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription;

        #region Overrides of ListViewGroup

        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues != null) return m_GroupValues;
                m_GroupValues = new List<object>();
                // Eight ascending thresholds, stored as boxed doubles from 1 to 100.
                m_GroupValues.Add(1d);
                m_GroupValues.Add(5d);
                m_GroupValues.Add(10d);
                m_GroupValues.Add(15d);
                m_GroupValues.Add(20d);
                m_GroupValues.Add(25d);
                m_GroupValues.Add(50d);
                m_GroupValues.Add(100d);
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription != null) return m_GroupDescription;
                m_GroupDescription = new List<string>();
                // Nine labels, one for each band around the eight thresholds, ending in an open
                // band above 1s.
                m_GroupDescription.Add(Resources.ListViewComparerLess + " 10ms");
                m_GroupDescription.Add("10ms - 50ms");
                m_GroupDescription.Add("50ms - 100ms");
                m_GroupDescription.Add("100ms - 150ms");
                m_GroupDescription.Add("150ms - 200ms");
                m_GroupDescription.Add("200ms - 250ms");
                m_GroupDescription.Add("250ms - 500ms");
                m_GroupDescription.Add("500ms - 1s");
                m_GroupDescription.Add(Resources.ListViewComparerMore + " 1s");
                return m_GroupDescription;
            }
        }

        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Like the other groups, copies the cached labels into a new array on every call.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }

        #endregion

    }
}
