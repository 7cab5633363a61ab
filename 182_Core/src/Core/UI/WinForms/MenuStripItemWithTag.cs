/*
 * ToolStripMenuItem with a read-only string Tag fixed at construction; through a base-class
 * reference, code sees the inherited object Tag instead.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

namespace Core.UI.WinForms
{
    public class MenuStripItemWithTag : ToolStripMenuItem
    {
        private readonly string _tag;

        public string Tag
        {
            get { return _tag; }
        }

        public MenuStripItemWithTag(string tag, string caption) : base(caption)
        {
            _tag = tag;
        }
    }
}
