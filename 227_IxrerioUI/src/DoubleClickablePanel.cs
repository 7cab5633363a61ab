/*
 * A WinForms panel that turns on the StandardClick control style, so the control itself handles
 * standard Click behaviour.
 */
using System.Windows.Forms;
namespace Ixrerio.UI
{
    public class DoubleClickablePanel : Panel
    {
        public DoubleClickablePanel()
            : base()
        {
            SetStyle(ControlStyles.StandardClick, true);
        }
    }
}
