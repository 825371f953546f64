/*
 * Provides fixed size thresholds and display labels for grouping Int64 byte counts, in 1024-based
 * units from 10 bytes to 100 TB. The static GroupValues list holds 35 ascending thresholds.
 * GroupDescription holds 36 labels, one more than the thresholds: it opens with a "less than"
 * label and closes with a "more than" label, both with prefixes from resources. Both lists are
 * built once on first access and shared by every instance, and the Values and Descriptions
 * overrides copy them into arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Group for Bytesize values as Datatype.Long
    /// </summary>
    public class ByteSizeLongGroup : ListViewGroup
    {
        /// <summary>
        /// Cache for the thresholds, null until GroupValues is first read; because it is static,
        /// one list serves every instance.
        /// </summary>
        private static IList<object> m_GroupValues;
        /// <summary>
        /// Cache for the labels, filled lazily by GroupDescription in the same way.
        /// </summary>
        private static IList<string> m_GroupDescription;

        /// <summary>Gets the group values.</summary>
        /// <value>The group values.</value>
        public static IList<object> GroupValues
        {
            get
            {
                // Builds the list only on the first read; later reads return the same list
                // instance.
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // Each value is cast to Int64, so every boxed element is a long rather than an
                    // int. This matters because a boxed int 10 does not equal a boxed long 10 when
                    // compared as objects.
                    m_GroupValues.Add((Int64)10); // 10 Bytes
                    m_GroupValues.Add((Int64)50); // 50 Bytes
                    m_GroupValues.Add((Int64)100); // 100 Bytes
                    m_GroupValues.Add((Int64)250); // 250 Bytes
                    m_GroupValues.Add((Int64)500); // 500 Bytes
                    m_GroupValues.Add((Int64)750); // 750 Bytes
                    // From here on, the steps use 1024-based units, so 5 KByte is 5 × 1024 = 5120.
                    m_GroupValues.Add((Int64)1024); // 1 KByte
                    m_GroupValues.Add((Int64)5120); // 5 KByte
                    m_GroupValues.Add((Int64)10240); // 10 KByte
                    m_GroupValues.Add((Int64)51200); // 50 KByte
                    m_GroupValues.Add((Int64)102400); // 100 KByte
                    // Quarter steps are scaled by 1024 too, so 250 KByte is 250 × 1024 = 256000,
                    // not 250000.
                    m_GroupValues.Add((Int64)256000); // 250 KByte
                    m_GroupValues.Add((Int64)512000); // 500 KByte
                    m_GroupValues.Add((Int64)768000); // 750 KByte
                    m_GroupValues.Add((Int64)1048576); // 1 MByte
                    m_GroupValues.Add((Int64)5242880); // 5 MByte
                    m_GroupValues.Add((Int64)10485760); // 10 MByte
                    m_GroupValues.Add((Int64)52428800); // 50 MByte
                    m_GroupValues.Add((Int64)104857600); // 100 MByte
                    m_GroupValues.Add((Int64)262144000); // 250 MByte
                    m_GroupValues.Add((Int64)524288000); // 500 MByte
                    m_GroupValues.Add((Int64)786432000); // 750 MByte
                    m_GroupValues.Add((Int64)1073741824); // 1 GByte
                    // From this value on, the literals exceed Int32.MaxValue (2147483647) and are
                    // already long in C#, so the cast changes nothing for them.
                    m_GroupValues.Add((Int64)5368709120); // 5 GByte
                    m_GroupValues.Add((Int64)10737418240); // 10 GByte
                    m_GroupValues.Add((Int64)53687091200); // 50 GByte
                    m_GroupValues.Add((Int64)107374182400); // 100 GByte
                    m_GroupValues.Add((Int64)268435456000); // 250 GByte
                    m_GroupValues.Add((Int64)536870912000); // 500 GByte
                    m_GroupValues.Add((Int64)805306368000); // 750 GByte
                    m_GroupValues.Add((Int64)1099511627776); // 1 TByte
                    m_GroupValues.Add((Int64)5497558138880); // 5 TByte
                    m_GroupValues.Add((Int64)10995116277760); // 10 TByte
                    m_GroupValues.Add((Int64)54975581388800); // 50 TByte
                    // This is the highest threshold, 100 × 1024^4 bytes; the final label covers
                    // values above it.
                    m_GroupValues.Add((Int64)109951162777600); // 100 TByte
                }
                return m_GroupValues;
            }
        }

        /// <summary>Gets the group description.</summary>
        /// <value>The group description.</value>
        public static IList<string> GroupDescription
        {
            get
            {
                if (m_GroupDescription == null)
                {
                    // The labels follow the thresholds in order: the first lies below value 0,
                    // label i spans value i-1 to value i, and the last lies above the final value,
                    // giving 36 labels for 35 values.
                    m_GroupDescription = new List<string>();
                    // The "less than" prefix comes from the ListViewComparerLess resource rather
                    // than a literal, while the number stays fixed.
                    m_GroupDescription.Add(Cysaren.ServerSentinel.Core.Properties.Resources.ListViewComparerLess + "10 B");
                    m_GroupDescription.Add("10 - 50 B");
                    m_GroupDescription.Add("50 - 100 B");
                    m_GroupDescription.Add("100 - 250 B");
                    m_GroupDescription.Add("250 - 500 B");
                    m_GroupDescription.Add("500 - 750 B");
                    // The labels switch unit at each 1024 boundary, so this range ends at 1 KB,
                    // matching the threshold 1024.
                    m_GroupDescription.Add("750 B - 1 KB");
                    m_GroupDescription.Add("1 - 5 KB");
                    m_GroupDescription.Add("5 - 10 KB");
                    m_GroupDescription.Add("10 - 50 KB");
                    m_GroupDescription.Add("50 - 100 KB");
                    m_GroupDescription.Add("100 - 250 KB");
                    m_GroupDescription.Add("250 - 500 KB");
                    m_GroupDescription.Add("500 - 750 KB");
                    m_GroupDescription.Add("750 KB - 1 MB");
                    m_GroupDescription.Add("1 - 5 MB");
                    m_GroupDescription.Add("5 - 10 MB");
                    m_GroupDescription.Add("10 - 50 MB");
                    m_GroupDescription.Add("50 - 100 MB");
                    m_GroupDescription.Add("100 - 250 MB");
                    m_GroupDescription.Add("250 - 500 MB");
                    m_GroupDescription.Add("500 - 750 MB");
                    m_GroupDescription.Add("750 MB - 1 GB");
                    m_GroupDescription.Add("1 - 5 GB");
                    m_GroupDescription.Add("5 - 10 GB");
                    m_GroupDescription.Add("10 - 50 GB");
                    m_GroupDescription.Add("50 - 100 GB");
                    m_GroupDescription.Add("100 - 250 GB");
                    m_GroupDescription.Add("250 - 500 GB");
                    m_GroupDescription.Add("500 - 750 GB");
                    m_GroupDescription.Add("750 GB - 1 TB");
                    m_GroupDescription.Add("1 - 5 TB");
                    m_GroupDescription.Add("5 - 10 TB");
                    m_GroupDescription.Add("10 - 50 TB");
                    m_GroupDescription.Add("50 - 100 TB");
                    // This closing label covers values above the last threshold of 100 TB, with
                    // its prefix from the ListViewComparerMore resource.
                    m_GroupDescription.Add(Cysaren.ServerSentinel.Core.Properties.Resources.ListViewComparerMore + "100 TB");
                }
                return m_GroupDescription;
            }
        }

        /// <summary>Gets the group values as array.</summary>
        /// <returns>The group values.</returns>
        public override object[] Values()
        {
            // ToArray copies the shared list, so changes to the returned array do not alter the
            // cached thresholds.
            return GroupValues.ToArray();
        }

        /// <summary>Gets the group descriptions as array.</summary>
        /// <returns>The group descriptions</returns>
        public override string[] Descriptions()
        {
            // Returns a copy in the same order as Values, so keep both lists in step when editing
            // either one.
            return GroupDescription.ToArray();
        }
    }
}
