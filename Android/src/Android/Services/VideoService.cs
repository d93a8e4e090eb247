using Android.Content;
using CalsaNix.Droid.Services;
using CalsaNix.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(VideoService))]

namespace CalsaNix.Droid.Services
{
	public class VideoService : IVideoService
	{
		/// <summary>
		/// Hands the video to the device's player.
		/// </summary>
		public void Play(string url)
		{
			// ActionView with a video MIME type lets the system choose which installed app plays
			// the stream.
			var intent = new Intent(Intent.ActionView);
			intent.SetDataAndType(Android.Net.Uri.Parse(url), "video/*");
			Forms.Context.StartActivity(intent);
		}

		/// <summary>
		/// The device's player has its own pause.
		/// </summary>
		public void Pause()
		{
		}
	}
}
