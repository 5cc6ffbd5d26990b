// Stand-in for MediaInfoDotNet's MediaFile: the library is not served here (see README). It reads the streams
// through TagLibSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MediaInfoDotNet
{
    /// <summary>
    /// A media file and its video streams.
    /// </summary>
    public class MediaFile
    {
        /// <summary>
        /// Reads the file's video streams; a file TagLibSharp cannot read throws. A QuickTime (.mov) file is read
        /// as an MP4, whose box layout it shares.
        /// </summary>
        public MediaFile(string path)
        {
            var mimeType = string.Equals(Path.GetExtension(path), ".mov", StringComparison.OrdinalIgnoreCase) ? "taglib/mp4" : null;
            using (var file = TagLib.File.Create(path, mimeType, TagLib.ReadStyle.Average))
            {
                this.Video = file.Properties.Codecs.OfType<TagLib.IVideoCodec>()
                    .Select(codec => new VideoStream(codec.VideoWidth, codec.VideoHeight))
                    .ToList();
                if (!this.Video.Any() && file is TagLib.Mpeg4.File movie)
                {
                    this.Video = TrackSizes(movie);
                }
            }
        }

        public IList<VideoStream> Video { get; }

        /// <summary>
        /// A QuickTime file names a data handler after its media handler, so TagLibSharp finds no video sample
        /// entry in it. Then each track header (moov/trak/tkhd) with a size gives a video stream: its last eight
        /// bytes hold the width and height as 16.16 fixed-point numbers.
        /// </summary>
        private static List<VideoStream> TrackSizes(TagLib.Mpeg4.File file)
        {
            var streams = new List<VideoStream>();
            file.Mode = TagLib.File.AccessMode.Read;
            foreach (var movie in Boxes(file, null, "moov"))
            {
                foreach (var track in Boxes(file, movie, "trak"))
                {
                    foreach (var trackHeader in Boxes(file, track, "tkhd"))
                    {
                        file.Seek(trackHeader.Position + trackHeader.TotalBoxSize - 8);
                        var size = file.ReadBlock(8);
                        var width = (int)(size.Mid(0, 4).ToUInt() >> 16);
                        var height = (int)(size.Mid(4, 4).ToUInt() >> 16);
                        if (width > 0 && height > 0)
                        {
                            streams.Add(new VideoStream(width, height));
                        }
                    }
                }
            }

            return streams;
        }

        /// <summary>
        /// The boxes of the type directly inside the parent box, or at the top of the file for none.
        /// </summary>
        private static IEnumerable<TagLib.Mpeg4.BoxHeader> Boxes(TagLib.File file, TagLib.Mpeg4.BoxHeader? parent, string type)
        {
            var end = parent == null ? file.Length : parent.Value.Position + parent.Value.TotalBoxSize;
            for (var position = parent == null ? 0 : parent.Value.Position + parent.Value.HeaderSize; position < end;)
            {
                var header = new TagLib.Mpeg4.BoxHeader(file, position);
                if (header.BoxType == type)
                {
                    yield return header;
                }

                position += header.TotalBoxSize;
            }
        }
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
