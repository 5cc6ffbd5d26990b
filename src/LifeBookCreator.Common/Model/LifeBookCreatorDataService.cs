using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;
using LifeBookCreator.Common.Logging;
using LifeBookCreator.Common.Media;
using LifeBookCreator.Common.Media.MediaObjects;
using LifeBookCreator.Common.Media.Services;

namespace LifeBookCreator.Common.Model
{
    /// <summary>
    ///     Data service that provides IO- Operations
    /// </summary>
    public class LifeBookCreatorDataService : ILifeBookCreatorDataService
    {
        /// <summary>
        /// The file extension of a life book project file.
        /// </summary>
        private const string BookExtension = ".book";

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(typeof(IMediaService));

        /// <summary>
        ///     The media service
        /// </summary>
        private readonly IMediaService mediaService;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifeBookCreatorDataService"/> class.
        /// </summary>
        /// <param name="mediaService">The media service.</param>
        public LifeBookCreatorDataService(IMediaService mediaService)
        {
            this.mediaService = mediaService;
        }

        /// <summary>
        /// Checks for all files.
        /// </summary>
        /// <param name="lifebook">The lifebook.</param>
        /// <returns>
        /// if <c>true</c> all files exist; otherwise <c>false</c>.
        /// </returns>
        public bool CheckIfAllFilesExist(Lifebook lifebook)
        {
            // A cover is only checked when HasTitleImage is set, so an empty CoverPath on a book
            // without a title image does not count as missing.
            if (lifebook.HasTitleImage && !File.Exists(lifebook.CoverPath)) return false;
            foreach (var page in lifebook.Page)
            {
                // Text, empty and title pages are skipped; title page media is covered by the
                // CoverPath check above.
                if (page.Template == "TextPageDataTemplate" || page.Template == "EmptyPageDataTemplate" ||
                    page.Template == "TitlePageDataTemplate") continue;
                // Paths are tested as stored, so they must already be absolute, as set by
                // SetPathsOfLifebookAsync; project-relative paths would be resolved against the
                // working directory.
                foreach (var item in page.Item)
                        if ((item.HasFile && !File.Exists(item.Ref)) || (item.HasSound && !File.Exists(item.SoundPath))) return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the lifebook changed.
        /// </summary>
        /// <param name="lifebook">The lifebook.</param>
        /// <returns></returns>
        public bool CheckLifebookChanged(Lifebook lifebook)
        {
            // A null book, a book never saved or a missing project file all count as changed, so
            // the caller treats them as unsaved.
            if (lifebook == null || string.IsNullOrWhiteSpace(lifebook.FolderPath)) return true;
            var projectDirectory = Path.Combine(this.GetLifeBooksProjectsPath(), lifebook.FolderPath);
            var xmlPath = Path.Combine(projectDirectory, lifebook.Title + BookExtension);
            if (!Directory.Exists(projectDirectory) || !File.Exists(xmlPath)) return true;
            var fileContent = File.ReadAllText(xmlPath);
            var serializer = new XmlSerializer(typeof(Lifebook));
            using (var sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    serializer.Serialize(writer, lifebook);
                    // Saved XML holds project-relative media paths, so the project folder prefix
                    // is stripped from the fresh serialization before comparing; any other
                    // difference, including formatting, reports a change.
                    var lifebookInXmlFormat = sw.ToString().Replace(projectDirectory, string.Empty);
                    return fileContent != lifebookInXmlFormat;
                }
            }
        }

        /// <summary>
        /// Copies the life book folder to destination path.
        /// </summary>
        /// <param name="pathToLifeBookFolder">The path to life book folder.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>Path to xml file.</returns>
        public string CopyLifeBookFolder(string pathToLifeBookFolder, string destinationPath)
        {
            // Every subfolder is created first so that the file copies below always have a target
            // directory.
            foreach (var dirPath in Directory.GetDirectories(pathToLifeBookFolder, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dirPath.Replace(pathToLifeBookFolder, destinationPath));

            foreach (var newPath in Directory.GetFiles(pathToLifeBookFolder, "*.*", SearchOption.AllDirectories))
                File.Copy(newPath, newPath.Replace(pathToLifeBookFolder, destinationPath), true);

            // Returns the first project file in the top level of the destination; throws
            // IndexOutOfRangeException if none was copied.
            return Directory.GetFiles(destinationPath, "*" + BookExtension)[0];
        }

        /// <summary>
        /// Copies the life book folder to destination path.
        /// </summary>
        /// <param name="pathToLifeBookFolder">The path to life book folder.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>Path to xml file</returns>
        public async Task<string> CopyLifeBookFolderAsync(string pathToLifeBookFolder, string destinationPath)
        {
            string xmlPath = string.Empty;
            try
            {
                // Runs the copy off the calling thread; any failure is logged and an empty string
                // is returned instead of throwing.
                xmlPath = await Task.Factory.StartNew(() => this.CopyLifeBookFolder(pathToLifeBookFolder, destinationPath)).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Log.Error($"LifeBookCreatorDataService CopyLifeBookFolderAsync failed: {e.Message}\n{e.StackTrace}");
            }

            return xmlPath;
        }

        /// <summary>
        /// Copies the lifebook object.
        /// </summary>
        /// <param name="lifebook">The lifebook.</param>
        /// <returns></returns>
        public Lifebook CopyLifebookObject(Lifebook lifebook)
        {
            // Deep copy by an XML round trip, so only members the XmlSerializer writes survive;
            // ignored members such as images come back at their defaults.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Lifebook));
            StringWriter sw = new StringWriter();
            string result;
            using (XmlWriter writer = XmlWriter.Create(sw))
            {
                xmlSerializer.Serialize(writer, lifebook);
                result = sw.ToString();
            }

            var reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(result)), Encoding.UTF8);
            return (Lifebook)xmlSerializer.Deserialize(reader);
        }

