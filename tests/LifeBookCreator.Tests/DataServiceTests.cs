/*
 * Tests LifeBookCreatorDataService against real files: saving, loading, exporting to and importing
 * from zip archives, copying project folders, change tracking, the check for missing media and the
 * project list. Each test opens a TempHome, makes its input files with home.File, and gets the
 * projects folder from GetLifeBooksProjectsPath. TextBook and PictureBook build small two-page
 * books in memory, so every test starts from the same page layout and changes only page 1.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LifeBookCreator.Common.Media.Services;
using LifeBookCreator.Common.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LifeBookCreator.Tests
{
    public class DataServiceTests
    {
        /// <summary>
        /// One service per test instance; xUnit makes a new instance for each test, so no state
        /// carries over between tests.
        /// </summary>
        private readonly LifeBookCreatorDataService service = new LifeBookCreatorDataService(new MediaService(new MediaObjectFactory()));

        /// <summary>
        /// Page 0 is a title page with one image item and page 1 a text page holding the given
        /// text, so a test can check the text after a save and a load.
        /// </summary>
        private static Lifebook TextBook(string text = "Hello")
        {
            return new Lifebook
            {
                Title = "Book",
                Page = new[]
                {
                    new LifeBookPage { Template = "TitlePageDataTemplate", Item = new[] { new LifeBookPageItem { Type = "Image" } } },
                    new LifeBookPage { Template = "TextPageDataTemplate", Item = new[] { new LifeBookPageItem { Value = text } } },
                },
            };
        }

        /// <summary>
        /// Swaps page 1 for a one-image page holding the given item and keeps the title page, so
        /// the item's Ref and SoundPath are the only media paths that differ from test to test.
        /// </summary>
        private static Lifebook PictureBook(LifeBookPageItem item)
        {
            var book = TextBook();
            book.Page[1] = new LifeBookPage { Template = "OneImagePageDataTemplate", Item = new[] { item } };
            return book;
        }

        [Fact]
        public async Task SaveWritesTheBookCopiesMediaAsRelativePathsAndRemovesLeftovers()
        {
            using var home = new TempHome();
            var picture = home.File("src/a.jpg");
            var sound = home.File("src/a.mp3");
            var book = PictureBook(new LifeBookPageItem { Type = "Image", HasFile = true, Ref = picture, HasSound = true, SoundPath = sound });
            var projects = this.service.GetLifeBooksProjectsPath();
            // A stray book file already in the target folder, which the save is expected to
            // delete.
            var leftover = home.File(Path.Combine(projects, "P", "old.book"));

            await this.service.SaveLifeBookAsync(book, projects, "P");

            var folder = Path.Combine(projects, "P");
            var saved = File.ReadAllText(Path.Combine(folder, "Book.book"));
            // In the written file the media paths are relative to the project folder, for example
            // src/a.jpg is stored as \Bilder\a.jpg and the sound as \Sounds\a.mp3.
            Assert.Contains(@"Ref=""\Bilder\a.jpg""", saved);
            Assert.Contains(@"SoundPath=""\Sounds\a.mp3""", saved);
            Assert.True(File.Exists(Path.Combine(folder + "\\Bilder", "a.jpg")));
            Assert.True(File.Exists(Path.Combine(folder + "\\Sounds", "a.mp3")));
            Assert.False(File.Exists(leftover));
            // The object in memory is changed too: FolderPath becomes the project folder and each
            // media path becomes absolute, that folder followed by \Bilder\a.jpg.
            Assert.Equal(folder, book.FolderPath);
            Assert.Equal(folder + @"\Bilder\a.jpg", book.Page[1].Item[0].Ref);
            Assert.Equal(folder + @"\Sounds\a.mp3", book.Page[1].Item[0].SoundPath);

            // An image whose Ref names a file that was never created makes the save throw
            // FileNotFoundException.
            var missing = PictureBook(new LifeBookPageItem { Type = "Image", HasFile = true, Ref = Path.Combine(home.Path, "gone.jpg") });
            await Assert.ThrowsAsync<FileNotFoundException>(() => this.service.SaveLifeBookAsync(missing, projects, "P"));
        }

        [Fact]
        public async Task LoadingASavedBookGivesItsPagesAndFolder()
        {
            using var home = new TempHome();
            var projects = this.service.GetLifeBooksProjectsPath();
            await this.service.SaveLifeBookAsync(TextBook("Loaded"), projects, "P");

            var book = await this.service.CreateLifeBookObjectFromXmlAsync(Path.Combine(projects, "P", "Book.book"), CancellationToken.None);

            Assert.Equal("Loaded", book.Page[1].Item[0].Value);
            Assert.Equal(Path.Combine(projects, "P"), book.FolderPath);
        }

        [Fact]
        public async Task ExportZipsTheBookAndRemovesTheTemporaryFolder()
        {
            using var home = new TempHome();
            var zip = Path.Combine(home.Path, "Book.plb");

            // The export is expected to leave an archive with Book.book at its root and no PTemp
            // folder under the projects path.
            await this.service.CreateZipFileAsync(TextBook(), zip, "P");

            using (var archive = ZipFile.OpenRead(zip))
            {
                Assert.Contains(archive.Entries, entry => entry.FullName == "Book.book");
            }

            Assert.False(Directory.Exists(Path.Combine(this.service.GetLifeBooksProjectsPath(), "PTemp")));

            var missing = PictureBook(new LifeBookPageItem { Type = "Image", HasFile = true, Ref = Path.Combine(home.Path, "gone.jpg") });
            // Exporting a book whose image file is missing also throws FileNotFoundException, so a
            // bad book gives no archive.
            await Assert.ThrowsAsync<FileNotFoundException>(() => this.service.CreateZipFileAsync(missing, zip, "Q"));
        }

        /// <summary>
        /// Writes a zip at path holding a single entry under entryName with a minimal Lifebook
        /// element, then returns path so that it can be passed straight to UnzipFileAsync.
        /// </summary>
        private static string Zip(string path, string entryName)
        {
            using var archive = ZipFile.Open(path, ZipArchiveMode.Create);
            using var writer = new StreamWriter(archive.CreateEntry(entryName).Open());
            writer.Write("<Lifebook />");
            return path;
        }

        [Fact]
        public async Task ImportFlattensAWrappingFolderAndRefusesATakenName()
        {
            using var home = new TempHome();
            var projects = this.service.GetLifeBooksProjectsPath();

            // The only entry sits in a folder, Inner/Book.book, yet the returned path is
            // projects\in\Book.book, so the wrapping folder is dropped.
            var path = await this.service.UnzipFileAsync(Zip(Path.Combine(home.Path, "in.plb"), "Inner/Book.book"), projects, "in");

            Assert.Equal(Path.Combine(projects, "in") + @"\Book.book", path);
            Assert.True(File.Exists(Path.Combine(projects, "in", "Book.book")));
            // Importing again under the taken name "in" returns an empty string rather than a
            // path.
            Assert.Equal(string.Empty, await this.service.UnzipFileAsync(Zip(Path.Combine(home.Path, "flat.plb"), "Book.book"), projects, "in"));
        }

        [Fact]
        public async Task CopyingAProjectFolderCopiesItsFilesAndNeedsABookFile()
        {
            using var home = new TempHome();
            home.File("src/Book.book");
            home.File("src/media/a.jpg");
            var target = Path.Combine(home.Path, "target");

            // Copies every file with its subfolders and returns the path of the book file in the
            // target folder.
            var path = await this.service.CopyLifeBookFolderAsync(Path.Combine(home.Path, "src"), target);

            Assert.Equal(Path.Combine(target, "Book.book"), path);
            Assert.True(File.Exists(Path.Combine(target, "media", "a.jpg")));
            // A source folder without a book file, here the media folder, gives an empty string.
            Assert.Equal(string.Empty, await this.service.CopyLifeBookFolderAsync(Path.Combine(home.Path, "src", "media"), Path.Combine(home.Path, "other")));
        }

        [Fact]
        public async Task ABookIsChangedUntilSavedAndAgainAfterAnEdit()
        {
            using var home = new TempHome();
            var book = PictureBook(new LifeBookPageItem { Type = "Image", HasFile = true, Ref = home.File("src/a.jpg") });
            // A book that was never saved counts as changed; a save clears that, and editing one
            // item's Value marks it changed again.
            Assert.True(this.service.CheckLifebookChanged(book));

            await this.service.SaveLifeBookAsync(book, this.service.GetLifeBooksProjectsPath(), "P");
            Assert.False(this.service.CheckLifebookChanged(book));

            book.Page[1].Item[0].Value = "Edited";
            Assert.True(this.service.CheckLifebookChanged(book));
        }

        [Fact]
        public void AMissingPictureSoundOrCoverIsFound()
        {
            using var home = new TempHome();
            var present = home.File("a.jpg");
            var item = new LifeBookPageItem { Type = "Image", HasFile = true, Ref = present, HasSound = true, SoundPath = present };
            var book = PictureBook(item);
            // Each step breaks one path at a time: first the sound, then the picture, then the
            // cover, which only counts once HasTitleImage is true.
            Assert.True(this.service.CheckIfAllFilesExist(book));

            item.SoundPath = Path.Combine(home.Path, "missing.mp3");
            Assert.False(this.service.CheckIfAllFilesExist(book));

            item.SoundPath = present;
            item.Ref = Path.Combine(home.Path, "missing.jpg");
            Assert.False(this.service.CheckIfAllFilesExist(book));

            item.Ref = present;
            book.HasTitleImage = true;
            book.CoverPath = Path.Combine(home.Path, "missing-cover.jpg");
            Assert.False(this.service.CheckIfAllFilesExist(book));
        }

        [Fact]
        public void TheProjectsListHoldsOnlyFoldersWithABookFile()
        {
            using var home = new TempHome();
            var projects = this.service.GetLifeBooksProjectsPath();
            home.File(Path.Combine(projects, "A", "A.book"));
            home.File(Path.Combine(projects, "B", "notes.txt"));

            // Folder B holds only a text file, so just A is listed, with its folder name and full
            // path.
            var folders = this.service.GetAllFolders(CancellationToken.None);

            var folder = Assert.Single(folders);
            Assert.Equal("A", folder.Name);
            Assert.Equal(Path.Combine(projects, "A"), folder.Path);
        }
    }
}
