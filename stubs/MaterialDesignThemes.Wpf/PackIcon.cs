// More of the Material Design stand-in, for Ixrerio.UI.DataTransfer (089)'s check-box column header, which shows a
// checked or a blank box icon: PackIcon is a plain Control holding its Kind (the toolkit's icon art is not shipped,
// so nothing is drawn).
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>The icons named in this tree.</summary>
    public enum PackIconKind
    {
        CheckboxBlankOutline,
        CheckboxMarked
    }

    /// <summary>An icon of the toolkit: a plain Control with its Kind.</summary>
    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register("Kind", typeof(PackIconKind), typeof(PackIcon));

        public PackIconKind Kind { get { return (PackIconKind)GetValue(KindProperty); } set { SetValue(KindProperty, value); } }
    }
}
