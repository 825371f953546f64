/*
 * A text box that, while validation is on, filters typed characters and paints its text red when
 * the text fails to parse as a number of the chosen kind in the current culture. Key filtering and
 * whole-text parsing are separate checks. Characters accepted one by one can still form an invalid
 * number, for example "1-2", and MarkInvalidText flags this after every text change and after
 * every change to InputType or ValidateInput.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// Kinds of numbers a <see cref="NumberTextBox"/> accepts.
    /// </summary>
    public enum NumberInputTypes
    {
        Float,
        Int
    }

    /// <summary>
    /// Text box for a number. With <see cref="ValidateInput"/> set it refuses keys that cannot be part
    /// of a number of the <see cref="InputType"/> and marks text that is no such number.
    /// </summary>
    public class NumberTextBox : TextBox
    {
        private NumberInputTypes m_InputType = NumberInputTypes.Float;
        private bool m_ValidateInput = true;

        [DefaultValue(NumberInputTypes.Float)]
        public NumberInputTypes InputType
        {
            get { return m_InputType; }
            set { m_InputType = value; MarkInvalidText(); }
        }

        [DefaultValue(true)]
        public bool ValidateInput
        {
            get { return m_ValidateInput; }
            set { m_ValidateInput = value; MarkInvalidText(); }
        }

        private bool IsValidNumber
        {
            get
            {
                if (m_InputType == NumberInputTypes.Int)
                {
                    long lInt;
                    // Integers are parsed as long, so values beyond the int range still count as
                    // valid.
                    return long.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out lInt);
                }
                double lDouble;
                return double.TryParse(Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out lDouble);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs pArgs)
        {
            // Control characters such as Backspace always pass, so editing keys keep working.
            // Pasted text does not go through this filter and is judged only by MarkInvalidText.
            if (m_ValidateInput && !char.IsControl(pArgs.KeyChar) && !IsNumberChar(pArgs.KeyChar))
                pArgs.Handled = true;
            base.OnKeyPress(pArgs);
        }

        private bool IsNumberChar(char pChar)
        {
            if (char.IsDigit(pChar))
                return true;
            NumberFormatInfo lFormat = CultureInfo.CurrentCulture.NumberFormat;
            string lText = pChar.ToString();
            // Each key is compared as a one-character string, so a culture sign or separator
            // longer than one character never matches.
            if (lText == lFormat.NegativeSign || lText == lFormat.PositiveSign)
                return true;
            if (m_InputType == NumberInputTypes.Int)
                return false;
            // The decimal separator, the group separator and the exponent letters are accepted
            // only for Float, matching the NumberStyles used in IsValidNumber.
            return lText == lFormat.NumberDecimalSeparator || lText == lFormat.NumberGroupSeparator || pChar == 'e' || pChar == 'E';
        }

        protected override void OnTextChanged(EventArgs pArgs)
        {
            MarkInvalidText();
            base.OnTextChanged(pArgs);
        }

        private void MarkInvalidText()
        {
            // Empty text counts as valid, so a cleared box is not painted red.
            bool lInvalid = m_ValidateInput && Text.Length > 0 && !IsValidNumber;
            ForeColor = lInvalid ? Color.Red : SystemColors.WindowText;
        }
    }
}
