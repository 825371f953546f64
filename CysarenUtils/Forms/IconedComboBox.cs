/*
 * Draws combo box items as an optional image followed by text. Each row looks up an
 * IconedComboBoxItem's ImageIndex in the box's ImageList, draws that image scaled to fit the row,
 * and moves the text to the right of it. Other item types, a missing list or an index outside it
 * give text only, taken from GetItemText.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// An item of an <see cref="IconedComboBox"/>: a text with the index of its image in the box's image list.
    /// </summary>
    public class IconedComboBoxItem
    {
        public IconedComboBoxItem(int pImageIndex, string pText)
        {
            ImageIndex = pImageIndex;
            Text = pText;
        }

        public int ImageIndex { get; set; }

        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Owner-drawn combo box that draws the image of each <see cref="IconedComboBoxItem"/> before its text.
    /// </summary>
    public class IconedComboBox : ComboBox
    {
        private ImageList m_ImageList;

        public IconedComboBox()
        {
            // OnDrawItem is only called in an owner-draw mode, so without this line no images
            // would appear.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Images of the items.
        /// </summary>
        [DefaultValue(null)]
        public virtual ImageList ImageList
        {
            get { return m_ImageList; }
            set { m_ImageList = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs pArgs)
        {
            pArgs.DrawBackground();
            // For an index of -1 or one past the end, only the background and the focus rectangle
            // are drawn.
            if (pArgs.Index >= 0 && pArgs.Index < Items.Count)
            {
                object lItem = Items[pArgs.Index];
                IconedComboBoxItem lIconed = lItem as IconedComboBoxItem;
                ImageList lImages = ImageList;
                int lTextLeft = pArgs.Bounds.Left + 2;
                if (lIconed != null && lImages != null && lIconed.ImageIndex >= 0 && lIconed.ImageIndex < lImages.Images.Count)
                {
                    Image lImage = lImages.Images[lIconed.ImageIndex];
                    // The image is square and at most two pixels shorter than the row. For
                    // example, a 16-pixel row with 16x16 images gives 14, drawn one pixel down:
                    // (16 - 14) / 2.
                    int lSize = System.Math.Min(pArgs.Bounds.Height - 2, lImages.ImageSize.Height);
                    pArgs.Graphics.DrawImage(lImage, pArgs.Bounds.Left + 2, pArgs.Bounds.Top + (pArgs.Bounds.Height - lSize) / 2, lSize, lSize);
                    // The text starts 4 pixels after the image, so with lSize 14 it begins at Left
                    // + 20.
                    lTextLeft += lSize + 4;
                }
                Rectangle lTextBounds = new Rectangle(lTextLeft, pArgs.Bounds.Top, pArgs.Bounds.Right - lTextLeft, pArgs.Bounds.Height);
                TextRenderer.DrawText(pArgs.Graphics, GetItemText(lItem), pArgs.Font ?? Font, lTextBounds, pArgs.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            pArgs.DrawFocusRectangle();
            // The base call raises the DrawItem event after this drawing, so subscribers draw on
            // top of it.
            base.OnDrawItem(pArgs);
        }
    }
}
