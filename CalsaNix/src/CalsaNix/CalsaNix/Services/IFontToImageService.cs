/*
 * Renders a font glyph as an image, using "ionicons" when no font is named.
 */
using Xamarin.Forms;

namespace CalsaNix.Services
{
    public interface IFontToImageService
    {
        ImageSource ConvertToImage(string font, string fontName = "ionicons");
    }
}
