// Stand-ins for more of Telerik's WPF controls that Core.UI (109) names: the busy indicator, the progress bar,
// the image editor's bitmap and JPEG provider (read and written through WPF's JPEG codec),
// the localization manager, the docking control with its panes and tool windows, the animation manager, and (for
// Ixrerio.UI.Low, 157) the ribbon backstage with its items, a separator and MathUtilities' range check; (for 149) a pie chart
// and the image editor that rotates the image pad's picture.
// Each is the nearest plain WPF control, with only the members that code sets or overrides.
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Controls.Animation;
using Telerik.Windows.Controls.Docking;

namespace Telerik.Windows.Controls
{
    /// <summary>A ContentControl that shows BusyContent over its content while IsBusy.</summary>
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(false, (d, e) => ((RadBusyIndicator)d).OnIsBusyChanged(e)));
        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(RadBusyIndicator));
        public static readonly DependencyProperty DisplayAfterProperty =
            DependencyProperty.Register("DisplayAfter", typeof(TimeSpan), typeof(RadBusyIndicator), new PropertyMetadata(TimeSpan.FromMilliseconds(100)));

        public bool IsBusy { get { return (bool)GetValue(IsBusyProperty); } set { SetValue(IsBusyProperty, value); } }
        public object BusyContent { get { return GetValue(BusyContentProperty); } set { SetValue(BusyContentProperty, value); } }
        public TimeSpan DisplayAfter { get { return (TimeSpan)GetValue(DisplayAfterProperty); } set { SetValue(DisplayAfterProperty, value); } }
        public bool IsBusyIndicationVisible { get { return IsBusy; } }

        protected virtual void OnIsBusyChanged(DependencyPropertyChangedEventArgs e) { }
    }

    /// <summary>A plain ProgressBar.</summary>
    public class RadProgressBar : ProgressBar { }

    /// <summary>Gives the controls' texts; a subclass set as Manager overrides them by key.</summary>
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; }

        public virtual string GetStringOverride(string key) { return null; }

        public string GetString(string key) { return GetStringOverride(key) ?? key; }
    }

    /// <summary>Turns the controls' animations on and off.</summary>
    public static class AnimationManager
    {
        public static readonly DependencyProperty AnimationSelectorProperty =
            DependencyProperty.RegisterAttached("AnimationSelector", typeof(AnimationSelectorBase), typeof(AnimationManager));

        public static void SetAnimationSelector(DependencyObject element, AnimationSelectorBase value) { element.SetValue(AnimationSelectorProperty, value); }
        public static AnimationSelectorBase GetAnimationSelector(DependencyObject element) { return (AnimationSelectorBase)element.GetValue(AnimationSelectorProperty); }
    }

    /// <summary>A window of the docking control: a plain Window.</summary>
    public class WindowBase : Window
    {
        public void BringToFront() { Activate(); }
    }

    /// <summary>A docked pane: a plain HeaderedContentControl.</summary>
    public class RadPane : HeaderedContentControl
    {
        public bool IsHidden { get; set; }
        /// <summary>Whether the pane may sit in the document host (Sketch.UI's (042) sketch panes are document panes).</summary>
        public virtual bool CanDockInDocumentHost { get { return false; } }
        public bool CanUserClose { get; set; } = true;
        /// <summary>The height of the pane when it slides out unpinned (149's report management sizes its loss recap pane);
        /// the stand-in does not unpin, so it is only held.</summary>
        public double AutoHideHeight { get; set; }

        /// <summary>Moves the pane to the visual state that fits it (149's sketch panes call it on mouse enter); the
        /// stand-in's template has no states, so nothing changes.</summary>
        protected void ChangeVisualState(bool useTransitions) { }
        /// <summary>Whether the user may pin or float the pane (149's estimate and sketch panes); the stand-in neither pins nor floats.</summary>
        public bool CanUserPin { get; set; } = true;
        public bool CanFloat { get; set; } = true;
        public RadPaneGroup PaneGroup { get { return Parent as RadPaneGroup; } }
        /// <summary>Whether the pane is the one its group shows (149's pricing, interview and sketch views; the sketch view's
        /// XAML binds it): setting true shows it, and its group sets it as its selection changes.</summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadPane), new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
                {
                    var group = ((RadPane)d).PaneGroup;
                    if (group != null && (bool)e.NewValue) group.SelectedItem = d;
                }));
        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }
        /// <summary>Whether the pane is pinned open (149's sketch panes bind it); the stand-in neither pins nor unpins, so
        /// it is only held.</summary>
        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.Register("IsPinned", typeof(bool), typeof(RadPane), new FrameworkPropertyMetadata(true,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool IsPinned { get { return (bool)GetValue(IsPinnedProperty); } set { SetValue(IsPinnedProperty, value); } }
        /// <summary>The template of the pane's title (149's sketch Symbols pane puts a check box beside it): shown as the
        /// pane's header template.</summary>
        public static readonly DependencyProperty TitleTemplateProperty =
            DependencyProperty.Register("TitleTemplate", typeof(DataTemplate), typeof(RadPane), new PropertyMetadata(null,
                (d, e) => ((RadPane)d).HeaderTemplate = (DataTemplate)e.NewValue));
        public DataTemplate TitleTemplate { get { return (DataTemplate)GetValue(TitleTemplateProperty); } set { SetValue(TitleTemplateProperty, value); } }
        /// <summary>Whether the pane sits in a floating tool window (149's sketch docking).</summary>
        public bool IsFloating { get { return Window.GetWindow(this) is ToolWindow; } }

        public void RemoveFromParent()
        {
            var group = PaneGroup;
            if (group != null) group.Items.Remove(this);
        }
    }

    /// <summary>A group of panes: a plain TabControl.</summary>
    public class RadPaneGroup : RadTabControlBase
    {
        public bool IsInToolWindow { get { return Window.GetWindow(this) is ToolWindow; } }
        /// <summary>The stand-in has no document host: no group sits in one.</summary>
        public bool IsInDocumentHost { get { return false; } }
        /// <summary>Adds the pane to the group (the dock position is not used by this stand-in).</summary>
        public void AddItem(RadPane pane, Docking.DockPosition position) { Items.Add(pane); }
        public void ShowAllPanes() { foreach (var pane in Items.OfType<RadPane>()) { pane.IsHidden = false; pane.Visibility = Visibility.Visible; } }
        public void HideAllPanes() { foreach (var pane in Items.OfType<RadPane>()) { pane.IsHidden = true; pane.Visibility = Visibility.Collapsed; } }
        public RadSplitContainer ParentContainer { get { return Parent as RadSplitContainer; } }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            foreach (var pane in Items.OfType<RadPane>()) pane.IsSelected = ReferenceEquals(SelectedItem, pane);
        }
    }

    /// <summary>A container of pane groups: a plain ItemsControl.</summary>
    public class RadSplitContainer : ItemsControl
    {
        public RadSplitContainer ParentContainer { get { return Parent as RadSplitContainer; } }
        /// <summary>The side of the docking control it is laid against (149's estimate items view).</summary>
        public DockState InitialPosition { get; set; }
        private Orientation _orientation = Orientation.Horizontal;
        /// <summary>Lays the groups out side by side (Horizontal) or one above the other (Vertical) in a StackPanel.</summary>
        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                var panel = new FrameworkElementFactory(typeof(StackPanel));
                panel.SetValue(StackPanel.OrientationProperty, value);
                ItemsPanel = new ItemsPanelTemplate(panel);
            }
        }
    }

    /// <summary>The docking control: a ContentControl whose content is a DockPanel holding its split containers, each
    /// against the side its InitialPosition names, and the document host filling the rest (149's views hold several).</summary>
    [ContentProperty("Items")]
    public class RadDocking : ContentControl
    {
        private readonly DockPanel _panel = new DockPanel();
        private readonly ObservableCollection<object> _items = new ObservableCollection<object>();
        private object _documentHost;

        public RadDocking() { _items.CollectionChanged += (s, e) => ArrangeItems(); }

        /// <summary>The split containers (or other elements) under the docking control.</summary>
        public ObservableCollection<object> Items { get { return _items; } }

        /// <summary>The element that fills what the split containers leave.</summary>
        public object DocumentHost
        {
            get { return _documentHost; }
            set { _documentHost = value; ArrangeItems(); }
        }

        /// <summary>The name a pane is saved under in a layout; the stand-in keeps no layout, so it is only held.</summary>
        public static readonly DependencyProperty SerializationTagProperty =
            DependencyProperty.RegisterAttached("SerializationTag", typeof(string), typeof(RadDocking));
        public static string GetSerializationTag(DependencyObject element) { return (string)element.GetValue(SerializationTagProperty); }
        public static void SetSerializationTag(DependencyObject element, string value) { element.SetValue(SerializationTagProperty, value); }

        private void ArrangeItems()
        {
            _panel.Children.Clear();
            foreach (var item in _items.OfType<UIElement>())
            {
                if (item is Docking.DocumentHost) continue;
                var container = item as RadSplitContainer;
                var position = container != null ? container.InitialPosition : DockState.DockedLeft;
                DockPanel.SetDock(item, position == DockState.DockedTop ? Dock.Top : position == DockState.DockedBottom ? Dock.Bottom
                    : position == DockState.DockedRight ? Dock.Right : Dock.Left);
                _panel.Children.Add(item);
            }
            // A DocumentHost among the items (149's sketch view builds its default layout so) fills as DocumentHost does.
            var host = (_documentHost ?? _items.OfType<Docking.DocumentHost>().FirstOrDefault()) as UIElement;
            if (host != null) _panel.Children.Add(host);
            _panel.LastChildFill = true;
            Content = _panel;
        }

        /// <summary>Telerik's setting for loading layouts with panes it does not know (149's sketch view); kept, not used.</summary>
        public bool AllowUnsafeMode { get; set; }

        /// <summary>The panes under the docking control.</summary>
        public IEnumerable<RadPane> Panes { get { return FindPanes(this).ToList(); } }

        /// <summary>The stand-in keeps no layout: the stream is read and the panes stay as they are.</summary>
        public void LoadLayout(Stream source) { new StreamReader(source).ReadToEnd(); }

        /// <summary>The stand-in keeps no layout: an empty layout is written.</summary>
        public void SaveLayout(Stream destination)
        {
            var writer = new StreamWriter(destination);
            writer.Write("<RadDocking />");
            writer.Flush();
        }

        // For 149's estimate views. The stand-in neither drags panes nor shows a compass, so these are not raised.
        public event EventHandler<RadRoutedEventArgs> PaneStateChange;
        public event EventHandler LayoutChangeEnded;
        public event EventHandler<PreviewShowCompassEventArgs> PreviewShowCompass;
        /// <summary>Raised when ActivePane is set to another pane.</summary>
        public event EventHandler<ActivePangeChangedEventArgs> ActivePaneChanged;

        private RadPane _activePane;
        /// <summary>The active pane (149's pricing, interview and sketch views); setting it shows the pane in its group.</summary>
        public RadPane ActivePane
        {
            get { return _activePane; }
            set
            {
                if (ReferenceEquals(_activePane, value)) return;
                var old = _activePane;
                _activePane = value;
                if (value != null) value.IsSelected = true;
                var handler = ActivePaneChanged;
                if (handler != null) handler(this, new ActivePangeChangedEventArgs { OldPane = old, NewPane = value });
            }
        }

        protected virtual void OnDockingElementDragged(Point position, object draggedElement) { }

        protected virtual ToolWindow OpenInToolWindow(RadPane pane) { return OpenWindow(pane); }
        protected virtual ToolWindow OpenInToolWindow(RadPaneGroup radPaneGroup) { return OpenWindow(radPaneGroup); }
        protected virtual ToolWindow OpenInToolWindow(RadSplitContainer container) { return OpenWindow(container); }

        private static ToolWindow OpenWindow(FrameworkElement element)
        {
            var window = new ToolWindow();
            var parent = element.Parent;
            if (parent is ItemsControl) ((ItemsControl)parent).Items.Remove(element);
            else if (parent is ContentControl) ((ContentControl)parent).Content = null;
            else if (parent is Panel) ((Panel)parent).Children.Remove(element);
            window.Content = element;
            return window;
        }

        private static IEnumerable<RadPane> FindPanes(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is RadPane) yield return (RadPane)child;
                foreach (var pane in FindPanes(child)) yield return pane;
            }
        }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    /// <summary>A floating window of the docking control.</summary>
    public class ToolWindow : WindowBase { }

    /// <summary>The docking control's document area (149's sketch view builds one in code): it shows the split
    /// container added to it.</summary>
    public class DocumentHost : ContentControl
    {
        public void AddSplitItem(RadSplitContainer item) { Content = item; }
    }

    /// <summary>Where a pane is docked.</summary>
    public enum DockPosition { Center, Left, Top, Right, Bottom }

    /// <summary>Where a split container starts out (docked against a side, or floating).</summary>
    public enum DockState { DockedLeft, DockedBottom, DockedRight, DockedTop, FloatingDockable, FloatingOnly }

    /// <summary>The docking compass's indicators (149's sketch docking hides them over the sketch).</summary>
    public class Compass : Control
    {
        public bool IsLeftIndicatorVisible { get; set; } = true;
        public bool IsTopIndicatorVisible { get; set; } = true;
        public bool IsRightIndicatorVisible { get; set; } = true;
        public bool IsBottomIndicatorVisible { get; set; } = true;
        public bool IsCenterIndicatorVisible { get; set; } = true;
    }

    /// <summary>Args of PreviewShowCompass: the group a pane is dragged over and the compass shown on it.</summary>
    public class PreviewShowCompassEventArgs : RadRoutedEventArgs
    {
        public RadPaneGroup TargetGroup { get; set; }
        public Compass Compass { get; set; }
    }

    /// <summary>Args of ActivePaneChanged (Telerik's own spelling): the pane left and the pane made active.</summary>
    public class ActivePangeChangedEventArgs : RadRoutedEventArgs
    {
        public RadPane OldPane { get; set; }
        public RadPane NewPane { get; set; }
    }
}

