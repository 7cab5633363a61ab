// Stand-in for WPF's PresentationCore, which Mono lacks: only the types that the fields of the presenters under
// test and of AppDatabase name, with WPF's values, so that those classes load under Mono (copied beside the tests,
// backup.exe and ComSurrogates). Nothing here draws; the build compiles against the real reference assemblies.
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
}

namespace System.Windows.Media
{
    // The type of Ixrerio.App.FieldApp's AppDatabase.Parent (the window the product database's dialogs belong to):
    // with it the class loads under Mono.
    public abstract class Visual
    {
    }
}
