// Stand-in for MediaInfoDotNet's MediaFile: the library is not served here (see README). It reads the streams
// through TagLibSharp.
using System.Collections.Generic;
using System.Linq;

namespace MediaInfoDotNet
{
    /// <summary>
    /// A media file and its video streams.
    /// </summary>
    public class MediaFile
    {
        /// <summary>
        /// Reads the file's video streams; a file TagLibSharp cannot read throws.
        /// </summary>
        public MediaFile(string path)
        {
            using (var file = TagLib.File.Create(path))
            {
                this.Video = file.Properties.Codecs.OfType<TagLib.IVideoCodec>()
                    .Select(codec => new VideoStream(codec.VideoWidth, codec.VideoHeight))
                    .ToList();
            }
        }

        public IList<VideoStream> Video { get; }
    }

    /// <summary>
    /// A video stream's size in pixels.
    /// </summary>
    public class VideoStream
    {
        public VideoStream(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public int Height { get; }

        public int Width { get; }
    }
}
