/*
 * Binds the work hours view to its presenter and gives the presenter a delegate for moving the
 * caret in the total hours text box.
 */
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;

namespace Ixrerio.UI.ProjMan
{
    public partial class WorkHoursView : IViewControl<WorkHoursPresenter, WorkHoursModel>
    {
        public WorkHoursView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull]WorkHoursPresenter presenter)
        {

            DataContext = presenter;
            // The presenter passes a character index, and the view places _tbTotalHours' caret at
            // it.
            presenter.ResetTotalHoursSelectionStart = (newStartIndex) =>
                {
                    _tbTotalHours.SelectionStart = newStartIndex;
                };
        }
    }
}
