/*
 * Code-behind for the agenda list. On its first appearance it loads the view model's data while
 * the page busy and refreshing flags are set. A tapped cell opens the detail view by passing its
 * event's Id through the view model's navigation service.
 */
using System;
using Xamarin.Forms;
using CalsaNix.ViewModels;
using XLabs.Forms.Mvvm;

namespace CalsaNix.Pages
{
  public partial class AgendaPage : ContentPage
  {
    /// <summary>
    /// Cleared only after the first load has completed.
    /// </summary>
    private bool _firstLaunch = true;

    public AgendaPage()
    {
      InitializeComponent();
      Helpers.PageHelper.RegisterAlertService(this);
      NavigationPage.SetBackButtonTitle(this, string.Empty);
      NavigationPage.SetTitleIcon(
        this,
        new FileImageSource {
          File = "NavigationHeader.png"
      });
    }

    /// <summary>
    /// Null when BindingContext is not an AgendaViewModel.
    /// </summary>
    private AgendaViewModel DataContext
    {
      get { return BindingContext as AgendaViewModel; }
    }

    private async void AgendaPage_OnAppearing(Object sender, EventArgs e)
    {
      if (!_firstLaunch) return;
      IsBusy = true;
      DataContext.IsRefreshing = true;
      await DataContext.LoadData();
      DataContext.IsRefreshing = false;
      _firstLaunch = false;
      IsBusy = false;
    }

    private void Cell_OnTapped(Object sender, EventArgs e)
    {
      var cell = sender as ViewCell;
      var viewModel = cell.BindingContext as TicCellViewModel;
      var tic = viewModel.TicModel;
      // TicDetailPage takes this id in its constructor.
      DataContext.NavigationService.NavigateTo<TicDetailViewModel>(true, tic.Id);
    }
  }
}
