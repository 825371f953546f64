using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions of WinForms controls and images.
    /// </summary>
    public static class GUIExtensions
    {
        /// <summary>
        /// The image scaled (keeping its aspect) into a square of <paramref name="pSize"/> pixels, centred; null stays null.
        /// </summary>
        public static Bitmap ResizeImage(this Image pImage, int pSize)
        {
            if (pImage == null)
                return null;
            var vResult = new Bitmap(pSize, pSize);
            double vScale = Math.Min((double)pSize / pImage.Width, (double)pSize / pImage.Height);
            int vWidth = Math.Max(1, (int)Math.Round(pImage.Width * vScale));
            int vHeight = Math.Max(1, (int)Math.Round(pImage.Height * vScale));
            using (var vGraphics = Graphics.FromImage(vResult))
            {
                vGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                vGraphics.SmoothingMode = SmoothingMode.HighQuality;
                vGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                vGraphics.DrawImage(pImage, (pSize - vWidth) / 2, (pSize - vHeight) / 2, vWidth, vHeight);
            }
            return vResult;
        }

        /// <summary>
        /// Runs the action on the control's thread and waits for it (directly when already there or without a handle).
        /// </summary>
        public static void InvokeEX(this Control pControl, Action pAction)
        {
            if (pControl.InvokeRequired && pControl.IsHandleCreated && !pControl.IsDisposed)
                pControl.Invoke(pAction);
            else
                pAction();
        }

        /// <summary>
        /// Queues the action on the control's thread (directly when the control has no handle).
        /// </summary>
        public static void BeginInvokeEX(this Control pControl, Action pAction)
        {
            if (pControl.IsHandleCreated && !pControl.IsDisposed)
                pControl.BeginInvoke(pAction);
            else
                pAction();
        }
    }
}
