// Stand-in for WPF's PresentationCore, which Mono lacks: only the types that the fields of the presenters under
// test and of AppDatabase name (and the brushes the scheduler's presenter sets), with WPF's values, so that those
// classes load under Mono (copied beside the tests, backup.exe and ComSurrogates). Nothing here draws; the build
// compiles against the real reference assemblies.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed,
    }

    // The type of Core.MP's SetupShellModel.OkCancelHelpFlowDirection (the setup shell that 041's preferences dialog
    // model derives from): with it the Control Center's preferences presenter loads under Mono. WPF's values.
    public enum FlowDirection
    {
        LeftToRight,
        RightToLeft,
    }

    // The type of 103's ProjectDragDrop._dataBeingDropped (the data dropped on the local projects grid): with it the
    // control center's local projects presenter loads under Mono.
    public sealed class DataObject
    {
    }

    // The type of Core.MP's SmartListColumn.TextAlignment (the columns the claim manager's activity diary lists): with
    // it the smart-list models load under Mono. WPF's values.
    public enum TextAlignment
    {
        Left,
        Right,
        Center,
        Justify,
    }

    // The type of Core.Sys's TreeNodeController._textWrap (the inspection writer's nodes, which the estimate writer's
    // inspection builds): with it and Media's Stretch 142's InspectionWriterModel loads under Mono. WPF's values.
    public enum TextWrapping
    {
        WrapWithOverflow,
        NoWrap,
        Wrap,
    }

    // The type of Core.Sys's ContextMenuController._headerFontWeight (the menus the project list makes in its
    // constructor) and of the document model's spans, which the PDF stand-in reads: WPF's OpenType weights.
    public struct FontWeight
    {
        private readonly int _weight;

        internal FontWeight(int weight) { _weight = weight; }

        public int ToOpenTypeWeight() { return _weight; }
    }

    public static class FontWeights
    {
        public static FontWeight Normal { get { return new FontWeight(400); } }

        public static FontWeight Bold { get { return new FontWeight(700); } }
    }
    // The type of 209's ContactNameModel.SatImageLinkClicked (the admin info's contact name, which 197's estimate
    // writer presenter makes before a save): with it the model loads under Mono.
    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    // The type of 227's PriceListManager.Parent (the window App hands the Control Center's price-list manager): with it
    // the manager loads under Mono.
    public class UIElement : Media.Visual
    {
    }
}

namespace System.Windows.Input
{
    // The type of Ixrerio.MP.Low's KeyPressedData.Args (the key press a shortcut came from), which the control center's
    // action bars make for their shortcuts: with it the struct loads under Mono.
    public class KeyEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Media
{
    // The type of Ixrerio.App.FieldApp's AppDatabase.Parent (the window the product database's dialogs belong to):
    // with it the class loads under Mono.
    public abstract class Visual
    {
    }

    // The colours that Scheduler's SchedulePresenter keeps for its fields (red for a missing value, light steel blue
    // for a set one): with them the presenter loads and sets them under Mono. WPF's ARGB values.
    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(uint argb) { Argb = argb; }

        // ContextMenuController's header border (transparent).
        public SolidColorBrush(Color color) : this((uint)(color.A << 24 | color.R << 16 | color.G << 8 | color.B)) { }

        public uint Argb { get; private set; }
    }

    // The frame clock that 160's RunAutoPresenter (the global changes' automatic run) follows its run by: it moves the
    // progress bar and enables OK on Rendering. WPF raises Rendering once a frame; this stand-in, which draws no
    // frames, raises it from a timer about sixty times a second while a handler is attached.
    public static class CompositionTarget
    {
        private static readonly object _lock = new object();
        private static EventHandler _rendering;
        private static System.Threading.Timer _frames;

        public static event EventHandler Rendering
        {
            add
            {
                lock (_lock)
                {
                    _rendering += value;
                    if (_frames == null)
                        _frames = new System.Threading.Timer(_ => OnFrame(), null, 16, 16);
                }
            }
            remove
            {
                lock (_lock)
                {
                    _rendering -= value;
                    if (_rendering == null && _frames != null)
                    {
                        _frames.Dispose();
                        _frames = null;
                    }
                }
            }
        }

        private static void OnFrame()
        {
            EventHandler handlers;
            lock (_lock)
                handlers = _rendering;
            if (handlers != null)
                handlers(null, EventArgs.Empty);
        }
    }

    public sealed class Brushes
    {
        public static SolidColorBrush Red { get { return new SolidColorBrush(0xFFFF0000); } }

        public static SolidColorBrush LightSteelBlue { get { return new SolidColorBrush(0xFFB0C4DE); } }
    }

    public struct Color
    {
        public byte A, R, G, B;
    }

    // The type of the document model's Span.FontFamily (the RTF stand-in's spans, which the RTF editor restyles on a
    // paste): with it the spans load under Mono.
    public class FontFamily
    {
    }

    public sealed class Colors
    {
        public static Color Transparent { get { return new Color { A = 0, R = 0xFF, G = 0xFF, B = 0xFF }; } }

        // The schedule list's resource text (005's ScheduleListPresenter: red for an unallowed conflict, else black).
        public static Color Black { get { return new Color { A = 0xFF }; } }

        public static Color Red { get { return new Color { A = 0xFF, R = 0xFF }; } }
    }

    // The type of Core.Sys's TreeNodeController.IconStretch (with TextWrapping above). WPF's values.
    public enum Stretch
    {
        None,
        Fill,
        Uniform,
        UniformToFill,
    }
}

namespace System.Windows.Interop
{
    // The interface 109's WindowBase implements (the window's handle as an owner), under 144's MainWindow: with it the
    // data migration tool's App, which holds its MainWindow, loads under Mono.
    public interface IWin32Window
    {
        IntPtr Handle { get; }
    }
}
