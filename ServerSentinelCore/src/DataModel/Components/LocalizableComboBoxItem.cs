/*
 * Holds a combo box entry whose identity is its Name, while the list shows the separately set
 * DisplayName. Equality and hashing use Name only, so two items with the same Name but different
 * display texts count as equal.
 */
using System;

namespace Cysaren.DataModel.Components
{
    /// <summary>
    /// ComboBox的数据项
    /// </summary>
    public class LocalizableComboBoxItem
    {
        private string m_Name;
        /// <summary>
        /// 数据项名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private string m_DisplayName;
        /// <summary>
        /// 本地化的显示名称
        /// </summary>
        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        public LocalizableComboBoxItem(string pName)
        {
            Name = pName;
        }

        public override string ToString()
        {
            // Combo boxes show this text. It stays null until DisplayName is assigned, because the
            // constructor sets only Name.
            return DisplayName;
        }

        public override bool Equals(object pObj)
        {
            LocalizableComboBoxItem lReturn = pObj as LocalizableComboBoxItem;
            if (lReturn == null)
            {
                return false;
            }

            // This is an ordinal, case-sensitive comparison, so "Disk" and "disk" are not equal.
            return lReturn.Name.Equals(Name);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
