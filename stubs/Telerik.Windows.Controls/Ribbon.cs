// Stand-ins for Telerik's ribbon buttons, colour selector, document pane and list box that Sketch.UI's (042) tool bars,
// main window and roof-measurement list name: each the plain WPF (or other stand-in) control it derives from, with only
// the members 042 sets or reads.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>A ribbon button: a RadButton.</summary>
    public class RadRibbonButton : RadButton
    {
        public ImageSource SmallImage { get; set; }
        /// <summary>The large image (149's sketch symbol buttons); kept, not drawn.</summary>
        public ImageSource LargeImage { get; set; }
        public string Text { get { return Content as string; } set { Content = value; } }
        public RibbonView.ButtonSize Size { get; set; }
    }

    /// <summary>A ribbon toggle button: a RadToggleButton.</summary>
    public class RadRibbonToggleButton : RadToggleButton
    {
        /// <summary>The small image (136's sketch quick-access toggles); kept, not drawn.</summary>
        public ImageSource SmallImage { get; set; }
    }

    /// <summary>A ribbon radio button (136's time-and-materials filter buttons): a RadRadioButton.</summary>
    public class RadRibbonRadioButton : RadRadioButton { }

    /// <summary>A ribbon drop-down button: a RadDropDownButton.</summary>
    public class RadRibbonDropDownButton : RadDropDownButton
    {
        public ImageSource SmallImage { get; set; }
        public string Text { get { return Content as string; } set { Content = value; } }
        public RibbonView.ButtonSize Size { get; set; }
    }

    /// <summary>A ribbon split button: a RadSplitButton.</summary>
    public class RadRibbonSplitButton : RadSplitButton
    {
        public ImageSource SmallImage { get; set; }
        public string Text { get { return Content as string; } set { Content = value; } }
        public RibbonView.ButtonSize Size { get; set; }
    }

    /// <summary>A colour drop-down: a WPF ListBox of colours; choosing one sets SelectedColor and raises SelectedColorChanged.</summary>
    public class RadColorSelector : ListBox
    {
        public Color SelectedColor { get; set; }
        public event EventHandler SelectedColorChanged;
        public string NoColorText { get; set; }
        public string MainPaletteHeaderText { get; set; }
        public string RecentColorsHeaderText { get; set; }
        public string StandardPaletteHeaderText { get; set; }
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is Color)
            {
                SelectedColor = (Color)SelectedItem;
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>A document pane of the docking control: a RadPane.</summary>
    public class RadDocumentPane : RadPane
    {
        public override bool CanDockInDocumentHost { get { return true; } }
        /// <summary>Whether the pane shows its header: the header is dropped while Collapsed.</summary>
        public Visibility PaneHeaderVisibility { get; set; } = Visibility.Visible;
    }

    /// <summary>The tab control base: a TabControl that raises SelectionChangedEvent (a plain routed event) on selection changes.</summary>
    public class RadTabControlBase : TabControl
    {
        public static new readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("RadSelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadTabControlBase));
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new RoutedEventArgs(SelectionChangedEvent, this));
        }
    }

    /// <summary>A list box: the plain WPF ListBox, its rows RadListBoxItems.</summary>
    public class RadListBox : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride() { return new RadListBoxItem(); }
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadListBoxItem; }
    }

    /// <summary>A row of RadListBox (149's macro dialog finds it under a click): a plain ListBoxItem.</summary>
    public class RadListBoxItem : ListBoxItem { }
}

namespace Telerik.Windows.Controls.RibbonView
{
    /// <summary>The sizes a ribbon button can take (042's tool bar sets Medium).</summary>
    public enum ButtonSize { Small, Medium, Large }
}
