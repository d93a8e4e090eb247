// Stand-in for Xamarin.Forms.Platform.Android (not served here): what the Android head starts Xamarin.Forms with.
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        /// <summary>Registers the app's assemblies for <see cref="DependencyService" /> and makes Android the platform.</summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.OS = TargetPlatform.Android;
            DependencyService.Initialize(AppDomain.CurrentDomain.GetAssemblies());
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        /// <summary>The application that the device shows.</summary>
        public Application Application { get; private set; }

        protected void LoadApplication(Application application) => Application = application;
    }
}
