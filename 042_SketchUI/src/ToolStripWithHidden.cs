/*
 * Adds a designer-visible Hidden flag to ToolStrip; nothing here reads it to change visibility.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Sketch.UI
{
    public class ToolStripWithHidden : ToolStrip
    {
        private bool _hidden;

        [DefaultValue(false)]
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
    }
}
