// Stand-in for MaterialDesignThemes' PackIcon: the library is not served here (see README). It shows a text
// sign for each kind the program names instead of the library's vector icons.
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// The icons the program names.
    /// </summary>
    public enum PackIconKind
    {
        ChevronLeft,
        ChevronRight,
        Stop,
        VolumeMinus,
        VolumePlus,
    }

    /// <summary>
    /// Shows the sign of its <see cref="Kind"/>.
    /// </summary>
    public class PackIcon : TextBlock
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            nameof(Kind), typeof(PackIconKind), typeof(PackIcon), new PropertyMetadata(PackIconKind.ChevronLeft, OnKindChanged));

        public PackIcon()
        {
            this.Text = Sign(this.Kind);
        }

        public PackIconKind Kind
        {
            get { return (PackIconKind)this.GetValue(KindProperty); }
            set { this.SetValue(KindProperty, value); }
        }

        private static void OnKindChanged(DependencyObject icon, DependencyPropertyChangedEventArgs e)
        {
            ((PackIcon)icon).Text = Sign((PackIconKind)e.NewValue);
        }

        private static string Sign(PackIconKind kind)
        {
            switch (kind)
            {
                case PackIconKind.ChevronLeft:
                    return "\u2039";
                case PackIconKind.ChevronRight:
                    return "\u203A";
                case PackIconKind.Stop:
                    return "\u25A0";
                case PackIconKind.VolumeMinus:
                    return "\u266A-";
                default:
                    return "\u266A+";
            }
        }
    }
}
