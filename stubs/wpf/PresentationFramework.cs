// Stand-in for WPF's PresentationFramework, which Mono lacks: only the types that the fields of the presenters and
// commands under test name (Core.Sys.RelayCommandBase.Control), so that those classes load under Mono (copied beside
// the tests and xnetcommunicate.exe), and the templated control's data context, resources and template that 089's
// configuration template selector works on. Nothing here draws; the build compiles against the real reference
// assemblies.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Controls
{
    // Control also carries the template a templated control (Core.UI.WPF's TemplatedControl, which 089's configuration
    // control extends) is given by its ControlTemplateSelector.
    public class Control : FrameworkElement
    {
        public ControlTemplate Template { get; set; }
    }

    // The base of Core.UI.WPF's TemplatedControl.
    public class ContentControl : Control
    {
    }

    // What a ControlTemplateSelector answers and a control's resources hold; nothing is drawn.
    public class ControlTemplate : FrameworkTemplate
    {
    }

    // The type of Core.MP's ButtonListModel._listOrientation (the button list of xnetcommunicate's client model): with it
    // the model loads under Mono. WPF's values.
    public enum Orientation
    {
        Horizontal,
        Vertical,
    }

    // The type of 130's ProjectSmartListViewModel._selectionMode (the project list's selection mode): with it the view
    // model loads under Mono. WPF's values.
    public enum SelectionMode
    {
        Single,
        Multiple,
        Extended,
    }
}

namespace System.Windows
{
    // The type of Core.Sys's BaseController._margin (the controllers' margin, which xnetcommunicate's client builds on):
    // with it BaseController loads under Mono.
    public struct Thickness
    {
        public double Left, Top, Right, Bottom;

        // The margin ButtonController gives each button (160's global changes review screens make theirs).
        public Thickness(double uniformLength) { Left = Top = Right = Bottom = uniformLength; }
    }

    // The base of 144's App (the data migration tool, whose migration queue calls the App's static members): with it
    // App loads under Mono. As in WPF, Current is the first application made, null while there is none (the tests
    // make none), so the code's "no application" branches run.
    public class Application : System.Windows.Threading.DispatcherObject
    {
        public Application() { if (Current == null) Current = this; }

        public static Application Current { get; private set; }

        protected virtual void OnStartup(StartupEventArgs e) { }
    }

    // The type of App.OnStartup's argument: with it App's methods load.
    public class StartupEventArgs : EventArgs
    {
    }

    // The type of Core.MP's SetupShellModel.OkCancelHelpButtonAlignment (the setup shell that 041's preferences dialog
    // model derives from): with it the Control Center's preferences presenter loads under Mono. WPF's values.
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch,
    }

    // The base of the type of App._window (144's MainWindow, through 109's WindowBase): with it App's fields load.
    public class Window
    {
    }

    // A templated control's data context and resources (Core.UI.WPF's TemplatedControl picks its template when its data
    // context changes, looking the template up among its resources). DataContext does not flow from a parent here.
    public class FrameworkElement : DependencyObject
    {
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), new PropertyMetadata(null));

        private ResourceDictionary _resources;

        public object DataContext
        {
            get { return GetValue(DataContextProperty); }
            set
            {
                object old = DataContext;
                SetValue(DataContextProperty, value);
                if (!Equals(old, value) && DataContextChanged != null)
                    DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, old, value));
            }
        }

        public event DependencyPropertyChangedEventHandler DataContextChanged;

        public ResourceDictionary Resources
        {
            get { return _resources ?? (_resources = new ResourceDictionary()); }
            set { _resources = value; }
        }

        public virtual void OnApplyTemplate() { }
    }

    // Keyed resources, as WPF's: a missing key answers null.
    public class ResourceDictionary
    {
        private readonly Collections.Generic.Dictionary<object, object> _items = new Collections.Generic.Dictionary<object, object>();

        public object this[object key]
        {
            get { object value; return _items.TryGetValue(key, out value) ? value : null; }
            set { _items[key] = value; }
        }

        public void Add(object key, object value) { _items.Add(key, value); }
    }

    public abstract class FrameworkTemplate
    {
    }
}

namespace Microsoft.Win32
{
    // The types of 041's PaymentTrackerFormPresenter.ExcelExportSaveFileDialog and ExcelImportOpenFileDialog (the
    // payment tracker's Excel file dialogs, which its constructor makes): with them the presenter loads under Mono.
    // Only what the presenter sets and hooks; nothing is shown.
    public abstract class FileDialog
    {
        public string FileName { get; set; }
        public string Filter { get; set; }
        public string Title { get; set; }
        public string InitialDirectory { get; set; }
        public string DefaultExt { get; set; }
        public int FilterIndex { get; set; }
        public bool AddExtension { get; set; }
        public event System.ComponentModel.CancelEventHandler FileOk { add { } remove { } }
    }

    public sealed class SaveFileDialog : FileDialog
    {
        public bool OverwritePrompt { get; set; }
    }

    public sealed class OpenFileDialog : FileDialog
    {
        public bool Multiselect { get; set; }
    }
}
