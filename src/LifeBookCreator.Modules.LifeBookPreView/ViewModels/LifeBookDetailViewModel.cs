/*
 * Shows a life book as an animated page-flipping preview and plays the sound and video items on
 * its pages. Prism calls OnNavigatedTo with the book in the navigation parameters, which fills
 * Pages, creates the sound player and wires the media events; OnNavigatedFrom unwires them and
 * clears all state, so the two must stay paired. Starting a video records the clicked page and the
 * size of its host grid, then opens the file; the MediaOpened handler puts the video on the page
 * item, sizes it and starts playback. Turning pages, starting other media or leaving stops
 * whatever is playing, and a sheet change fills in missing video sizes near the shown spread.
 */
using LifeBookCreator.Modules.LifeBookPreView.Properties;
using LifeBookCreator.Common.BaseClasses;
using LifeBookCreator.Common.Media;
using LifeBookCreator.Common.Media.Audio;
using LifeBookCreator.Common.Model;
using LifeBookCreator.Common.Notifications;
using LifeBookCreator.Common.Popup;
using LifeBookCreator.Infrastructure;
using MaterialDesignThemes.Wpf;
using MediaInfoDotNet;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;

namespace LifeBookCreator.Modules.LifeBookPreView.ViewModels
{
    public class LifeBookDetailViewModel : ViewModelBase
    {
        private readonly ILifeBookCreatorDataService dataService;
        private readonly INotificationCenter notifCenter;
        private readonly ISystemVolume volume;

        /// <summary>
        /// Set from the "LifeBookChanged" navigation parameter; when true,
        /// SaveBeforeLeaveRequestAsync asks for confirmation before leaving.
        /// </summary>
        private bool bookChanged;

        /// <summary>
        /// Index of the sheet shown by the book, 0 being the first; HasNextPage and
        /// PreviewPageItemSizes treat each sheet index as covering two pages.
        /// </summary>
        private int currentBookSheetIndex;
        /// <summary>
        /// Page whose video was last started; the media event handlers and StopMedia act on its
        /// first two items, and it stays null until a video starts.
        /// </summary>
        private LifeBookPage currentClickedPage;

        /// <summary>
        /// Size of the grid hosting the clicked video, taken in StartVideoAsync; SetVideoSize fits
        /// the video inside it.
        /// </summary>
        private double maxVideoHeight;
        private double maxVideoWidth;

        /// <summary>
        /// Injected player for videos; its MediaOpened and MediaEnded events are handled only
        /// between OnNavigatedTo and OnNavigatedFrom.
        /// </summary>
        private IMediaPlayer mediaPlayer;

        private WPFMitsuControls.Book mitsuBook;

        private ObservableCollection<LifeBookPage> pages;
        private string projectTitle;
        /// <summary>
        /// Open dialog session, set when the confirmation dialog opens and cleared when it closes;
        /// non-null means a dialog is showing.
        /// </summary>
        private DialogSession session;
        private Lifebook shownLifeBook;
        /// <summary>
        /// Created anew on each OnNavigatedTo with manual loaded and unloaded behaviour, so Play
        /// and Stop can be called from code.
        /// </summary>
        private MediaElement soundPlayer;
        /// <summary>
        /// True only while a started sound is playing; cleared by Sound_Ended and StopMedia.
        /// </summary>
        private bool soundPlaying;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifeBookDetailViewModel"/> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        /// <param name="dataService">The data service.</param>
        /// <param name="volume">The system volume.</param>
        /// <param name="mediaPlayer">The media player.</param>
        /// <param name="notifCenter">The notification center.</param>
        public LifeBookDetailViewModel(RegionManager regionManager, ILifeBookCreatorDataService dataService, ISystemVolume volume, IMediaPlayer mediaPlayer, INotificationCenter notifCenter) : base(regionManager)
        {
            this.dataService = dataService;
            this.volume = volume;
            this.mediaPlayer = mediaPlayer;
            this.notifCenter = notifCenter;

            BackCommand = new DelegateCommand(NavigateBack);
            VolumeUpCommand = new DelegateCommand(VolumeUp);
            VolumeDownCommand = new DelegateCommand(VolumeDown);
            StartSoundCommand = new DelegateCommand<string>(StartSound);
            StartVideoCommand = new DelegateCommand<object[]>(StartVideoAsync);

            // Re-evaluated when the sheet index changes or Pages is replaced, not when pages are
            // added to the collection.
            NextPageCommand = new DelegateCommand(ShowNextPage, HasNextPage);
            NextPageCommand.ObservesProperty(() => CurrentBookSheetIndex);
            NextPageCommand.ObservesProperty(() => Pages);
            PreviousPageCommand = new DelegateCommand(ShowPreviousPage, HasPreviousPage);
            PreviousPageCommand.ObservesProperty(() => CurrentBookSheetIndex);
            StopMediaCommand = new DelegateCommand(StopMedia, () => SoundPlaying || MediaPlayer.IsPlaying);
            StopMediaCommand.ObservesProperty(() => SoundPlaying);
            StopMediaCommand.ObservesProperty(() => MediaPlayer.IsPlaying);
        }

