/*
 * The view model behind the start screen. Its two commands navigate the content region either to a
 * new project, after asking for a title in a dialog, or to the list of existing books. When the
 * view loads, StartFolderMigration runs the migrator; if it has not finished, it subscribes to the
 * migrator's change notifications and shows a progress dialog after a short delay. The session
 * field holds whichever dialog is open on the "SelectionViewDialog" host, so the migration handler
 * can close it once MigrationCompleted turns true.
 */
using LifeBookCreator.Common.BaseClasses;
using LifeBookCreator.Common.Media.MediaObjects;
using LifeBookCreator.Common.Model;
using LifeBookCreator.Common.Popup;
using LifeBookCreator.Infrastructure;
using MaterialDesignThemes.Wpf;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;

namespace LifeBookCreator.Modules.SelectionOverView.ViewModels
{
    public class SelectionViewModel : ViewModelBase
    {
        private readonly ILifeBookCreatorDataService dataService;
        private readonly IFolderMigrator migrator;
        private List<IFolder> lifeBookFolders;
        /// <summary>
        /// Set by the opened callback and cleared by the closed callback of either dialog, so it is
        /// null while no dialog is open and the close in the migration handler then does nothing.
        /// </summary>
        private DialogSession session;
        public SelectionViewModel(RegionManager regionManager,
          ILifeBookCreatorDataService dataService,
          IFolderMigrator migrator) : base(regionManager)
        {
            this.dataService = dataService;
            this.migrator = migrator;

            NewLifeBookCommand = new DelegateCommand(NewLifeBookAsync);
            EditLifeBookCommand = new DelegateCommand(EditLifeBook);
        }
        public DelegateCommand EditLifeBookCommand { get; private set; }
        public List<IFolder> LifeBookFolders
        {
            get { return lifeBookFolders; }
            set { SetProperty(ref lifeBookFolders, value); }
        }
        public DelegateCommand NewLifeBookCommand { get; private set; }
        public override bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance on every navigation to the view.
            return true;
        }
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // CreateDirectory does nothing when the folder already exists, so this is harmless on
            // repeat visits.
            Directory.CreateDirectory(dataService.GetLifeBooksProjectsPath());
        }
        public void StartFolderMigration()
        {
            migrator.StartMigrate();
            // If StartMigrate has already finished, no subscription or dialog is set up.
            if (!migrator.MigrationCompleted)
            {
                migrator.PropertyChanged += Migrator_PropertyChanged;
                ShowMigrationDialogAsync();
            }
        }
        private void EditLifeBook()
        {
            RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri("LifeBooksView", UriKind.Relative));
        }
        private void Migrator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MigrationCompleted" && migrator.MigrationCompleted)
            {
                session?.Close(null);
                // Unsubscribing here keeps the handler from closing later, unrelated dialogs.
                migrator.PropertyChanged -= Migrator_PropertyChanged;
            }
        }
        private async void NewLifeBookAsync()
        {
            // The result is whatever value the dialog was closed with; ConfigureAwait(true)
            // resumes on the UI thread for the navigation below.
            var result = await DialogHost.Show(new TitleWindow(), "SelectionViewDialog", (s, e) => { session = e.Session; }, (s, e) => { session = null; }).ConfigureAwait(true);
            if (result != null)
            {
                NavigationParameters parameters = new NavigationParameters
                {
                    { "ProjectTitle", result.ToString() }
                };
                RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri("CreatorOverView", UriKind.Relative), parameters);
            }
        }
        private async void ShowMigrationDialogAsync()
        {
            await Task.Delay(500);
            IndefiniteLoadingView progressView = new IndefiniteLoadingView();
            // Checked again after the delay so a migration that ended meanwhile shows no dialog.
            if (!migrator.MigrationCompleted)
            {
                // The progress dialog stays open until the migration handler closes it through the
                // session.
                await DialogHost.Show(progressView, "SelectionViewDialog", (s, e) => { session = e.Session; }, (s, e) => { session = null; }).ConfigureAwait(true);
            }
        }
    }
}
