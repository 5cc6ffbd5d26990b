using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace LifeBookCreator.Common.Helper
{
    /// <summary>
    /// Gathers the values of a MultiBinding into the object[] that a command takes apart by position. A text that
    /// is a whole number, such as an item index or an angle written in XAML, becomes an int.
    /// </summary>
    public class CommandParametersConverter : IMultiValueConverter
    {
        /// <returns>The values, or null while one of them is not yet resolved.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Contains(DependencyProperty.UnsetValue))
            {
                return null;
            }

            return values.Select(value => value is string text && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : value).ToArray();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