        /// <summary>
        /// Gets the back command.
        /// </summary>
        /// <value>
        /// The back command.
        /// </value>
        public DelegateCommand BackCommand { get; private set; }

        /// <summary>
        /// Gets or sets the current index of the book sheet.
        /// </summary>
        /// <value>
        /// The current index of the book sheet.
        /// </value>
        public int CurrentBookSheetIndex
        {
            get
            {
                return currentBookSheetIndex;
            }

            set
            {
                SetProperty(ref currentBookSheetIndex, value);
            }
        }

        public LifeBookPage CurrentClickedPage
        {
            get
            {
                return currentClickedPage;
            }

            set
            {
                SetProperty(ref currentClickedPage, value);
            }
        }

        /// <summary>
        /// Gets or sets the media player.
        /// </summary>
        /// <value>
        /// The media player.
        /// </value>
        public IMediaPlayer MediaPlayer
        {
            get
            {
                return mediaPlayer;
            }

            private set
            {
                SetProperty(ref mediaPlayer, value);
            }
        }

        /// <summary>
        /// Gets or sets the mitsu book.
        /// </summary>
        /// <value>
        /// The mitsu book.
        /// </value>
        public WPFMitsuControls.Book MitsuBook
        {
            get
            {
                return mitsuBook;
            }

            set
            {
                SetProperty(ref mitsuBook, value);
            }
        }

        /// <summary>
        /// Gets the next page command.
        /// </summary>
        /// <value>
        /// The next page command.
        /// </value>
        public DelegateCommand NextPageCommand { get; private set; }

        /// <summary>
        /// Gets or sets the pages.
        /// </summary>
        /// <value>
        /// The pages.
        /// </value>
        public ObservableCollection<LifeBookPage> Pages
        {
            get
            {
                return pages;
            }

            set
            {
                SetProperty(ref pages, value);
            }
        }

        /// <summary>
        /// Gets the previous page command.
        /// </summary>
        /// <value>
        /// The previous page command.
        /// </value>
        public DelegateCommand PreviousPageCommand { get; private set; }

        /// <summary>
        /// Gets or sets the project title.
        /// </summary>
        /// <value>
        /// The project title.
        /// </value>
        public string ProjectTitle
        {
            get
            {
                return projectTitle;
            }

            set
            {
                SetProperty(ref projectTitle, value);
            }
        }

        /// <summary>
        /// Gets or sets the shown life book.
        /// </summary>
        /// <value>
        /// The shown life book.
        /// </value>
        public Lifebook ShownLifeBook
        {
            get
            {
                return shownLifeBook;
            }

            set
            {
                SetProperty(ref shownLifeBook, value);
            }
        }

        public MediaElement SoundPlayer
        {
            get
            {
                return soundPlayer;
            }

            set
            {
                SetProperty(ref soundPlayer, value);
            }
        }

        public bool SoundPlaying
        {
            get
            {
                return soundPlaying;
            }

            set
            {
                SetProperty(ref soundPlaying, value);
            }
        }

        /// <summary>
        /// StartSoundCommand takes a file path; StartVideoCommand takes the page, the item index
        /// and the host grid, in that order.
        /// </summary>
        public DelegateCommand<string> StartSoundCommand { get; set; }
        public DelegateCommand<object[]> StartVideoCommand { get; set; }
        public DelegateCommand StopMediaCommand { get; set; }

        /// <summary>
        /// Gets the volume down command.
        /// </summary>
        /// <value>
        /// The volume down command.
        /// </value>
        public DelegateCommand VolumeDownCommand { get; private set; }

        /// <summary>
        /// Gets the volume up command.
        /// </summary>
        /// <value>
        /// The volume up command.
        /// </value>
        public DelegateCommand VolumeUpCommand { get; private set; }

        // Checks if the regions target is valid
        public override bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this view model for every navigation to the view;
            // OnNavigatedFrom therefore has to reset its state.
            return true;
        }

