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

    // The type of 103's ProjectDragDrop._dataBeingDropped (the data dropped on the local projects grid): with it the
    // control center's local projects presenter loads under Mono.
    public sealed class DataObject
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

        public uint Argb { get; private set; }
    }

    public sealed class Brushes
    {
        public static SolidColorBrush Red { get { return new SolidColorBrush(0xFFFF0000); } }

        public static SolidColorBrush LightSteelBlue { get { return new SolidColorBrush(0xFFB0C4DE); } }
    }
}
