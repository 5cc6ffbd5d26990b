using System.Windows.Media.Imaging;

namespace LifeBookCreator.Common.Media.MediaObjects
{
    /// <summary>
    /// A media file at a path.
    /// </summary>
    public abstract class MediaObject : IMediaObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaObject"/> class.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        protected MediaObject(string path)
        {
            this.Path = path;
        }

        public int Id { get; set; }

        public string Path { get; }

        public BitmapImage Thumbnail { get; set; }
    }
}
