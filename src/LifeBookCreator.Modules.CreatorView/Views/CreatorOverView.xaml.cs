/*
 * Code-behind for the book editing view: the constructor binds the injected view model and gives
 * it the book element and the list of page template keys found in this view's resources. Dragging
 * an image on a canvas runs as mouse-down, then move, then up, with the handlers sharing the grab
 * offset, the drag flag and the moving image. Moves only reposition the image on screen. Button-up
 * converts the final Canvas position into percentages of the free space and passes both forms to
 * the view model. Other handlers clear image sources while navigating to the menu and apply the
 * first item's rotation to title images.
 */
using System.Linq;
using System.Windows;
using LifeBookCreator.Modules.CreatorView.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LifeBookCreator.Modules.CreatorView.Views
{
    /// <summary>
    /// Interaction logic for CreatorOverView.xaml
    /// </summary>
    public partial class CreatorOverView
    {
        private readonly CreatorOverViewModel viewModel;
        /// <summary>
        /// Pointer offset within the image at mouse-down, subtracted on every move so the image
        /// keeps the spot where it was grabbed.
        /// </summary>
        private double firstXPos;
        private double firstYPos;
        /// <summary>
        /// True from mouse-down until mouse-up; the move and up handlers do nothing while it is
        /// false.
        /// </summary>
        private bool isInDrag;
        /// <summary>
        /// The image that received mouse-down; moves reported by any other sender are ignored.
        /// </summary>
        private object movingObject;

        public CreatorOverView(CreatorOverViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            this.viewModel = viewModel;
            // myBook is an element named in the XAML; the view model receives it through
            // MitsuBook.
            this.viewModel.MitsuBook = myBook;
            // Runs after InitializeComponent, so this view's Resources are loaded when the
            // template keys are read.
            this.viewModel.Templates = GetTheDataTemplates();
        }

        /// <summary>
        /// Get the available templates and sets them.
        /// </summary>
        /// <returns>Returns a list of strings which contains each datatemplate you can use.</returns>
        private List<string> GetTheDataTemplates()
        {
            // The list always gets 13 entries in this fixed order; a key absent from this view's
            // Resources adds null rather than being skipped.
            var templates = new List<string>();
            var resourceKeys = this.Resources.Keys;



            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.TextPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.OneImagePageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.OneImageWithTitlePageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.TwoImagesPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.TwoImagesWithTitlesPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.ThreeImagesPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.ThreeImagesWithTitlesPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.FourImagesPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.FourImagesWithTitlesPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.OneVideoPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.OneVideoWithTitlePageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.TwoVideosPageDataTemplate)));
            templates.Add(resourceKeys.OfType<string>().FirstOrDefault(template => template == nameof(LifeBookCreator.Common.Constant.Templates.TwoVideosWithTitlesPageDataTemplate)));



            return templates;
        }

        /// <summary>
        /// This function sets everything ready to move the image.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var senderImage = sender as Image;
            firstXPos = e.GetPosition(senderImage).X;
            firstYPos = e.GetPosition(senderImage).Y;
            movingObject = sender;
            // Capturing the mouse keeps move and up events coming to this image even when the
            // pointer leaves it during the drag.
            senderImage?.CaptureMouse();
            isInDrag = true;
            // Marking the preview event handled stops the button-down from being handled further
            // along its route.
            e.Handled = true;
        }

        /// <summary>
        /// This function gets the positions and starts save.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Image_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ignores a button-up that was not preceded by a mouse-down on an image.
            if (isInDrag && sender != null)
            {
                var senderImage = sender as Image;
                var canvas = senderImage.Parent as Canvas;
                senderImage.ReleaseMouseCapture();
                isInDrag = false;
                movingObject = null;
                e.Handled = true;
                double positionLeft;
                double positionTop;
                // Free space the image can travel in; e.g. a canvas 500 wide and an image 100 wide
                // give 400, and Canvas.Left 200 becomes 200 / 400 * 100 = 50 percent.
                var positionWidth = canvas.ActualWidth - senderImage.ActualWidth;
                var positionHeight = canvas.ActualHeight - senderImage.ActualHeight;

                var positionValueLeft = senderImage.GetValue(Canvas.LeftProperty);
                var positionValueTop = senderImage.GetValue(Canvas.TopProperty);

                positionLeft = ((Double)positionValueLeft / positionWidth) * 100;
                // NaN appears when Canvas.Left was never set (its default is NaN) or when the
                // image fills the canvas and Left is 0 (0 / 0); both cases become 0.
                if (double.IsNaN(positionLeft))
                {
                    positionLeft = 0;
                }

                positionTop = ((Double)positionValueTop / positionHeight) * 100;
                if (double.IsNaN(positionTop))
                {
                    positionTop = 0;
                }

                // Tag must hold an integer string; it is parsed and passed, together with the page
                // from the image's DataContext, the raw Canvas values and the percentages, to the
                // static SetImagePosition.
                CreatorOverViewModel.SetImagePosition((LifeBookPage)senderImage.DataContext, int.Parse(senderImage.Tag.ToString()), positionValueLeft, positionValueTop, positionLeft, positionTop);
            }
        }

        /// <summary>
        /// This function renders the new position, but doesnt save it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Image_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Nothing happens unless a drag started on mouse-down.
            if (isInDrag)
            {
                // only allow dragging the moving object
                if (e.LeftButton == MouseButtonState.Pressed && sender == movingObject)
                {

                    var senderImage = sender as Image;
                    var canvas = senderImage.Parent as Canvas;

                    double X;
                    double Y;


                    //Math

                    X = e.GetPosition(canvas).X - firstXPos - canvas.Margin.Left;
                    // X is the pointer in canvas coordinates minus the grab offset and left
                    // margin, clamped to Margin.Left through Margin.Left + ActualWidth - image
                    // width; e.g. margin 10, canvas 500 and image 100 allow 10 to 410, and a
                    // pointer at 300 grabbed 20 in gives 270.
                    if (X > canvas.Margin.Left + canvas.ActualWidth - senderImage.ActualWidth)
                    {
                        X = canvas.Margin.Left + canvas.ActualWidth - senderImage.ActualWidth;
                    }
                    else if (X < canvas.Margin.Left)
                    {
                        X = canvas.Margin.Left;
                    }

                    Y = e.GetPosition(canvas).Y - firstYPos - canvas.Margin.Top;
                    // Same calculation and clamp vertically, using Margin.Top and ActualHeight.
                    if (Y > canvas.Margin.Top + canvas.ActualHeight - senderImage.ActualHeight)
                    {
                        Y = canvas.Margin.Top + canvas.ActualHeight - senderImage.ActualHeight;
                    }
                    else if (Y < canvas.Margin.Top)
                    {
                        Y = canvas.Margin.Top;
                    }

                    // Only the attached Canvas position changes here; nothing is passed to the
                    // view model until button-up.
                    senderImage.SetValue(Canvas.LeftProperty, X);
                    senderImage.SetValue(Canvas.TopProperty, Y);
                }
            }
        }

        private void Image_Unloaded(object sender, RoutedEventArgs e)
        {
            // Outside menu navigation, unloading leaves the image untouched.
            if (viewModel.NavigatingToMenu)
            {
                if (sender is Image)
                {
                    //added this because somehow when reloading after navigating the popups shows up on the wrong image, like a leftover. but the image it should be on doesnt show it.
                    ((Image)sender).Source = null;
                    this.UpdateLayout();
                }
                else
                {
                    // Only Image senders are expected; anything else throws during menu
                    // navigation.
                    throw new System.NotSupportedException("Sender must be of type Image.");
                }
            }

        }

        private void TitleImage_Loaded(object sender, RoutedEventArgs e)
        {
            var senderImage = (Image)sender;
            // Uses the Rotation of the page's first item, so Item must hold at least one entry; a
            // RotateTransform given only an angle turns the image about its top-left corner.
            senderImage.RenderTransform = new RotateTransform(((LifeBookPage)senderImage.DataContext).Item[0].Rotation);
        }
    }
}
