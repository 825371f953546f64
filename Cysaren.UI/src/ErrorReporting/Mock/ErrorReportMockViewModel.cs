/*
 * Supplies a view model filled with sample data for the WPF designer. It builds a report from a
 * test exception and adds an example screenshot loaded from the assembly's resources.
 */
using Cysaren.ErrorReporting;
using Cysaren.ErrorReporting.Contracts;
using Cysaren.Utils;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

namespace Cysaren.UI.ErrorReporting.Mock
{
	/// <summary>
	/// Error report view model implementation for WPF designer.
	/// </summary>
	public class ErrorReportMockViewModel : ErrorReportViewModel
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance with some mock data.
		/// </summary>
        public ErrorReportMockViewModel() : base(ErrorReport.CreateReport(cDummySender, new TestException("MOCKING A TESTEXCEPTION")))
        {
            // Any failure while loading or converting the screenshot is swallowed, which leaves
            // the report without a screenshot.
            try
            {
                var bi = new BitmapImage();
                bi.BeginInit();
                // OnLoad reads the whole image during EndInit, so it is ready to encode straight
                // away.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.UriSource = new Uri(@"pack://application:,,,/Jam.UI;component/Resources/example_screenshot.jpg");
                bi.EndInit();

                ExceptionDetail.Screenshot = BitmapImage2Bitmap(bi);

            }
            catch (Exception)
            {
            }
		}

		#endregion Constructors

		#region Private Methods

		private static Bitmap BitmapImage2Bitmap(BitmapImage pBitmapImage)
		{
			using (MemoryStream lMemoryStream = new MemoryStream())
			{
				BitmapEncoder lBitmapEncoder = new BmpBitmapEncoder();
				lBitmapEncoder.Frames.Add(BitmapFrame.Create(pBitmapImage));
				// Encoding to BMP in memory turns the WPF image into bytes that a System.Drawing
				// bitmap can read.
				lBitmapEncoder.Save(lMemoryStream);

				using (Bitmap lBitmap = new Bitmap(lMemoryStream))
				{
					// The copy gives a bitmap that no longer depends on the memory stream, which is
					// disposed when the using block ends.
					return new Bitmap(lBitmap);
				}
			}
		}

		#endregion Private Methods

		#region Fields

		/// <summary>
		/// Sender object passed to ErrorReport.CreateReport. It is static, so it already exists
		/// when the base constructor argument is evaluated.
		/// </summary>
		private static readonly object cDummySender = new object();

		#endregion Fields
	}
}
