using System.Windows.Forms;

namespace Core.UI
{
    public class SketchOptionEditor : OptionEditor  
    {
        /// <summary>
        /// Has no fields or handlers of its own; everything it does comes from OptionEditor.
        /// </summary>
        public SketchOptionEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "SketchOptionEditor";

        }
    }
}
