using System.Windows.Media.Imaging;

namespace LifeBookCreator.Common.Media
{
    /// <summary>
    /// A media file: its path, an id its user may set, and a thumbnail picture.
    /// </summary>
    public interface IMediaObject
    {
        int Id { get; set; }

        string Path { get; }

        BitmapImage Thumbnail { get; set; }
    }
}
