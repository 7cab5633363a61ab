/*
 * Dialog window whose OnInitialize passes the presenter's CashSettlementCntrlPresenter to the
 * embedded cash settlement control.
 */
namespace Ixrerio.UI.EWD
{
    #region Usings

    using System.Diagnostics.CodeAnalysis;

    using Core.UI;

    using Ixrerio.MP.EWD.Presenter;

    #endregion

    /// <remarks>
    /// Interaction logic for MideViaPercentsDlgView.xaml
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class MideViaPercentsDlgView : BrivoMexSettleDlgWrapper
    {
        public MideViaPercentsDlgView()
        {
            this.InitializeComponent();            
        }

        protected override void OnInitialize(MideViaPercentsDlgPresenter presenter)
        {
            // The embedded control gets its own child presenter; the dialog presenter itself is
            // used only to reach that child.
            this._cashSettleControl.Initialize(presenter.CashSettlementCntrlPresenter);
        }
    }
}
