using System;
using System.ComponentModel;
using Cysaren.Utils;

namespace Cysaren.Forms
{
    /// <summary>
    /// Combo box that offers the values of <see cref="EnumType"/>, each shown in the translation
    /// <see cref="RemoteResource"/> holds for it (or its name), and selects by value.
    /// </summary>
    public class EnumComboBox : CysarenComboBox
    {
        private Type m_EnumType;
        private RemoteResource m_RemoteResource;
        private Array m_EnumValues = new object[0];

        /// <summary>
        /// The enum whose values are offered.
        /// </summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EnumType
        {
            get { return m_EnumType; }
            set
            {
                m_EnumType = value;
                UpdateItems();
            }
        }

        /// <summary>
        /// Source of the shown texts.
        /// </summary>
        [DefaultValue(null)]
        public RemoteResource RemoteResource
        {
            get { return m_RemoteResource; }
            set
            {
                m_RemoteResource = value;
                if (m_EnumType != null)
                    UpdateItems();
            }
        }

        /// <summary>
        /// The values behind the items, in item order.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected Array EnumValues
        {
            get { return m_EnumValues; }
            set { m_EnumValues = value ?? new object[0]; }
        }

        /// <summary>
        /// Lets the user type and completes the text from the items, without opening the list.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoSuggestWithoutList
        {
            get { return AutoCompleteMode == System.Windows.Forms.AutoCompleteMode.Append; }
            set
            {
                AutoCompleteMode = value ? System.Windows.Forms.AutoCompleteMode.Append : System.Windows.Forms.AutoCompleteMode.None;
                AutoCompleteSource = value ? System.Windows.Forms.AutoCompleteSource.ListItems : System.Windows.Forms.AutoCompleteSource.None;
            }
        }

        /// <summary>
        /// The selected value, or null. Accepts the enum value, its number, its name or a bool.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedEnum
        {
            get
            {
                int lIndex = SelectedIndex;
                if (lIndex < 0 || lIndex >= m_EnumValues.Length)
                    return null;
                return m_EnumValues.GetValue(lIndex);
            }
            set { SelectedIndex = IndexOfValue(ToEnumValue(value)); }
        }

        /// <summary>
        /// The name of the selected value; set it to select the value of that name.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedEnumAsText
        {
            get
            {
                object lValue = SelectedEnum;
                return lValue == null ? null : lValue.ToString();
            }
            set { SelectedEnum = value; }
        }

        /// <summary>
        /// Fills the items from <see cref="EnumType"/> and keeps the selected value where it still exists.
        /// </summary>
        protected virtual void UpdateItems()
        {
            object lSelected = SelectedEnum;
            BeginUpdate();
            try
            {
                Items.Clear();
                if (m_EnumType == null || !m_EnumType.IsEnum)
                {
                    m_EnumValues = new object[0];
                    return;
                }
                m_EnumValues = Enum.GetValues(m_EnumType);
                foreach (object lValue in m_EnumValues)
                    Items.Add(GetDisplayText(lValue));
            }
            finally
            {
                EndUpdate();
            }
            if (lSelected != null)
                SelectedEnum = lSelected;
        }

        /// <summary>
        /// The text shown for a value.
        /// </summary>
        private string GetDisplayText(object pValue)
        {
            string lName = pValue.ToString();
            string lText = m_RemoteResource != null ? m_RemoteResource.GetEnumTranslation(pValue.GetType(), lName) : null;
            return string.IsNullOrEmpty(lText) ? lName : lText;
        }

        private object ToEnumValue(object pValue)
        {
            if (pValue == null || m_EnumType == null || !m_EnumType.IsEnum)
                return pValue;
            if (pValue.GetType() == m_EnumType)
                return pValue;
            try
            {
                if (pValue is bool)
                    pValue = pValue.ToString();
                string lText = pValue as string;
                if (lText != null)
                    return lText.Length == 0 ? null : Enum.Parse(m_EnumType, lText.Trim(), true);
                if (pValue is Enum || pValue is IConvertible)
                    return Enum.ToObject(m_EnumType, Convert.ToInt64(pValue, System.Globalization.CultureInfo.InvariantCulture));
            }
            catch (ArgumentException)
            {
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            return null;
        }

        private int IndexOfValue(object pValue)
        {
            if (pValue == null)
                return -1;
            for (int i = 0; i < m_EnumValues.Length && i < Items.Count; i++)
            {
                if (pValue.Equals(m_EnumValues.GetValue(i)))
                    return i;
            }
            return -1;
        }
    }
}
