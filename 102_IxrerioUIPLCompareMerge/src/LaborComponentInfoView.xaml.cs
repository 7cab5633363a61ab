// Written from its caller (ManualMergeControl.DisplayLaborComponentEdit): no part of this tree holds
// LaborComponentInfoView. The caller creates it, Initializes it with a LaborComponentInfoPresenter,
// owns it to the merge control and shows it modally; the presenter writes back on OK and its
// WindowClosedEvent refills the caller's row.
using Ixrerio.MP.PLCompareMerge.Model;
using Ixrerio.MP.PLCompareMerge.Presenter;

namespace Ixrerio.UI.PLCompareMerge
{
    /// <summary>
    /// Closes the generic base over the presenter and model types so the XAML root element can name
    /// a non-generic class.
    /// </summary>
    public class LaborComponentInfoViewWrapper : Core.UI.WindowBase<LaborComponentInfoPresenter, LaborComponentInfoModel> {}

    /// <summary>
    /// Interaction logic for LaborComponentInfoView.xaml
    /// </summary>
    public partial class LaborComponentInfoView : LaborComponentInfoViewWrapper
    {
        public LaborComponentInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the window and its six calc boxes to the presenter, then lets the presenter attach
        /// its source-box handlers (LaborComponentInfoPresenter.Initialized).
        /// </summary>
        protected override void OnInitialize(LaborComponentInfoPresenter presenter)
        {
            DataContext = presenter;
            _workersWageSource.Initialize(presenter.WorkersWageSourceCalcBoxPresenter);
            _laborOverheadSource.Initialize(presenter.LaborOverheadSourceCalcBoxPresenter);
            _retailLaborSource.Initialize(presenter.RetailLaborSourceCalcBoxPresenter);
            _workersWageTarget.Initialize(presenter.WorkersWageTargetCalcBoxPresenter);
            _laborOverheadTarget.Initialize(presenter.LaborOverheadTargetCalcBoxPresenter);
            _retailLaborTarget.Initialize(presenter.RetailLaborTargetCalcBoxPresenter);
            presenter.Initialized();
        }
    }
}
