using System.ComponentModel;

namespace Cysaren.Forms
{
    /// <summary>
    /// Combo box with the two choices false and true, shown through the translations of
    /// <see cref="EnumComboBox.RemoteResource"/> for <see cref="BooleanValue"/>.
    /// </summary>
    public class BooleanComboBox : EnumComboBox
    {
        /// <summary>
        /// The choices of a <see cref="BooleanComboBox"/>, named like <see cref="bool.ToString()"/>.
        /// </summary>
        public enum BooleanValue
        {
            False,
            True
        }

        public BooleanComboBox()
        {
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            EnumType = typeof(BooleanValue);
            SelectedIndex = 0;
        }

        /// <summary>
        /// Whether true is selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TrueSelected
        {
            get { return BooleanValue.True.Equals(SelectedEnum); }
            set { SelectedEnum = value ? BooleanValue.True : BooleanValue.False; }
        }
    }
}
