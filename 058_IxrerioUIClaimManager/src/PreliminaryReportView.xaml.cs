using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
#if false // A repeat of PreliminaryReportViewWrapper.cs over a ClaimDocumentFileFlag no version holds (the presenter takes FloodFlag).
    /// <summary>
    /// Non-generic base so XAML can name it as root; binds this view to its presenter, model and
    /// document flag.
    /// </summary>
    public class PreliminaryReportViewWrapper :
        ClaimManagerView<
            PreliminaryReportPresenter,
            Ixrerio.MP.ClaimManager.Model.PreliminaryReportModel,
            Ixrerio.Data.ProjDoc.ClaimDocumentFileFlag>
    {
    }

#endif

    public partial class PreliminaryReportView : IInspectionView, IRefresh
    {
        public PreliminaryReportView()
        {
            InitializeComponent();
        }

        protected override void InitializeImpl()
        {
            base.InitializeImpl();

            // Subscribed after base setup so Presenter is assigned; DeinitializeImpl removes it
            // again.
            this.Presenter.ShowWaterInfoView += OpenWaterInfoView;
        }

        protected override void DeinitializeImpl()
        {
            // Presenter may be null at teardown, so the unsubscribe is guarded.
            if (this.Presenter != null)
                this.Presenter.ShowWaterInfoView -= OpenWaterInfoView;

            base.DeinitializeImpl();
        }

        void OpenWaterInfoView(Ixrerio.MP.ClaimManager.Presenter.WaterInfoPresenter presenter)
        {
            WaterInfoView view = new WaterInfoView();
            view.Initialize(presenter);
            // Modal: blocks until the water information dialog closes.
            view.ShowDialog();
        }
        
        #region IView Members

        public bool SetFocus([CanBeNull]object arg)
        {
            return true;
        }

        public void Refresh()
        {
            // Reload pulls fresh data through the presenter; the view holds no state of its own.
            this.Presenter.ReloadData();
        }

        #endregion
    }
}
