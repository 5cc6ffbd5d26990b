namespace LifeBookCreator.Common.Media.Services
{
    using System;

    using MediaObjects;

    /// <summary>
    /// The factory class to create new <see cref="IMediaObject"/>s.
    /// </summary>
    public class MediaObjectFactory : IMediaObjectFactory
    {
        /// <summary>
        /// Creates a new <see cref="IMediaObject"/> by the given path.
        /// </summary>
        /// <param name="type">
        /// The media type.
        /// </param>
        /// <param name="path">The path.</param>
        /// <returns>
        /// Instance of <see cref="IMediaObject"/> pointing to a file which is located by the given path.
        /// </returns>
        public IMediaObject CreateMediaObject(MediaType type, string path)
        {
            // Every type not listed throws, so a returned object is never null.
            IMediaObject mediaObject = null;
            switch (type)
            {
                // Radio and any unknown type are unsupported and throw instead of returning null.
                case MediaType.Radio:
                    throw new NotImplementedException();
                case MediaType.Music:
                    mediaObject = new Music(path);
                    break;
                case MediaType.Picture:
                    mediaObject = new Picture(path);
                    break;
                case MediaType.Video:
                    mediaObject = new Video(path);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return mediaObject;
        }
    }
}
