/*
 * Platform hook that applies a given culture to the user interface.
 */
using System.Globalization;

namespace CalsaNix.Services
{
    public interface ICultureService
    {
        void SetUICulture(CultureInfo culture);
    }
}
