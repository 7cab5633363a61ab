/*
 * Dialog for entering a work order name. The constructor sets the title from resources and caps
 * the text box at 20 characters. OnInitialize stores the presenter, binds it as the data context
 * and then notifies it.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Telerik.Windows.Controls;
using Core.Data.Res;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// A non-generic subclass that closes the generic WindowBase type, so the XAML partial class
    /// can derive from a plain type.
    /// </summary>
    public class WorkOrderNameAddViewWrapper:WindowBase<WorkOrderNameAddPresenter, WorkOrderNameAddModel>{}
    /// <summary>
    /// Interaction logic for WorkOrderNameAddView.xaml
    /// </summary>
    public partial class WorkOrderNameAddView : WorkOrderNameAddViewWrapper
    {
        #region Constructors

        public WorkOrderNameAddView()
        {
            InitializeComponent();

            Title = Ixrerio.Data.Res.RS.WORK_ORDER_NAME;
            // MaxLength limits what the user types or pastes; it does not cut text set from code.
            _workOrderTextBox.MaxLength = 20;
        }

        protected override void OnInitialize(WorkOrderNameAddPresenter presenter)
        {
            _presenter = presenter;

            DataContext = _presenter;
            // Called after DataContext is set, so bindings already point at the presenter when it
            // starts.
            _presenter.Initialized();
        }
        #endregion
    }
}
