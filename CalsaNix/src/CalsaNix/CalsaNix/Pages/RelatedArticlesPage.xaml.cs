/*
 * Code-behind of a page that lists the articles related to one TicModel, with a
 * RelatedArticlesViewModel as its binding context: the first appearance loads the articles for
 * that model, and a tapped row navigates to the web browser page with that row's URL.
 */
using System;
using CalsaNix.Models;
using CalsaNix.ViewModels;
using Xamarin.Forms;

namespace CalsaNix.Pages
{
  public partial class RelatedArticlesPage : ContentPage
  {
    private readonly TicModel _ticModel;
    private bool _firstLaunch = true;

    public RelatedArticlesPage(TicModel ticModel)
    {
      InitializeComponent();
      _ticModel = ticModel;
      NavigationPage.SetBackButtonTitle(this, string.Empty);
      NavigationPage.SetTitleIcon(
        this,
        new FileImageSource {
          File = "NavigationHeader.png"
      });
    }

    private RelatedArticlesViewModel DataContext
    {
      get { return BindingContext as RelatedArticlesViewModel; }
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      if (!_firstLaunch) return;
      // The flag is cleared before loading starts, so coming back to this page later does not load
      // again.
      _firstLaunch = false;
      DataContext.LoadData(_ticModel);
    }

    private void Cell_OnTapped(Object sender, EventArgs e)
    {
      var cell = sender as ViewCell;
      var viewModel = cell.BindingContext as RelatedArticleCellViewModel;
      DataContext.NavigationService.NavigateTo(WebBrowserPage.PageKey, true, viewModel.Url);
    }
  }
}
