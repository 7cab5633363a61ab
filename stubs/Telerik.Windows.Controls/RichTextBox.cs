// Stand-in for Telerik's RadRichTextBox, which Ixrerio.UI.PrintLib's signature dialog (169) places in its XAML to
// show the licence text: a plain WPF RichTextBox; the dialog sets nothing on it beyond its name.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>A plain RichTextBox.</summary>
    public class RadRichTextBox : RichTextBox { }
}
