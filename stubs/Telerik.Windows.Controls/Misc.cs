// Stand-ins for more of Telerik's WPF controls that Core.UI (109) names: the busy indicator, the progress bar,
// the image editor's bitmap and JPEG provider (read and written through WPF's JPEG codec),
// the localization manager, the docking control with its panes and tool windows, the animation manager, and (for
// Ixrerio.UI.Low, 157) the ribbon backstage with its items, a separator and MathUtilities' range check.
// Each is the nearest plain WPF control, with only the members that code sets or overrides.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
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
        public RadPaneGroup PaneGroup { get { return Parent as RadPaneGroup; } }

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
        /// <summary>Adds the pane to the group (the dock position is not used by this stand-in).</summary>
        public void AddItem(RadPane pane, Docking.DockPosition position) { Items.Add(pane); }
        public void ShowAllPanes() { foreach (var pane in Items.OfType<RadPane>()) { pane.IsHidden = false; pane.Visibility = Visibility.Visible; } }
        public void HideAllPanes() { foreach (var pane in Items.OfType<RadPane>()) { pane.IsHidden = true; pane.Visibility = Visibility.Collapsed; } }
        public RadSplitContainer ParentContainer { get { return Parent as RadSplitContainer; } }
    }

    /// <summary>A container of pane groups: a plain ItemsControl.</summary>
    public class RadSplitContainer : ItemsControl
    {
        public RadSplitContainer ParentContainer { get { return Parent as RadSplitContainer; } }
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

    /// <summary>The docking control: a plain ContentControl holding split containers.</summary>
    public class RadDocking : ContentControl
    {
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

    /// <summary>Where a pane is docked.</summary>
    public enum DockPosition { Center, Left, Top, Right, Bottom }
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
}
