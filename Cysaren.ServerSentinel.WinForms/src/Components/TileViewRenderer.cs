/*
 * Paints one list item as a rounded tile when an ObjectListView is in tile view, and leaves every
 * other view to the list's own drawing. RenderItem draws into an off-screen buffer and picks
 * border and header colours by selection state, then hands the buffer's Graphics to
 * DrawSensorTileView. That method fills a card coloured by the sensor's last status. It then
 * stacks the header, one line per tile-view column, the large icon and the information text, each
 * placed below the measured height of the one before. The pen and brush fields are shared state,
 * so RenderItem must set them before each tile is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using BrightIdeasSoftware;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;

namespace Cysaren.ServerSentinel.GUI.components
{
    /// <summary>
    /// A TileViewRenderer knows how to render a single sensor in Windows 7 style tiled view.
    /// </summary>
    public class TileViewRenderer : AbstractRenderer
    {
        #region Draw tile view sensor
        /// <summary>
        /// These drawing resources persist between items: RenderItem replaces BorderPen and
        /// HeaderBackBrush for every item and DrawSensorTileView replaces BackBrush, so these
        /// starting values only apply until the first tile is drawn.
        /// </summary>
        internal Pen BorderPen = new Pen(Color.FromArgb(0x33, 0x33, 0x33));
        internal Brush TextBrush = new SolidBrush(Color.FromArgb(0x22, 0x22, 0x22));
        internal Brush HeaderTextBrush = Brushes.AliceBlue;
        internal Brush HeaderBackBrush = new SolidBrush(Color.FromArgb(0x33, 0x33, 0x33));
        internal Brush BackBrush = new SolidBrush(Color.LemonChiffon);

        /// <summary>
        /// The main dispatcher.
        /// </summary>
        /// <param name="pArgs">Render event</param>
        /// <param name="pGraphics">Graphics context</param>
        /// <param name="pItemBounds">Drawing bounds</param>
        /// <param name="rowObject">Row object to be drawn</param>
        /// <returns></returns>
        public override bool RenderItem(DrawListViewItemEventArgs pArgs, Graphics pGraphics, Rectangle pItemBounds, object rowObject)
        {
            // Returning false means this renderer did not paint the item, so the default drawing
            // is used outside an ObjectListView or outside tile view.
            var olv = pArgs.Item.ListView as ObjectListView;
            if (olv == null) return false;

            if (olv.View != View.Tile)
            {
                return false;
            }

            // From here on pGraphics is the buffer's surface, sized to the item bounds;
            // buffer.Render copies the finished tile in one step, so it appears at once instead of
            // piece by piece.
            var buffer = BufferedGraphicsManager.Current.Allocate(pGraphics, pItemBounds);
            pGraphics = buffer.Graphics;
            // Clearing to the list background makes the corners outside the rounded card match the
            // surrounding list.
            pGraphics.Clear(olv.BackColor);

            pGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            pGraphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // Both branches must assign the fields, because a value set for a selected item would
            // otherwise carry over to the next unselected one.
            BorderPen.Dispose();
            HeaderBackBrush.Dispose();
            if (pArgs.Item.Selected)
            {
                BorderPen = new Pen(Color.Blue);
                HeaderBackBrush = new SolidBrush(olv.HighlightBackgroundColorOrDefault);
            }
            else
            {
                BorderPen = new Pen(Color.FromArgb(0x33, 0x33, 0x33));
                HeaderBackBrush = new SolidBrush(Color.FromArgb(0x33, 0x33, 0x33));
            }

            var sensor = rowObject as Sensor;

            DrawSensorTileView(pGraphics, pItemBounds, sensor, olv, (OLVListItem)pArgs.Item);
            buffer.Render();
            buffer.Dispose();
            return true;
        }

        /// <summary>
        /// Builds a closed path from four quarter arcs, each in a pDiameter square at one corner,
        /// going clockwise from the top left; the path joins each arc to the next with the straight
        /// edges. For a 100x60 rectangle and diameter 20, the corner squares sit at x 0 and 80 and
        /// at y 0 and 40.
        /// </summary>
        static private GraphicsPath GetRoundedRect(RectangleF pRect, float pDiameter)
        {
            GraphicsPath path = new GraphicsPath();
            RectangleF arc = new RectangleF(pRect.X, pRect.Y, pDiameter, pDiameter);
            path.AddArc(arc, 180, 90);
            arc.X = pRect.Right - pDiameter;
            path.AddArc(arc, 270, 90);
            arc.Y = pRect.Bottom - pDiameter;
            path.AddArc(arc, 0, 90);
            arc.X = pRect.Left;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();

            return path;
        }

        public void DrawSensorTileView(Graphics pGraphics, Rectangle pItemBounds, Sensor pSensor, ObjectListView pOlv, OLVListItem pItem)
        {
            // Shrinks the tile 2 pixels on each side, so a 200x120 item becomes 196x116 and the
            // antialiased border stays inside the item.
            pItemBounds.Inflate(-2, -2);
            GraphicsPath pathRect = GetRoundedRect(pItemBounds, 20F);

            Color? backColor = null;

            // A sensor that was never checked is white. A checked sensor takes the configured
            // colour for its status, and any other status leaves backColor null, which falls back
            // to white below.
            if(pSensor.LastCheckTime.HasValue)
            {
                switch(pSensor.LastStatus)
                {
                    case SensorStatus.OK: backColor = ListViewSettings.SensorDataColorOK; break;
                    case SensorStatus.WARNING: backColor = ListViewSettings.SensorDataColorWarning; break;
                    case SensorStatus.ERROR: backColor = ListViewSettings.SensorDataColorError; break;
                }
            }
            else
            {
                backColor = Color.White;
            }

            var sensorCardColor = (backColor == null) ? Color.White : backColor.Value;
            // Inactive sensors get half the alpha, so an opaque colour (A=255) becomes 127 and the
            // list background shows through.
            if(!pSensor.Active) sensorCardColor = Color.FromArgb(sensorCardColor.A / 2, sensorCardColor.R, sensorCardColor.G, sensorCardColor.B);

            BackBrush.Dispose();
            BackBrush = new SolidBrush(sensorCardColor);

            pGraphics.FillPath(BackBrush, pathRect);
            pGraphics.DrawPath(BorderPen, pathRect);

            //Clip ensures that text will be not be painted over the edge of the tile.
            pGraphics.SetClip(pItemBounds);

            // This single format object is reused for every section, and its alignment and
            // trimming are changed between sections, so the order of those changes matters.
            var fmt = new StringFormat(StringFormatFlags.NoWrap);

            try
            {
                fmt.Trimming = StringTrimming.EllipsisCharacter;
                fmt.Alignment = StringAlignment.Center;
                fmt.LineAlignment = StringAlignment.Near;

                RectangleF rect = (RectangleF)pItemBounds;
                rect.Inflate(-8, -8);

                var fontFamily = FontFamily.GenericSansSerif;

                SizeF size;
                using (var fntBold = new Font(fontFamily, 11))
                {
                    // draw the big text at the top
                    size = pGraphics.MeasureString(pItem.Text, fntBold, (int)rect.Width, fmt);

                    RectangleF boxRect = rect;
                    boxRect.Height = size.Height;
                    pathRect.Dispose();
                    pathRect = GetRoundedRect(boxRect, 15);
                    pGraphics.FillPath(HeaderBackBrush, pathRect);
                    pGraphics.DrawString(pItem.Text, fntBold, HeaderTextBrush, rect, fmt);
                    // Everything below the header starts 8 pixels under its measured height.
                    rect.Y += size.Height + 8;
                }

                // dim is a quarter of the content width; for a width of 180 it is 45. It sizes the
                // square icon and shifts the column lines right of it.
                int dim = (int)rect.Width / 4;
                RectangleF imageRect = rect;
                imageRect.X += dim;
                imageRect.Height += 3 * dim;

                using (var fnt = new Font(fontFamily, 9))
                {
                    // Draw the other columns
                    size = pGraphics.MeasureString(pSensor.Name, fnt, (int)imageRect.Width, fmt);
                    // Every column line steps down by the height measured for the sensor name in
                    // this font.
                    imageRect.Height = size.Height;
                    fmt.Alignment = StringAlignment.Near;
                    for (int i = 0; i < pOlv.Columns.Count; i++)
                    {
                        OLVColumn col = pOlv.GetColumn(i);
                        // Only columns flagged for tile view are drawn, in column order.
                        if (!col.IsTileViewColumn)
                            continue;

                        String text = col.GetStringValue(pSensor);
                        pGraphics.DrawString(text, fnt, TextBrush, imageRect, fmt);
                        imageRect.Y += size.Height;
                    }
                }

                RectangleF logoRect = rect;
                logoRect.Y += 10;
                logoRect.Height = dim;
                logoRect.Width = dim;
                // With dim 45 the icon is drawn 35x35, 15 pixels below the content top and 5
                // pixels in from its left.
                logoRect.Inflate(-5, -5);
                pGraphics.DrawImage(pSensor.LargeIcon, logoRect);

                RectangleF textRect = rect;
                // The information text starts at the greater of the icon's top and the Y reached
                // after the last column line.
                textRect.Y = Math.Max(logoRect.Y, imageRect.Y);
                textRect.Inflate(-5, -5);

                fmt.Trimming = StringTrimming.Word;

                using (var fnt2 = new Font(fontFamily, 9))
                {
                    int charactersFitted = 0;
                    int linesFilled = 0;
                    // MeasureString reports how many characters fit in textRect, and that count is
                    // passed to Truncate for the first block of text.
                    size = pGraphics.MeasureString(pSensor.Information, fnt2, textRect.Size, fmt, out charactersFitted, out linesFilled);
                    string textToDraw = pSensor.Information.Truncate(charactersFitted);
                    pGraphics.DrawString(textToDraw, fnt2, Brushes.Black, textRect, fmt);
                    textRect.Y += size.Height;

                    // Draw some more text, if we can fit it...
                    if (pSensor.Information.Length - charactersFitted > 0)
                    {
                        // Characters that did not fit are drawn again from a position one measured
                        // height lower, with ellipsis trimming.
                        var extraText = pSensor.Information.Substring(charactersFitted, pSensor.Information.Length - (charactersFitted));
                        fmt.Trimming = StringTrimming.EllipsisCharacter;
                        pGraphics.DrawString(extraText, fnt2, Brushes.Black, textRect, fmt);
                    }
                    textRect.Y += size.Height;
                }

            }
            finally
            {
                // The format is disposed even if drawing throws; the fonts are released by their
                // using blocks.
                fmt.Dispose();
                pathRect.Dispose();
            }



        }
        #endregion
    }
}
