/*
 * Turns a System.Drawing Bitmap into a WPF BitmapImage through the ToBitmapImage extension for
 * image bindings; conversion is one-way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Drawing;
using System.Windows.Media.Imaging;

namespace Cysaren.UI.Converters
{
    public sealed class ImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Input that is not a Bitmap and any exception thrown during conversion both yield an
            // empty BitmapImage, so the binding never receives null.
            try
            {
                Bitmap _Bitmap = pValue as Bitmap;
                return (_Bitmap == null) ? new BitmapImage() : _Bitmap.ToBitmapImage();
            }
            catch (Exception)
            {
                return new BitmapImage();
            }
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
