/*
 * A one-way binding converter that maps two exact, case-sensitive source codes to display names
 * and turns every other value into an empty string. Converting back throws.
 */
using System;
using Xamarin.Forms;

namespace CalsaNix.ViewModels
{
    public class SourceToSourceNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null becomes an empty string here, so it falls through to the empty-string result
            // and raises no error.
            var sourceString = System.Convert.ToString(value);

            if (sourceString == "RV")
            {
                return "FenleFen";
            }

            if (sourceString == "VA")
            {
                return "fenranor.va";
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
