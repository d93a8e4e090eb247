/*
 * Play a URL or pause; separate audio and video interfaces share this contract.
 */
namespace CalsaNix.Services
{
    public interface IMediaService
    {
        void Play(string url);
        void Pause();
    }

    public interface IAudioService : IMediaService
    {
    }

    public interface IVideoService : IMediaService
    {
    }
}
