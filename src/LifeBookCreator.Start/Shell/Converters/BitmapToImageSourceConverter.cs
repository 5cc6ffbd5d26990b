/*
 * Converts a System.Drawing bitmap into a WPF image, one way only, by encoding it as PNG in memory
 * and decoding that stream.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace LifeBookCreator.Start.Shell.Converters
{
    /// <summary>
    /// Turns a <see cref="Bitmap"/> into the picture a window's Icon takes.
    /// </summary>
    public class BitmapToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a Bitmap, null included, gives null.
            if (!(value is Bitmap bitmap))
            {
                return null;
            }

            var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            // Save leaves the stream at its end, where decoding would find no data.
            stream.Position = 0;
            // OnLoad reads the whole stream at once, so the frame does not need it later.
            return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings work here; converting back throws.
            throw new NotSupportedException();
        }
    }
}
