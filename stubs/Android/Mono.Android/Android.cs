// Stand-in for Xamarin.Android's Mono.Android (Android can't run here): the Android members that the CalsaNix head calls.
// What the device does is written to standard output: [audio] and [video] lines.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Java.Lang
{
    public class Object { }
}

namespace Android
{
    public static class Resource
    {
        public static class Style
        {
            public const int ThemeHolo = 16973931;
        }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _uri;

        private Uri(string uri)
        {
            _uri = uri;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _uri;
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        /// <summary>Starts what the intent asks: this device has a video player for videos to view.</summary>
        public void StartActivity(Intent intent)
        {
            // Android starts an activity that handles the intent and throws
            // ActivityNotFoundException when none does; this stub starts nothing, printing a line
            // for a video view intent and silently ignoring every other intent.
            if (intent.Action == Intent.ActionView && intent.Type.StartsWith("video/"))
                Console.WriteLine("[video] " + intent.Data);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Views
{
    public enum WindowFeatures { ActionBar = 8 }

    public class Window
    {
        /// <summary>
        /// Always true in this stub, whereas Android returns whether the feature is supported and
        /// throws once the window's content has been set.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
        private string _source;

        /// <summary>Raised on the UI thread once PrepareAsync has readied the source.</summary>
        public event EventHandler Prepared;

        public bool IsPlaying { get; private set; }

        public void Reset() => (_source, IsPlaying) = (null, false);

        public void SetDataSource(string path) => _source = path;

        public void PrepareAsync() => SynchronizationContext.Current.Post(_ => Prepared?.Invoke(this, EventArgs.Empty), null);

        /// <summary>
        /// Start accepts any state in this stub and plays nothing, whereas Android's MediaPlayer
        /// treats a start before the source is prepared as an error.
        /// </summary>
        public void Start()
        {
            IsPlaying = true;
            Console.WriteLine("[audio] playing " + _source);
        }

        public void Pause()
        {
            IsPlaying = false;
            Console.WriteLine("[audio] paused");
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
    }

    public class ActionBar
    {
        /// <summary>The screen is text only: there is no bar to hide.</summary>
        public void Hide() { }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();
        public ActionBar ActionBar { get; } = new ActionBar();
        /// <summary>The screen is text only: a theme changes nothing on it.</summary>
        public void SetTheme(int resid) { }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
    }

    public class DatePickerDialog
    {
        private readonly EventHandler<DateSetEventArgs> _callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
        {
            _callBack = callBack;
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        /// <summary>The dialog on screen, which the user answers.</summary>
        public static DatePickerDialog Showing { get; private set; }

        public DateTime Date { get; }

        public void Show() => Showing = this;

        public void Answer(DateTime? date)
        {
            Showing = null;
            if (date.HasValue)
                _callBack(this, new DateSetEventArgs(date.Value));
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }
        }
    }
}
