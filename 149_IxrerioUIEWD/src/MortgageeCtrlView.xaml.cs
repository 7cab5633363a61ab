/*
 * Shows the mortgagee data of a MortgageeCtrlPresenter bound as DataContext. It turns the
 * presenter's warnings into message boxes owned by this control, and on Refresh asks the presenter
 * to reload its data.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
    public partial class MortgageeCtrlView : ControlBase, IViewControl<MortgageeCtrlPresenter, MortgageeCtrlModel>, IRefresh
    {
        public MortgageeCtrlView()
        {
            InitializeComponent();
        }

        ///<summary>
        /// Initializes the Mortgagee control.
        ///</summary>
        ///<param name="presenter"></param>
        public void Initialize(MortgageeCtrlPresenter presenter)
        {
            DataContext = presenter;

            // The warning handler is subscribed before Initialized, so warnings raised during
            // initialization are already shown.
            presenter.PresenterShowWarning += warning =>
                                                  {
                                                      MessageBoxNew.Warning(this, warning, null);
                                                  };

            presenter.Initialized();
        }

        /// <summary>
        /// A refresh of the data shown in the control will be executed.
        /// </summary>
        public void Refresh()
        {
            // A DataContext that is not an IInspectionPresenter, including a null one before
            // Initialize, makes Refresh do nothing.
            var inspector = DataContext as IInspectionPresenter;
            if (inspector != null)
            {
                inspector.ReloadData();
            }
        }
    }
}
