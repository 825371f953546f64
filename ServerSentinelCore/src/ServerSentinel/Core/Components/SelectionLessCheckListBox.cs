/*
 * Draws every item of a checked list box in black text on the control's background colour,
 * whatever its selection or focus state. Because of this the selected item looks no different from
 * the others.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Cysaren.ServerSentinel.Core.Components
{
    /// <summary>
    /// A checked list box that doesn't highlight when selected
    /// </summary>
    public class SelectionLessCheckListBox : CheckedListBox
    {
        protected override void OnDrawItem(DrawItemEventArgs pDrawItemEventArgs)
        {
            // Copies the graphics, font, bounds and index, but forces the state to None and fixes
            // the colours, so base drawing never applies the highlight.
            DrawItemEventArgs e = new DrawItemEventArgs(pDrawItemEventArgs.Graphics,
                                                        pDrawItemEventArgs.Font,
                                                        new Rectangle(pDrawItemEventArgs.Bounds.Location, pDrawItemEventArgs.Bounds.Size),
                                                        pDrawItemEventArgs.Index,
                                                        DrawItemState.None,
                                                        Color.Black,
                                                        BackColor);
            base.OnDrawItem(e);
        } 
    }
}
