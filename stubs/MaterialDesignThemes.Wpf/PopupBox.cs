// Stand-in for MaterialDesignThemes' PopupBox: the library is not served here (see README).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Where the popup opens, seen from the button.
    /// </summary>
    public enum PopupBoxPlacementMode
    {
        /// <summary>
        /// This is the only placement mode in this stub, while the library's enum offers more, such
        /// as BottomAndAlignLeftEdges.
        /// </summary>
        BottomAndAlignRightEdges,
    }

    /// <summary>
    /// A button that opens its popup content below it; a button pressed in the popup closes it.
    /// </summary>
    [ContentProperty(nameof(PopupContent))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    public class PopupBox : ContentControl
    {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(
            nameof(IsPopupOpen), typeof(bool), typeof(PopupBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty PlacementModeProperty = DependencyProperty.Register(
            nameof(PlacementMode), typeof(PopupBoxPlacementMode), typeof(PopupBox), new PropertyMetadata(PopupBoxPlacementMode.BottomAndAlignRightEdges));

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            nameof(PopupContent), typeof(object), typeof(PopupBox));

        public static readonly DependencyProperty StaysOpenProperty = DependencyProperty.Register(
            nameof(StaysOpen), typeof(bool), typeof(PopupBox), new PropertyMetadata(false));

        static PopupBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupBox), new FrameworkPropertyMetadata(typeof(PopupBox)));
        }

        public bool IsPopupOpen
        {
            get { return (bool)this.GetValue(IsPopupOpenProperty); }
            set { this.SetValue(IsPopupOpenProperty, value); }
        }

        public PopupBoxPlacementMode PlacementMode
        {
            get { return (PopupBoxPlacementMode)this.GetValue(PlacementModeProperty); }
            set { this.SetValue(PlacementModeProperty, value); }
        }

        public object PopupContent
        {
            get { return this.GetValue(PopupContentProperty); }
            set { this.SetValue(PopupContentProperty, value); }
        }

        public bool StaysOpen
        {
            get { return (bool)this.GetValue(StaysOpenProperty); }
            set { this.SetValue(StaysOpenProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.GetTemplateChild("PART_Popup") is Popup popup)
            {
                popup.CustomPopupPlacementCallback = this.PlacePopup;
                // A click on any button inside the popup closes it even when StaysOpen is true,
                // whereas in the library StaysOpen keeps the popup open after a click inside.
                popup.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) => this.IsPopupOpen = false));
            }
        }

        /// <summary>
        /// The popup always opens below the button with right edges aligned, whatever PlacementMode
        /// holds, and the offset is ignored; the library places the popup by the chosen mode.
        /// </summary>
        private CustomPopupPlacement[] PlacePopup(Size popupSize, Size targetSize, Point offset)
        {
            return new[] { new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, targetSize.Height), PopupPrimaryAxis.Horizontal) };
        }
    }
}
