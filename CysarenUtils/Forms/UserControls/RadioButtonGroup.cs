/*
 * Paints a title with a horizontal line beside it and treats the radio buttons placed inside as
 * one numbered choice. OnControlAdded and OnControlRemoved keep m_RadioButtons in step with the
 * child controls and hook each button's CheckedChanged. A button's position in that list, or a
 * number read from its Tag, is the index that SelectedRadioButtonIndex reads and writes. The
 * m_Updating flag lets the setter change several buttons while raising
 * SelectedRadioButtonIndexChanged only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Forms.UserControls
{
    /// <summary>
    /// A titled group of radio buttons. The radio buttons added to it are numbered in the order they
    /// were added (or by their <see cref="Control.Tag"/> with <see cref="UseRadioButtonTagAsIndex"/>);
    /// <see cref="SelectedRadioButtonIndex"/> is the number of the checked one, -1 for none.
    /// </summary>
    public class RadioButtonGroup : UserControl
    {
        private readonly List<RadioButton> m_RadioButtons = new List<RadioButton>();
        private int m_LeadingLineLength = 8;
        private Color m_LineColor = SystemColors.ControlDark;
        private Color m_TitleColor = SystemColors.ControlText;
        private Font m_TitleFont;
        private bool m_UseRadioButtonTagAsIndex;
        private bool m_Updating;

        /// <summary>
        /// Raised when another radio button is checked.
        /// </summary>
        public event EventHandler SelectedRadioButtonIndexChanged;

        public RadioButtonGroup()
        {
            // ResizeRedraw repaints the whole control on resize, so the trailing line follows the
            // new width. Double buffering draws title and lines off screen before showing them.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            // Invalidate makes the painted title follow the new text.
            set { base.Text = value; Invalidate(); }
        }

        /// <summary>
        /// Length of the line drawn before the title.
        /// </summary>
        [DefaultValue(8)]
        public int LeadingLineLength
        {
            get { return m_LeadingLineLength; }
            // Negative lengths are stored as 0, which hides the leading line and puts the title at
            // x = 0.
            set { m_LeadingLineLength = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>
        /// Colour of the line drawn beside the title.
        /// </summary>
        public Color LineColor
        {
            get { return m_LineColor; }
            set { m_LineColor = value; Invalidate(); }
        }

        public Color TitleColor
        {
            get { return m_TitleColor; }
            set { m_TitleColor = value; Invalidate(); }
        }

        public Font TitleFont
        {
            // Without a title font of its own, the title uses the control's Font.
            get { return m_TitleFont ?? Font; }
            set { m_TitleFont = value; Invalidate(); }
        }

        /// <summary>
        /// Numbers the radio buttons by the integer in their tag instead of by order.
        /// </summary>
        [DefaultValue(false)]
        public bool UseRadioButtonTagAsIndex
        {
            get { return m_UseRadioButtonTagAsIndex; }
            set { m_UseRadioButtonTagAsIndex = value; }
        }

        /// <summary>
        /// The number of the checked radio button, -1 when none is checked.
        /// </summary>
        [DefaultValue(-1)]
        public int SelectedRadioButtonIndex
        {
            get
            {
                // The first checked button in list order decides the result; when none is checked
                // the result is -1.
                foreach (RadioButton lButton in m_RadioButtons)
                {
                    if (lButton.Checked)
                        return IndexOf(lButton);
                }
                return -1;
            }
            set
            {
                // Assigning the current index does nothing and raises no event.
                if (value == SelectedRadioButtonIndex)
                    return;
                // Checking one radio button can uncheck its siblings, and each change raises
                // CheckedChanged. The flag silences those calls so that only the single event
                // after the loop is raised.
                m_Updating = true;
                try
                {
                    // A value that matches no button's index, such as -1, leaves every button
                    // unchecked.
                    foreach (RadioButton lButton in m_RadioButtons)
                        lButton.Checked = IndexOf(lButton) == value;
                }
                finally
                {
                    m_Updating = false;
                }
                OnSelectedRadioButtonIndexChanged(EventArgs.Empty);
            }
        }

        private int IndexOf(RadioButton pButton)
        {
            // With the option on, a Tag whose text parses as an integer, such as "3", gives 3. Any
            // other Tag, or no Tag, falls back to the button's position in m_RadioButtons.
            if (m_UseRadioButtonTagAsIndex && pButton.Tag != null)
            {
                int lIndex;
                if (int.TryParse(pButton.Tag.ToString(), out lIndex))
                    return lIndex;
            }
            return m_RadioButtons.IndexOf(pButton);
        }

        protected override void OnControlAdded(ControlEventArgs pArgs)
        {
            base.OnControlAdded(pArgs);
            RadioButton lButton = pArgs.Control as RadioButton;
            // The Contains check keeps a button from being listed and hooked twice.
            if (lButton != null && !m_RadioButtons.Contains(lButton))
            {
                m_RadioButtons.Add(lButton);
                lButton.CheckedChanged += OnRadioButtonCheckedChanged;
            }
        }

        protected override void OnControlRemoved(ControlEventArgs pArgs)
        {
            base.OnControlRemoved(pArgs);
            RadioButton lButton = pArgs.Control as RadioButton;
            // The handler is detached only for buttons that were listed, so removing other kinds
            // of controls changes nothing.
            if (lButton != null && m_RadioButtons.Remove(lButton))
                lButton.CheckedChanged -= OnRadioButtonCheckedChanged;
        }

        private void OnRadioButtonCheckedChanged(object pSender, EventArgs pArgs)
        {
            // Switching the choice raises CheckedChanged on both the old and the new button. Only
            // the button becoming checked counts, which gives one event per switch.
            if (!m_Updating && ((RadioButton)pSender).Checked)
                OnSelectedRadioButtonIndexChanged(pArgs);
        }

        protected virtual void OnSelectedRadioButtonIndexChanged(EventArgs pArgs)
        {
            EventHandler lHandler = SelectedRadioButtonIndexChanged;
            if (lHandler != null)
                lHandler(this, pArgs);
        }

        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);
            // Worked example: with LeadingLineLength 8 and a title 50 pixels wide, the leading
            // line runs from x = 0 to 8, the title starts at 10, and the trailing line runs from
            // 62 to Width - 1. All lines sit at half the title's measured height.
            Size lTitleSize = TextRenderer.MeasureText(Text ?? string.Empty, TitleFont);
            int lLineY = lTitleSize.Height / 2;
            using (Pen lPen = new Pen(m_LineColor))
            {
                if (m_LeadingLineLength > 0)
                    pArgs.Graphics.DrawLine(lPen, 0, lLineY, m_LeadingLineLength, lLineY);
                int lTitleLeft = m_LeadingLineLength > 0 ? m_LeadingLineLength + 2 : 0;
                // A disabled group draws its title in GrayText instead of TitleColor.
                if (!string.IsNullOrEmpty(Text))
                    TextRenderer.DrawText(pArgs.Graphics, Text, TitleFont, new Point(lTitleLeft, 0), Enabled ? m_TitleColor : SystemColors.GrayText);
                // Without text, the trailing line starts at the title position, for example x =
                // 10. This leaves a 2-pixel gap after the leading line.
                int lLineStart = lTitleLeft + (string.IsNullOrEmpty(Text) ? 0 : lTitleSize.Width + 2);
                if (lLineStart < Width)
                    pArgs.Graphics.DrawLine(lPen, lLineStart, lLineY, Width - 1, lLineY);
            }
        }
    }
}
