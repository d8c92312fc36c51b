using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Converters
{
    /// <summary>
    /// Turns an embedded image's resource id into its image; null stays null.
    /// </summary>
    public class StringToImageResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string id ? ImageSource.FromResource(id, typeof(StringToImageResourceConverter).Assembly) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
