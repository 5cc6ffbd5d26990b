using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LifeBookCreator.Common.BaseClasses;
using LifeBookCreator.Common.Media.MediaObjects;
using LifeBookCreator.Common.Model;
using LifeBookCreator.Common.Properties;
using LifeBookCreator.Infrastructure;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Regions;

namespace LifeBookCreator.Modules.LifeBooksOverView.ViewModels
{
    /// <summary>
    /// Lists the life book projects, opens one in the creator and imports exported (.plb) or copied (.book) books.
    /// </summary>
    public class LifeBooksViewModel : ViewModelBase
    {
        private readonly ILifeBookCreatorDataService dataService;

        private string errorMessage;

        private List<IFolder> lifeBookFolders;

        public LifeBooksViewModel(RegionManager regionManager, ILifeBookCreatorDataService dataService)
            : base(regionManager)
        {
            this.dataService = dataService;

            this.BackCommand = new DelegateCommand(this.NavigateBack);
            this.ImportCommand = new DelegateCommand(this.ImportLifeBookAsync);
            this.OpenLifeBookCommand = new DelegateCommand<IFolder>(this.OpenLifeBookAsync);
        }

        public DelegateCommand BackCommand { get; private set; }

        public string ErrorMessage
        {
            get { return this.errorMessage; }
            set { this.SetProperty(ref this.errorMessage, value); }
        }

        public DelegateCommand ImportCommand { get; private set; }

        public List<IFolder> LifeBookFolders
        {
            get { return this.lifeBookFolders; }
            set { this.SetProperty(ref this.lifeBookFolders, value); }
        }

        public DelegateCommand<IFolder> OpenLifeBookCommand { get; private set; }

        public override bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.ErrorMessage = null;
            this.LoadLifeBookFolders();
        }

        /// <summary>
        /// Reads the projects again; with none, the error text says so.
        /// </summary>
        private void LoadLifeBookFolders()
        {
            this.LifeBookFolders = this.dataService.GetAllFolders(CancellationToken.None);
            if (!this.LifeBookFolders.Any())
            {
                this.ErrorMessage = Strings.NoLifeBooks;
            }
        }

        /// <summary>
        /// A .plb file is unzipped into the projects folder under the file's name; a .book file comes in with its
        /// folder, under that folder's name, unless a project has that name. An empty path back means the import failed.
        /// </summary>
        private async void ImportLifeBookAsync()
        {
            var dialog = new OpenFileDialog
            {
                Filter = "LifeBook (*.plb, *.book)|*.plb;*.book",
                Title = Strings.Import,
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            var projectsPath = this.dataService.GetLifeBooksProjectsPath();
            string bookPath;
            if (Path.GetExtension(dialog.FileName).Equals(".plb", StringComparison.OrdinalIgnoreCase))
            {
                bookPath = await this.dataService.UnzipFileAsync(dialog.FileName, projectsPath, Path.GetFileNameWithoutExtension(dialog.FileName));
            }
            else
            {
                var folder = new FileInfo(dialog.FileName).Directory;
                var destinationPath = Path.Combine(projectsPath, folder.Name);

                // A taken project name is refused, as for a .plb, before anything is copied.
                bookPath = Directory.Exists(destinationPath) ? string.Empty : await this.dataService.CopyLifeBookFolderAsync(folder.FullName, destinationPath);
            }

            this.ErrorMessage = null;
            this.LoadLifeBookFolders();
            if (string.IsNullOrEmpty(bookPath))
            {
                this.ErrorMessage = Strings.ImportFailed;
            }
        }

        private void NavigateBack()
        {
            this.RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri("SelectionView", UriKind.Relative));
        }

        /// <summary>
        /// Loads the project's .book file and hands the book to the creator, under the project folder's name.
        /// </summary>
        private async void OpenLifeBookAsync(IFolder folder)
        {
            var bookPath = Directory.EnumerateFiles(folder.Path, "*.book").FirstOrDefault();
            var lifeBook = bookPath == null ? null : await this.dataService.CreateLifeBookObjectFromXmlAsync(bookPath, CancellationToken.None);
            if (lifeBook?.Page == null)
            {
                this.ErrorMessage = Strings.OpenFailed;
                return;
            }

            var parameters = new NavigationParameters
            {
                { "LifeBook", lifeBook },
                { "ProjectTitle", folder.Name },
            };
            this.RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri("CreatorOverView", UriKind.Relative), parameters);
        }
    }
}
