/*
 * Fetches news for the user's current language and splits it into two named groups for a grouped
 * list: featured items and all others, each sorted newest first. A reload happens when the
 * language setting changes and when the base Refresh hook fires. LoadData does not set
 * IsRefreshing itself. Refresh lowers it only after LoadData finishes.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CalsaNix.Helpers;
using CalsaNix.Resources;
using CalsaNix.Services;
using XLabs.Ioc;
using System.ComponentModel;

namespace CalsaNix.ViewModels
{
    public class NewsViewModel : ViewModelBase
    {
        private readonly IUserSettingsService _userSettingsService;
        private readonly IWebApiService _webApiService;

        public NewsViewModel()
        {
            _userSettingsService = Resolver.Resolve<IUserSettingsService>();
            _userSettingsService.PropertyChanged += _userSettingsService_PropertyChanged;

            _webApiService = Resolver.Resolve<IWebApiService>();
        }

        private async void _userSettingsService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentLanguage")
            {
                // A reload on language change does not touch IsRefreshing, since only Refresh
                // clears it.
                await LoadData();
            }
        }

        private ObservableCollection<NewsCellViewModelCollection> _news;
        public ObservableCollection<NewsCellViewModelCollection> News
        {
            get { return _news; }
            set
            {
                if (_news == value)
                {
                    return;
                }

                _news = value;
                NotifyPropertyChanged("News");
            }
        }

        public async Task LoadData()
        {
            var rvNews = await _webApiService.GetNewsByLanguage(_userSettingsService.CurrentLanguage, true, 30);
            // A null or empty response shows an alert and leaves News as it was.
            if (rvNews == null || !rvNews.Any())
            {
                PageHelper.DisplayAlertMessage(AppResources.LoadDataError);
                return;
            }

            // Materialised once so that the two filters below both enumerate the same in-memory
            // list.
            var rvNewsList = rvNews.ToList();

            // Each item goes into exactly one group by its InEvidenza flag. For example, three
            // featured items and five others give groups of three and five.
            var newsWithFeatured = rvNewsList.Where(x => x.InEvidenza).Select(x => new NewsCellViewModel(x)).ToList();
            var newsWithoutFeatured = rvNewsList.Where(x => !x.InEvidenza).Select(x => new NewsCellViewModel(x));

            // Both groups are always created, so a section can appear with no items when every
            // item falls into the other one.
            News = new ObservableCollection<NewsCellViewModelCollection>
            {
                new NewsCellViewModelCollection(newsWithFeatured.OrderByDescending(x => x.Date)){Name = AppResources.FenranorNews_TopNews},
                new NewsCellViewModelCollection(newsWithoutFeatured.OrderByDescending(x => x.Date)){Name = AppResources.FenranorNews_Others},
            };
        }

        protected async override void Refresh()
        {
            await LoadData();
            // Runs on the empty-result path too, because LoadData returns normally after showing
            // its alert.
            IsRefreshing = false;
        }
    }
}
