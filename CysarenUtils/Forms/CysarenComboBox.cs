using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// Combo box whose drop-down list widens itself to the widest item when
    /// <see cref="DropDownWidthAutoAdjust"/> is set.
    /// </summary>
    public class CysarenComboBox : ComboBox
    {
        private bool m_DropDownWidthAutoAdjust = true;

        /// <summary>
        /// Widens the drop-down list to its widest item each time it opens.
        /// </summary>
        [DefaultValue(true)]
        public bool DropDownWidthAutoAdjust
        {
            get { return m_DropDownWidthAutoAdjust; }
            set { m_DropDownWidthAutoAdjust = value; }
        }

        protected override void OnDropDown(EventArgs pArgs)
        {
            if (m_DropDownWidthAutoAdjust)
                AdjustDropDownWidth();
            base.OnDropDown(pArgs);
        }

        private void AdjustDropDownWidth()
        {
            int lWidth = Width;
            int lScrollBar = Items.Count > MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;
            foreach (object lItem in Items)
            {
                Size lSize = TextRenderer.MeasureText(GetItemText(lItem), Font);
                lWidth = Math.Max(lWidth, lSize.Width + lScrollBar + 4);
            }
            DropDownWidth = lWidth;
        }
    }
}
