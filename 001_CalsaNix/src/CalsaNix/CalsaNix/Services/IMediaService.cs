namespace CalsaNix.Services
{
    public interface IMediaService
    {
        void Play(string url);
        void Pause();
    }
}
