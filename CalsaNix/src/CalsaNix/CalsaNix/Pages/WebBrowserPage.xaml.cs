/*
 * Shows a URL in a web view and can rewrite one path segment first. The page is marked busy from
 * the start of each navigation until it completes.
 */
using System;
using System.Linq;
using CalsaNix.Helpers;
using Xamarin.Forms;

namespace CalsaNix.Pages
{
	public partial class WebBrowserPage : ContentPage
	{
		/// <summary>
		/// The key RadioPage passes to the navigation service to open this page.
		/// </summary>
		public const string PageKey = "WebBrowserPage";
		private readonly string _url;
    private readonly Boolean _cleanUrl;

		public WebBrowserPage ()
		{
			InitializeComponent ();
			NavigationPage.SetTitleIcon (
        this,
        new FileImageSource {
          File = "NavigationHeader.png"
      });
		}

		public WebBrowserPage (string url) : this()
		{
			_url = url;
		}

    public WebBrowserPage (string url, bool cleanUrl) : this(url)
    {
      _cleanUrl = cleanUrl;
    }

		protected override void OnAppearing ()
		{
			base.OnAppearing ();

      var url = _url;
      if (_cleanUrl)
      {
        var items = _url.Split('/');
        items[items.Length - 2] = "cleaned_url";
        url = String.Join("/", items);
      }

      Browser.Source = new UrlWebViewSource
      {
				Url = url
			};
		}

		/// <summary>
		/// IsBusy stays true from navigation start until Browser_OnNavigated clears it.
		/// </summary>
		private void Browser_OnNavigating (object sender, WebNavigatingEventArgs e) { IsBusy = true; }

		private void Browser_OnNavigated (object sender, WebNavigatedEventArgs e) { IsBusy = false; }
	}
}
