/*
 * Opens a window whose data context is the schedule manager presenter; that presenter also
 * supplies the list presenter used to initialize the embedded schedule smart list.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    public class ScheduleSLViewWrapper : WindowBase<ScheduleSLManagerPresenter, ScheduleSLManagerModel>
    {
    }

    /// <summary>
    /// Interaction logic for ScheduleSLView.xaml
    /// </summary>
    public partial class ScheduleSLView : ScheduleSLViewWrapper
    {
        private ScheduleSLPresenter _slPresenter;

        public ScheduleSLView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] ScheduleSLManagerPresenter presenter)
        {
            DataContext = presenter;

            // The list presenter comes from the manager presenter and is kept in a field, then
            // passed to the embedded list control.
            _slPresenter = presenter.GetScheduleSLPresenter();

            _scheduleSmartList.Initialize(_slPresenter);
        }
    }
}
