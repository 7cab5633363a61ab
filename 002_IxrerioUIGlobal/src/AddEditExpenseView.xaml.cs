/*
 * Code-behind for the add/edit expense window. It shows either the mileage radio buttons or the
 * work-type label and combo, and collapses the other set. Whenever the presenter raises its
 * expense-code request, it opens a modal selection dialog.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for AddEditExpenseView.xaml
    /// </summary>
    public partial class AddEditExpenseView
    {
        public AddEditExpenseView()
        {
            InitializeComponent();
            // This is set after InitializeComponent, so it overrides any value loaded from the
            // markup and the window grows or shrinks to fit its content.
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize(AddEditExpensePresenter presenter)
        {
            if(presenter != null)
            {
                // Galtavex shows the work type combo instead of the mileage radio buttons; every
                // other configuration shows only the mileage choices.
                if (_presenter.IsGaltavex)
                {
                    _rbMileageNoCharge.Visibility = Visibility.Collapsed;
                    _rbMileageProrated.Visibility = Visibility.Collapsed;
                    _rbMileageNone.Visibility = Visibility.Collapsed;
                }
                else
                {
                    _lblWorkType.Visibility = Visibility.Collapsed;
                    _cbWorkType.Visibility = Visibility.Collapsed;
                }
                // The handler is attached only when a presenter is supplied; with a null presenter
                // this view never opens the code dialog.
                presenter.ShowGenExpenseCodesSl += OnShowGenExpenseCodesSl;
            }

            base.OnInitialize(presenter);  
        }

        private void OnShowGenExpenseCodesSl(GenExpenseCodesSlPresenter presenter)
        {
            // A new dialog window is built for every request, so no state carries over between
            // openings.
            GenExpenseCodesSlView view = new GenExpenseCodesSlView();
            view.Initialize(presenter);
            view.SetOwner(this);
            // ShowDialog blocks until the user closes the dialog.
            view.ShowDialog();
        }
    }
}
