/*
 * Backs the lifebook editor: it holds one book's pages in an observable list and exposes commands
 * for adding, deleting, ordering and templating pages and for placing images, videos and sounds on
 * them. Before saving, copying, exporting or previewing, that list is copied back into the book's
 * page array. Navigation either builds a new book with a title page or loads a passed one, and the
 * instance is reused, so its state survives a trip to the preview until Back or Delete clears
 * Pages. Dialogs share one dialog host whose open session is tracked, and the shown sheet index
 * drives reading video sizes for nearby pages.
 */
namespace LifeBookCreator.Modules.CreatorView.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media.Imaging;
	using System.Windows.Threading;
	using LifeBookCreator.Common.BaseClasses;
	using LifeBookCreator.Common.Helper;
	using LifeBookCreator.Common.Model;
	using LifeBookCreator.Common.Notifications;
	using LifeBookCreator.Common.Popup;
	using LifeBookCreator.Infrastructure;
	using MaterialDesignThemes.Wpf;
	using MediaInfoDotNet;
	using Microsoft.Win32;
	using Prism.Commands;
	using Prism.Regions;
	using WPFMitsuControls;

    public class CreatorOverViewModel : ViewModelBase
	{
		private readonly ILifeBookCreatorDataService dataService;

		/// <summary>
		/// Captured in the constructor from the constructing thread. Dialog continuations use
		/// ConfigureAwait(false) and may resume elsewhere, so navigation and page removal are
		/// posted back through it.
		/// </summary>
		private readonly Dispatcher dispatcher;

		private readonly INotificationCenter notifCenter;

		/// <summary>
		/// Sheet 0 shows the title page and sheet n shows pages 2n-1 and 2n, which is the layout
		/// HasNextPage, AddNewPage and PreviewPageItemSizes compute with.
		/// </summary>
		private int currentBookSheetIndex;

		private Lifebook currentLifeBook;

		private bool isDeletable;

		private double itemMaxHeight;

		private double itemMaxWidth;

		/// <summary>
		/// ShowNextPage and ShowPreviousPage call its animation methods directly, so it must be set
		/// before either page-turn command runs.
		/// </summary>
		private Book mitsuBook;

		private ObservableCollection<LifeBookPage> pages;

		/// <summary>
		/// Set by adding or deleting a page and by deleting the book, and cleared only after a
		/// successful save. Together with the data service's change check it decides whether
		/// leaving asks for confirmation.
		/// </summary>
		private bool pagesChanged;

		private string projectTitle;

		/// <summary>
		/// Assigned by each dialog's open callback and reset by its close callback, so a non-null
		/// value means a dialog is open. SaveBeforeLeaveRequestAsync refuses navigation while it is
		/// set.
		/// </summary>
		private DialogSession session;

		/// <summary>
		/// Handed unchanged to the template selection window; nothing here fills it.
		/// </summary>
		private List<string> templates;

		/// <summary>
		/// Initializes a new instance of the <see cref="CreatorOverViewModel"/> class.
		/// </summary>
		public CreatorOverViewModel(RegionManager regionManager, ILifeBookCreatorDataService dataService, INotificationCenter notifCenter)
			: base(regionManager)
		{
			this.dataService = dataService;
			this.notifCenter = notifCenter;

			// The dispatcher of the thread that runs the constructor.
			this.dispatcher = Dispatcher.CurrentDispatcher;

			this.BackCommand = new DelegateCommand(this.BackToMenuAsync);
			this.SaveCommand = new DelegateCommand(this.SaveLifeBookAsync);
			this.SaveCopyCommand = new DelegateCommand(this.CreateCopyAsync);
			this.DeleteCommand = new DelegateCommand(this.DeleteLifeBookAsync);
			this.ExportCommand = new DelegateCommand(this.ExportLifeBookAsync);
			this.PreViewCommand = new DelegateCommand(this.GoToPreView);
			this.AddPageCommand = new DelegateCommand(this.AddNewPage);

			this.CompressImageCommand = new DelegateCommand<object[]>(this.CompressImage);
			// The can-execute check also writes the item's IsMaxSize flag, so each re-query
			// updates that flag as a side effect.
			this.ExpandImageCommand = new DelegateCommand<object[]>(this.ExpandImage, CanExpandImage);
			this.RotateCommand = new DelegateCommand<object[]>(RotateImage);
			this.SearchFileCommand = new DelegateCommand<object[]>(this.SearchFileAsync);
			this.RemoveSoundCommand = new DelegateCommand<object[]>(RemoveSound);
			this.RemoveTitleImageCommand = new DelegateCommand<object[]>(this.RemoveTitleImage);

			this.DeletePageCommand = new DelegateCommand<object>(this.DeletePageAsync);
			this.SelectPagePositionCommand = new DelegateCommand<object>(this.SelectPagePositionAsync);
			this.ChooseTemplateCommand = new DelegateCommand<object>(this.ChooseTemplateAsync);

			// Prism re-queries HasNextPage only when these properties raise a change. Adding or
			// removing a page does not replace the Pages collection, so that alone does not
			// trigger a re-query.
			this.NextPageCommand = new DelegateCommand(this.ShowNextPage, this.HasNextPage)
				.ObservesProperty(() => this.CurrentBookSheetIndex)
				.ObservesProperty(() => this.CurrentLifeBook)
				.ObservesProperty(() => this.Pages);

			this.PreviousPageCommand = new DelegateCommand(this.ShowPreviousPage, this.HasPreviousPage)
				.ObservesProperty(() => this.CurrentBookSheetIndex)
				.ObservesProperty(() => this.Pages);
		}

		public DelegateCommand AddPageCommand { get; private set; }

		public DelegateCommand BackCommand { get; private set; }

		public DelegateCommand<object> ChooseTemplateCommand { get; private set; }

		public DelegateCommand<object[]> CompressImageCommand { get; private set; }

		/// <summary>
		/// While the view is navigated to, each change also runs PreviewPageItemSizes through the
		/// PropertyChanged handler.
		/// </summary>
		public int CurrentBookSheetIndex
		{
			get
			{
				return this.currentBookSheetIndex;
			}

			set
			{
				this.SetProperty(ref this.currentBookSheetIndex, value);
			}
		}

		public Lifebook CurrentLifeBook
		{
			get
			{
				return this.currentLifeBook;
			}

			set
			{
				this.SetProperty(ref this.currentLifeBook, value);
			}
		}

		public DelegateCommand DeleteCommand { get; private set; }

		public DelegateCommand<object> DeletePageCommand { get; private set; }

		public DelegateCommand<object[]> ExpandImageCommand { get; private set; }

		public DelegateCommand ExportCommand { get; private set; }

		/// <summary>
		/// False for a new book until its first successful save. BackToMenuAsync also uses it to
		/// pick the target view: LifeBooksView when true, SelectionView when false.
		/// </summary>
		public bool IsDeletable
		{
			get
			{
				return this.isDeletable;
			}

			set
			{
				this.SetProperty(ref this.isDeletable, value);
			}
		}

		/// <summary>
		/// The last measured size of an item's container. CompressImage and ExpandImage take it
		/// from the image's Canvas, SearchFileAsync from the passed Grid; all percent sizes and
		/// centring offsets divide by it.
		/// </summary>
		public double ItemMaxHeight
		{
			get
			{
				return this.itemMaxHeight;
			}

			set
			{
				this.SetProperty(ref this.itemMaxHeight, value);
			}
		}

		public double ItemMaxWidth
		{
			get
			{
				return this.itemMaxWidth;
			}

			set
			{
				this.SetProperty(ref this.itemMaxWidth, value);
			}
		}

		public Book MitsuBook
		{
			get
			{
				return this.mitsuBook;
			}

			set
			{
				this.SetProperty(ref this.mitsuBook, value);
			}
		}

		/// <summary>
		/// False after a fresh load in OnNavigatedTo and true once BackToMenuAsync has requested
		/// navigation.
		/// </summary>
		public bool NavigatingToMenu { get; private set; }

		public DelegateCommand NextPageCommand { get; private set; }

		public ObservableCollection<LifeBookPage> Pages
		{
			get
			{
				return this.pages;
			}

			set
			{
				this.SetProperty(ref this.pages, value);
			}
		}

		public DelegateCommand PreViewCommand { get; private set; }

		public DelegateCommand PreviousPageCommand { get; private set; }

		public string ProjectTitle
		{
			get
			{
				return this.projectTitle;
			}

			set
			{
				this.SetProperty(ref this.projectTitle, value);
			}
		}

		public DelegateCommand<object[]> RemoveSoundCommand { get; private set; }

		public DelegateCommand<object[]> RemoveTitleImageCommand { get; private set; }

		public DelegateCommand<object[]> RotateCommand { get; private set; }

		public DelegateCommand SaveCommand { get; private set; }

		public DelegateCommand SaveCopyCommand { get; private set; }

		public DelegateCommand<object[]> SearchFileCommand { get; private set; }

		public DelegateCommand<object> SelectPagePositionCommand { get; private set; }

		public List<string> Templates
		{
			get
			{
				return this.templates;
			}

			set
			{
				this.SetProperty(ref this.templates, value);
			}
		}

		/// <summary>
		/// Retrieves the previous values and sets them in the lifebook items.
		/// </summary>
		/// <param name="page">The current lifebook page.</param>
		/// <param name="itemPosition">The position of the item.</param>
		/// <param name="leftProp">The left distance.</param>
		/// <param name="topProp">The top distance.</param>
		/// <param name="leftDistanceInPercent">The left distance in percent.</param>
		/// <param name="topDistanceInPercent">The top distance in percent.</param>
		public static void SetImagePosition(LifeBookPage page, int itemPosition, object leftProp, object topProp, double leftDistanceInPercent, double topDistanceInPercent)
		{
			// The position arguments must hold boxed doubles; the unboxing cast throws
			// InvalidCastException for any other boxed type, such as an int.
			page.Item[itemPosition].LeftDistance = (double)leftProp;
			page.Item[itemPosition].TopDistance = (double)topProp;
			page.Item[itemPosition].LeftDistanceInPercent = leftDistanceInPercent;
			page.Item[itemPosition].TopDistanceInPercent = topDistanceInPercent;
		}

		/// <inheritdoc/>
		public override bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Returning true makes Prism reuse this instance on every navigation to the view,
			// which is why OnNavigatedTo keeps existing state when Pages is set.
			return true;
		}

		/// <inheritdoc/>
		public override void OnNavigatedFrom(NavigationContext navigationContext)
		{
			// Pairs with the subscription in OnNavigatedTo so that returning to the view never
			// adds a second handler.
			this.PropertyChanged -= this.CreatorOverViewModel_PropertyChanged;
		}

		/// <inheritdoc/>
		public override void OnNavigatedTo(NavigationContext navigationContext)
		{
			// This is unsubscribed in OnNavigatedFrom, so each visit, a return from the preview
			// too, subscribes once.
			this.PropertyChanged += this.CreatorOverViewModel_PropertyChanged;

			// Pages is non-null when coming back, for example from the preview, so the book being
			// edited is kept as it is. Back and Delete set Pages to null, which makes the next
			// visit load afresh.
			if (this.Pages != null)
			{
				return;
			}

			// Each book starts on its first sheet.
			this.CurrentBookSheetIndex = 0;

			this.Pages = new ObservableCollection<LifeBookPage>();

			this.NavigatingToMenu = false;

			var navigationParameters = navigationContext.Parameters;

			// A parameter that is not a string leaves the previous title in place.
			if (navigationParameters.Any(p => p.Key.Equals("ProjectTitle")))
			{
				if (navigationParameters["ProjectTitle"] is string naviProjectTitle)
				{
					this.ProjectTitle = naviProjectTitle;
				}
			}

			// With no book passed, a new one gets a single title page holding one image item.
			// Title is read from ProjectTitle, so the title parameter has to be applied first.
			if (!navigationParameters.Any(p => p.Key.Equals("LifeBook")))
			{
				this.CurrentLifeBook = new Lifebook()
				{
					Page = new LifeBookPage[1],
					Title = this.ProjectTitle,
					HasTitleImage = false,
				};

				var page = new LifeBookPage
				{
					Template = "TitlePageDataTemplate",
					Item = new LifeBookPageItem[1],
				};

				page.Item[0] = new LifeBookPageItem { Type = "Image" };
				this.CurrentLifeBook.Page[0] = page;

				this.Pages.Add(page);
				// Nothing has been saved yet, so the book cannot be deleted and Back returns to
				// the selection view.
				this.IsDeletable = false;
			}
			else
			{
				if (navigationParameters["LifeBook"] is Lifebook currentLifeBook)
				{
					this.CurrentLifeBook = currentLifeBook;

					foreach (var page in this.CurrentLifeBook.Page)
					{
						// Pages added by AddNewPage have no items until a template is chosen, so
						// Item may be null.
						if (page.Item != null)
						{
							foreach (var item in page.Item)
							{
								if (item.Type == "Image")
								{
									// Only image items that already have a file get a bitmap
									// loaded from Ref; video sizes are read later by
									// PreviewPageItemSizes.
									if (item.HasFile)
									{
										item.BitmapImage = this.dataService.CreateBitmapImage(item.Ref);
									}
								}
							}
						}

						this.Pages.Add(page);
					}
				}

				// Reads video sizes for the pages around sheet 0, since the index was just reset.
				this.PreviewPageItemSizes();

				this.IsDeletable = true;

				// Missing media only raises an info notification, and loading continues with the
				// book as it is.
				if (!this.dataService.CheckIfAllFilesExist(this.CurrentLifeBook))
				{
					this.notifCenter.Notify("MissingFiles", Category.Info, Properties.Strings.ErrorMissingFiles);
				}
			}

			// The pages are in, so Next and Previous are asked again.
			this.NextPageCommand.RaiseCanExecuteChanged();
			this.PreviousPageCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Returns whether navigation away may proceed. It returns false while a dialog is open,
		/// true when nothing changed, and otherwise the answer from a confirmation dialog.
		/// </summary>
		public async Task<bool> SaveBeforeLeaveRequestAsync()
		{
			if (this.session != null)
			{
				// If session is open, prevent navigation
				this.notifCenter.DeleteNotification("CloseDialogMessage");
				// The old notification is removed first so repeated attempts show the message only
				// once.
				this.notifCenter.Notify("CloseDialogMessage", Category.Info, Properties.Strings.NotifyDialogAlreadyOpen);
				return false;
			}

			// If anything changed, ask before navigating away
			if (this.pagesChanged || this.dataService.CheckLifebookChanged(this.CurrentLifeBook))
			{
				var confirmationWindow = new ConfirmationWindow
				{
					DataContext = Properties.Strings.ExitApplication,
				};

				// Open dialog
				var result = await DialogHost.Show(confirmationWindow, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

				// Navigate only if ok was clicked in dialog
				return (bool)result;
			}

			// Nothing changed => navigate
			return true;
		}

		/// <summary>
		/// Takes the same arguments as ExpandImage: page, item index, and an Image whose parent is
		/// a Canvas. Expanding is refused once either stored dimension reaches the canvas; for
		/// example, a height of 300 in a canvas 300 high gives false and sets IsMaxSize.
		/// </summary>
		private static bool CanExpandImage(object[] arg)
		{
			var page = (LifeBookPage)arg[0];

			var itemPosition = (int)arg[1];

			var img = (Image)arg[2];

			var border = (Canvas)img.Parent;

			if (page.Item[itemPosition].Height >= border.ActualHeight || page.Item[itemPosition].Width >= border.ActualWidth)
			{
				page.Item[itemPosition].IsMaxSize = true;
				return false;
			}

			page.Item[itemPosition].IsMaxSize = false;

			return true;
		}

		/// <summary>
		/// Only the sound is detached; the item's image or video and its Ref stay as they are.
		/// </summary>
		private static void RemoveSound(object[] objects)
		{
			var page = (LifeBookPage)objects[0];
			var itemPosition = (int)objects[1];

			page.Item[itemPosition].SoundPath = null;
			page.Item[itemPosition].HasSound = false;
		}

		/// <summary>
		/// objects[3] is the step in degrees. A single correction keeps the result within 0 to 359
		/// for steps of at most 360: 270 + 90 gives 360 and becomes 0, and 0 - 90 gives -90 and
		/// becomes 270.
		/// </summary>
		private static void RotateImage(object[] objects)
		{
			var page = (LifeBookPage)objects[0];
			var itemPosition = (int)objects[1];
			var img = (Image)objects[2];
			var value = (int)objects[3];

			var rotation = page.Item[itemPosition].Rotation;
			rotation += value;

			if (rotation >= 360)
			{
				rotation -= 360;
			}
			else if (rotation < 0)
			{
				rotation += 360;
			}

			// The transform is applied directly to the shown image, and the angle is stored on the
			// item so it is kept with the book.
			img.RenderTransform = new System.Windows.Media.RotateTransform(rotation);
			page.Item[itemPosition].Rotation = rotation;
		}

		private void AddNewPage()
		{
			// The Id is the count before adding, which is the new page's index in Pages.
			// DeletePage relies on Ids matching positions.
			var page = new LifeBookPage()
			{
				Id = this.Pages.Count.ToString(),
				Template = "EmptyPageDataTemplate",
			};

			this.pagesChanged = true;

			this.Pages.Add(page);

			// If this is the second page, show it.
			if (this.Pages.Count == 2 || this.CurrentBookSheetIndex * 2 == this.Pages.Count - 2)
			{
				this.ShowNextPage();
			}
		}

		/// <summary>
		/// Asks for confirmation only when something changed. Only an explicit false result stops
		/// it; any other result, null included, goes on to navigate.
		/// </summary>
		private async void BackToMenuAsync()
		{
			if (this.pagesChanged || this.dataService.CheckLifebookChanged(this.CurrentLifeBook))
			{
				var confirmationWindow = new ConfirmationWindow
				{
					DataContext = Properties.Strings.LeavePage,
				};

				// Open dialog
				var result = await DialogHost.Show(confirmationWindow, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

				// Navigate only if ok was clicked in dialog
				if (Equals(result, false))
				{
					// Cancel was hit, go no further.
					return;
				}
			}

			// The await above uses ConfigureAwait(false), so the navigation request is posted to
			// the captured dispatcher instead of running on whatever thread resumed.
			await this.dispatcher.BeginInvoke((Action)(() =>
			{
				this.RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri(this.IsDeletable ? "LifeBooksView" : "SelectionView", UriKind.Relative));
			}));

			this.NavigatingToMenu = true;

			// Clearing these makes the next OnNavigatedTo build or load a book rather than keep
			// this one.
			this.Pages = null;
			this.CurrentLifeBook = null;
		}

		/// <summary>
		/// A null result means cancel and the same template means no change; both leave the page
		/// alone. Otherwise the page's items are replaced by fresh empty ones, dropping any media
		/// already placed.
		/// </summary>
		private async void ChooseTemplateAsync(object pageObject)
		{
			var page = (LifeBookPage)pageObject;

			var windowViewModel = new TemplateSelectionWindowViewModel(this.Templates, page.Template);

			var window = new TemplateSelectionWindow(windowViewModel);

			var result = await DialogHost.Show(window, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

			if (!Equals(result, null) && !Equals(result, page.Template))
			{
				// The dialog continuation may resume off the UI thread, so the page is changed on
				// the UI dispatcher.
				DispatcherHelper.UIDispatcher.Invoke(() =>
				{
					var templateName = result.ToString();

					// The item count follows the name: text and single image or video templates
					// get 1, Two get 2, Three get 3 and Four get 4. A name not listed changes
					// nothing.
					switch (templateName)
					{
						case "TextPageDataTemplate":
							{
								page.Template = "TextPageDataTemplate";
								page.Item = new LifeBookPageItem[1];

								page.Item[0] = new LifeBookPageItem();
							}

							break;
						case "OneImagePageDataTemplate":
							{
								page.Template = "OneImagePageDataTemplate";
								page.Item = new LifeBookPageItem[1];

								page.Item[0] = new LifeBookPageItem();
							}

							break;
						case "OneImageWithTitlePageDataTemplate":
							{
								page.Template = "OneImageWithTitlePageDataTemplate";
								page.Item = new LifeBookPageItem[1];

								page.Item[0] = new LifeBookPageItem();
							}

							break;
						case "OneVideoPageDataTemplate":
							{
								page.Template = "OneVideoPageDataTemplate";
								page.Item = new LifeBookPageItem[1];

								page.Item[0] = new LifeBookPageItem();
							}

							break;
						case "OneVideoWithTitlePageDataTemplate":
							{
								page.Template = "OneVideoWithTitlePageDataTemplate";
								page.Item = new LifeBookPageItem[1];

								page.Item[0] = new LifeBookPageItem();
							}

							break;
						case "TwoImagesPageDataTemplate":
							{
								page.Template = "TwoImagesPageDataTemplate";
								page.Item = new LifeBookPageItem[2];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
							}

							break;
						case "TwoImagesWithTitlesPageDataTemplate":
							{
								page.Template = "TwoImagesWithTitlesPageDataTemplate";
								page.Item = new LifeBookPageItem[2];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
							}

							break;
						case "TwoVideosPageDataTemplate":
							{
								page.Template = "TwoVideosPageDataTemplate";
								page.Item = new LifeBookPageItem[2];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
							}

							break;
						case "TwoVideosWithTitlesPageDataTemplate":
							{
								page.Template = "TwoVideosWithTitlesPageDataTemplate";
								page.Item = new LifeBookPageItem[2];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
							}

							break;
						case "ThreeImagesPageDataTemplate":
							{
								page.Template = "ThreeImagesPageDataTemplate";
								page.Item = new LifeBookPageItem[3];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
								page.Item[2] = new LifeBookPageItem();
							}

							break;
						case "ThreeImagesWithTitlesPageDataTemplate":
							{
								page.Template = "ThreeImagesWithTitlesPageDataTemplate";
								page.Item = new LifeBookPageItem[3];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
								page.Item[2] = new LifeBookPageItem();
							}

							break;
						case "FourImagesPageDataTemplate":
							{
								page.Template = "FourImagesPageDataTemplate";
								page.Item = new LifeBookPageItem[4];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
								page.Item[2] = new LifeBookPageItem();
								page.Item[3] = new LifeBookPageItem();
							}

							break;
						case "FourImagesWithTitlesPageDataTemplate":
							{
								page.Template = "FourImagesWithTitlesPageDataTemplate";
								page.Item = new LifeBookPageItem[4];

								page.Item[0] = new LifeBookPageItem();
								page.Item[1] = new LifeBookPageItem();
								page.Item[2] = new LifeBookPageItem();
								page.Item[3] = new LifeBookPageItem();
							}

							break;
					}
				});
			}
		}

		/// <summary>
		/// Shrinks the rendered size by 10 units per side and stores it both absolutely and as a
		/// percent of the container. For example, a 200x150 image in a 400x300 canvas becomes
		/// 190x140, that is 47.5 % of the width and about 46.7 % of the height.
		/// </summary>
		private void CompressImage(object[] objects)
		{
			var page = (LifeBookPage)objects[0];
			var itemPosition = (int)objects[1];
			var img = (Image)objects[2];

			var border = (Canvas)img.Parent;
			this.ItemMaxHeight = border.ActualHeight;
			this.ItemMaxWidth = border.ActualWidth;

			var height = img.ActualHeight;
			var width = img.ActualWidth;

			// Compress by 10px.
			height -= 10;
			width -= 10;

			var heightPercent = (height / this.ItemMaxHeight) * 100;
			var widthPercent = (width / this.ItemMaxWidth) * 100;

			page.Item[itemPosition].HeightInPercent = heightPercent;
			page.Item[itemPosition].WidthInPercent = widthPercent;
			page.Item[itemPosition].Height = height;
			page.Item[itemPosition].Width = width;

			// Re-running CanExpandImage clears IsMaxSize once the item is smaller than the canvas
			// again.
			this.ExpandImageCommand.RaiseCanExecuteChanged();

			// IsMinSize is only set here; ExpandImage and a newly chosen image clear it.
			if (height < 100 || width < 100)
			{
				page.Item[itemPosition].IsMinSize = true;
			}
		}

		/// <summary>
		/// Saves the book under a path the user picks. Unlike SaveLifeBookAsync, it leaves the
		/// unsaved-change flag and IsDeletable as they were.
		/// </summary>
		private async void CreateCopyAsync()
		{
			var saveFileDialog = new SaveFileDialog
			{
				Filter = "Lifebook File(.book)|*.book",
				Title = Properties.Strings.SaveLifeBook,
				FileName = this.ProjectTitle,
			};

			if (saveFileDialog.ShowDialog() == true)
			{
				this.CurrentLifeBook.Page = new LifeBookPage[this.Pages.Count];
				this.Pages.CopyTo(this.CurrentLifeBook.Page, 0);

				string folderpath;

				// FileSelected overrides old selected one when it sits in a book's folder, which holds
				// the media folders every save makes. The save then rewrites that folder in place and
				// removes what the book no longer holds; a file in any other folder gets a new folder.
				var folderOfFile = Path.GetDirectoryName(saveFileDialog.FileName);
				if (File.Exists(saveFileDialog.FileName) && new[] { "Bilder", "Videos", "Sounds" }.All(name => Directory.Exists(Path.Combine(folderOfFile, name))))
				{
					// Parent takes the current path one layer up.
					folderpath = new DirectoryInfo(saveFileDialog.FileName).Parent.FullName;
					// The existing book file is removed before the save writes into the same
					// folder.
					File.Delete(saveFileDialog.FileName);
				}
				else
				{
					// Otherwise the chosen file name without its extension becomes the new folder;
					// for example, a chosen Book.book in folder x gives folder x\Book.
					folderpath = Path.ChangeExtension(saveFileDialog.FileName, null);
				}

				var popup = new SavingWindow(this.dataService.SaveLifeBookAsync(this.CurrentLifeBook, folderpath, string.Empty))
				{
					PopupText = Properties.Strings.SavingLifeBook,
				};

				// Open dialog
				var result = await DialogHost.Show(popup, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

				if (Equals(result, true))
				{
					this.notifCenter.Notify("CopySaved", Category.Info, Properties.Strings.LifebookCopyWasSaved);
				}
			}
		}

		/// <summary>
		/// Moving to another sheet reads the sizes of videos near it that have not been measured
		/// yet.
		/// </summary>
		private void CreatorOverViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(this.CurrentBookSheetIndex))
			{
				this.PreviewPageItemSizes();
			}
		}

		private async void DeleteLifeBookAsync()
		{
			var confirmationWindow = new ConfirmationWindow
			{
				DataContext = Properties.Strings.DeleteLifeBook,
			};

			// Open dialog
			var result = await DialogHost.Show(confirmationWindow, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

			if (Equals(result, true))
			{
				this.pagesChanged = true;
				// Removes the book's folder with all its contents before leaving for the selection
				// view.
				Directory.Delete(this.CurrentLifeBook.FolderPath, true);
				this.notifCenter.Notify("Deleted", Category.Info, Properties.Strings.LifebookWasDeleted);

				await this.dispatcher.BeginInvoke((Action)(() =>
				{
					this.RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri("SelectionView", UriKind.Relative));
				}));

				// Cleared so that a later visit starts over instead of showing the deleted book.
				this.Pages = null;
				this.CurrentLifeBook = null;
			}
		}

		/// <summary>
		/// Uses the page's Id as its index in Pages. The removal is posted to the dispatcher, while
		/// the Ids are renumbered right away over the not-yet-shortened list. For example, with Ids
		/// 0 to 4, deleting 2 turns 3 into 2 and 4 into 3, and the page at index 2 is then removed.
		/// </summary>
		private void DeletePage(LifeBookPage page)
		{
			var deletedID = int.Parse(page.Id);

			this.dispatcher.BeginInvoke((Action)(() => this.Pages.RemoveAt(deletedID)));

			this.pagesChanged = true;

			foreach (var otherPage in this.Pages)
			{
				// Pages without an Id are left unnumbered.
				if (otherPage.Id != null)
				{
					var id = int.Parse(otherPage.Id);

					// All Pages after the deleted one need to get an ID number one lower.
					if (id > deletedID)
					{
						id--;
						otherPage.Id = id.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Deletes only after the user confirms with a true result.
		/// </summary>
		private async void DeletePageAsync(object pageObject)
		{
			var page = (LifeBookPage)pageObject;

			var confirmationWindow = new ConfirmationWindow
			{
				DataContext = Properties.Strings.DeletePage,
			};

			// Open dialog
			var result = await DialogHost.Show(confirmationWindow, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

			if (Equals(result, true))
			{
				this.DeletePage(page);
			}
		}

		/// <summary>
		/// Grows the rendered size by 10 units per side, the reverse of CompressImage. For example,
		/// a 390x290 image in a 400x300 canvas becomes 400x300, 100 %, and IsMaxSize is set.
		/// </summary>
		private void ExpandImage(object[] objects)
		{
			var page = (LifeBookPage)objects[0];
			var itemPosition = (int)objects[1];
			var img = (Image)objects[2];

			// Set ItemMaxHeight and ItemMaxWidth.
			var border = (Canvas)img.Parent;
			this.ItemMaxHeight = border.ActualHeight;
			this.ItemMaxWidth = border.ActualWidth;

			var height = img.ActualHeight;
			var width = img.ActualWidth;

			// Expand by 10px.
			height += 10;
			width += 10;

			var heightPercent = (height / this.ItemMaxHeight) * 100;
			var widthPercent = (width / this.ItemMaxWidth) * 100;

			page.Item[itemPosition].HeightInPercent = heightPercent;
			page.Item[itemPosition].WidthInPercent = widthPercent;
			page.Item[itemPosition].Height = height;
			page.Item[itemPosition].Width = width;

			page.Item[itemPosition].IsMinSize = false;

			if (height >= this.ItemMaxHeight || width >= this.ItemMaxWidth)
			{
				page.Item[itemPosition].IsMaxSize = true;
			}
		}

		/// <summary>
		/// Writes the current pages and the project title into a single .plb archive at the chosen
		/// path; the book's own folder is not changed.
		/// </summary>
		private async void ExportLifeBookAsync()
		{
			var saveFileDialog = new SaveFileDialog
			{
				Filter = "LifeBook Zip File (.plb)|*.plb",
				Title = Properties.Strings.SaveLifeBook,
				FileName = this.ProjectTitle,
			};

			if (saveFileDialog.ShowDialog() == true)
			{
				this.CurrentLifeBook.Page = new LifeBookPage[this.Pages.Count];
				this.Pages.CopyTo(this.CurrentLifeBook.Page, 0);

				var popup = new SavingWindow(this.dataService.CreateZipFileAsync(this.CurrentLifeBook, saveFileDialog.FileName, this.ProjectTitle))
				{
					PopupText = Properties.Strings.SavingLifeBook,
				};

				// Open dialog
				var result = await DialogHost.Show(popup, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

				if (Equals(result, true))
				{
					this.notifCenter.Notify("Exported", Category.Info, Properties.Strings.LifebookWasExported);
				}
			}
		}

		/// <summary>
		/// Hands the preview the current pages, the title and whether anything changed. Pages stays
		/// set, so coming back resumes editing this book.
		/// </summary>
		private void GoToPreView()
		{
			this.CurrentLifeBook.Page = new LifeBookPage[this.Pages.Count];
			this.Pages.CopyTo(this.CurrentLifeBook.Page, 0);

			NavigationParameters naviParams = new NavigationParameters
			{
				{ "LifeBook", this.CurrentLifeBook },
				{ "ProjectTitle", this.ProjectTitle },
				{ "LifeBookChanged", this.pagesChanged || this.dataService.CheckLifebookChanged(this.CurrentLifeBook) },
			};

			this.RegionManager.RequestNavigate(LifeBookCreatorRegionName.ContentRegion.ToString(), new Uri("LifeBookDetailView", UriKind.Relative), naviParams);
		}

		/// <summary>
		/// Uses integer division of the page count. With 5 pages, sheets 0 and 1 may go on and
		/// sheet 2, showing pages 3 and 4, is the last; with 4 pages, sheet 2 holds only page 3.
		/// </summary>
		private bool HasNextPage()
		{
			return this.CurrentLifeBook != null && this.Pages != null && this.CurrentBookSheetIndex + 1 <= this.Pages.Count() / 2;
		}

		private bool HasPreviousPage()
		{
			return this.CurrentLifeBook != null && this.Pages != null && this.CurrentBookSheetIndex != 0;
		}

		/// <summary>
		/// Measures videos only on the pages near the current sheet instead of the whole book.
		/// </summary>
		private void PreviewPageItemSizes()
		{
			if (this.Pages != null && this.Pages.Any())
			{
				// The left page of the current sheet, so -1 on sheet 0.
				int currentPageIndex = (this.CurrentBookSheetIndex * 2) - 1;
				int pageCount = this.Pages.Count;

				// The window runs up to two pages before and three pages after that page, clipped
				// to the list. On sheet 0 with at least 3 pages it covers pages 0 to 2; on sheet 2
				// with 10 pages, 1 to 6; on sheet 4 with 8 pages, 5 to 7.
				int start = currentPageIndex - 2 >= 0
					? currentPageIndex - 2
					: currentPageIndex - 1 >= 0
					? currentPageIndex - 1
					: 0;

				int end = currentPageIndex + 3 < pageCount
					? currentPageIndex + 3
					: currentPageIndex + 2 < pageCount
					? currentPageIndex + 2
					: currentPageIndex + 1 < pageCount
					? currentPageIndex + 1
					: currentPageIndex;

				for (int i = start; i <= end; i++)
				{
					if (this.Pages[i].Item != null)
					{
						foreach (var item in this.Pages[i].Item)
						{
							// Only videos with no stored size are probed; a zero width and height
							// marks a video whose size has not been read yet. SearchFileAsync
							// zeroes the size on every new picture or video so it is measured.
							if (item.Type == "Video" && item.Width <= 0 && item.Height <= 0)
							{
								// The size comes from the first video stream of the file at Ref.
								var media = new MediaFile(item.Ref);
								var videoStream = media.Video.First();

								item.Height = videoStream.Height;
								item.Width = videoStream.Width;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the picture on the item and the cover on the book, so the book no longer has a
		/// title image.
		/// </summary>
		private void RemoveTitleImage(object[] objects)
		{
			var page = (LifeBookPage)objects[0];
			var itemPosition = (int)objects[1];

			page.Item[itemPosition].BitmapImage = null;
			page.Item[itemPosition].HasFile = false;

			this.CurrentLifeBook.CoverImage = null;
			this.CurrentLifeBook.CoverPath = null;
			this.CurrentLifeBook.HasTitleImage = false;
		}

		private async void SaveLifeBookAsync()
		{
			this.CurrentLifeBook.Page = new LifeBookPage[this.Pages.Count];
			this.Pages.CopyTo(this.CurrentLifeBook.Page, 0);

			// For renaming purpose. Then we need the FolderPath.
			this.CurrentLifeBook.FolderPath = this.dataService.GetLifeBooksProjectsPath() + @"\" + this.ProjectTitle;

			// Saves into the projects folder under the project title; the dialog shows progress
			// while the task runs.
			var popup = new SavingWindow(this.dataService.SaveLifeBookAsync(
				this.CurrentLifeBook,
				this.dataService.GetLifeBooksProjectsPath(),
				this.ProjectTitle))
			{
				PopupText = Properties.Strings.SavingLifeBook,
			};

			// Open dialog
			var result = await DialogHost.Show(popup, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

			// The unsaved-change flag and the delete option are updated only when the save ended well.
			if (Equals(result, true))
			{
				this.notifCenter.Notify("Saved", Category.Info, Properties.Strings.LifebookWasSaved);
				this.pagesChanged = false;
				this.IsDeletable = true;
			}
		}

		/// <summary>
		/// Expects the page, the item index and the media type, optionally followed by the
		/// container Grid and the shown Image. A passed Grid updates the container size that
		/// scaling and centring use.
		/// </summary>
		private async void SearchFileAsync(object[] objects)
		{
			var page = (LifeBookPage)objects[0];
			var itemPosition = (int)objects[1];
			var type = objects[2].ToString();

			if (objects.Length > 3)
			{
				if (objects[3] is Grid grid)
				{
					this.ItemMaxHeight = grid.ActualHeight;
					this.ItemMaxWidth = grid.ActualWidth;
				}
			}

			var dialog = new OpenFileDialog();

			// An unknown type opens the dialog with no filter or title.
			switch (type)
			{
				case "Image":
					dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
					dialog.Filter = "Image files (*.jpg, *.jpeg, *.png, *gif, *.bmp) | *.jpg; *.jpeg; *.png; *.gif; *.bmp;";
					dialog.Title = Properties.Strings.ChoosePicture;
					break;
				case "Video":
					dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
					dialog.Filter = "Video files (*.mp4, *.avi, *.wmv, *mov) | *.mp4; *.avi; *.wmv; *.mov;";
					dialog.Title = Properties.Strings.ChooseVideo;
					break;
				case "Sound":
					dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
					dialog.Filter = "Sound files (*.mp3, *.wav) | *.mp3; *.wav;";
					dialog.Title = Properties.Strings.ChooseSound;
					break;
			}

			if (dialog.ShowDialog() == true)
			{
				// Set Image size to zero.
				// Image does not get in its initial size if it was already in a valid size before.
				// A sound keeps the size of the picture it belongs to.
				if (type != "Sound")
				{
					page.Item[itemPosition].Height = 0;
					page.Item[itemPosition].Width = 0;
				}

				switch (type)
				{
					case "Video":
						// Video size stays zero here so PreviewPageItemSizes, run at the end,
						// reads it from the file.
						var mediaObject = await this.dataService.LoadVideoAsync(dialog.FileName);
						page.Item[itemPosition].BitmapImage = mediaObject.Thumbnail;
						page.Item[itemPosition].Type = "Video";
						break;
					case "Image":
						page.Item[itemPosition].Type = "Image";
						page.Item[itemPosition].BitmapImage = this.dataService.CreateBitmapImage(dialog.FileName);

						page.Item[itemPosition].IsMaxSize = false;
						page.Item[itemPosition].IsMinSize = false;

						// The image is scaled to fit the container; index 0 is the width and index
						// 1 is the height.
						var imageSize = this.dataService.ScaleImageSize(dialog.FileName, this.ItemMaxHeight, this.ItemMaxWidth);

						page.Item[itemPosition].Height = imageSize[1];
						page.Item[itemPosition].Width = imageSize[0];
						page.Item[itemPosition].HeightInPercent = (imageSize[1] / this.ItemMaxHeight) * 100;
						page.Item[itemPosition].WidthInPercent = (imageSize[0] / this.ItemMaxWidth) * 100;

						// If picture size is too big, then set the max size flag.
						if (imageSize[0] >= this.ItemMaxWidth || imageSize[1] >= this.ItemMaxHeight)
						{
							page.Item[itemPosition].IsMaxSize = true;
						}

						// If picture size is too small, then set the min size flag.
						if (imageSize[0] < 100 || imageSize[1] < 100)
						{
							page.Item[itemPosition].IsMinSize = true;
						}

						// Centres the image in the free space. The percent is the offset as a
						// share of that space, so any image with room to spare gets 50. For
						// example, a 200x300 image in a 400x300 container gets left 100 and 50 %,
						// while top is 0/0, which is NaN and becomes 0.
						var leftDistance = (this.ItemMaxWidth - imageSize[0]) / 2;
						var topDistance = (this.ItemMaxHeight - imageSize[1]) / 2;

						var negativeLeftDistance = this.ItemMaxWidth - imageSize[0];
						var negativeTopDistance = this.ItemMaxHeight - imageSize[1];

						var leftDistanceInPercent = (leftDistance / negativeLeftDistance) * 100;
						if (double.IsNaN(leftDistanceInPercent))
						{
							leftDistanceInPercent = 0;
						}

						var topDistanceInPercent = (topDistance / negativeTopDistance) * 100;
						if (double.IsNaN(topDistanceInPercent))
						{
							topDistanceInPercent = 0;
						}

						page.Item[itemPosition].LeftDistanceInPercent = leftDistanceInPercent;
						page.Item[itemPosition].TopDistanceInPercent = topDistanceInPercent;

						page.Item[itemPosition].LeftDistance = leftDistance;
						page.Item[itemPosition].TopDistance = topDistance;

						page.Item[itemPosition].Rotation = 0;

						// When the Image is passed, its rotation is reset and it is placed at once
						// without waiting for a re-layout.
						if (objects.Length > 4 && objects[4] is Image img)
						{
							img.RenderTransform = new System.Windows.Media.RotateTransform(0);
							Canvas.SetLeft(img, leftDistance);
							Canvas.SetTop(img, topDistance);
						}

						// An image on the title page also becomes the book's cover.
						if (page.Template == "TitlePageDataTemplate")
						{
							this.CurrentLifeBook.CoverPath = dialog.FileName;
							this.CurrentLifeBook.CoverImage = page.Item[itemPosition].BitmapImage;
							this.CurrentLifeBook.HasTitleImage = true;
						}

						break;
					case "Sound":
						page.Item[itemPosition].SoundPath = dialog.FileName;
						page.Item[itemPosition].HasSound = true;
						// Returns before Ref and HasFile change, so the item keeps the picture or
						// video it already shows.
						return;
				}

				page.Item[itemPosition].Ref = dialog.FileName;
				page.Item[itemPosition].HasFile = true;

				// Measures a newly chosen video if its page is near the current sheet.
				this.PreviewPageItemSizes();
			}
		}

		private async void SelectPagePositionAsync(object pageObject)
		{
			var page = (LifeBookPage)pageObject;

			// Only provide the pages, to be set between.
			var pagesCopy = new ObservableCollection<LifeBookPage>(this.Pages);
			pagesCopy.RemoveAt(0);

			var viewModel = new PagePositionWindowViewModel(pagesCopy, page);
			var window = new PagePositionWindow(viewModel);

			var result = await DialogHost.Show(window, "CreatorViewDialog", (s, e) => this.session = e.Session, (s, e) => this.session = null).ConfigureAwait(false);

			if (Equals(result, null))
			{
				// Cancelling renumbers every page's Id from its current position.
				this.SetTheId();
				return;
			}

			pagesCopy = (ObservableCollection<LifeBookPage>)result;

			// Insert the title page.
			Application.Current.Dispatcher.Invoke(() => pagesCopy.Insert(0, this.Pages[0]));

			// Replacing Pages raises a change, which re-queries the Next and Previous commands.
			this.Pages = pagesCopy;
		}

		/// <summary>
		/// Gives each page its index as Id, the title page included, restoring the match DeletePage
		/// relies on.
		/// </summary>
		private void SetTheId()
		{
			var i = 0;
			foreach (var page in this.Pages)
			{
				page.Id = i.ToString();
				i++;
			}
		}

		private void ShowNextPage()
		{
			// Turns one sheet forward on the book control with animation; the sheet index changes
			// only through whatever is bound to it.
			this.MitsuBook.AnimateToNextPage(true, 2250);
		}

		private void ShowPreviousPage()
		{
			this.MitsuBook.AnimateToPreviousPage(true, 2250);
		}
	}
}