        /// <summary>
        /// Creates the bitmap image.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public BitmapImage CreateBitmapImage(string path)
        {
            var bitMapImage = new BitmapImage();
            try
            {
                int sourceWidth;
                int sourceHeight;
                using (var fs = File.OpenRead(path))
                {
                    var imageSource = BitmapDecoder.Create(fs, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.Default);
                    sourceWidth = imageSource.Frames[0].PixelWidth;
                    sourceHeight = imageSource.Frames[0].PixelHeight;
                }

                bitMapImage.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards.
                bitMapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitMapImage.UriSource = new Uri(path);
                // Images larger than 1920x1200 are decoded smaller to limit memory, keeping the
                // aspect ratio.
                if (sourceWidth > 1920 || sourceHeight > 1200)
                {
                    // The smaller of the two ratios is chosen so both sides fit. For 3840x1200:
                    // 1920/3840 = 0.5 and 1200/1200 = 1, so 0.5 is used and the image decodes at
                    // 1920x600.
                    var widthRatio = 1920f / sourceWidth;
                    var heightRatio = 1200f / sourceHeight;
                    var vertical = widthRatio > heightRatio;

                    var ratio = vertical ? heightRatio : widthRatio;
                    bitMapImage.DecodePixelWidth = (int)(ratio * sourceWidth);
                    bitMapImage.DecodePixelHeight = (int)(ratio * sourceHeight);
                }

                bitMapImage.EndInit();
            }
            catch (Exception)
            {
                // Any load failure yields an empty image rather than an exception, so callers must
                // cope with an image that has no pixels.
                bitMapImage = new BitmapImage();
            }

            // Freezing lets the image be used from threads other than the one that created it,
            // since these methods run on background tasks.
            bitMapImage.Freeze();
            return bitMapImage;
        }

