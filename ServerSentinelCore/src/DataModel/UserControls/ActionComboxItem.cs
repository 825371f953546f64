/*
 * Owner-draws one action entry. If the name is wider than the bounds minus 16 pixels, a halving
 * search finds the longest prefix that still fits with "..." appended. The text is then drawn
 * right of the icon width on a highlight or plain background. The icon is drawn last at the left
 * edge, always scaled to 16x16.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using System.Drawing;

namespace Cysaren.DataModel.UserControls
{
	public class ActionComboxItem: BaseComboItem<Cysaren.ServerSentinel.Core.Actions.Action>
	{
		public ActionComboxItem(Cysaren.ServerSentinel.Core.Actions.Action pAction)
			: base(pAction)
		{

		}
		
		public void DrawItem(Control pDisplayControl, DrawItemEventArgs evtArgs)
		{
			
				if(evtArgs == null)
					throw new ArgumentNullException("pDrawItemEventArgs");
				if(pDisplayControl == null)
					throw new ArgumentNullException("pDisplayControl");
			
				int iconspace = 0;
				int iconwidth = 0;
				bool indentstring = false;
				Rectangle listviewRectProp = evtArgs.Bounds;
				Graphics graphicsProp = evtArgs.Graphics;
				Font font = pDisplayControl.Font;
				if(Item.ActionIcon != null)
					iconwidth = Item.ActionIcon.Width;
				string name = Item.Name;
				Size tempSize = TextRenderer.MeasureText(graphicsProp, name, font);
				if(tempSize.Width > listviewRectProp.Width - 16)
				{
					String extractedName = "";
					int minlen = 0;
					int halfpos = name.Length;
					while(halfpos > 1)
					{
						// Step sizes shrink by about half each round: for a 20-character name they
						// are 10, 5, 3, 2, 1. The loop ends after the step reaches 1.
						halfpos = halfpos - halfpos/2;
						int curlen = minlen + halfpos;
						int maxlen = name.Length;
						// Skips a too-long prefix; halfpos still shrinks, so the loop ends.
						if(curlen > maxlen)
							continue;
						
						// Substring(maxlen) is empty, so the candidate is just the prefix plus
						// "...".
						String actstr = name.Substring(0,curlen) + "..." + name.Substring(maxlen);
						tempSize = TextRenderer.MeasureText(graphicsProp, actstr, font);
						if(tempSize.Width <= listviewRectProp.Width - 16)
						{
							// Only a fitting candidate extends the kept prefix. If none fits, the
							// name becomes an empty string.
							minlen = minlen + halfpos;
							extractedName = actstr;
						}
					}
					name = extractedName;
				}
				// In the edit portion the selected highlight is not used.
				if((evtArgs.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
					indentstring = true;
				// iconspace stays 0, so text starts 2 pixels right of the icon width.
				Rectangle drawingRectProp = new Rectangle(2+listviewRectProp.X+iconwidth+iconspace,
				                                          listviewRectProp.Y, 
				                                          listviewRectProp.Width, 
				                                          listviewRectProp.Height);
				RectangleF drawingRectFProp = new RectangleF(drawingRectProp.X, drawingRectProp.Y+1, 
				                                             drawingRectProp.Width, 
				                                             drawingRectProp.Height);
				// Only this brush is disposed; the system and stock brushes are shared.
				Brush bkgdBrush = new SolidBrush(pDisplayControl.BackColor);
				try
				{
					if ((evtArgs.State & DrawItemState.Selected) != 0 && !indentstring)
					{
						Brush opbkgdBrsh = SystemBrushes.Highlight;
						graphicsProp.FillRectangle(opbkgdBrsh, drawingRectProp); 
						Brush hilitebrush = Brushes.White;
						graphicsProp.DrawString(name, font, hilitebrush, drawingRectFProp);
					}
					else
					{
						//draw the background color
						graphicsProp.FillRectangle(bkgdBrush, drawingRectProp);
						Brush brush = Brushes.Black;
						graphicsProp.DrawString(name, font, brush, drawingRectFProp);   
					}
				}
				finally
				{
					if (bkgdBrush != null)
						bkgdBrush.Dispose();
				}
				if (Item.ActionIcon != null)
					evtArgs.Graphics.DrawImage(Item.ActionIcon,
														 listviewRectProp.X+iconspace,
														listviewRectProp.Y, 16, 16);
		}
	}
}
