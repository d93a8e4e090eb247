/*
 * Code-behind for language selection, bound to a SettingsViewModel. It loads data on its first
 * appearance only. The menu item runs the view model's selection command and then closes the modal
 * page.
 */
using System;
using CalsaNix.ViewModels;
using Xamarin.Forms;

namespace CalsaNix.Pages
{
  public partial class LanguageSelectorPage : ContentPage
  {
    private bool _firstLaunch = true;

    public LanguageSelectorPage()
    {
      InitializeComponent();
    }

    private SettingsViewModel DataContext
    {
      get { return BindingContext as SettingsViewModel; }
    }

    private void LanguageListView_OnItemTapped(Object sender, ItemTappedEventArgs e)
    {
      // If the list already has a selection, the tapped item's Selected flag is set false. Then
      // the tapped item becomes the list's SelectedItem.
      var selected = ((ListView)sender).SelectedItem;
      if (selected != null)
        ((LanguageSelectorItemModel)e.Item).Selected = false;
      ((ListView) sender).SelectedItem = e.Item;
    }

    private async void MenuItem_OnClicked(Object sender, EventArgs e)
    {
      // The command runs with a null parameter before the modal page is popped.
      DataContext.SetSelectedLanguageCommand.Execute(null);
      await Navigation.PopModalAsync(true);
    }

    private async void LanguageSelectorPage_OnAppearing(Object sender, EventArgs e)
    {
      if (!_firstLaunch) return;
      IsBusy = true;
      await DataContext.LoadData();
      _firstLaunch = false;
      IsBusy = false;
    }
  }
}