        /// <summary>
        /// Create an instance of <see cref="Lifebook"/> async by xml.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// <see cref="Task"/> of the <see cref="Lifebook"/> created from path to xml.
        /// </returns>
        public async Task<Lifebook> CreateLifeBookObjectFromXmlAsync(string path, CancellationToken token)
        {
            var lifebook = new Lifebook();
            try
            {
                // Only a cancellation already requested at entry stops the load; the exception is
                // caught below and logged, and an empty Lifebook is returned.
                token.ThrowIfCancellationRequested();
                if (!token.IsCancellationRequested)
                {
                    var serializer = new XmlSerializer(typeof(Lifebook));

                    var fileContent = File.ReadAllText(path);
                    var byteArray = Encoding.UTF8.GetBytes(fileContent);

                    MemoryStream stream = null;
                    try
                    {
                        stream = new MemoryStream(byteArray);
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            lifebook = (Lifebook)serializer.Deserialize(reader);
                            // The project folder is the parent of the .book file; stored media
                            // paths are relative to it.
                            DirectoryInfo folderInfo = new DirectoryInfo(path);
                            var folderPath = folderInfo.Parent.FullName;
                            lifebook.FolderPath = folderPath;
                            lifebook = await this.SetPathsOfLifebookAsync(lifebook, folderPath);
                        }
                    }
                    finally
                    {
                        stream?.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error($"LifeBookCreatorDataService CreateLifeBookObjectFromXmlAsync failed: {e.Message}\n{e.StackTrace}");
            }

            return lifebook;
        }

        /// <summary>
        /// Creates the zip file.
        /// </summary>
        /// <param name="lifebook">The lifebook.</param>
        /// <param name="path">The path.</param>
        /// <param name="projectTitle">The project title.</param>
        public void CreateZipFile(Lifebook lifebook, string path, string projectTitle)
        {
            var lifebookCopy = this.CopyLifebookObject(lifebook);
            // The copy is pointed at a sibling "Temp" folder so the real project is never
            // rewritten while packing.
            lifebookCopy.FolderPath = lifebookCopy.FolderPath + "Temp";
            if (File.Exists(path))
            {
                // ZipFile.CreateFromDirectory throws if the target exists, so an older archive is
                // removed first.
                File.Delete(path);
            }

            // Saving under projectTitle + "Temp" gathers the media into that folder; zipping uses
            // lifebookCopy.FolderPath, which SaveLifeBook has just set to the same folder.
            this.SaveLifeBook(lifebookCopy, this.GetLifeBooksProjectsPath(), projectTitle + "Temp");
            ZipFile.CreateFromDirectory(lifebookCopy.FolderPath, path);
            // The temporary folder is deleted only after a successful zip; if an earlier step
            // throws it is left behind.
            Directory.Delete(Path.Combine(this.GetLifeBooksProjectsPath(), projectTitle + "Temp"), true);
        }

        /// <summary>
        /// Creates the zip file asynchronous.
        /// </summary>
        /// <param name="lifebook">The lifebook.</param>
        /// <param name="path">The path.</param>
        /// <param name="projectTitle">The project title.</param>
        /// <returns></returns>
        public async Task CreateZipFileAsync(Lifebook lifebook, string path, string projectTitle)
        {
            try
            {
                await Task.Factory.StartNew(() => this.CreateZipFile(lifebook, path, projectTitle)).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Log.Error($"LifeBookCreatorDataService CreateZipFileAsync failed: {e.Message}\n{e.StackTrace}");
                throw;
            }
        }

        /// <summary>
        /// Gets a list of all <see cref="IFolder"/> containing .book files
        /// </summary>
        /// <returns>
        /// List with subfolders of LifeBookCreator.
        /// </returns>
        public List<IFolder> GetAllFolders(CancellationToken token)
        {
            List<IFolder> directories = new List<IFolder>();
            try
            {
                token.ThrowIfCancellationRequested();
                // The extension is passed without its dot. Any failure, including cancellation,
                // returns whatever list was built, usually empty.
                directories.AddRange(this.mediaService?.GetLocalFolders(token, new DirectoryInfo(this.GetLifeBooksProjectsPath()), new[] { BookExtension.Replace(".", string.Empty) }));
            }
            catch (Exception)
            {
            }

            return directories;
        }

        /// <summary>
        /// Gets path to LifeBookCreator folder in user folder (into My LifeBook)
        /// </summary>
        /// <returns>String containing the path</returns>
        public string GetLifeBooksProjectsPath()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                "MyLifeBooks",
                "LifeBookCreatorProjects");
        }

        /// <summary>
        /// Gets a list of all available templates.
        /// </summary>
        /// <param name="templates">
        /// The templates.
        /// </param>
        /// <returns>
        /// The <see cref="List{T}"/>.
        /// </returns>
        public List<string> GetTemplates(List<string> templates)
        {
            return new List<string>();
        }

