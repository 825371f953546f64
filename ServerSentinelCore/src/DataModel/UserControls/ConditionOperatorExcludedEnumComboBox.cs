/*
 * Limits a ConditionOperator drop-down to the operators that suit one kind of compared value:
 * numeric, string, enumeration or date/time. For ConditionFilter.None, building the list is left
 * to the base class. Lazily built static operator arrays feed a static constructor that builds
 * name arrays in the same order, so position i of a name array matches position i of its value
 * array. Changing ConditionFilter calls UpdateItems, which sets EnumValues, translates the names
 * through RemoteResource when one is set, and selects the first entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.Forms;
using Cysaren.DataModel.Conditions;

namespace Cysaren.DataModel.UserControls
{
  public class ConditionOperatorExcludedEnumComboBox : EnumComboBox
    {
        private ConditionFilter m_ConditionFilter;

        /// <summary>
        /// The list is rebuilt only when the filter actually changes, so assigning the current
        /// filter again keeps the existing items and selection.
        /// </summary>
        public ConditionFilter ConditionFilter {
            get { return m_ConditionFilter; }
            set { if (m_ConditionFilter != value) {
                    m_ConditionFilter = value;
                    UpdateItems();
                }
            }
        }

        private static readonly string[] ValidNamesNumeric;
        private static ConditionOperator[] m_ValidValuesNumeric;
        /// <summary>
        /// The array is created on first read, which is the static constructor's read when it sizes
        /// ValidNamesNumeric.
        /// </summary>
        private static ConditionOperator[] ValidValuesNumeric { get {
                if (m_ValidValuesNumeric == null)
                    m_ValidValuesNumeric = new ConditionOperator[] { 
                         ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.GREATER, ConditionOperator.GREATER_EQUAL,
                        ConditionOperator.LESSER, ConditionOperator.LESSER_EQUAL    
                        };
                return m_ValidValuesNumeric;
                          
        } }


        private static readonly string[] ValidNamesString;
        private static ConditionOperator[] m_ValidValuesString;

        private static ConditionOperator[] ValidValuesString { get {
                if (m_ValidValuesString == null)
                    m_ValidValuesString = new ConditionOperator[] { 
                         ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL, ConditionOperator.CONTAINS, ConditionOperator.NOT_CONTAINS,
                        ConditionOperator.MATCHES_REGEX  
                        };
                return m_ValidValuesString;
                          
        } }



        private static readonly string[] ValidNamesEnumeration;
        private static ConditionOperator[] m_ValidValuesEnumeration;

        private static ConditionOperator[] ValidValuesEnumeration { get {
                if (m_ValidValuesEnumeration == null)
                    m_ValidValuesEnumeration = new ConditionOperator[] { 
                         ConditionOperator.EQUAL, ConditionOperator.NOT_EQUAL 
                        };
                return m_ValidValuesEnumeration;
                          
        } }


        private static readonly string[] ValidNamesDateTime;
        private static ConditionOperator[] m_ValidValuesDateTime;

        private static ConditionOperator[] ValidValuesDateTime { get {
                if (m_ValidValuesDateTime == null)
                    m_ValidValuesDateTime = new ConditionOperator[] { 
                         ConditionOperator.YOUNGER, ConditionOperator.OLDER
                        };
                return m_ValidValuesDateTime;
                          
        } }


        /// <summary>
        /// Each name array gets the same length and order as its value array, so index i names
        /// operator i. For example, ValidNamesNumeric has six entries, from "EQUAL" at 0 to
        /// "LESSER_EQUAL" at 5.
        /// </summary>
        static ConditionOperatorExcludedEnumComboBox()
        {
            int i = 0;
            ValidNamesNumeric = new string[ValidValuesNumeric.Length];
            foreach (ConditionOperator cond in ValidValuesNumeric)
                ValidNamesNumeric[i++] = cond.ToString();

            i = 0;
            ValidNamesString = new string[ValidValuesString.Length];
            foreach (ConditionOperator cond in ValidValuesString)
                ValidNamesString[i++] = cond.ToString();

            i = 0;
            ValidNamesEnumeration = new string[ValidValuesEnumeration.Length];
            foreach (ConditionOperator cond in ValidValuesEnumeration)
                ValidNamesEnumeration[i++] = cond.ToString();



            i = 0;
            ValidNamesDateTime = new string[ValidValuesDateTime.Length];
            foreach (ConditionOperator cond in ValidValuesDateTime)
                ValidNamesDateTime[i++] = cond.ToString();

        }


        /// <summary>
        /// Hides the base EnumType behind a getter only, so neither callers nor the designer can
        /// replace the type; only the constructor sets it, through base.EnumType.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Type EnumType {
            get {
                return base.EnumType;
            }
        }

        /// <summary>
        /// The switch picks a name array and its matching operator array, and EnumValues is
        /// assigned before the display strings are added.
        /// </summary>
        protected override void UpdateItems() {
            string[] strings = null;
            switch (ConditionFilter) {
                case UserControls.ConditionFilter.None:
                    break;
                case UserControls.ConditionFilter.Numeric:
                    strings = ValidNamesNumeric;
                    EnumValues = ValidValuesNumeric;
                    break;
                case UserControls.ConditionFilter.String:
                    strings = ValidNamesString;
                    EnumValues = ValidValuesString;
                    break;
                case UserControls.ConditionFilter.Enumeration:
                    strings = ValidNamesEnumeration;
                    EnumValues = ValidValuesEnumeration;
                    break;
                case UserControls.ConditionFilter.DateTime:
                    strings = ValidNamesDateTime;
                    EnumValues = ValidValuesDateTime;
                    break;
            }


            // With no filter, the item list is left entirely to the base implementation.
            if (ConditionFilter == UserControls.ConditionFilter.None) {
                base.UpdateItems();
                return;
            }
                
            Items.Clear();
            string oldName = EnumType.Name;
            Assembly a = EnumType.Assembly;
            // The static name arrays are shared by every instance, so translations are written
            // into a copy.
            strings = (string[])strings.Clone();

            for (int i = 0; i < strings.Length; i++) {
                // Without RemoteResource the raw enum names are shown, for example
                // "GREATER_EQUAL".
                if (RemoteResource != null)
                    strings[i] = RemoteResource.GetEnumTranslation(a, oldName, strings[i]);
            }

            Items.AddRange(strings);
            int newLength = strings.Length;
            // Every filtered array has at least two entries, so the first operator is selected:
            // EQUAL for Numeric, YOUNGER for DateTime.
            if (newLength > 0)
                this.SelectedIndex = 0;
        }

        public ConditionOperatorExcludedEnumComboBox() {
            ConditionFilter = UserControls.ConditionFilter.None;
            base.EnumType = typeof(ConditionOperator);
        }
    }
}
