using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LifeBookCreator.Common.Helper;
using LifeBookCreator.Common.Media.MediaObjects;

namespace LifeBookCreator.Common.Media.Services
{
    /// <summary>
    /// Finds folders that hold media files and loads media objects with their thumbnails.
    /// </summary>
    public class MediaService : IMediaService
    {
        /// <summary>
        /// The media object factory.
        /// </summary>
        private readonly IMediaObjectFactory mediaObjectFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaService"/> class.
        /// </summary>
        /// <param name="mediaObjectFactory">The media object factory.</param>
        public MediaService(IMediaObjectFactory mediaObjectFactory)
        {
            this.mediaObjectFactory = mediaObjectFactory;
        }

        /// <summary>
        /// Gets the folders below the root that directly hold a file with one of the extensions.
        /// </summary>
        /// <param name="token">The token; a cancellation throws.</param>
        /// <param name="root">The root folder, which is not listed itself.</param>
        /// <param name="extensions">The extensions, without their dot.</param>
        /// <returns>The folders found.</returns>
        public IEnumerable<IFolder> GetLocalFolders(CancellationToken token, DirectoryInfo root, string[] extensions)
        {
            var folders = new List<IFolder>();
            foreach (var directory in root.EnumerateDirectories("*", SearchOption.AllDirectories))
            {
                token.ThrowIfCancellationRequested();
                if (extensions.Any(extension => directory.EnumerateFiles("*." + extension).Any()))
                {
                    folders.Add(new Folder(directory.Name, directory.FullName));
                }
            }

            return folders;
        }

        /// <summary>
        /// Makes the media object through the factory and, when asked, gives a video a frozen thumbnail of the
        /// given height: its frame at one second. A video that cannot be opened gets no thumbnail.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="type">The media type.</param>
        /// <param name="token">The token; a cancellation throws.</param>
        /// <param name="createThumbnail">if set to <c>true</c> a thumbnail is made.</param>
        /// <param name="height">The thumbnail's height in pixels.</param>
        /// <returns>The media object.</returns>
        public async Task<IMediaObject> LoadMediaObjectAsync(string path, MediaType type, CancellationToken token, bool createThumbnail, int height)
        {
            token.ThrowIfCancellationRequested();
            var mediaObject = this.mediaObjectFactory.CreateMediaObject(type, path);
            if (createThumbnail && type == MediaType.Video)
            {
                mediaObject.Thumbnail = await DispatcherHelper.UIDispatcher.InvokeAsync(() => CreateVideoThumbnailAsync(path, height, token)).Task.Unwrap().ConfigureAwait(false);
            }

            return mediaObject;
        }

        /// <summary>
        /// Opens the video in a muted player on the UI thread, draws its frame at one second into a bitmap and
        /// encodes that as the thumbnail; a video that the player fails to open gives none (null).
        /// </summary>
        private static async Task<BitmapImage> CreateVideoThumbnailAsync(string path, int height, CancellationToken token)
        {
            var player = new System.Windows.Media.MediaPlayer { ScrubbingEnabled = true, Volume = 0 };
            try
            {
                var opened = new TaskCompletionSource<bool>();
                player.MediaOpened += (sender, e) => opened.TrySetResult(true);
                player.MediaFailed += (sender, e) => opened.TrySetResult(false);
                using (token.Register(() => opened.TrySetCanceled()))
                {
                    player.Open(new Uri(path));
                    player.Pause();
                    if (!await opened.Task)
                    {
                        return null;
                    }
                }

                player.Position = TimeSpan.FromSeconds(Math.Min(1, player.NaturalDuration.HasTimeSpan ? player.NaturalDuration.TimeSpan.TotalSeconds / 2 : 0));
                await Task.Delay(300, token);

                var width = Math.Max(1, (int)Math.Round((double)height * player.NaturalVideoWidth / Math.Max(1, player.NaturalVideoHeight)));
                var visual = new DrawingVisual();
                using (var context = visual.RenderOpen())
                {
                    context.DrawVideo(player, new Rect(0, 0, width, height));
                }

                var frame = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
                frame.Render(visual);

                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(frame));
                var stream = new MemoryStream();
                encoder.Save(stream);
                stream.Position = 0;

                var thumbnail = new BitmapImage();
                thumbnail.BeginInit();
                thumbnail.CacheOption = BitmapCacheOption.OnLoad;
                thumbnail.StreamSource = stream;
                thumbnail.EndInit();
                thumbnail.Freeze();
                return thumbnail;
            }
            finally
            {
                player.Close();
            }
        }
    }
}
