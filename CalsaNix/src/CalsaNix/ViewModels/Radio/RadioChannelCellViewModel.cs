/*
 * Cell view model for one radio channel that toggles playback through the platform audio service
 * and tracks whether this channel is playing. Each toggle first raises PlayAudioRequest or
 * PauseAudioRequest, then calls the audio service, then updates IsPlaying. This order means
 * subscribers hear of the change before playback starts or stops.
 */
using System;
using CalsaNix.Models;
using System.Windows.Input;
using CalsaNix.Services;
using Xamarin.Forms;

namespace CalsaNix.ViewModels
{
    public class RadioChannelCellViewModel : ViewModelBase
    {
        public readonly RadioChannelModel Model;
        private readonly IAudioService _audioService;
        private bool _isPlaying;

        public event EventHandler PlayAudioRequest;
        public event EventHandler PauseAudioRequest;

        public RadioChannelCellViewModel(RadioChannelModel model)
        {
            Model = model;
            _audioService = DependencyService.Get<IAudioService>();
            // The setter always notifies, so this raises an IsPlaying change at construction.
            IsPlaying = false;
            ListenOrPlayCommand = new Command(ListenOrPlay);
        }

        public string Name { get { return Model.Name; } }

        public string Description { get { return Model.Description; } }

        public int ViewIndex { get { return Model.ViewIndex; } }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            // There is no equality check, so assigning the same value still raises a notification.
            set
            {
                _isPlaying = value;
                NotifyPropertyChanged("IsPlaying");
            }
        }

        public ICommand ListenOrPlayCommand { get; set; }
        private void ListenOrPlay()
        {
            // The toggle relies only on this cell's own flag. The audio service state is not
            // queried.
            if (IsPlaying)
            {
                OnPauseAudioRequest();

                _audioService.Pause();
                IsPlaying = false;

                return;
            }

            OnPlayAudioRequest();

            // The channel's Source is handed to the audio service as the stream to play.
            _audioService.Play(Model.Source);
            IsPlaying = true;
        }

        protected virtual void OnPlayAudioRequest()
        {
            if (PlayAudioRequest != null)
            {
                PlayAudioRequest(this, EventArgs.Empty);
            }
        }

        protected virtual void OnPauseAudioRequest()
        {
            if (PauseAudioRequest != null)
            {
                PauseAudioRequest(this, EventArgs.Empty);
            }
        }
    }
}
