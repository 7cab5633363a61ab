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
    public class RadRibbonButton : RadButton { }

    /// <summary>A ribbon toggle button: a RadToggleButton.</summary>
    public class RadRibbonToggleButton : RadToggleButton { }

    /// <summary>A ribbon drop-down button: a RadDropDownButton.</summary>
    public class RadRibbonDropDownButton : RadDropDownButton { }

    /// <summary>A ribbon split button: a RadSplitButton.</summary>
    public class RadRibbonSplitButton : RadSplitButton { }

    /// <summary>A document pane of the docking control: a RadPane.</summary>
    public class RadDocumentPane : RadPane { }

    /// <summary>A list box: the plain WPF ListBox.</summary>
    public class RadListBox : ListBox { }
}
