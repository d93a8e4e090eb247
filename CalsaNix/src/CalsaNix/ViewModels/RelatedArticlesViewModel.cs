using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CalsaNix.Helpers;
using CalsaNix.Models;
using CalsaNix.Resources;
using CalsaNix.Services;

namespace CalsaNix.ViewModels
{
    public class RelatedArticlesViewModel : NavigationViewModel<AgendaViewModel>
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
        /// The tic model
        /// </summary>
        private TicModel _ticModel;

        /// <summary>
        /// The news
        /// </summary>
        private ObservableCollection<RelatedArticleCellViewModelCollection> _news;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedArticlesViewModel"/> class.
        /// </summary>
        /// <param name="userSettingsService">The user settings service.</param>
        /// <param name="webApiService">The web API service.</param>
        public RelatedArticlesViewModel(IUserSettingsService userSettingsService, IWebApiService webApiService)
        {
            _userSettingsService = userSettingsService;
            _userSettingsService.PropertyChanged += _userSettingsService_PropertyChanged;
            _webApiService = webApiService;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the _userSettingsService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private async void _userSettingsService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a CurrentLanguage change reloads, so the grouping follows the new language.
            // Other settings are ignored.
            if (e.PropertyName == "CurrentLanguage")
            {
                await LoadData();
            }
        }

        /// <summary>
        /// Gets the tic model.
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
            private set
            {
                if (_ticModel == value)
                    return;

                _ticModel = value;
                NotifyPropertyChanged("TicModel");
            }
        }

        /// <summary>
        /// Gets the news.
        /// </summary>
        /// <value>
        /// The news.
        /// </value>
        public ObservableCollection<RelatedArticleCellViewModelCollection> News
        {
            get
            {
                return _news;
            }
            set
            {
                if (_news == value)
                    return;

                _news = value;
                NotifyPropertyChanged("News");
            }
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private async Task LoadData()
        {
            // Nothing loads until a TicModel with a non-empty Code is set, so a language change or
            // refresh before that does nothing and leaves IsRefreshing untouched.
            if (string.IsNullOrEmpty(_ticModel?.Code))
            {
                return;
            }

            IsRefreshing = true;

            var data = await _webApiService.GetRelatedArticles(string.Empty, _ticModel.Code);
            // A null or empty result shows an alert and keeps the previous News. IsRefreshing must
            // be cleared on every exit path.
            if (data == null || !data.Any())
            {
                PageHelper.DisplayAlertMessage(AppResources.LoadDataError);
                IsRefreshing = false;
                return;
            }

            var news = data.ToList();
            if (news == null)
            {
                IsRefreshing = false;
                return;
            }
                

            // Articles are split into the current language and all others. For example, 5 articles
            // with 3 in the current language give groups of 3 and 2.
            var currentCultureArticles = news.Where(x => x.Language == _userSettingsService.CurrentLanguage).Select(x => new RelatedArticleCellViewModel(x)).ToList();
            var otherCultureArticles = news.Where(x => x.Language != _userSettingsService.CurrentLanguage).Select(x => new RelatedArticleCellViewModel(x)).ToList();

            var collection = new ObservableCollection<RelatedArticleCellViewModelCollection>();
            // Both groups are always added, even when one of them is empty.
            collection.Add(new RelatedArticleCellViewModelCollection(currentCultureArticles) { Name = _userSettingsService.CurrentCulture.NativeName });
            collection.Add(new RelatedArticleCellViewModelCollection(otherCultureArticles) { Name = AppResources.Agenda_RelatedArticles_OtherLanguages });

            // Replacing the whole collection raises a single News change instead of one per item.
            News = collection;
            IsRefreshing = false;
        }
       
        public async void LoadData(TicModel ticModel) {

            // TicModel must be set before loading, because LoadData reads its Code.
            TicModel = ticModel;
            await LoadData();
        
        }


        protected async override void Refresh()
        {
            // Refresh reloads using the TicModel that is already set.
            await LoadData(); 
        }

    }
}
