/*
 * Code-behind that only builds the XAML layout and sets the navigation bar title icon.
 */
using CalsaNix.Helpers;
using Xamarin.Forms;

namespace CalsaNix.Pages
{
  public partial class SettingsPage : ContentPage
  {
    public SettingsPage()
    {
      InitializeComponent();
      NavigationPage.SetTitleIcon(
        this,
        new FileImageSource {
          File = "NavigationHeader.png"
      });
    }
  }
}
