namespace LifeBookCreator.Common.Media.Services
{
    /// <summary>
    /// Makes <see cref="IMediaObject"/>s.
    /// </summary>
    public interface IMediaObjectFactory
    {
        IMediaObject CreateMediaObject(MediaType type, string path);
    }
}
