// Stand-in for Xceed's Windows Forms editors, for Core.UI (109)'s ContextMenuButton: WinButton is a plain
// Button whose DropDownControl opens in a ToolStripDropDown under it (OpenDropDown; the caller opens it), WinCheckBox a plain CheckBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.UI;

namespace Xceed.Editors
{
    /// <summary>Which edge of the button the drop-down lines up with.</summary>
    public enum DropDownAnchor { Left, Right }

    /// <summary>A Button that opens DropDownControl under itself.</summary>
    public class WinButton : Button
    {
        private ToolStripDropDown _dropDown;

        public event CancelEventHandler DropDownOpening;

        public Control DropDownControl { get; set; }
        public DropDownAnchor DropDownAnchor { get; set; }
        public bool DropDownResizable { get; set; }
        public Size DropDownSize { get { return DropDownControl != null ? DropDownControl.Size : Size.Empty; } set { if (DropDownControl != null) DropDownControl.Size = value; } }
        public bool DroppedDown { get { return _dropDown != null && _dropDown.Visible; } }

        public void OpenDropDown()
        {
            if (DropDownControl == null || DroppedDown) return;
            var args = new CancelEventArgs();
            DropDownOpening?.Invoke(this, args);
            if (args.Cancel) return;
            if (_dropDown == null)
            {
                _dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                _dropDown.Items.Add(new ToolStripControlHost(DropDownControl) { Margin = Padding.Empty, Padding = Padding.Empty });
            }
            var x = DropDownAnchor == DropDownAnchor.Right ? Width - DropDownControl.Width : 0;
            _dropDown.Show(this, new Point(x, Height));
        }

        public void CloseDropDown()
        {
            if (_dropDown != null) _dropDown.Close();
        }
    }

    /// <summary>A plain CheckBox.</summary>
    public class WinCheckBox : CheckBox
    {
        public UIStyle UIStyle { get; set; }
    }
}
