/*
 * Supplies fixed thresholds and labels for grouping Double sizes already expressed in gigabytes,
 * from 5 GB up to 1 TB. GroupValues holds 8 ascending thresholds, and GroupDescription holds 9
 * labels, with "less than" and "more than" labels at the ends whose prefixes come from resources.
 * Both lists are built on first access, shared by all instances, and copied into arrays by Values
 * and Descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Group for Datatypes.Double with values up to 1TB
    /// </summary>
    public class GigaByteSizeDoubleGroup : ListViewGroup
    {
        /// <summary>
        /// Lazily filled, shared cache of thresholds; it stays null until GroupValues is first
        /// read.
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
                    // The values are in gigabytes, not bytes, and are boxed as Double so that
                    // comparisons against double data see a single type.
                    m_GroupValues.Add((Double)5); // 5 GByte
                    m_GroupValues.Add((Double)10); // 10 GByte
                    m_GroupValues.Add((Double)25); // 25 GByte
                    m_GroupValues.Add((Double)50); // 50 GByte
                    m_GroupValues.Add((Double)100); // 100 GByte
                    m_GroupValues.Add((Double)200); // 200 GByte
                    m_GroupValues.Add((Double)500); // 500 GByte
                    // 1 TB is written as 1024 GB, so the top step uses the binary factor, while
                    // the lower steps are round decimal numbers.
                    m_GroupValues.Add((Double)1024); // 1 TByte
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
                    m_GroupDescription = new List<string>();
                    m_GroupDescription.Add(Cysaren.ServerSentinel.Core.Properties.Resources.ListViewComparerLess + "5 GB");
                    m_GroupDescription.Add("5 - 10 GB");
                    m_GroupDescription.Add("10 - 25 GB");
                    m_GroupDescription.Add("25 - 50 GB");
                    m_GroupDescription.Add("50 - 100 GB");
                    m_GroupDescription.Add("100 - 200 GB");
                    m_GroupDescription.Add("200 - 500 GB");
                    // This last bounded range runs from the 500 threshold up to the 1024
                    // threshold.
                    m_GroupDescription.Add("500 GB - 1 TB");
                    m_GroupDescription.Add(Cysaren.ServerSentinel.Core.Properties.Resources.ListViewComparerMore + "1 TB");
                }
                return m_GroupDescription;
            }
        }


        /// <summary>Gets the group values as array.</summary>
        /// <returns>The group values.</returns>
        public override object[] Values()
        {
            // Returns a fresh array copy of the shared threshold list on each call.
            return GroupValues.ToArray();
        }

        /// <summary>Gets the group descriptions as array.</summary>
        /// <returns>The group descriptions</returns>
        public override string[] Descriptions()
        {
            // Returns the 9 labels as a new array, in the same order as the thresholds.
            return GroupDescription.ToArray();
        }
    }
}