namespace Telerik.Windows.Controls.Animation
{
    /// <summary>Chooses a control's animations.</summary>
    public abstract class AnimationSelectorBase { }
}

namespace Telerik.Windows.Media.Imaging
{
    /// <summary>An image of the image editor: a WPF WriteableBitmap.</summary>
    public class RadBitmap
    {
        public RadBitmap(System.Windows.Media.Imaging.BitmapSource source)
        {
            Bitmap = new System.Windows.Media.Imaging.WriteableBitmap(source);
        }

        public System.Windows.Media.Imaging.WriteableBitmap Bitmap { get; private set; }
        public int Width { get { return Bitmap.PixelWidth; } }
        public int Height { get { return Bitmap.PixelHeight; } }
    }
}

namespace Telerik.Windows.Media.Imaging.FormatProviders
{
    /// <summary>Reads and writes RadBitmaps in one file format.</summary>
    public interface IImageFormatProvider
    {
        bool CanExport { get; }
        bool CanImport { get; }
        string FilesDescription { get; }
        IEnumerable<string> SupportedExtensions { get; }
        byte[] Export(RadBitmap image);
        void Export(RadBitmap image, Stream stream);
        RadBitmap Import(byte[] bytes);
        RadBitmap Import(Stream stream);
    }

    /// <summary>Reads JPEG images through WPF's JPEG decoder and writes them through its encoder.</summary>
    public class JpegFormatProvider : IImageFormatProvider
    {
        public bool CanExport { get { return true; } }
        public bool CanImport { get { return true; } }
        public string FilesDescription { get { return "JPEG Files"; } }
        public IEnumerable<string> SupportedExtensions { get { return new[] { ".jpg", ".jpeg" }; } }

