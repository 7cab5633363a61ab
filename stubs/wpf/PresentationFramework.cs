// Stand-in for WPF's PresentationFramework, which Mono lacks: only the types that the fields of the presenters and
// commands under test name (Core.Sys.RelayCommandBase.Control), so that those classes load under Mono (copied beside
// the tests). Nothing here draws; the build compiles against the real reference assemblies.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Controls
{
    public class Control
    {
    }
}
