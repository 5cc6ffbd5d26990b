/*
 * Declares two media lookups, each taking a cancellation token: listing the folders under a root
 * that hold files with given extensions, and loading one media object with an optional thumbnail.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LifeBookCreator.Common.Media.MediaObjects;

namespace LifeBookCreator.Common.Media.Services
{
    /// <summary>
    /// Finds media on disk and loads media objects.
    /// </summary>
    public interface IMediaService
    {
        IEnumerable<IFolder> GetLocalFolders(CancellationToken token, DirectoryInfo root, string[] extensions);

        Task<IMediaObject> LoadMediaObjectAsync(string path, MediaType type, CancellationToken token, bool createThumbnail, int height);
    }
}
