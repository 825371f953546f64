/*
 * Defines fixed bucket boundaries and matching display labels that the base ListViewGroup type
 * reads through its Values and Descriptions overrides, one class per kind of value: byte sizes as
 * int or long, temperatures, and two double scales and one int scale. Each class keeps two static
 * lists that are built on first read and then shared by every instance. Each description list
 * holds one more entry than its value list, so N thresholds yield N+1 labels: a leading "less"
 * label, one label for each threshold but the last, and a trailing "more" label. The overrides
 * hand out array copies of these cached lists.
 */
using Cysaren.ServerSentinel.Core.Properties;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Cysaren.DataModel
{
    /// <summary>
    /// Byte-size buckets for values boxed as int; nine thresholds and ten labels.
    /// </summary>
    public class SizeIntegerGroup : ListViewGroup
    {

        /// <summary>
        /// Static, so every SizeIntegerGroup shares them; null means the defaults are built on the
        /// next read.
        /// </summary>
        static IList<object> m_GroupValues = null;
        static IList<string> m_GroupDescription = null;
        /// <summary>
        /// Only this class exposes a setter, so here alone the cached thresholds can be replaced
        /// from outside.
        /// </summary>
        public static IList<object> GroupValues
        {
            get
            {
                // Assigning null through the setter lands here again on the next read and restores
                // the defaults.
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // The steps go 10, 100, then 1, 10 and 100 times 1024, and so on up to
                    // 1073741824 (1024 cubed); all fit in int, whose maximum is 2147483647.
                    m_GroupValues.Add(10);
                    m_GroupValues.Add(100);
                    m_GroupValues.Add(1024);
                    m_GroupValues.Add(10240);
                    m_GroupValues.Add(102400);
                    m_GroupValues.Add(1048576);
                    m_GroupValues.Add(10485760);
                    m_GroupValues.Add(104857600);
                    m_GroupValues.Add(1073741824);
                }
                return m_GroupValues;
            }
            // The labels are built from their own literals, not from this list, so a replaced list
            // leaves GroupDescription unchanged; keep the two counts in step by hand, since index
            // i+1 of the labels names threshold i.
            set { m_GroupValues = value; }
        }

        /// <summary>
        /// Entry order matters: index 0 is the range below the first threshold, and index N is the
        /// range above the last one.
        /// </summary>
        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription == null)
                {
                    m_GroupDescription = new List<string>();
                    // The resource prefix is joined straight onto the formatted size with no
                    // separator added here.
                    m_GroupDescription.Add(Resources.ListViewComparerLess + (10).ConvertBytesToHumanReadableSizeString());
                    // The middle labels show a bare threshold; here 10 appears twice, once after
                    // the "less" prefix and once plain.
                    m_GroupDescription.Add((10).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((100).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((1024).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10240).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((102400).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((1048576).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10485760).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((104857600).ConvertBytesToHumanReadableSizeString());
                    // The last threshold carries the "more" prefix instead of a plain entry, which
                    // is why 1073741824 has no bare label.
                    m_GroupDescription.Add(Resources.ListViewComparerMore + (1073741824).ConvertBytesToHumanReadableSizeString());
                }
                return m_GroupDescription;
            }
        }

        /// <summary>
        /// ToArray builds a new array on each call, so a caller that writes into the result does
        /// not touch the cached list.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Returns ten strings against nine values; callers that pair the two arrays by index must
        /// allow for the extra leading label.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray(); ;
        }
    }
    /// <summary>
    /// Temperature buckets in steps of 5 from 5 to 50, boxed as double; ten thresholds and eleven
    /// labels.
    /// </summary>
    public class TemperatureDoubleGroup : ListViewGroup
    {

        static IList<object> m_GroupValues = null;
        static IList<string> m_GroupDescription = null;
        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // The .0 literals box as double, and a boxed double is not Equal to a boxed
                    // int of the same number.
                    m_GroupValues.Add(5.0);
                    m_GroupValues.Add(10.0);
                    m_GroupValues.Add(15.0);
                    m_GroupValues.Add(20.0);
                    m_GroupValues.Add(25.0);
                    m_GroupValues.Add(30.0);
                    m_GroupValues.Add(35.0);
                    m_GroupValues.Add(40.0);
                    m_GroupValues.Add(45.0);
                    m_GroupValues.Add(50.0);
                }
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription == null)
                {
                    m_GroupDescription = new List<string>();
                    // Uses double.ToString with the current culture, so 5.0 becomes "5"; the text
                    // is cached at first read and keeps the culture in effect then.
                    m_GroupDescription.Add(Resources.ListViewComparerLess + 5.0.ToString());
                    m_GroupDescription.Add(5.0.ToString());
                    m_GroupDescription.Add(10.0.ToString());
                    m_GroupDescription.Add(15.0.ToString());
                    m_GroupDescription.Add(20.0.ToString());
                    m_GroupDescription.Add(25.0.ToString());
                    m_GroupDescription.Add(30.0.ToString());
                    m_GroupDescription.Add(35.0.ToString());
                    m_GroupDescription.Add(40.0.ToString());
                    m_GroupDescription.Add(45.0.ToString());
                    // 50 appears only with the "more" prefix, matching the rule that the last
                    // threshold gets no bare label.
                    m_GroupDescription.Add(Resources.ListViewComparerMore + 50.0.ToString());
                }
                return m_GroupDescription;
            }
        }

        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        public override string[] Descriptions()
        {
            return GroupDescription.ToArray(); ;
        }
    }

    /// <summary>
    /// Byte-size buckets boxed as long, with fourteen thresholds reaching beyond the int range;
    /// fifteen labels.
    /// </summary>
    public class SizeLongGroup : ListViewGroup
    {

        static IList<object> m_GroupValues = null;
        static IList<string> m_GroupDescription = null;
        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // The L suffix makes every entry box as long, so these values are not Equal to
                    // the int values in SizeIntegerGroup.
                    m_GroupValues.Add(10L);
                    m_GroupValues.Add(100L);
                    m_GroupValues.Add(1024L);
                    m_GroupValues.Add(10240L);
                    m_GroupValues.Add(102400L);
                    m_GroupValues.Add(1048576L);
                    m_GroupValues.Add(10485760L);
                    m_GroupValues.Add(104857600L);
                    m_GroupValues.Add(1073741824L);
                    // 10737418240 is ten times 1073741824 and exceeds int's 2147483647, so from
                    // here on a long is needed.
                    m_GroupValues.Add(10737418240L);
                    m_GroupValues.Add(107374182400L);
                    m_GroupValues.Add(1099511627776L);
                    m_GroupValues.Add(10995116277760L);
                    m_GroupValues.Add(109951162777600L);

                }
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription == null)
                {
                    m_GroupDescription = new List<string>();
                    // Formats through the long overload of the size extension because the literals
                    // are long.
                    m_GroupDescription.Add(Resources.ListViewComparerLess + (10L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((100L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((1024L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10240L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((102400L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((1048576L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10485760L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((104857600L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((1073741824L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10737418240L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((107374182400L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((1099511627776L).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10995116277760L).ConvertBytesToHumanReadableSizeString());
                    // The top threshold, 109951162777600, is 100 times 1024 to the fourth power
                    // and appears only with the "more" prefix.
                    m_GroupDescription.Add(Resources.ListViewComparerMore + (109951162777600L).ConvertBytesToHumanReadableSizeString());
                }
                return m_GroupDescription;
            }
        }

        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        public override string[] Descriptions()
        {
            return GroupDescription.ToArray(); ;
        }
    }

    /// <summary>
    /// Six double thresholds from 10 to 1024, seven labels, built the same way as in the other
    /// classes.
    /// </summary>
    public class KiloByteSizeDoubleGroup : ListViewGroup
    {

        static IList<object> m_GroupValues = null;
        static IList<string> m_GroupDescription = null;
        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    m_GroupValues.Add(10.0);
                    m_GroupValues.Add(50.0);
                    m_GroupValues.Add(100.0);
                    m_GroupValues.Add(200.0);
                    m_GroupValues.Add(500.0);
                    // The top value is 1024.0, not 1000, continuing the binary step used by the
                    // size groups.
                    m_GroupValues.Add(1024.0);

                }
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription == null)
                {
                    m_GroupDescription = new List<string>();
                    // The labels are made by passing these raw numbers to the same size formatter
                    // the byte groups use.
                    m_GroupDescription.Add(Resources.ListViewComparerLess + (10.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((50.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((100.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((200.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((500.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add(Resources.ListViewComparerMore + (1024.0).ConvertBytesToHumanReadableSizeString());

                }
                return m_GroupDescription;
            }
        }

        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        public override string[] Descriptions()
        {
            return GroupDescription.ToArray(); ;
        }
    }
    /// <summary>
    /// Holds the same six values and seven labels as KiloByteSizeDoubleGroup, but in separate
    /// static fields, so changes to one class do not reach the other.
    /// </summary>
    public class MegaByteSizeDoubleGroup : ListViewGroup
    {

        static IList<object> m_GroupValues = null;
        static IList<string> m_GroupDescription = null;
        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    m_GroupValues.Add(10.0);
                    m_GroupValues.Add(50.0);
                    m_GroupValues.Add(100.0);
                    m_GroupValues.Add(200.0);
                    m_GroupValues.Add(500.0);
                    m_GroupValues.Add(1024.0);

                }
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription == null)
                {
                    m_GroupDescription = new List<string>();
                    m_GroupDescription.Add(Resources.ListViewComparerLess + (10.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((50.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((100.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((200.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((500.0).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add(Resources.ListViewComparerMore + (1024.0).ConvertBytesToHumanReadableSizeString());

                }
                return m_GroupDescription;
            }
        }

        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        public override string[] Descriptions()
        {
            return GroupDescription.ToArray(); ;
        }
    }
    /// <summary>
    /// Same thresholds as MegaByteSizeDoubleGroup, but boxed as int, so the element type differs
    /// even though the numbers match.
    /// </summary>
    public class MegaByteSizeIntGroup : ListViewGroup
    {

        static IList<object> m_GroupValues = null;
        static IList<string> m_GroupDescription = null;
        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // Plain literals box as int; a boxed 10.0 from the double group would not be
                    // Equal to this 10.
                    m_GroupValues.Add(10);
                    m_GroupValues.Add(50);
                    m_GroupValues.Add(100);
                    m_GroupValues.Add(200);
                    m_GroupValues.Add(500);
                    m_GroupValues.Add(1024);

                }
                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription == null)
                {
                    m_GroupDescription = new List<string>();
                    m_GroupDescription.Add(Resources.ListViewComparerLess + (10).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((10).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((50).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((100).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((200).ConvertBytesToHumanReadableSizeString());
                    m_GroupDescription.Add((500).ConvertBytesToHumanReadableSizeString());
                    // The formatter is called on int values here, the same overload that
                    // SizeIntegerGroup uses.
                    m_GroupDescription.Add(Resources.ListViewComparerMore + (1024).ConvertBytesToHumanReadableSizeString());


                }
                return m_GroupDescription;
            }
        }

        /// <summary>
        /// Returns a fresh array of six boxed ints each time.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Seven labels against six values, following the same N+1 rule as every class here.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray(); ;
        }
    }
}
