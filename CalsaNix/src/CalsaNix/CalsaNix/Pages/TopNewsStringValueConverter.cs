/*
 * One-way value converter that turns a value's boolean reading into one of two label strings.
 */
using System;
using System.Globalization;
using CalsaNix.Helpers;
using Xamarin.Forms;

namespace CalsaNix.Pages
{
  public class TopNewsStringValueConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A null value reads as false and gives "Altri". A string that is neither "True" nor "False"
      // makes ToBoolean throw a FormatException.
      return System.Convert.ToBoolean(value) ? "In Evidenza" : "Altri";
    }

    public object ConvertBack(object value, Type targetType, object parameter,
      CultureInfo culture)
    {
      // Binding back from the label is unsupported.
      throw new NotImplementedException();
    }
  }
}