        // Executes all necessary functions for leaving the preview
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Handlers are removed before StopMedia runs, and the sheet index is reset after the
            // PropertyChanged handler is gone, so no page sizes are recomputed while leaving.
            MediaPlayer.MediaOpened -= MediaPlayer_MediaOpened;
            MediaPlayer.MediaEnded -= MediaPlayer_MediaEnded;
            SoundPlayer.MediaEnded -= Sound_Ended;
            PropertyChanged -= LifeBookDetailViewModel_PropertyChanged;
            // Stopping media before clearing CurrentClickedPage lets StopMedia remove the video
            // brushes from that page.
            StopMedia();
            CurrentBookSheetIndex = 0;
            CurrentClickedPage = null;
            Pages = null;
            ProjectTitle = null;
            ShownLifeBook = null;
            bookChanged = false;
        }

        // Executes all necessary functions for initializing page display
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            Pages = new ObservableCollection<LifeBookPage>();
            SoundPlayer = new MediaElement { LoadedBehavior = MediaState.Manual, UnloadedBehavior = MediaState.Manual };
            SoundPlayer.MediaEnded += Sound_Ended;
            MediaPlayer.MediaOpened += MediaPlayer_MediaOpened;
            MediaPlayer.MediaEnded += MediaPlayer_MediaEnded;
            PropertyChanged += LifeBookDetailViewModel_PropertyChanged;

            var parameters = navigationContext.Parameters;
            // The title is read only when a book is passed; a "LifeBook" value that is not a
            // Lifebook leaves Pages empty.
            if (parameters.Any(p => p.Key.Equals("LifeBook")))
            {
                if (parameters.Any(p => p.Key.Equals("ProjectTitle")))
                {
                    if (parameters["ProjectTitle"] is string title)
                    {
                        ProjectTitle = title;
                    }
                }

                if (parameters["LifeBook"] is Lifebook currentBook)
                {
                    ShownLifeBook = currentBook;

                    foreach (var page in ShownLifeBook.Page)
                    {
                        Pages.Add(page);
                    }
                }
            }

            if (parameters.Any(p => p.Key.Equals("LifeBookChanged")))
            {
                // The value must be a bool, since it is cast directly.
                bookChanged = (bool)parameters["LifeBookChanged"];
            }

            // The pages are in, so Next and Previous are asked again.
            NextPageCommand.RaiseCanExecuteChanged();
            PreviousPageCommand.RaiseCanExecuteChanged();

            // Called directly because the sheet index has not changed, so the PropertyChanged
            // handler would not run here.
            PreviewPageItemSizes();
        }

        public async Task<bool> SaveBeforeLeaveRequestAsync()
        {
            // A confirmation dialog is already open: the notification under this key is replaced
            // and leaving is refused.
            if (session != null)
            {
                notifCenter.DeleteNotification("CloseDialogMessage");
                notifCenter.Notify("CloseDialogMessage", Category.Error, Strings.NotifyDialogAlreadyOpen);
                return false;
            }

            if (bookChanged)
            {
                var question = new ConfirmationWindow()
                {
                    DataContext = Strings.ExitApplication
                };

                // The opened and closing callbacks track the session so a second request is
                // refused while this dialog shows; the dialog result is taken as the answer
                // whether to leave.
                var exitViewResult = await DialogHost.Show(question, "LifebookPreviewDialog", (s, e) => { session = e.Session; }, (s, e) => { session = null; }).ConfigureAwait(false);

                return (bool)exitViewResult;
            }
            
            // An unchanged book can be left without asking.
            return true;
        }

        /// <summary>
        /// Fits the playing video inside the grid size taken in StartVideoAsync, keeping its aspect
        /// ratio and never enlarging it. With a 600 by 300 area (max ratio 2): an 800 by 800 video
        /// (ratio 1) is height-bound and becomes 300 by 300; a 1200 by 400 video (ratio 3) is
        /// width-bound and becomes 600 by 200; a 200 by 100 video (ratio 2) takes the width branch
        /// and keeps its size.
        /// </summary>
        public void SetVideoSize(int itemPosition)
        {
            double aspectRatio = MediaPlayer.VideoWidth / MediaPlayer.VideoHeight;
            double maxAspectRatio = maxVideoWidth / maxVideoHeight;

            if (aspectRatio < maxAspectRatio)
            {
                if (MediaPlayer.VideoHeight > maxVideoHeight)
                {
                    CurrentClickedPage.Item[itemPosition].Height = maxVideoHeight;
                    CurrentClickedPage.Item[itemPosition].Width = maxVideoHeight * aspectRatio;
                }
                else
                {
                    CurrentClickedPage.Item[itemPosition].Height = MediaPlayer.VideoHeight;
                    CurrentClickedPage.Item[itemPosition].Width = MediaPlayer.VideoWidth;
                }
            }
            else
            {
                if (MediaPlayer.VideoWidth > maxVideoWidth)
                {
                    CurrentClickedPage.Item[itemPosition].Width = maxVideoWidth;
                    CurrentClickedPage.Item[itemPosition].Height = maxVideoWidth / aspectRatio;
                }
                else
                {
                    CurrentClickedPage.Item[itemPosition].Height = MediaPlayer.VideoHeight;
                    CurrentClickedPage.Item[itemPosition].Width = MediaPlayer.VideoWidth;
                }
            }
        }

        /// <summary>
        /// Stops the media and enables start secure func
        /// </summary>
        protected void StartSound(string soundPath)
        {
            // A playing video is stopped before the sound starts.
            if (MediaPlayer.IsPlaying)
            {
                StopMediaCommand.Execute();
            }

            // Missing or empty paths are ignored without any message.
            if (!string.IsNullOrEmpty(soundPath) && File.Exists(soundPath))
            {
                SoundPlayer.Source = new Uri(soundPath);
                SoundPlayer.Play();

                // SoundPlaying is set only if the element reports the Play state after Play is
                // called.
                if (GetSoundState(SoundPlayer) == MediaState.Play)
                {
                    SoundPlaying = true;
                }
            }
        }

        /// <summary>
        /// Stops the media and enables start secure func
        /// </summary>
        protected async void StartVideoAsync(object[] objects)
        {
            // Unlike StartSound, this also checks the sound element's state, so a playing sound is
            // stopped too.
            if (MediaPlayer.IsPlaying || GetSoundState(SoundPlayer) == MediaState.Play)
            {
                await StopMediaCommand.Execute();
            }

            // objects holds the page, the index of its video item and the grid that hosts it; the
            // grid's current size becomes the bound for SetVideoSize.
            var page = (LifeBookPage)objects[0];
            int videoNr = (int)objects[1];

            var grid = objects[2] as Grid;

            maxVideoHeight = grid.ActualHeight;
            maxVideoWidth = grid.ActualWidth;

            // Clears any video shown on the page's first two items before the new one opens.
            page.Item[0].VideoBrush = null;
            if (page.Item.Count() == 2)
            {
                page.Item[1].VideoBrush = null;
            }

            // Set before opening so MediaPlayer_MediaOpened finds the page; the Id tells it which
            // item gets the video.
            CurrentClickedPage = page;
            var loadedMediaObject = await dataService.LoadVideoAsync(page.Item[videoNr].Ref);
            loadedMediaObject.Id = videoNr;

            // triggers Playstart
            MediaPlayer.OpenFile(loadedMediaObject);
        }

        /// <summary>
        /// Volumes the down.
        /// </summary>
        protected void VolumeDown()
        {
            volume.VolumeDown();
        }

        /// <summary>
        /// Volumes the up.
        /// </summary>
        protected void VolumeUp()
        {
            volume.VolumeUp();
        }

        /// <summary>
        /// MediaElement exposes no public playback state, so this reads it from non-public fields
        /// by reflection.
        /// </summary>
        private static MediaState GetSoundState(MediaElement sound)
        {
            var helperField = typeof(MediaElement).GetField("_helper", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            object helperObject = helperField.GetValue(sound);

            var stateField = helperObject.GetType().GetField("_currentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            return (MediaState)stateField.GetValue(helperObject);
        }

        /// <summary>
        /// Determines whether the next page exists
        /// </summary>
        /// <returns>
        ///   <c>true</c> if exists; otherwise, <c>false</c>.
        /// </returns>
        private bool HasNextPage()
        {
            // Evaluating this check, which happens whenever the sheet index changes, also stops
            // any playing media.
            if (SoundPlaying || MediaPlayer.IsPlaying)
            {
                StopMedia();
            }

            // With integer halving, 5 pages give 2, so sheets 0 to 2 exist: index 1 still allows
            // next (2 <= 2), index 2 does not (3 <= 2); null Pages, as after leaving, disables
            // next.
            return Pages != null && CurrentBookSheetIndex + 1 <= Pages.Count() / 2;
        }

        /// <summary>
        /// Determines whether the previous page exists
        /// </summary>
        /// <returns>
        ///   <c>true</c> if exists; otherwise, <c>false</c>.
        /// </returns>
        private bool HasPreviousPage()
        {
            if (SoundPlaying || MediaPlayer.IsPlaying)
            {
                StopMedia();
            }

            // Only sheet 0 has no previous sheet.
            return CurrentBookSheetIndex != 0;
        }

        private void LifeBookDetailViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A sheet change moves the shown spread, so sizes are filled in for the newly visible
            // pages.
            if (e.PropertyName == "CurrentBookSheetIndex")
            {
                PreviewPageItemSizes();
            }
        }

        private void MediaPlayer_MediaEnded(object sender, EventArgs e)
        {
            // After playback ends, the video brushes are removed from the clicked page's first two
            // items.
            MediaPlayer.Stop();

            CurrentClickedPage.Item[0].VideoBrush = null;
            if (CurrentClickedPage.Item.Count() == 2)
            {
                CurrentClickedPage.Item[1].VideoBrush = null;
            }
        }

        private void MediaPlayer_MediaOpened(object sender, EventArgs e)
        {
            var mediaPlayer = (IMediaPlayer)sender;

            // The Id set in StartVideoAsync picks the page item that receives the video drawing
            // before it is sized and played.
            CurrentClickedPage.Item[mediaPlayer.CurrentMediaObject.Id].VideoBrush = MediaPlayer.GetVideoDrawing();

            SetVideoSize(mediaPlayer.CurrentMediaObject.Id);

            MediaPlayer.Play();
            OnPropertyChanged("IsPlaying");
        }

        private void NavigateBack()
        {
            // Leaving through this navigation runs OnNavigatedFrom, which stops media and clears
            // the preview state.
            RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri("CreatorOverView", UriKind.Relative));
        }

        /// <summary>
        /// Sets the preview page item values to default or gets the exact size and resolution from the movierefs.
        /// </summary>
        private void PreviewPageItemSizes()
        {
            // Only pages near the current sheet are checked, so MediaInfo reads stay limited to
            // the shown spread and its neighbours.
            if (Pages != null && Pages.Any())
            {
                // Sheet index 0 gives middle -1 and, in a 6-page book, pages 0 to 2; sheet 2 gives
                // middle 3, first page 1 and last page 5, since 6 is out of range. Each bound
                // falls back one step at a time toward the middle page.
                int indexOfMiddlePage = CurrentBookSheetIndex * 2 - 1;
                int pagesCount = Pages.Count;

                int firstPageIndex = indexOfMiddlePage - 2 >= 0 ? indexOfMiddlePage - 2 : indexOfMiddlePage - 1 >= 0 ? indexOfMiddlePage - 1 : 0;
                int lastPageIndex = indexOfMiddlePage + 3 < pagesCount ? indexOfMiddlePage + 3 : indexOfMiddlePage + 2 < pagesCount ? indexOfMiddlePage + 2 : indexOfMiddlePage + 1 < pagesCount ? indexOfMiddlePage + 1 : indexOfMiddlePage;

                for (int i = firstPageIndex; i <= lastPageIndex; i++)
                {
                    if (Pages[i].Item != null)
                    {
                        foreach (var item in Pages[i].Item)
                        {
                            // Videos with width and height both zero or less get their native size
                            // from the first video stream of the file at Ref; sizes already stored
                            // are kept.
                            if (item.Type == "Video" && item.Width <= 0 && item.Height <= 0)
                            {
                                var file = new MediaFile(item.Ref);
                                var videoStream = file.Video.First();

                                item.Height = videoStream.Height;
                                item.Width = videoStream.Width;
                            }
                        }
                    }
                }
            }
        }

        private void ShowNextPage()
        {
            StopMedia();
            // MitsuBook is set by the view's constructor, so paging needs the view to exist.
            MitsuBook.AnimateToNextPage(true, 2250);
        }

        private void ShowPreviousPage()
        {
            StopMedia();
            MitsuBook.AnimateToPreviousPage(true, 2250);
        }

        /// <summary>
        /// State of the sound media element if stopped enables startsound possibility.
        /// </summary>
        private void Sound_Ended(object sender, System.Windows.RoutedEventArgs e)
        {
            SoundPlaying = false;
        }

        /// <summary>
        /// Stops all media content.
        /// </summary>
        private void StopMedia()
        {
            // The sound is stopped unconditionally and the video only when playing; brushes on the
            // clicked page's first two items are cleared either way.
            SoundPlayer.Stop();
            SoundPlaying = false;

            if (MediaPlayer.IsPlaying)
            {
                MediaPlayer.Stop();
                OnPropertyChanged("IsPlaying");
            }

            if (CurrentClickedPage != null)
            {
                CurrentClickedPage.Item[0].VideoBrush = null;
                if (CurrentClickedPage.Item.Count() == 2)
                {
                    CurrentClickedPage.Item[1].VideoBrush = null;
                }
            }
        }
    }
}
