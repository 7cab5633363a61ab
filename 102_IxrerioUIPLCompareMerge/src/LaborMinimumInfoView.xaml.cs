// Written from its caller (ManualMergeControl.DisplayLaborMinimumEdit): no part of this tree holds
// LaborMinimumInfoView. The caller creates it, Initializes it with a LaborMinimumInfoPresenter, owns it
// to the merge control and shows it modally; the presenter writes back on OK and its WindowClosedEvent
// refills the caller's row.
using Ixrerio.MP.PLCompareMerge.Model;
using Ixrerio.MP.PLCompareMerge.Presenter;

namespace Ixrerio.UI.PLCompareMerge
{
    /// <summary>
    /// Closes the generic base over the presenter and model types so the XAML root element can name
    /// a non-generic class.
    /// </summary>
    public class LaborMinimumInfoViewWrapper : Core.UI.WindowBase<LaborMinimumInfoPresenter, LaborMinimumInfoModel> {}

    /// <summary>
    /// Interaction logic for LaborMinimumInfoView.xaml
    /// </summary>
    public partial class LaborMinimumInfoView : LaborMinimumInfoViewWrapper
    {
        public LaborMinimumInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the window and its two amount boxes to the presenter.
        /// </summary>
        protected override void OnInitialize(LaborMinimumInfoPresenter presenter)
        {
            DataContext = presenter;
            _sourceAmount.Initialize(presenter.SourceAmountCalcBoxPresenter);
            _targetAmount.Initialize(presenter.TargetAmountCalcBoxPresenter);
            presenter.Initialized();
        }
    }
}