        /// <summary>
        /// Loads the video async.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="token">The token.</param>
        /// <param name="createThumbnail">if set to <c>true</c> [create thumbnail].</param>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        public async Task<IMediaObject> LoadVideoAsync(string path, CancellationToken token, bool createThumbnail, int height)
        {
            return await this.mediaService?.LoadMediaObjectAsync(path, MediaType.Video, token, createThumbnail, height);
        }

        /// <summary>
        /// Saves the life book.
        /// </summary>
        /// <param name="lifebook">The life book.</param>
        /// <param name="myProjectsPath">My projects path.</param>
        /// <param name="projectTitle">The project title.</param>
        public void SaveLifeBook(Lifebook lifebook, string myProjectsPath, string projectTitle)
        {
            var lifebookCopy = this.CopyLifebookObject(lifebook);
            var folderPath = Path.Combine(myProjectsPath, projectTitle);
            Directory.CreateDirectory(folderPath);
            // This query is lazy; it runs only in the delete loop at the end, after media were
            // copied, so newly copied files are listed too and are kept only by the name filters
            // below.
            var filesInProjectFolderToDelete = new DirectoryInfo(folderPath).EnumerateFiles("*.*", SearchOption.AllDirectories);
            lifebookCopy.FolderPath = folderPath;
            lifebook.FolderPath = folderPath;
            // Folder names are fixed; SetPathsOfLifebookAsync and the stored relative paths rely
            // on them.
            var picturePath = folderPath + "\\Bilder";
            var videoPath = folderPath + "\\Videos";
            var soundPath = folderPath + "\\Sounds";
            Directory.CreateDirectory(picturePath);
            Directory.CreateDirectory(videoPath);
            Directory.CreateDirectory(soundPath);
            foreach (var page in lifebookCopy.Page)
            {
                if (page.Template == "TitlePageDataTemplate" && lifebookCopy.HasTitleImage)
                {
                    var file = new FileInfo(lifebookCopy.CoverPath);
                    // Files are matched by name only, so an existing file of the same name in the
                    // project is kept and the new source is not copied.
                    if (!File.Exists(Path.Combine(picturePath, file.Name))) File.Copy(lifebookCopy.CoverPath, Path.Combine(picturePath, file.Name));

                    filesInProjectFolderToDelete = filesInProjectFolderToDelete.Where(destinationFile => destinationFile.Name != file.Name);
                    // Paths are stored relative with a leading backslash so they can be appended
                    // directly to the project folder on load.
                    lifebookCopy.CoverPath = @"\Bilder\" + file.Name;
                    // The title page's first item is assumed to hold the cover image.
                    page.Item[0].Ref = @"\Bilder\" + file.Name;
                }
                else
                {
                    // A null item list is skipped here, though other methods iterate it without
                    // this check.
                    if (page.Item == null) continue;
                    foreach (var item in page.Item)
                    {
                        if (!item.HasFile) continue;
                        switch (item.Type)
                        {
                            case "Image":
                            {
                                var fileInfo = new FileInfo(item.Ref);
                                if (!File.Exists(Path.Combine(picturePath, fileInfo.Name))) File.Copy(item.Ref, Path.Combine(picturePath, fileInfo.Name));

                                filesInProjectFolderToDelete = filesInProjectFolderToDelete.Where(destinationFile => destinationFile.Name != fileInfo.Name);
                                item.Ref = @"\Bilder\" + fileInfo.Name;

                                    if (item.HasSound)
                                    {
                                    var soundFile = new FileInfo(item.SoundPath);
                                    if (!File.Exists(Path.Combine(soundPath, soundFile.Name))) File.Copy(item.SoundPath, Path.Combine(soundPath, soundFile.Name));

                                    filesInProjectFolderToDelete = filesInProjectFolderToDelete.Where(destinationFile => destinationFile.Name != soundFile.Name);
                                    item.SoundPath = @"\Sounds\" + soundFile.Name;
                                }

                                break;
                            }

                            case "Video":
                            {
                                var fileInfo = new FileInfo(item.Ref);
                                if (!File.Exists(Path.Combine(videoPath, fileInfo.Name))) File.Copy(item.Ref, Path.Combine(videoPath, fileInfo.Name), true);

                                filesInProjectFolderToDelete =
                                    filesInProjectFolderToDelete.Where(destinationFile => destinationFile.Name != fileInfo.Name);
                                item.Ref = @"\Videos\" + fileInfo.Name;
                                break;
                            }
                        }
                    }
                }
            }

            // The book in memory then points at the files in its project, as a loaded book does: each
            // path the save rewrote becomes the project folder followed by the stored relative path.
            if (lifebook.CoverPath != lifebookCopy.CoverPath) lifebook.CoverPath = folderPath + lifebookCopy.CoverPath;
            for (var pageIndex = 0; pageIndex < lifebook.Page.Length; pageIndex++)
            {
                var savedItems = lifebookCopy.Page[pageIndex].Item;
                for (var itemIndex = 0; itemIndex < (savedItems?.Length ?? 0); itemIndex++)
                {
                    var item = lifebook.Page[pageIndex].Item[itemIndex];
                    if (item.Ref != savedItems[itemIndex].Ref) item.Ref = folderPath + savedItems[itemIndex].Ref;
                    if (item.SoundPath != savedItems[itemIndex].SoundPath) item.SoundPath = folderPath + savedItems[itemIndex].SoundPath;
                }
            }

            // create xml content
            var xmlSerializer = new XmlSerializer(typeof(Lifebook));
            StringWriter sw = new StringWriter();
            // The XML file name comes from the book title, not the project folder name.
            var xmlPath = Path.Combine(myProjectsPath, projectTitle, lifebook.Title + BookExtension);
            using (XmlWriter writer = XmlWriter.Create(sw))
            {
                xmlSerializer.Serialize(writer, lifebookCopy);
                var xmlResult = sw.ToString();
                File.WriteAllText(xmlPath, xmlResult);
            }

            // The project file itself is excluded, so after saving the folder holds only the
            // project file and the media still referenced.
            filesInProjectFolderToDelete = filesInProjectFolderToDelete.Where(destinationFile => destinationFile.Name != lifebook.Title + BookExtension);
            foreach (var file in filesInProjectFolderToDelete) File.Delete(file.FullName);
        }

