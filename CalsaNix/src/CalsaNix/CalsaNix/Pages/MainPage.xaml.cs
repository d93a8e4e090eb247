/*
 * TabbedPage subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace CalsaNix.Pages
{
  public class MainPage : TabbedPage
  {}
}
