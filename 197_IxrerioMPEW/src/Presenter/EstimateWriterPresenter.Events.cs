/*
 * Exposes the presenter's view-facing events, each with explicit add and remove accessors that
 * combine or strip handlers on a private delegate field of the class. An event with explicit
 * accessors cannot be invoked by name, so subscribers are reached only when the presenter invokes
 * the field named in that event's accessors. The field named in the accessors, not the event name,
 * therefore decides which invocation runs a handler. Removing a handler that was never added
 * leaves the field unchanged, and removing the last one sets it to null.
 */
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
using Ixrerio.MP.DataTransfer.Presenter;
using GalaSoft.MvvmLight.Messaging;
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
        /// Handlers receive the work order smart list presenter. Every event below forwards
        /// subscriptions to its field in the same way.
        /// </summary>
        public event Action<WorkOrder.Presenter.WorkOrderSLPresenter> OpenWorkOrderSmartList {
            add { _openWorkOrderSL += value; }
            remove { _openWorkOrderSL -= value; }
        }

        /// <summary>
        /// Handlers receive the image viewer presenter and are kept in _openImageViewer.
        /// </summary>
        public event Action<Proj.Presenter.UI.ImageViewerControlPresenter> OpenImageViewer {
            add { _openImageViewer += value; }
            remove { _openImageViewer -= value; }
        }

        public event Action<UnderwritingChecklistFormPresenter> OpenUnderwritingCheckListView {
            add { _openUnderwritingChecklist += value; }
            remove { _openUnderwritingChecklist -= value; }
        }

        public event Action<Proj.Presenter.PaymentTracker.PaymentTrackerGroupByPresenter> OpenPaymentTrackerGroupByView {
            add { _openPaymentTrackerGroupBy += value; }
            remove { _openPaymentTrackerGroupBy -= value; }
        }

        public event Action<Proj.Presenter.PaymentTracker.PaymentTrackerFormPresenter> OpenPaymentTrackerView {
            add { _openPaymentTrackerForm += value; }
            remove { _openPaymentTrackerForm -= value; }
        }

        public event Action<InspectionWriterPresenter> OpenInspectionWriter {
            add { _openInspectionWriter += value; }
            remove { _openInspectionWriter -= value; }
        }

        /// <summary>
        /// Handlers added here join _showText, so they run with a string whenever that field is
        /// invoked.
        /// </summary>
        public event Action<string> OnViolationsIncreased {
            add { _showText += value; }
            remove { _showText -= value; }
        }

        /// <summary>
        /// SaveWindowInfo handlers are stored in _requestRefresh and run with no arguments whenever
        /// that field is invoked.
        /// </summary>
        public event Action SaveWindowInfo {
            add { _requestRefresh += value; }
            remove { _requestRefresh -= value; }
        }

        public event Action<SaveAsPresenter> OpenSaveAs {
            add { _openSaveAs += value; }
            remove { _openSaveAs -= value; }
        }

        public event Action<EmailVendorItemsDialogPresenter> ShowEmailVendorItems {
            add { _openEmailVendorItems += value; }
            remove { _openEmailVendorItems -= value; }
        }

        /// <summary>
        /// Unlike most events here, this one passes a view model rather than a presenter to its
        /// handlers.
        /// </summary>
        public event Action<LanneraSubmitViewModel> ShowLanneraSubmitWindow {
            add { _openLanneraSubmit += value; }
            remove { _openLanneraSubmit -= value; }
        }

        public event Action<SaveSnapshotPresenter> ShowSaveSnapshotWindow {
            add { _openSaveSnapshot += value; }
            remove { _openSaveSnapshot -= value; }
        }

        public event Action<SnapshotSLPresenter> ShowSnapshotSmartlist {
            add { _openSnapshotSL += value; }
            remove { _openSnapshotSL -= value; }
        }

        /// <summary>
        /// Subscribers get the room mapping view model plus a parameterless Action, both supplied
        /// by whoever invokes _openRoomMapping.
        /// </summary>
        public event Action<RoomMappingViewModel, Action> ShowRoomMapping {
            add { _openRoomMapping += value; }
            remove { _openRoomMapping -= value; }
        }

        /// <summary>
        /// Handlers take two strings and are kept in _showTextWithCaption.
        /// </summary>
        public event Action<string, string> ShowMessage {
            add { _showTextWithCaption += value; }
            remove { _showTextWithCaption -= value; }
        }

        /// <summary>
        /// ResetViews handlers go into _openXnetCommunication and receive an EDPL instance with an
        /// IXnetCommunication.
        /// </summary>
        public event Action<Busi.EDPL.EDPL, IXnetCommunication> ResetViews {
            add { _openXnetCommunication += value; }
            remove { _openXnetCommunication -= value; }
        }

        /// <summary>
        /// Subscribers receive the FileDialogArgs together with an Action&lt;FileDialogArgs&gt;,
        /// both supplied by whoever invokes _openFileDialog.
        /// </summary>
        public event Action<FileDialogArgs, Action<FileDialogArgs>> ShowOpenFileDialogEvent {
            add { _openFileDialog += value; }
            remove { _openFileDialog -= value; }
        }

        /// <summary>
        /// ShowReferralView handlers are stored in _requestClose and take no arguments.
        /// </summary>
        public event Action ShowReferralView {
            add { _requestClose += value; }
            remove { _requestClose -= value; }
        }

        /// <summary>
        /// Both status bar events pass an EstimateStatusBarPresenter. Start handlers sit in
        /// _showStatusBar and end handlers in _hideStatusBar, so each event must be subscribed
        /// separately.
        /// </summary>
        public event Action<Proj.Presenter.UI.EstimateStatusBarPresenter> StatusBarPrintStarted {
            add { _showStatusBar += value; }
            remove { _showStatusBar -= value; }
        }

        public event Action<Proj.Presenter.UI.EstimateStatusBarPresenter> StatusBarPrintEnded {
            add { _hideStatusBar += value; }
            remove { _hideStatusBar -= value; }
        }

        /// <summary>
        /// Handlers receive the estimate save options presenter and are kept in
        /// _openEstimateSaveOptions.
        /// </summary>
        public event Action<EstimateSaveOptionsPresenter> ShowEstimateSaveOptionsEvent {
            add { _openEstimateSaveOptions += value; }
            remove { _openEstimateSaveOptions -= value; }
        }
        #endregion
    }
}
