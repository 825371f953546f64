/*
 * Defines decade thresholds and labels for grouping Double byte sizes from 10 bytes to 100 TB.
 * GroupValues holds 14 ascending thresholds, built as 1, 10 and 100 times each 1024-based unit.
 * GroupDescription holds 15 labels, one per range plus "less than" and "more than" ends with
 * prefixes from resources. Both lists are created lazily, shared across instances, and exposed as
 * array copies through Values and Descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Group for Datatype.Double with Bytesize values
    /// </summary>
    public class SizeDoubleGroup : ListViewGroup
    {
        /// <summary>
        /// Static cache, null until first read and then reused by every instance.
        /// </summary>
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription;

        /// <summary>Gets the group values.</summary>
        /// <value>The group values.</value>
        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // Each step is a factor of ten within a unit, and the next unit restarts at
                    // 1024, so 100 bytes is followed by 1 KB = 1024 bytes and the steps are not
                    // uniform.
                    m_GroupValues.Add((Double)10); // 10 Bytes
                    m_GroupValues.Add((Double)100); // 100 Bytes
                    m_GroupValues.Add((Double)1024); // 1 KB
                    m_GroupValues.Add((Double)10240); // 10 KB
                    m_GroupValues.Add((Double)102400); // 100 KB
                    m_GroupValues.Add((Double)1048576); // 1 MB
                    m_GroupValues.Add((Double)10485760); // 10 MB
                    m_GroupValues.Add((Double)104857600); // 100 MB
                    m_GroupValues.Add((Double)1073741824); // 1 GB
                    // From 10 GB (10737418240) onward the values pass Int32 range; as Double they
                    // are still stored exactly, since they are far below 2^53.
                    m_GroupValues.Add((Double)10737418240); // 10 GB
                    m_GroupValues.Add((Double)107374182400); // 100 GB
                    m_GroupValues.Add((Double)1099511627776); // 1 TB
                    m_GroupValues.Add((Double)10995116277760); // 10 TB
                    m_GroupValues.Add((Double)109951162777600); // 100 TB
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
                    // There are fifteen labels for fourteen thresholds: after the first, label i
                    // names the span from threshold i-1 to threshold i.
                    m_GroupDescription = new List<string>();
                    m_GroupDescription.Add(Cysaren.ServerSentinel.Core.Properties.Resources.ListViewComparerLess + "10 B");
                    m_GroupDescription.Add("10 - 100 B");
                    // This range ends at 1 KB, which is the threshold 1024 rather than 1000.
                    m_GroupDescription.Add("100 B - 1 KB");
                    m_GroupDescription.Add("1 - 10 KB");
                    m_GroupDescription.Add("10 - 100 KB");
                    m_GroupDescription.Add("100 KB - 1 MB");
                    m_GroupDescription.Add("1 - 10 MB");
                    m_GroupDescription.Add("10 - 100 MB");
                    m_GroupDescription.Add("100 MB - 1 GB");
                    m_GroupDescription.Add("1 - 10 GB");
                    m_GroupDescription.Add("10 - 100 GB");
                    m_GroupDescription.Add("100 GB - 1 TB");
                    m_GroupDescription.Add("1 - 10 TB");
                    m_GroupDescription.Add("10 - 100 TB");
                    m_GroupDescription.Add(Cysaren.ServerSentinel.Core.Properties.Resources.ListViewComparerMore + "100 TB");
                }
                return m_GroupDescription;
            }
        }


        /// <summary>Gets the group values as array.</summary>
        /// <returns>The group values.</returns>
        public override object[] Values()
        {
            // ToArray copies the shared list into a new array on each call, leaving the cache
            // untouched.
            return GroupValues.ToArray();
        }

        /// <summary>Gets the group descriptions as array.</summary>
        /// <returns>The group descriptions</returns>
        public override string[] Descriptions()
        {
            // Returns the 15 labels as a new array, in the same order as the thresholds.
            return GroupDescription.ToArray();
        }
    }
}
