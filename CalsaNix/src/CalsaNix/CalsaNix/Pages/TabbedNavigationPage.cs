/*
 * Navigation view around a root page that implements ITabPage and stores icon-font strings for the
 * normal and selected tab states.
 */
using Xamarin.Forms;
using XLabs.Forms.Mvvm;

namespace CalsaNix.Pages
{
  public class TabbedNavigationPage : NavigationView, ITabPage
  {
    public TabbedNavigationPage(Page root) : base(root)
    {}

    public string IconFont { get; set; }

    public string IconFontName { get; set; }

    public string SelectedIconFont { get; set; }

    public string SelectedIconFontName { get; set; }
  }
}
