/*
 * Loads a list of tic items for the selected date and the user's current language from the web API
 * and exposes them as cell view models for the agenda page. Three things trigger a reload: a
 * language change in user settings, a date chosen in the date picker dialog, and the base class's
 * Refresh hook. SearchCommand only opens the picker. The load that follows runs through the
 * picker's SelectedDateEventHandler. LoadData raises IsRefreshing at the start and lowers it on
 * both the empty-result path and the success path.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using CalsaNix.Helpers;
using CalsaNix.Resources;
using CalsaNix.Services;
using XLabs.Ioc;
using System.Linq;
using System.ComponentModel;
using Xamarin.Forms;

namespace CalsaNix.ViewModels
{
    public class AgendaViewModel : ViewModelBase
    {
        private readonly IUserSettingsService _userSettingsService;
        private readonly IWebApiService _webApiService;
        private readonly IDatePickerService _datePickerService;

        public AgendaViewModel()
        {
            _userSettingsService = Resolver.Resolve<IUserSettingsService>();
            _userSettingsService.PropertyChanged += _userSettingsService_PropertyChanged;

            _webApiService = Resolver.Resolve<IWebApiService>();

            _datePickerService = DependencyService.Get<IDatePickerService>();
            // A date picked in the dialog opened by Search lands here, so searching and reloading
            // are two separate steps joined only by this event.
            _datePickerService.SelectedDateEventHandler += async (sender, args) =>
            {
                await LoadData();
            };

            SearchCommand = new Command(Search);
        }

        private async void _userSettingsService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other settings properties are ignored, so only a language change re-queries the API.
            if (e.PropertyName == "CurrentLanguage")
            {
                await LoadData();
            }
        }

        private ObservableCollection<TicCellViewModel> _tics;
        public ObservableCollection<TicCellViewModel> Tics
        {
            get { return _tics; }
            set
            {
                if (_tics == value)
                {
                    return;
                }

                _tics = value;
                NotifyPropertyChanged("Tics");
            }
        }

        public async Task LoadData()
        {
            IsRefreshing = true;

            // The query uses the picker's current SelectedDate, which means a language-triggered
            // reload keeps the date the user last chose.
            var tics = await _webApiService.GetTicListAsync(_userSettingsService.CurrentLanguage, 0, 3, _datePickerService.SelectedDate);
            // A null or empty result shows an alert and returns before Tics is assigned, so the
            // previously shown list stays on screen.
            if (tics == null || !tics.Any())
            {
                PageHelper.DisplayAlertMessage(AppResources.LoadDataError);
                IsRefreshing = false;
                return;
            }

            var ticCellViewModels = tics.Select(x => new TicCellViewModel(x)).ToList();

            // Marks the fourth item, index 3, as central. With five items the fourth is flagged.
            // With three or fewer, ElementAtOrDefault returns null and no item is flagged.
            var ticCentral = ticCellViewModels.ElementAtOrDefault(3);
            if (ticCentral != null)
            {
                ticCentral.IsCentral = true;
            }

            // The collection is replaced as a whole, so bound views get one Tics change
            // notification instead of one per item.
            Tics = new ObservableCollection<TicCellViewModel>(ticCellViewModels);
            IsRefreshing = false;
        }

        public ICommand SearchCommand { get; set; }
        private void Search()
        {
            _datePickerService.ShowDialog(string.Empty, Colors.Primary, Colors.Secondary);
        }

        protected async override void Refresh()
        {
            await LoadData();
        }
    }
}
