using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CalsaNix.Helpers;
using CalsaNix.Models;
using CalsaNix.Pages;
using CalsaNix.Services;
using Xamarin.Forms;
using XLabs.Ioc;

namespace CalsaNix.ViewModels
{
    /// <summary>
    /// The SettingsViewModel
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// The user settings service
        /// </summary>
        private readonly IUserSettingsService _userSettingsService;

        /// <summary>
        /// The web API service
        /// </summary>
        private readonly IWebApiService _webApiService;

        /// <summary>
        /// The languages
        /// </summary>
        private ObservableCollection<LanguageSelectorItemModel> _languages;

        /// <summary>
        /// The selected language
        /// </summary>
        private LanguageSelectorItemModel _selectedLanguage;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewModel"/> class.
        /// </summary>
        public SettingsViewModel()
        {
            _userSettingsService = Resolver.Resolve<IUserSettingsService>();
            // Language changes made elsewhere are forwarded to this view model's CurrentLanguage
            // binding.
            _userSettingsService.PropertyChanged += _userSettingsService_PropertyChanged;
            _webApiService = Resolver.Resolve<IWebApiService>();

            DisplayLanguageSelectorCommand = new Command(DisplayLanguageSelector);
            SetSelectedLanguageCommand = new Command(SetSelectedLanguage);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the _userSettingsService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _userSettingsService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised again under this view model's own name, so the displayed native name
            // refreshes.
            if (e.PropertyName == "CurrentLanguage")
                NotifyPropertyChanged("CurrentLanguage");
        }

        /// <summary>
        /// Gets the current language.
        /// </summary>
        /// <value>
        /// The current language.
        /// </value>
        public string CurrentLanguage
        {
            // Shows the language in its own language, e.g. "italiano" for "it".
            get { return _userSettingsService.CurrentCulture.NativeName; }
        }

        /// <summary>
        /// Gets or sets the languages.
        /// </summary>
        /// <value>
        /// The languages.
        /// </value>
        public ObservableCollection<LanguageSelectorItemModel> Languages
        {
            get { return _languages; }
            set
            {
                if (_languages == value)
                    return;

                _languages = value;
                NotifyPropertyChanged("Languages");
            }
        }

        /// <summary>
        /// Gets or sets the selected language.
        /// </summary>
        /// <value>
        /// The selected language.
        /// </value>
        public LanguageSelectorItemModel SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                // A change is raised on every set, even when the same item is set again.
                _selectedLanguage = value;
                NotifyPropertyChanged("SelectedLanguage");
            }
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        public async Task LoadData()
        {
            await LoadLanguages();
            // Null when the stored code is not among the server's languages.
            SelectedLanguage = Languages.FirstOrDefault(x => x.Selected);
        }

        /// <summary>
        /// Loads the languages.
        /// </summary>
        /// <returns></returns>
        public async Task LoadLanguages()
        {
            var data = await _webApiService.GetLanguages();
            Languages = new ObservableCollection<LanguageSelectorItemModel>(data.Select(x =>
            {
                // Each code from the server must be a culture name that CultureInfo recognises.
                var language = new System.Globalization.CultureInfo(x.Code);
                // Name uses DisplayName in the current UI culture; Selected needs an exact,
                // case-sensitive code match.
                return new LanguageSelectorItemModel
                {
                    Name = language.DisplayName,
                    Code = x.Code,
                    Selected = _userSettingsService.CurrentLanguage == x.Code
                };
            }));
        }

        /// <summary>
        /// Gets or sets the display language selector command.
        /// </summary>
        /// <value>
        /// The display language selector command.
        /// </value>
        public ICommand DisplayLanguageSelectorCommand { get; set; }

        /// <summary>
        /// Displays the language selector.
        /// </summary>

        private async void DisplayLanguageSelector()
        {
            // The selector page binds to this same view model, so choosing an item sets
            // SelectedLanguage here.
            var selectorPage = new LanguageSelectorPage { BindingContext = this };
            var nav = new NavigationPage(selectorPage) { BarBackgroundColor = Colors.Primary, BarTextColor = Colors.Secondary };

            // NavigationService must be an ICustomNavigationService, otherwise the cast throws.
            await ((ICustomNavigationService)NavigationService).PushModalAsync(nav);
        }

        /// <summary>
        /// Gets or sets the set selected language command.
        /// </summary>
        /// <value>
        /// The set selected language command.
        /// </value>
        public ICommand SetSelectedLanguageCommand { get; set; }

        /// <summary>
        /// Sets the selected language.
        /// </summary>
        private void SetSelectedLanguage()
        {
            // The service saves the code, applies the culture and notifies listeners, and the
            // agenda reloads on that notification.
            _userSettingsService.CurrentLanguage = SelectedLanguage.Code;
        }
    }
}
