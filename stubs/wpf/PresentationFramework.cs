// Stand-in for WPF's PresentationFramework, which Mono lacks: only the types that the fields of the presenters and
// commands under test name (Core.Sys.RelayCommandBase.Control), so that those classes load under Mono (copied beside
// the tests and xnetcommunicate.exe). Nothing here draws; the build compiles against the real reference assemblies.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Controls
{
    public class Control
    {
    }

    // The type of Core.MP's ButtonListModel._listOrientation (the button list of xnetcommunicate's client model): with it
    // the model loads under Mono. WPF's values.
    public enum Orientation
    {
        Horizontal,
        Vertical,
    }
}

namespace System.Windows
{
    // The type of Core.Sys's BaseController._margin (the controllers' margin, which xnetcommunicate's client builds on):
    // with it BaseController loads under Mono.
    public struct Thickness
    {
        public double Left, Top, Right, Bottom;
    }
}
