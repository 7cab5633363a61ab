// Stand-in for Xceed's Windows Forms UI library, for Core.UI (109)'s ContextMenuButton, ButtonEditor
// and UpDownEditor: plain Windows Forms containers, no themes.
using System.Windows.Forms;

namespace Xceed.UI
{
    /// <summary>The look of an Xceed control.</summary>
    public enum UIStyle { Standard, System, WindowsClassic, WindowsXP, Office2003 }

    /// <summary>A container that themes its children: a plain ContainerControl.</summary>
    public class ThemedContainerControl : ContainerControl { }

    /// <summary>A plain Panel.</summary>
    public class WinPanel : Panel { }
}
