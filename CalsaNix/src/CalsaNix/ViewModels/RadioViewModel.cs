/*
 * Loads the radio channel list for the user's current language from the web API service and
 * exposes it as bindable cell view models. Each cell's play and pause requests come back here,
 * where every cell is reset to not playing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CalsaNix.Helpers;
using CalsaNix.Models;
using CalsaNix.Resources;
using CalsaNix.Services;
using XLabs.Ioc;

namespace CalsaNix.ViewModels
{
    public class RadioViewModel : ViewModelBase
    {
        private readonly IUserSettingsService _userSettingsService;
        private readonly IWebApiService _webApiService;

        private ObservableCollection<RadioChannelCellViewModel> _radioChannels;

        public RadioViewModel()
        {
            // Both services come from the XLabs resolver, so they must be registered before this
            // view model is created.
            _userSettingsService = Resolver.Resolve<IUserSettingsService>();
            _webApiService = Resolver.Resolve<IWebApiService>();
        }

        public ObservableCollection<RadioChannelCellViewModel> RadioChannels
        {
            get { return _radioChannels; }
            set
            {
                if (_radioChannels == value)
                    return;

                _radioChannels = value;
                NotifyPropertyChanged("RadioChannels");
            }
        }

        public async Task LoadData()
        {            
            IsBusy = true;
            // IsBusy stays true across the await and is cleared on both the error and the success
            // path; the call passes the current language and the value 3.
            var list = await _webApiService.GetRadioChannelsAsync(_userSettingsService.CurrentLanguage, 3);
            // A null or empty result shows the load error alert and leaves RadioChannels
            // unchanged.
            if (list == null || !list.Any())
            {
                PageHelper.DisplayAlertMessage(AppResources.LoadDataError);
                IsBusy = false;
                return;
            }

            // Each channel is wrapped in a cell view model subscribed to both audio events, and
            // assigning the whole new collection raises RadioChannels once.
            RadioChannels = new ObservableCollection<RadioChannelCellViewModel>(list.Select(x =>
            {
                var item = new RadioChannelCellViewModel(x);
                item.PlayAudioRequest += CellViewModelOnPlayAudioRequest;
                item.PauseAudioRequest += CellViewModelOnPauseAudioRequest;

                return item;
            }));
            IsBusy = false;
          
        }

        private void CellViewModelOnPlayAudioRequest(object sender, EventArgs eventArgs)
        {
            // Clears IsPlaying on every channel, the sender included.
            foreach (var channel in RadioChannels)
            {
                channel.IsPlaying = false;
            }
        }

        private void CellViewModelOnPauseAudioRequest(object sender, EventArgs eventArgs)
        {
            // Same reset as for a play request.
            foreach (var channel in RadioChannels)
            {
                channel.IsPlaying = false;
            }
        }


    }
}
