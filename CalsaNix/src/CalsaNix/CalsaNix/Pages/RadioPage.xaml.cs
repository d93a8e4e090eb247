/*
 * Code-behind for the radio channel list. It resolves the user settings service once, in the
 * constructor. On its first appearance it loads the view model's data with the refreshing flag
 * set. A tapped channel opens a schedule page in WebBrowserPage.
 */
using System;
using CalsaNix.Services;
using CalsaNix.ViewModels;
using Xamarin.Forms;
using XLabs.Ioc;

namespace CalsaNix.Pages
{
  public partial class RadioPage : ContentPage
  {
    private readonly IUserSettingsService _userSettingsService;
    private bool _firstLaunch = true;

    public RadioPage()
    {
      InitializeComponent();
      Helpers.PageHelper.RegisterAlertService(this);
      // Resolved from the XLabs container. The tap handler needs it for the current language.
      _userSettingsService = Resolver.Resolve<IUserSettingsService>();
      NavigationPage.SetTitleIcon(
        this,
        new FileImageSource {
          File = "NavigationHeader.png"
      });
    }

    private RadioViewModel DataContext
    {
      get { return BindingContext as RadioViewModel; }
    }

    private async void RadioPage_OnAppearing(Object sender, EventArgs e)
    {
      if (!_firstLaunch) return;
      DataContext.IsRefreshing = true;
      await DataContext.LoadData();
      DataContext.IsRefreshing = false;
      _firstLaunch = false;
    }

    private void Cell_OnTapped(Object sender, EventArgs e)
    {
      var cell = sender as ViewCell;
      var viewModel = cell.BindingContext as RadioChannelCellViewModel;
      var radioChannel = viewModel.Model;
      // Built from the channel's ViewIndex, the current language and Device.OS; for example,
      // ViewIndex 3 gives channel=3.
      var url = string.Format("http://www.radio-station.example/mobile/palinWeb.asp?channel={0}&language={1}&device={2}",
           radioChannel.ViewIndex, _userSettingsService.CurrentLanguage, Device.OS);
      // The page key selects WebBrowserPage, and the URL is passed as its argument.
      DataContext.NavigationService.NavigateTo(WebBrowserPage.PageKey, true, url);
    }
  }
}
