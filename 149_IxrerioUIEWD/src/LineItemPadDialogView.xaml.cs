/*
 * Dialog window that passes the line item pad presenter to its embedded pad once the base window
 * is initialised.
 */
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
	public class LineItemPadDialogViewWrapper : Core.UI.WindowBase<LineItemPadDialogPresenter, LineItemPadModel>
	{
	}

    /// <summary>
    /// Interaction logic for LineItemPadDialogView.xaml
    /// </summary>
    public partial class LineItemPadDialogView : LineItemPadDialogViewWrapper
    {
        public LineItemPadDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base initialisation runs first, and then the pad receives its sub-presenter.
        /// </summary>
        protected override void OnInitialize(LineItemPadDialogPresenter presenter)
        {
            base.OnInitialize(presenter);
            _lineItemPad.Initialize(presenter.LineItemPadPresenter);
        }
    }
}
