/*
 * Wraps a single GridCompletionComboBox as an Xceed grid cell editor and relays its
 * FullTextEntered event to the editor's own subscribers, passing on the combo box as sender. The
 * editor owns the template. When the grid asks for a control after the template has been disposed,
 * the editor builds a new one from it and re-attaches the handler. The template is also disposed
 * along with the editor.
 */
using System;
using System.Windows.Forms;
using Xceed.Editors;
using Xceed.Grid.Editors;

namespace Core.UI.Extended
{
    public class GridCompletionComboBoxEditor : ComboBoxEditor
    {
        //--------------------------------------------------------------------------
        // Private Members
        //--------------------------------------------------------------------------

        private GridCompletionComboBox _template;

        public event EventHandler FullTextEntered;

        //--------------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------------

        public GridCompletionComboBoxEditor(GridCompletionComboBox template)
            : base(template)
        {
            _template = template;
            _template.FullTextEntered += new EventHandler(_template_FullTextEntered);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _template != null)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                _template.FullTextEntered -= new EventHandler(_template_FullTextEntered);
                _template.Dispose();
                _template = null;
            }

            base.Dispose(disposing);
        }


        //--------------------------------------------------------------------------
        // Public Props
        //--------------------------------------------------------------------------

        protected override Xceed.Grid.CreateControlMode CreateControlMode
        {
            // One control instance is shared by every cell this editor serves.
            get { return Xceed.Grid.CreateControlMode.SingleInstance; }
        }

        //--------------------------------------------------------------------------
        // Event Overrides
        //--------------------------------------------------------------------------

        protected override Control CreateControl()
        {
            // If the control is disposed, reconstruct it.
            if (_template.IsDisposed)
            {
                // The disposed box serves as the settings template for its replacement. The new
                // box needs the handler again because subscriptions do not carry over.
                _template = new GridCompletionComboBox(_template);
                _template.FullTextEntered += new EventHandler(_template_FullTextEntered);
            }

            return _template;
        }

        protected override bool IsActivationKeyCore(Xceed.Grid.Cell cell, Keys keyData)
        {
            bool result = base.IsActivationKeyCore(cell, keyData);
            if (result == false)
            {
                // Space is added as an activation key so pressing it on a cell starts editing, and
                // GridCompletionTextBoxArea then uses Space to toggle the drop-down.
                if (keyData == Keys.Space)
                {
                    result = true;
                }
            }

            return result;
        }

        //--------------------------------------------------------------------------
        // Event Handlers
        //--------------------------------------------------------------------------

        private void _template_FullTextEntered(object sender, EventArgs e)
        {
            if (FullTextEntered != null)
            {
                FullTextEntered(sender, e);
            }
        }

    }
}
