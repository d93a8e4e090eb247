/*
 * Holds the current language and culture, raises change notifications, and applies the culture
 * app-wide.
 */
using System.ComponentModel;
using System.Globalization;

namespace CalsaNix.Services
{
    public interface IUserSettingsService : INotifyPropertyChanged
    {
        string CurrentLanguage { get; set; }
        CultureInfo CurrentCulture { get; }
        void SetAppCulture();
    }
}
