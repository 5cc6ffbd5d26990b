using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using LifeBookCreator.Common.Media;
using LifeBookCreator.Common.Media.MediaObjects;

namespace LifeBookCreator.Common.Model
{
    /// <summary>
    /// The life books on disk: saving, loading, copying, export and import, and the checks on them.
    /// </summary>
    public interface ILifeBookCreatorDataService
    {
        bool CheckIfAllFilesExist(Lifebook lifebook);

        bool CheckLifebookChanged(Lifebook lifebook);

        Task<string> CopyLifeBookFolderAsync(string pathToLifeBookFolder, string destinationPath);

        BitmapImage CreateBitmapImage(string path);

        Task<Lifebook> CreateLifeBookObjectFromXmlAsync(string path, CancellationToken token);

        Task CreateZipFileAsync(Lifebook lifebook, string path, string projectTitle);

        List<IFolder> GetAllFolders(CancellationToken token);

        string GetLifeBooksProjectsPath();

        /// <summary>
        /// Loads a video; by default with a thumbnail 1000 pixels high, as a loaded book's videos get.
        /// </summary>
        Task<IMediaObject> LoadVideoAsync(string path, CancellationToken token = default(CancellationToken), bool createThumbnail = true, int height = 1000);

        Task SaveLifeBookAsync(Lifebook lifebook, string myProjectsPath, string projectTitle);

        double[] ScaleImageSize(string path, double maxHeight, double maxWidth);

        Task<string> UnzipFileAsync(string zipFilePath, string destinationPath, string fileName);
    }
}
