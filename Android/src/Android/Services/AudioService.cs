/*
 * Plays audio from a URL through one shared MediaPlayer: Play resets it, sets the source and
 * prepares it asynchronously, and the Prepared handler hooked in the constructor then starts
 * playback; Pause pauses while playing and resets otherwise.
 */
using Android.Media;
using CalsaNix.Droid.Services;
using CalsaNix.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(AudioService))]

namespace CalsaNix.Droid.Services
{
	public class AudioService : IAudioService
	{
		private readonly MediaPlayer _player = new MediaPlayer();

		public AudioService()
		{
			_player.Prepared += (sender, e) => _player.Start();
		}

		public void Play(string url)
		{
			_player.Reset();
			_player.SetDataSource(url);
			_player.PrepareAsync();
		}

		public void Pause()
		{
			if (_player.IsPlaying)
			{
				_player.Pause();
			}
			else
			{
				_player.Reset();
			}
		}
	}
}
