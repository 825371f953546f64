/*
 * Collects three helpers: a design-mode check, conversion of a System.Drawing image to a WPF
 * BitmapImage, and zoom for the WPF WebBrowser. The zoom overloads reach the browser's ActiveX
 * object through a private field and call ExecWB on it late-bound.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cysaren.UI
{
	/// <summary>
	/// Extensions to simplify code
	/// </summary>
	public static class Extensions
	{
		#region Public Methods and Operators

		/// <summary>
		/// Determines whether the is in design mode.
		/// </summary>
		/// <param name="pElem">The p elem.</param>
		/// <returns>True or False</returns>
		public static bool IsInDesignMode(this UIElement pElem)
		{
			// Design time is reported when either the default value of the IsInDesignMode metadata
			// or the license usage mode says so; pElem itself is never consulted.
			return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue ||
				LicenseManager.UsageMode == LicenseUsageMode.Designtime;
		}

		/// <summary>
		/// Converts a <see cref="Bitmap"/> to <see cref="BitmapImage"/> for WPF databinding.
		/// </summary>
		/// <param name="pBitmap">The specific bitmap instance.</param>
		/// <returns>A valid <see cref="BitmapImage"/>.</returns>
		public static BitmapImage ToBitmapImage(this System.Drawing.Image pBitmap)
		{
			using (var lMemoryStream = new MemoryStream())
			{
				// PNG is lossless and keeps transparency.
				pBitmap.Save(lMemoryStream, ImageFormat.Png);

				// Save leaves the stream at its end, so it is rewound for the decoder.
				lMemoryStream.Position = 0;

				var lBitmap = new BitmapImage();
				lBitmap.BeginInit();
				lBitmap.StreamSource = lMemoryStream;
				// OnLoad decodes during EndInit, so the returned image stays usable after the
				// using block disposes the stream.
				lBitmap.CacheOption = BitmapCacheOption.OnLoad;
				lBitmap.EndInit();

				return lBitmap;
			}
		}

		#endregion

		/// <summary>
		/// Sets the browser zoom to pZoom percent; if the browser, the field or its value is
		/// missing, the call does nothing.
		/// </summary>
		public static void Zoom(this WebBrowser pWebBrowser, int pZoom)
		{
			if (pWebBrowser == null)
			{
				return;
			}

			// Reads a non-public field by reflection, and its value can be null, which is handled
			// below.
			FieldInfo lAxIWebBrowser2 = typeof(WebBrowser).GetField(
			  "_axIWebBrowser2",
			  BindingFlags.Instance | BindingFlags.NonPublic);

			if (lAxIWebBrowser2 == null)
			{
				return;
			}
			
			object lActiveXInstance = lAxIWebBrowser2.GetValue(pWebBrowser);

			if (lActiveXInstance == null)
			{
				return;
			}

			// Calls ExecWB late-bound with the command number and option exactly as written, and
			// pZoom as the input argument.
			lActiveXInstance.GetType().InvokeMember("ExecWB", BindingFlags.InvokeMethod, null, lActiveXInstance, new object[] {63, 0, pZoom, IntPtr.Zero }, CultureInfo.InvariantCulture);
		}

		public static void Zoom(this WebBrowser pWebBrowser, double pZoom)
		{
			// Turns a factor into a percentage and truncates it, so 1.25 gives 125 and 0.999 gives
			// 99.
			Zoom(pWebBrowser, (int)(pZoom * 100));
		}
	}
}
