/*
 * Turns a bound glyph string into an ImageSource for Xamarin.Forms bindings. The drawing is handed
 * to a platform IFontToImageService resolved once at construction. The binding value supplies the
 * glyph text and the converter parameter the font name.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

using CalsaNix.Services;

namespace CalsaNix.Converters
{
    public class FontToImageConverter : IValueConverter
    {
        private readonly IFontToImageService _fontToImageService;

        #region Constructor

        public FontToImageConverter()
        {
            // The implementation comes from whichever platform project registers it with
            // DependencyService, and this one instance serves every conversion.
            _fontToImageService = DependencyService.Get<IFontToImageService>();
        }

        #endregion

        #region Methods

        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            var fontString = System.Convert.ToString(value);
            var fontName = System.Convert.ToString(parameter);

            // Convert.ToString turns a null value or parameter into an empty string, so null is
            // returned only when both are missing; a font name with no glyph still reaches the
            // service.
            if (string.IsNullOrEmpty(fontString) && string.IsNullOrEmpty(fontName))
            {
                return null;
            }

            // An empty parameter falls back to "ionicons"; a parameter of "FontAwesome" uses that
            // font instead.
            return !string.IsNullOrEmpty(fontName)
                ? _fontToImageService.ConvertToImage(fontString, fontName)
                : _fontToImageService.ConvertToImage(fontString, "ionicons");
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
