// Stand-in for WPFMitsuControls' Book: the library is not served here (see README). It turns its sheets
// without the page-turn animation.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace WPFMitsuControls
{
    /// <summary>
    /// Shows its items as the pages of a book, one sheet at a time: sheet 0 holds page 0 alone on the right,
    /// sheet s pages 2s-1 and 2s. Each page is shown through a ContentPresenter with the ItemTemplateSelector.
    /// </summary>
    [TemplatePart(Name = "PART_LeftPage", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_RightPage", Type = typeof(ContentPresenter))]
    public class Book : ItemsControl
    {
        public static readonly DependencyProperty CurrentSheetIndexProperty = DependencyProperty.Register(
            nameof(CurrentSheetIndex), typeof(int), typeof(Book),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (book, e) => ((Book)book).ShowSheet()));

        private ContentPresenter leftPage;

        private ContentPresenter rightPage;

        static Book()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Book), new FrameworkPropertyMetadata(typeof(Book)));
        }

        public int CurrentSheetIndex
        {
            get { return (int)this.GetValue(CurrentSheetIndexProperty); }
            set { this.SetValue(CurrentSheetIndexProperty, value); }
        }

        /// <summary>
        /// Turns to the next sheet, when it holds a page.
        /// </summary>
        public void AnimateToNextPage(bool fromTop, int duration)
        {
            if ((this.CurrentSheetIndex * 2) + 1 < this.Items.Count)
            {
                this.CurrentSheetIndex++;
            }
        }

        /// <summary>
        /// Turns to the previous sheet, when there is one.
        /// </summary>
        public void AnimateToPreviousPage(bool fromTop, int duration)
        {
            if (this.CurrentSheetIndex > 0)
            {
                this.CurrentSheetIndex--;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.leftPage = this.GetTemplateChild("PART_LeftPage") as ContentPresenter;
            this.rightPage = this.GetTemplateChild("PART_RightPage") as ContentPresenter;
            this.ShowSheet();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            this.ShowSheet();
        }

        private void ShowSheet()
        {
            this.ShowPage(this.leftPage, (this.CurrentSheetIndex * 2) - 1);
            this.ShowPage(this.rightPage, this.CurrentSheetIndex * 2);
        }

        private void ShowPage(ContentPresenter presenter, int index)
        {
            if (presenter == null)
            {
                return;
            }

            var page = index >= 0 && index < this.Items.Count ? this.Items[index] : null;
            if (!ReferenceEquals(presenter.Content, page))
            {
                // Setting the selector anew makes the presenter select again, also for a page of the same type.
                presenter.ContentTemplateSelector = null;
                presenter.Content = page;
                presenter.ContentTemplateSelector = this.ItemTemplateSelector;
            }
        }
    }
}
