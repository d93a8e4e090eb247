/*
 * Exposes the stored language and a CultureInfo built from it; a new language is stored, its
 * culture is applied to AppResources and to the platform's ICultureService, and PropertyChanged is
 * raised.
 */
using System.ComponentModel;
using System.Globalization;
using CalsaNix.Helpers;
using CalsaNix.Resources;
using Xamarin.Forms;

namespace CalsaNix.Services
{
    public class UserSettingsService : IUserSettingsService
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string CurrentLanguage
        {
            get { return Settings.CurrentLanguage; }
            set
            {
                if (Settings.CurrentLanguage == value)
                {
                    return;
                }

                Settings.CurrentLanguage = value;
                // The culture is applied before PropertyChanged fires, so handlers that reread
                // AppResources get the new language.
                SetAppCulture();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CurrentLanguage"));
            }
        }

        public CultureInfo CurrentCulture
        {
            // Built anew on each read; a stored name that is no known culture makes this throw.
            get { return new CultureInfo(CurrentLanguage); }
        }

        public void SetAppCulture()
        {
            var culture = CurrentCulture;
            AppResources.Culture = culture;
            DependencyService.Get<ICultureService>().SetUICulture(culture);
        }
    }
}