        public byte[] Export(RadBitmap image)
        {
            using (var stream = new MemoryStream())
            {
                Export(image, stream);
                return stream.ToArray();
            }
        }

        public void Export(RadBitmap image, Stream stream)
        {
            var encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(image.Bitmap));
            encoder.Save(stream);
        }

        public RadBitmap Import(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
                return Import(stream);
        }

        public RadBitmap Import(Stream stream)
        {
            var decoder = new System.Windows.Media.Imaging.JpegBitmapDecoder(stream,
                System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);
            return new RadBitmap(decoder.Frames[0]);
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>A plain separator line (Ixrerio.UI.Low's TabStrip puts one between backstage entries).</summary>
    public class Separator : System.Windows.Controls.Separator { }

    /// <summary>Range checks; Ixrerio.UI.Low's TabStrip checks indexes with IsInRange before it indexes an array.</summary>
    public static class MathUtilities
    {
        /// <summary>True when min &lt;= value &lt; max.</summary>
        public static bool IsInRange(int value, int min, int max) { return value >= min && value < max; }
    }

    /// <summary>The ribbon's backstage (for Ixrerio.UI.Low's TabStrip): a plain TabControl of backstage items.</summary>
    public class RadRibbonBackstage : TabControl { }

    /// <summary>A backstage entry: a TabItem that may be left unselectable and may run a command when clicked.</summary>
    public class RadRibbonBackstageItem : TabItem
    {
        public static readonly DependencyProperty IsSelectableProperty =
            DependencyProperty.Register("IsSelectable", typeof(bool), typeof(RadRibbonBackstageItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(RadRibbonBackstageItem));

        public bool IsSelectable { get { return (bool)GetValue(IsSelectableProperty); } set { SetValue(IsSelectableProperty, value); } }
        public System.Windows.Input.ICommand Command { get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            if (Command != null && Command.CanExecute(null))
                Command.Execute(null);
            if (!IsSelectable)
                IsSelected = false;
        }
    }
    /// <summary>A pie chart (149's claim dashboard): a plain Control; its series are not drawn.</summary>
    public class RadPieChart : Control { }
}

namespace Telerik.Windows.Controls
{
    /// <summary>The image editor (149's image pad rotates its picture through one): a plain Control holding the image;
    /// Rotate turns it through WPF's TransformedBitmap.</summary>
    public class RadImageEditor : Control
    {
        public Telerik.Windows.Media.Imaging.RadBitmap Image { get; set; }

        /// <summary>Turns the image clockwise by the degrees (a multiple of 90).</summary>
        public void Rotate(double degrees)
        {
            if (Image == null) return;
            var rotated = new System.Windows.Media.Imaging.TransformedBitmap(Image.Bitmap, new System.Windows.Media.RotateTransform(degrees));
            Image = new Telerik.Windows.Media.Imaging.RadBitmap(rotated);
        }
    }
}