        /// <summary>
        ///     Saves the data of the given ViewModel to a given path.
        /// </summary>
        /// <param name="lifebook">The selected LifeBook ViewModel.</param>
        /// <param name="projectTitle">Title of the project.</param>
        /// <param name="myProjectsPath">My projects path.</param>
        /// <returns></returns>
        public async Task SaveLifeBookAsync(Lifebook lifebook, string myProjectsPath, string projectTitle)
        {
            try
            {
                await Task.Factory.StartNew(() => this.SaveLifeBook(lifebook, myProjectsPath, projectTitle)).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Log.Error($"LifeBookCreatorDataService SaveLifeBookAsync failed: {e.Message}\n{e.StackTrace}");
                throw;
            }
        }

        /// <summary>
        /// Scales the image size.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="maxHeight">Height of the maximum.</param>
        /// <param name="maxWidth">Width of the maximum.</param>
        /// <returns></returns>
        public double[] ScaleImageSize(string path, double maxHeight, double maxWidth)
        {
            double[] result = new double[2];
            var decoder = BitmapFrame.Create(new Uri(path), BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);

            // Get width and height
            double renderWidth = decoder.PixelWidth;
            double renderHeight = decoder.PixelHeight;

            // Images that already fit are returned at their pixel size, not enlarged.
            if (renderWidth >= maxWidth || renderHeight >= maxHeight)
            {
                // Calculate the ratios...
                // Embeded picture ratio
                double imageRatio = renderWidth / renderHeight;

                // Size ratio
                double maxRatio = maxWidth / maxHeight;

                // When the image is relatively wider than the box, width is bounded; else height.
                // For 4000x2000 into 800x600: ratio 2 exceeds 1.33, giving 800x400.
                if (imageRatio >= maxRatio)
                {
                    // Scale the width to max
                    renderWidth = maxWidth;
                    renderHeight = renderWidth / imageRatio;
                }
                else
                {
                    // Scale the height to max
                    renderHeight = maxHeight;
                    renderWidth = renderHeight * imageRatio;
                }
            }

            result[0] = renderWidth;
            result[1] = renderHeight;
            return result;
        }

