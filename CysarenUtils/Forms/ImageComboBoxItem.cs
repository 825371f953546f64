using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// Item of an owner-drawn combo box: a text with an optional image, which draws itself.
    /// </summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string pText, Image pImage)
        {
            Text = pText;
            Image = pImage;
        }

        public string Text { get; set; }

        public Image Image { get; set; }

        /// <summary>
        /// Draws the item into the bounds of <paramref name="pArgs"/>: background, image, text, focus.
        /// </summary>
        public virtual void DrawItem(ComboBox pComboBox, DrawItemEventArgs pArgs)
        {
            pArgs.DrawBackground();
            Rectangle lBounds = pArgs.Bounds;
            int lTextLeft = lBounds.Left + 2;
            if (Image != null)
            {
                int lSize = lBounds.Height - 2;
                pArgs.Graphics.DrawImage(Image, lBounds.Left + 2, lBounds.Top + 1, lSize, lSize);
                lTextLeft += lSize + 4;
            }
            TextRenderer.DrawText(pArgs.Graphics, Text, pArgs.Font ?? pComboBox.Font,
                new Rectangle(lTextLeft, lBounds.Top, lBounds.Right - lTextLeft, lBounds.Height), pArgs.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            pArgs.DrawFocusRectangle();
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
