using System;
using System.Windows;
using System.Windows.Controls;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Xss.Model;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.MP.Low;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.ClaimManager;
using Ixrerio.MP.DataTransfer.View;
using Ixrerio.MP.DataTransfer.Presenter;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.MP.Print.View;
using Ixrerio.MP.Print.ViewModel;
using Ixrerio.MP.EWD.View;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Print;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EW.Presenter
{
    public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
    {
        #region Events
        /// <summary>
        /// Each event stores its handlers in a delegate field through explicit add and remove
        /// accessors. Subscribing the same handler twice makes it run twice, and each removal takes
        /// off only the last matching copy. Removing a handler that was never added changes
        /// nothing.
        /// </summary>
        public event Action<WorkOrder.Presenter.WorkOrderSLPresenter> OpenWorkOrderSmartList {
            add { bp += value; }
            remove { bp -= value; }
        }

        public event Action<Proj.Presenter.UI.ImageViewerControlPresenter> OpenImageViewer {
            add { bq += value; }
            remove { bq -= value; }
        }

        public event Action<UnderwritingChecklistFormPresenter> OpenUnderwritingCheckListView {
            add { br += value; }
            remove { br -= value; }
        }

        public event Action<Proj.Presenter.PaymentTracker.PaymentTrackerGroupByPresenter> OpenPaymentTrackerGroupByView {
            add { bs += value; }
            remove { bs -= value; }
        }

        public event Action<Proj.Presenter.PaymentTracker.PaymentTrackerFormPresenter> OpenPaymentTrackerView {
            add { bt += value; }
            remove { bt -= value; }
        }

        public event Action<InspectionWriterPresenter> OpenInspectionWriter {
            add { bu += value; }
            remove { bu -= value; }
        }

        public event Action<string> OnViolationsIncreased {
            add { bv += value; }
            remove { bv -= value; }
        }

        /// <summary>
        /// This event passes no arguments, so subscribers take whatever window state they save from
        /// their own view.
        /// </summary>
        public event Action SaveWindowInfo {
            add { bw += value; }
            remove { bw -= value; }
        }

        public event Action<SaveAsPresenter> OpenSaveAs {
            add { bx += value; }
            remove { bx -= value; }
        }

        public event Action<EmailVendorItemsDialogPresenter> ShowEmailVendorItems {
            add { bz += value; }
            remove { bz -= value; }
        }

        public event Action<LanneraSubmitViewModel> ShowLanneraSubmitWindow {
            add { ca += value; }
            remove { ca -= value; }
        }

        public event Action<SaveSnapshotPresenter> ShowSaveSnapshotWindow {
            add { cb += value; }
            remove { cb -= value; }
        }

        public event Action<SnapshotSLPresenter> ShowSnapshotSmartlist {
            add { cc += value; }
            remove { cc -= value; }
        }

        /// <summary>
        /// The Action argument is a callback handed to the subscriber along with the view model, so
        /// the subscriber decides when the follow-up step runs.
        /// </summary>
        public event Action<RoomMappingViewModel, Action> ShowRoomMapping {
            add { cd += value; }
            remove { cd -= value; }
        }

        /// <summary>
        /// Both arguments are plain strings, so the order the subscriber reads them in must match
        /// the order the raiser passes them.
        /// </summary>
        public event Action<string, string> ShowMessage {
            add { ce += value; }
            remove { ce -= value; }
        }

        /// <summary>
        /// This event carries the EDPL and the IXnetCommunication that views should rebuild
        /// against.
        /// </summary>
        public event Action<Busi.EDPL.EDPL, IXnetCommunication> ResetViews {
            add { cf += value; }
            remove { cf -= value; }
        }

        /// <summary>
        /// The subscriber gets the dialog arguments and a callback that takes a FileDialogArgs, so
        /// the chosen result reaches the presenter through that call.
        /// </summary>
        public event Action<FileDialogArgs, Action<FileDialogArgs>> ShowOpenFileDialogEvent {
            add { cg += value; }
            remove { cg -= value; }
        }

        public event Action ShowReferralView {
            add { ch += value; }
            remove { ch -= value; }
        }

        /// <summary>
        /// This event and StatusBarPrintEnded both carry an EstimateStatusBarPresenter, so one
        /// subscriber can pair the start and end of a print on the same status bar.
        /// </summary>
        public event Action<Proj.Presenter.UI.EstimateStatusBarPresenter> StatusBarPrintStarted {
            add { ci += value; }
            remove { ci -= value; }
        }

        public event Action<Proj.Presenter.UI.EstimateStatusBarPresenter> StatusBarPrintEnded {
            add { cj += value; }
            remove { cj -= value; }
        }

        public event Action<EstimateSaveOptionsPresenter> ShowEstimateSaveOptionsEvent {
            add { ck += value; }
            remove { ck -= value; }
        }
        #endregion
    }
}
