/*
 * Supplies three ListViewGroup subclasses that give a list view fixed five-percent bands for
 * double, integer and float columns. Each class keeps two static lists, boundary values and
 * display texts, built on the first read of its static property and kept for the rest of the
 * process. The overrides Values() and Descriptions() copy those lists into fresh arrays for the
 * caller. The three classes share no state: each has its own static fields, filled independently.
 */
using System.Collections.Generic;
using System.Linq;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Resources;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Double-valued bands: 21 boundaries from 0.01 up to 100.0, in steps of five after the first,
    /// paired by index with 22 description texts.
    /// </summary>
    public class PercentageDoubleGroup : ListViewGroup
    {
        /// <summary>
        /// Both lists start null and, once built, are shared by every instance. The same IList
        /// object is handed out each time, so an Add or Remove through GroupValues or
        /// GroupDescription changes what every later Values() or Descriptions() call returns.
        /// </summary>
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription; 
        public static IList<object> GroupValues
        {
            get
            {
                // Lazy build: the null check means the list is filled once, on first read, and
                // returned unchanged afterwards.
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // The lowest boundary is 0.01 rather than 0.0, while the integer group starts
                    // at 0. The literals are double, so each entry is boxed as a double.
                    m_GroupValues.Add(0.01);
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
                    m_GroupValues.Add(55.0);
                    m_GroupValues.Add(60.0);
                    m_GroupValues.Add(65.0);
                    m_GroupValues.Add(70.0);
                    m_GroupValues.Add(75.0);
                    m_GroupValues.Add(80.0);
                    m_GroupValues.Add(85.0);
                    m_GroupValues.Add(90.0);
                    m_GroupValues.Add(95.0);
                    // The list ends with 21 entries: 0.01, then 5.0 through 100.0.
                    m_GroupValues.Add(100.0);
                }

                return m_GroupValues;
            }
        }

        public static IList<string> GroupDescription
        {
            get
            {
                // Built independently of GroupValues, so the two lists can be read in either
                // order.
                if (m_GroupDescription == null)
                {
                    m_GroupDescription = new List<string>();
                    // Index 0 joins the equals prefix with the between prefix for an exact 0%
                    // label, matching GroupValues[0]. Only these prefixes come from resources; the
                    // percentages and the word "and" are fixed English text.
                    m_GroupDescription.Add(Resources.ListViewComparerEquals + Strings.ValueBetween + " 0%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 0% and 5%");
                    // Worked pairing: for i from 1 to 20, description i reads between 5(i-1)% and
                    // 5i%, and its upper bound equals GroupValues[i]. For example, i = 2 gives 5%
                    // and 10%, next to the value 10.0.
                    m_GroupDescription.Add(Strings.ValueBetween + " 5% and 10%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 10% and 15%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 15% and 20%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 20% and 25%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 25% and 30%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 30% and 35%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 35% and 40%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 40% and 45%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 45% and 50%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 50% and 55%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 55% and 60%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 60% and 65%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 65% and 70%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 70% and 75%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 75% and 80%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 80% and 85%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 85% and 90%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 90% and 95%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 95% and 100%");
                    // Index 21 is an exact 100% label, giving 22 descriptions against 21 values,
                    // so this entry has no value at the same index.
                    m_GroupDescription.Add(Resources.ListViewComparerEquals + Strings.ValueBetween + " 100%");
                }

                return m_GroupDescription;
            }
        }

        /// <summary>
        /// ToArray copies the shared list, so changes to the returned array do not reach
        /// GroupValues.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Also returns a copy; its length is one more than that of Values().
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }
    }

    /// <summary>
    /// Integer bands: same layout as the double group, but with boxed int boundaries 0, 5, …, 100.
    /// GroupValues[0] is therefore exactly 0, and description 0 is its exact 0% label.
    /// </summary>
    public class PercentageIntegerGroup : ListViewGroup
    {
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription; 
        public static IList<object> GroupValues
        {
            get
            {
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // Each literal is an int, so every element is a boxed int equal to 5 times its
                    // index; for example, index 7 holds 35.
                    m_GroupValues.Add(0);
                    m_GroupValues.Add(5);
                    m_GroupValues.Add(10);
                    m_GroupValues.Add(15);
                    m_GroupValues.Add(20);
                    m_GroupValues.Add(25);
                    m_GroupValues.Add(30);
                    m_GroupValues.Add(35);
                    m_GroupValues.Add(40);
                    m_GroupValues.Add(45);
                    m_GroupValues.Add(50);
                    m_GroupValues.Add(55);
                    m_GroupValues.Add(60);
                    m_GroupValues.Add(65);
                    m_GroupValues.Add(70);
                    m_GroupValues.Add(75);
                    m_GroupValues.Add(80);
                    m_GroupValues.Add(85);
                    m_GroupValues.Add(90);
                    m_GroupValues.Add(95);
                    m_GroupValues.Add(100);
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
                    // The 22 texts are identical to those of the double and float groups but are
                    // held in a separate list, so editing one group's list leaves the others
                    // unchanged.
                    m_GroupDescription.Add(Resources.ListViewComparerEquals + Strings.ValueBetween + " 0%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 0% and 5%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 5% and 10%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 10% and 15%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 15% and 20%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 20% and 25%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 25% and 30%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 30% and 35%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 35% and 40%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 40% and 45%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 45% and 50%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 50% and 55%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 55% and 60%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 60% and 65%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 65% and 70%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 70% and 75%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 75% and 80%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 80% and 85%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 85% and 90%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 90% and 95%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 95% and 100%");
                    m_GroupDescription.Add(Resources.ListViewComparerEquals + Strings.ValueBetween + " 100%");
                }

                return m_GroupDescription;
            }
        }

        /// <summary>
        /// The array length is 21, while Descriptions() below gives 22.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }
    }

    /// <summary>
    /// Despite the class name, the boundaries are double literals such as 5.0, so each element is
    /// boxed as a double, not a float. The layout matches the double group entry for entry.
    /// </summary>
    public class PercentageFloatGroup : ListViewGroup
    {
        private static IList<object> m_GroupValues;
        private static IList<string> m_GroupDescription; 
        public static IList<object> GroupValues
        {
            get
            {
                // Built on first read and then reused, like the other groups; its fields are
                // separate from theirs.
                if (m_GroupValues == null)
                {
                    m_GroupValues = new List<object>();
                    // Starts at 0.01 like the double group; only the integer group starts at 0.
                    m_GroupValues.Add(0.01);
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
                    m_GroupValues.Add(55.0);
                    m_GroupValues.Add(60.0);
                    m_GroupValues.Add(65.0);
                    m_GroupValues.Add(70.0);
                    m_GroupValues.Add(75.0);
                    m_GroupValues.Add(80.0);
                    m_GroupValues.Add(85.0);
                    m_GroupValues.Add(90.0);
                    m_GroupValues.Add(95.0);
                    m_GroupValues.Add(100.0);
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
                    m_GroupDescription.Add(Resources.ListViewComparerEquals + Strings.ValueBetween + " 0%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 0% and 5%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 5% and 10%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 10% and 15%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 15% and 20%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 20% and 25%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 25% and 30%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 30% and 35%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 35% and 40%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 40% and 45%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 45% and 50%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 50% and 55%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 55% and 60%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 60% and 65%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 65% and 70%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 70% and 75%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 75% and 80%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 80% and 85%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 85% and 90%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 90% and 95%");
                    m_GroupDescription.Add(Strings.ValueBetween + " 95% and 100%");
                    m_GroupDescription.Add(Resources.ListViewComparerEquals + Strings.ValueBetween + " 100%");
                }

                return m_GroupDescription;
            }
        }

        /// <summary>
        /// Returns a fresh array of 21 boxed doubles on each call.
        /// </summary>
        public override object[] Values()
        {
            return GroupValues.ToArray();
        }

        /// <summary>
        /// Returns a fresh copy of the 22 texts, with the exact 0% and 100% labels at indexes 0 and
        /// 21.
        /// </summary>
        public override string[] Descriptions()
        {
            return GroupDescription.ToArray();
        }
    }
}
