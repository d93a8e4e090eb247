using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CalsaNix.Helpers;
using CalsaNix.Models;
using CalsaNix.Services;
using Xamarin.Forms;
using XLabs.Ioc;

namespace CalsaNix.ViewModels
{
    /// <summary>
    /// The TicDetailViewModel class
    /// </summary>
    public class TicDetailViewModel : NavigationViewModel<AgendaViewModel>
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
        /// The video service
        /// </summary>
        private readonly IVideoService _videoService;


        private TicModel _ticModel;


        /// <summary>
        /// Initializes a new instance of the <see cref="TicDetailViewModel"/> class.
        /// </summary>
        public TicDetailViewModel()
        {
            _userSettingsService = Resolver.Resolve<IUserSettingsService>();
            _webApiService = Resolver.Resolve<IWebApiService>();
            // The video service comes from DependencyService; the other services come from the
            // XLabs resolver.
            _videoService = DependencyService.Get<IVideoService>();

            ShowRelatedArticlesCommand = new Command(ShowRelatedArticles);
            WatchOnDemandCommand = new Command(WatchOnDemand);
            WatchLiveCommand = new Command(WatchLive);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the tic model.
        /// </summary>
        /// <value>
        /// The tic model.
        /// </value>
        public TicModel TicModel
        {
            get
            {
                return _ticModel;
            }
            set
            {
                _ticModel = value;
                // A change is raised on every set, even for the same model.
                NotifyPropertyChanged("TicModel");
            }
        }       

        #endregion


        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public async Task LoadData(int id)
        {
            // A failed load shows the alert and leaves the previous TicModel in place.
            var ticModel = await _webApiService.GetTicDetailAsync(id, _userSettingsService.CurrentLanguage);
            if (ticModel == null)
            {
                PageHelper.DisplayAlertMessage(Resources.AppResources.LoadDataError);
                return;
            }

            TicModel = ticModel;
        }

        /// <summary>
        /// Gets or sets the show related articles command.
        /// </summary>
        /// <value>
        /// The show related articles command.
        /// </value>
        public ICommand ShowRelatedArticlesCommand { get; set; }

        /// <summary>
        /// Shows the related articles.
        /// </summary>
        private void ShowRelatedArticles()
        {
            // Passes the loaded model as the argument; it is null until LoadData has succeeded.
            NavigationService.NavigateTo<RelatedArticlesViewModel>(true, TicModel);
        }

        /// <summary>
        /// Gets the watch on demand command.
        /// </summary>
        /// <value>
        /// The watch on demand command.
        /// </value>
        public ICommand WatchOnDemandCommand { get; private set; }

        /// <summary>
        /// Watches the on demand.
        /// </summary>
        private void WatchOnDemand()
        {
            // Plays this tic's own on-demand URL in the device's video player.
            _videoService.Play(TicModel.OnDemandUrl);
        }

        /// <summary>
        /// Gets the watch live command.
        /// </summary>
        /// <value>
        /// The watch live command.
        /// </value>
        public Command WatchLiveCommand { get; private set; }

        /// <summary>
        /// Watches the live.
        /// </summary>
        private void WatchLive()
        {
            // Live always plays the single stream from Settings, whatever the tic.
            _videoService.Play(Settings.LiveVideoUrl);
        }
    }
}
