/*
 * Launches the Xamarin.Forms app on Android, swapping the splash theme for Holo, hiding its action
 * bar, then initializing Forms before loading App.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.OS;
using Java.Lang;

namespace CalsaNix.Droid
{
	/// <summary>
	/// Listed orientation and screen-size changes don't recreate the activity, so OnCreate isn't
	/// rerun for them.
	/// </summary>
	[Activity(Label = "Radio Mellano", MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/Theme.Splash")]

	public class MainActivity : Xamarin.Forms.Platform.Android.FormsApplicationActivity
	{
		protected override void OnCreate (Bundle bundle)
		{		
			Window.RequestFeature(WindowFeatures.ActionBar);
			// Set before base.OnCreate, replacing the splash theme from the attribute once startup
			// begins.
			SetTheme(Android.Resource.Style.ThemeHolo);

			// First call super :
			base.OnCreate(bundle);

			// Then hide ActionBar
			this.ActionBar.Hide();

			// Finally Initialize Xamarin.Forms :
			Xamarin.Forms.Forms.Init(this, bundle);

			// Tell Xamarin.Forms to start the app :
			LoadApplication(new App());
		}
	}
}