        /// <summary>
        /// Sets the paths of lifebook.
        /// </summary>
        /// <param name="lifebook">The lifebook.</param>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public async Task<Lifebook> SetPathsOfLifebookAsync(Lifebook lifebook, string path)
        {
            lifebook.FolderPath = path;
            if (lifebook.HasTitleImage)
            {
                // The cover image is decoded here, so loading a book reads every cover from disk.
                lifebook.CoverPath = CombineWithinFolder(path, lifebook.CoverPath);
                lifebook.CoverImage = this.CreateBitmapImage(lifebook.CoverPath);
            }

            foreach (var page in lifebook.Page)
            {
                // Unlike the existing-files check, the title page is not skipped, so its item
                // paths get the folder prefix too.
                if (page.Template == "TextPageDataTemplate" || page.Template == "EmptyPageDataTemplate") continue;
                foreach (var item in page.Item)
                {
                    if (item.HasFile) item.Ref = CombineWithinFolder(path, item.Ref);
                    if (item.HasSound) item.SoundPath = CombineWithinFolder(path, item.SoundPath);
                    if (item.Type == nameof(MediaType.Video) && item.HasFile)
                    {
                        // Loads each video to make a thumbnail 1000 high; this is not cancellable
                        // and may be slow for many videos.
                        var video = await this.LoadVideoAsync(item.Ref, default(CancellationToken), true, 1000);
                        item.BitmapImage = video.Thumbnail;
                    }
                }
            }

            return lifebook;
        }

        /// <summary>
        /// Appends a project-relative path to the project folder and ensures it stays inside that folder.
        /// </summary>
        /// <param name="folderPath">The project folder.</param>
        /// <param name="relativePath">The project-relative path.</param>
        /// <returns>The combined path.</returns>
        private static string CombineWithinFolder(string folderPath, string relativePath)
        {
            // Plain concatenation because stored paths begin with a backslash; Path.Combine would
            // treat them as rooted and drop the folder.
            var combined = folderPath + relativePath;
            if (string.IsNullOrEmpty(folderPath) || string.IsNullOrEmpty(relativePath)) return combined;
            // A trailing separator is added so a sibling such as "ProjectX" does not pass the
            // prefix test for "Project".
            var fullFolder = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(combined);
            // Paths like "\..\file" that resolve outside the project folder are rejected; the
            // comparison ignores case as Windows paths do.
            if (!fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"Media path '{relativePath}' points outside the project folder.");
            }

            return combined;
        }

        /// <summary>
        /// Unzips the file.
        /// </summary>
        /// <param name="zipFilePath">The zip file path.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public string UnzipFile(string zipFilePath, string destinationPath, string fileName)
        {
            var path = Path.Combine(destinationPath, fileName);
            // ExtractToDirectory throws if a file already exists in the target.
            ZipFile.ExtractToDirectory(zipFilePath, path);
            // Archives that wrap the project in one top-level folder are flattened, so the project
            // file ends up directly under path.
            if (!new DirectoryInfo(path).EnumerateFiles("*" + BookExtension).Any() && new DirectoryInfo(path).EnumerateDirectories().Count() == 1)
            {
                // The inner folder is moved out to a temporary sibling first, since it cannot be
                // moved onto its own parent.
                var newPath = path + "Temp";
                Directory.Move(new DirectoryInfo(path).EnumerateDirectories().Single().FullName, newPath);
                Directory.Delete(path);
                Directory.Move(newPath, path);
            }

            var directoryInfo = new DirectoryInfo(path);
            var file = directoryInfo.GetFiles("*" + BookExtension);
            // Throws if the archive holds no project file; the async wrapper then logs and returns
            // an empty string.
            return path + @"\" + file[0].Name;
        }

        /// <summary>
        /// Unzips the file asynchronous.
        /// </summary>
        /// <param name="zipFilePath">The zip file path.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public async Task<string> UnzipFileAsync(string zipFilePath, string destinationPath, string fileName)
        {
            string xmlPath = string.Empty;
            try
            {
                xmlPath = await Task.Factory.StartNew(() => this.UnzipFile(zipFilePath, destinationPath, fileName)).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Log.Error($"LifeBookCreatorDataService UnzipFileAsync failed: {e.Message}\n{e.StackTrace}");
            }

            return xmlPath;
        }
    }
}
