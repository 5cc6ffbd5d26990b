using System;
using System.Globalization;
using System.Windows.Data;
using LifeBookCreator.Common.Properties;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// Shows a page template by its name in the strings, or by its key where the strings have none.
    /// </summary>
    public class TemplateNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : Strings.ResourceManager.GetString(value.ToString(), culture) ?? value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
