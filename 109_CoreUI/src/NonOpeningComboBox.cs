/*
 * A ComboBox that marks left mouse-down as handled at both the preview and the bubbling stage and
 * raises PreviewComboBoxOpening instead, so a click notifies subscribers in place of the base
 * dropdown logic.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Core.UI
{
    public delegate void MouseDownOnComboBox();

    public class NonOpeningComboBox : ComboBox
    {
        public event MouseDownOnComboBox PreviewComboBoxOpening;

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The preview override does not call the base method and routes to the same handler,
            // so the event is already marked handled while it tunnels.
            OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (PreviewComboBoxOpening != null) PreviewComboBoxOpening();
        }
    }
}
