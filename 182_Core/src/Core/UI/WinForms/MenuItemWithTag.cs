/*
 * Classic MenuItem that keeps a read-only string, fixed at construction, beside the caption; its
 * Tag hides the inherited object-typed Tag.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

namespace Core.UI.WinForms
{
    public class MenuItemWithTag : MenuItem
    {
        private readonly string _tag;

        public string Tag
        {
            get { return _tag; }
        }

        public MenuItemWithTag(string tag, string caption) : base(caption)
        {
            _tag = tag;
        }
    }
}
