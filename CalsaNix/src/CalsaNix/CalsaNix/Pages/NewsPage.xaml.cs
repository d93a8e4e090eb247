/*
 * Code-behind of the news list page, with a NewsViewModel as its binding context: on the first
 * appearance it loads the news with IsRefreshing set for the duration, and a tapped row navigates
 * to the web browser page, passing that row's URL.
 */
using System;
using CalsaNix.ViewModels;
using Xamarin.Forms;

namespace CalsaNix.Pages
{
  public partial class NewsPage : ContentPage
  {
    private bool _firstLaunch = true;

    public NewsPage()
    {
      InitializeComponent();
      NavigationPage.SetTitleIcon(
        this,
        new FileImageSource {
          File = "NavigationHeader.png"
      });
    }

    private NewsViewModel DataContext
    {
      get { return BindingContext as NewsViewModel; }
    }

    private async void NewsPage_OnAppearing(Object sender, EventArgs e)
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
      var viewModel = cell.BindingContext as NewsCellViewModel;
      DataContext.NavigationService.NavigateTo(WebBrowserPage.PageKey, true, viewModel.Url);
    }
  }
}
