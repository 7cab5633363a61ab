// The presenters and view models the estimate writer's dashboard menu items (src/Menu: photos, required, tools) take
// as their data context, which no part holds: written from those callers, each built as the dialog handler of the
// same job builds it (OnImages, OnCopyFromProj, OnUnderwriting, OnLanneraSubmitClick,
// OnShowCollaborationDialogWithClaimRepAndCompanyHeaderVerified, ShowPayTrackAfterMessage/ShowPaymentTracker; the
// vendor export as 041's VendorExportModel takes it, from the EDPL), handed to the menu's pane instead of raised to a
// dialog; Inspector is the inspector the status bar and inspections share.
using System.Linq;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Project;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.Proj.Model.VendorExport;
using Ixrerio.MP.Proj.Presenter.VendorExport;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using static Ixrerio.Data.Access;

namespace Ixrerio.MP.EW.Presenter
{
    public partial class EstimateWriterPresenter
    {
        [NotNull]
        public ProjMasterInspectDataNew Inspector
        {
            get
            {
                InitInspector();
                return _inspector;
            }
        }

        [NotNull]
        public ImageViewerControlPresenter ImageViewerControlToolsPresenter
        {
            get { return new ImageViewerControlPresenter(new ImageViewerControlModel(_model.EstData, _model.EstData.Info.ProjCode)); }
        }

        [NotNull]
        public CopyFromProjectPresenter CopyFromProjectToolsPresenter
        {
            get
            {
                _copyFromProjectPresenter = new CopyFromProjectPresenter(new CopyFromProjectModel(_model.EstDataPriceList));
                _copyFromProjectPresenter.RepriceEstimate += OnReprice;
                _copyFromProjectPresenter.WindowClosedEvent += CopyFromProjectWindowClosed;
                return _copyFromProjectPresenter;
            }
        }

        [NotNull]
        public UnderwritingChecklistFormPresenter UnderwritingChecklistToolsPresenter
        {
            get { return new UnderwritingChecklistFormPresenter(new UnderwritingChecklistFormModel(_model.EstData, _model.EstData.IsReadOnlyStatus())); }
        }

        /// <summary>
        /// The tracker of the type it was generated with, or FIRST_PAYMENT for one not yet generated.
        /// </summary>
        [NotNull]
        public PaymentTrackerFormPresenter PaymentTrackerFormToolsPresenter
        {
            get
            {
                PTInfo ptInfo = new PTInfo(_model.EstData);
                PaymentTrackerType type = ptInfo.PaymentTracker.Generated ? ptInfo.PaymentTracker.Type : PaymentTrackerType.FIRST_PAYMENT;
                bool editable = GetAccess() == AccessType.READ_WRITE;
                _paymentTrackerFormPresenter = new PaymentTrackerFormPresenter(new PaymentTrackerFormModel(_model.EstData, !editable, type, false));
                _paymentTrackerFormPresenter.WindowClosedEvent += PaymentTrackerWindowClosedEvent;
                _paymentTrackerFormPresenter.SaveEvent += PaymentTrackerSaveEvent;
                _paymentTrackerFormPresenter.PackageEvent += PaymentTrackerPackageEvent;
                return _paymentTrackerFormPresenter;
            }
        }

        [NotNull]
        public VendorExportPresenter VendorExportPresenter
        {
            get { return new VendorExportPresenter(new VendorExportModel(_model.EstDataPriceList)); }
        }

        /// <summary>
        /// Written from its caller (ToolsMenuItem adds the Vendor Exchange item only when it is true): the vendor
        /// exchange pane lists at least one vendor. (041's VendorExportPresenter lists none in this tree: the vendors'
        /// defaults doc is held by no state.)
        /// </summary>
        public bool VerifyAtLeastOneVendorIsShown()
        {
            return VendorExportPresenter.VendorInfoPresenters.Count > 0;
        }

        [NotNull]
        public LanneraSubmitViewModel LanneraSubmitToolsViewModel
        {
            get { return new LanneraSubmitViewModel(new LanneraSubmitModel(_model.EstData)); }
        }

        [NotNull]
        public CollaborationViewModel CollaborationViewModel
        {
            get
            {
                IDRefList setColabItems = EstData.SelectedEstimateItems ?? new IDRefList();
                return new CollaborationViewModel(new CollaborationModel(EDPL, setColabItems.ToArray()));
            }
        }
    }
}
