using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj;
using Ixrerio.UI.ClaimManager;
using Ixrerio.ClaimManager.Inspection;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for ReportManagementView.xaml
    /// </summary>
    public partial class ReportManagementView : EstimateChild, IRefresh
    {
        /// <summary>
        /// Holds one view per presenter type for the life of this control; the views are cleaned up
        /// and dropped in CleanUpControl.
        /// </summary>
        private readonly IDictionary<Type, ControlBase> _cachedViews = new Dictionary<Type, ControlBase>();
        private ReportManagementPresenter _presenter;
        private IClaimManagerPresenter _lastClaimManagerPresenter;
        private IClaimManagerPresenter _navigateToDestinationPresenter;
        /// <summary>
        /// True until the first Loaded event; navigations requested before then are held in
        /// _navigateToDestinationPresenter and applied after load.
        /// </summary>
        private bool delayNavigations = true;
        private DispatcherTimer _timer;
        private int _timerTicks;

        public ReportManagementView()
        {
            this.InitializeComponent();

            this.Loaded += OnLoad;

            this.UploadButton.Content = Ixrerio.Data.Res.RS.UPLOAD;

            this._mergePane.IsHidden = true;

            // Marks drags over the report tree as handled so the tree does not act on files or
            // attachments meant for the document list.
            DragDropManager.AddDragOverHandler(this._reportTree, OnDragOverTree, true);
        }

        public void Initialize(ReportManagementPresenter presenter)
        {
            if (presenter != null)
            {
                this._presenter = presenter;
                this.DataContext = this._presenter;

                this._presenter.CurrentPresenterChanged += this.Presenter_CurrentPresenterChanged;

                this._presenter.Warning += this.SendWarning;
                this._presenter.YesNoQuestion += this.AskYesNoQuestion;
                this._presenter.ChangeMergeHidden += this.ChangeMergeHidden;
                this._presenter.ShowAddMergeDocuments += this.ShowAddMergeDocuments;
                this._presenter.ShowFileTypeError += this.ShowFileTypeError;

                // Captured here, so Initialize must be called on the UI thread.
                this._presenter.Dispatcher = Dispatcher.CurrentDispatcher;

                DragDropManager.AddDropHandler(this._documents, OnDropDocuments, true);
                DragDropManager.AddDragOverHandler(this._documents, OnDragOverDocuments, true);

                this._presenter.Initialized();

                this.Visibility = Visibility.Visible;

                this._lossRecapView.Initialize(presenter.LossRecapPresenter);

                this._errorToolTip.IsOpen = false;
                ToolTipService.SetIsEnabled(this._documents, false);

                // The loss summary height can only be measured once that view is loaded, so this
                // handler removes itself after its first run.
                RoutedEventHandler paneLoaded = null;

                paneLoaded =
                    (sender, e) =>
                    {
                        this._lossRecapView.Loaded -= paneLoaded;

                        this.UpdateLossRecapHeight(false);
                    };

                this._lossRecapView.Loaded += paneLoaded;

            }
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Unsubscribed so the delayed-navigation step runs only on the first load, even if the
            // control is loaded again after being reparented.
            this.Loaded -= this.OnLoad;

            // The stored destination is applied through the dispatcher so it runs after the
            // loading pass finishes rather than inside it.
            if (this._navigateToDestinationPresenter != null)
            {
                this.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        this._presenter.CurrentPresenter = this._navigateToDestinationPresenter;

                        this._navigateToDestinationPresenter = null;
                    }));
            }

            this.delayNavigations = false;
        }

        /// <summary>
        /// Detaches presenter events and drop handlers and cleans up every cached view; the
        /// presenter is cleared last, so this must not be called before Initialize or twice.
        /// </summary>
        public override void CleanUpControl()
        {
            this._presenter.CurrentPresenterChanged -= this.Presenter_CurrentPresenterChanged;

            this._presenter.Warning -= this.SendWarning;
            this._presenter.YesNoQuestion -= this.AskYesNoQuestion;
            this._presenter.ChangeMergeHidden -= this.ChangeMergeHidden;
            this._presenter.ShowAddMergeDocuments -= this.ShowAddMergeDocuments;
            this._presenter.ShowFileTypeError -= this.ShowFileTypeError;

            // The tooltip timer may still be running; stopping it avoids a tick touching a
            // cleaned-up control.
            if (this._timer != null)
            {
                this._timer.Stop();
                this._timer.Tick -= this.OnDispatherTimerTick;
            }

            this._timer = null;

            foreach (var view in this._cachedViews.Values)
            {
                view.CleanUpControl();
            }

            this._cachedViews.Clear();

            base.CleanUpControl();

            DragDropManager.RemoveDropHandler(this._documents, OnDropDocuments);
            DragDropManager.RemoveDragOverHandler(this._documents, OnDragOverDocuments);

            this._presenter = null;
        }

        private void Presenter_CurrentPresenterChanged(IClaimManagerPresenter presenter)
        {
            // Raising the event again for the same presenter does nothing, so its cached view is
            // not detached and its Refresh is not called twice.
            if (this._lastClaimManagerPresenter == presenter)
            {
                return;
            }

            this._lastClaimManagerPresenter = presenter;

            // Content is cleared first so a cached view is detached before any other view is
            // placed, and stays empty if building the new view throws.
            this.ContentHolder.Content = null;

            // This placeholder stays on screen for a null presenter and for any type or flag not
            // handled below, including every form flag in the empty switch.
            object content = new TextBlock()
            {
                Text = "ERROR: no content available"
            };

            if (presenter != null)
            {
                // The merge pane is hidden by default on every switch; only flood pages, and
                // proof-of-loss through its presenter, may show it again.
                this.ChangeMergeHidden(true);

                if (presenter is ITypeProvider<ClaimManagerType>)
                {
                    switch ((presenter as ITypeProvider<ClaimManagerType>).Type)
                    {
                        case ClaimManagerType.ActivityReport:
                            content = this.GetActivityDiaryView(presenter as ActivityDiaryPresenter);
                            break;
                        case ClaimManagerType.ClaimReports:
                            content = this.GetClaimReportsView(presenter as ClaimReportsPresenter);
                            break;
                        case ClaimManagerType.GaltavexForms:
                            content = this.GetGaltavexFormsView(presenter as GaltavexFormsPresenter);
                            break;
                        case ClaimManagerType.GaltavexReports:
                            content = this.GetGaltavexReportsView(presenter as GaltavexReportsPresenter);
                            break;
                        case ClaimManagerType.FloodFormsAdministration:
                            content = this.GetFloodFormsAdminView(presenter as FloodFormsAdminPresenter);
                            break;
                        case ClaimManagerType.LossRecap:
                            content = this.GetLossRecapView(presenter as LossRecapPresenter);
                            break;
                        case ClaimManagerType.AgreedAppraisal:
                            content = this.GetAgreedAppraisalView(presenter as AgreedAppraisalPresenter);
                            break;
                    }
                }

                else if (presenter is ITypeProvider<AdminFlag>)
                {
                    switch ((presenter as ITypeProvider<AdminFlag>).Type)
                    {
                        case AdminFlag.ALE:
                            content = this.GetAdditionalLivingExpensesView(presenter as AdditionalLivingExpensesPresenter);
                            break;
                        case AdminFlag.Billing:
                            content = this.GetBillingSheetView(presenter as BillingSheetPresenter);
                            break;
                        case AdminFlag.GeneralLoss:
                            content = this.GetGeneralLossReportView(presenter as GeneralLossReportPresenter);
                            break;
                        case AdminFlag.InsuredCorrespondence:
                            content = this.GetInsuredCorrespondenceView(presenter as InsuredCorrespondencePresenter);
                            break;
                        case AdminFlag.Narrative:
                            content = this.GetNarrativeReportView(presenter as NarrativeReportPresenter);
                            break;
                        case AdminFlag.ProofOfLoss:
                            ProofOfLossPresenter proofOfLossPresenter = presenter as ProofOfLossPresenter;
                            // Runs before the view is fetched so the merge pane state is set by
                            // this presenter each time the page is shown.
                            proofOfLossPresenter.ResetMergeHidden();
                            content = this.GetProofOfLossView(proofOfLossPresenter);
                            break;
                        case AdminFlag.PropertyReport:
                            content = this.GetPropertyReportView(presenter as PropertyReportPresenter);
                            break;
                    }
                }
                else if (presenter is ITypeProvider<GaltavexFormFlag>)
                {
                    switch ((presenter as ITypeProvider<GaltavexFormFlag>).Type)
                    {
#if false // another version's form flags (this version's GaltavexFormFlag holds none of them); every case is empty.
                        case GaltavexFormFlag.AdvancePaymentRequest:
                            break;
                        case GaltavexFormFlag.BuildingWorksheet:
                            break;
                        case GaltavexFormFlag.ContactLetter:
                            break;
                        case GaltavexFormFlag.ContentsWorksheet:
                            break;
                        case GaltavexFormFlag.CauseOfLossReport:
                            break;
                        case GaltavexFormFlag.NoticeOfLossReport:
                            break;
                        case GaltavexFormFlag.MobileHomeWorksheet:
                            break;
#endif
                    }
                }
                else if (presenter is ITypeProvider<GaltavexReportFlag>)
                {
                    switch ((presenter as ITypeProvider<GaltavexReportFlag>).Type)
                    {
                        case GaltavexReportFlag.ContactLetter:
                            content = this.GetContactLetterView(presenter as ContactLetterPresenter);
                            break;
                        case GaltavexReportFlag.Appraisal:
                            content = this.GetAppraisalPlusView(presenter as AppraisalPlusPresenter);
                            break;
                        case GaltavexReportFlag.AppraisalRecap:
                            content = this.GetAppraisalRecapView(presenter as AppraisalRecapPresenter);
                            break;
                        case GaltavexReportFlag.Transmittal:
                            content = this.GetPropertyAdjTransmittalView(presenter as PropertyAdjTransmittalPresenter);
                            break;
                        case GaltavexReportFlag.Reinspection:
                            content = this.GetReinspectionPlusView(presenter as ReinspectionPlusPresenter);
                            break;
                    }
                }
                else if (presenter is ITypeProvider<FloodFlag>)
                {
                    // Flood pages show the merge pane only for projects the presenter reports as
                    // FEMA flood.
                    this.ChangeMergeHidden(!presenter.IsProjFemaFlood());
                    switch ((presenter as ITypeProvider<FloodFlag>).Type)
                    {
                        case FloodFlag.AdvancePaymentRequest:
                            content = this.GetAdvancePaymentRequestView(presenter as AdvancePaymentRequestPresenter);
                            break;
                        case FloodFlag.BuildingWks:
                            content = this.GetBuildingWorksheetView(presenter as BuildingWorksheetPresenter);
                            break;
                        case FloodFlag.CauseOfLoss:
                            content = this.GetCauseOfLossReportView(presenter as CauseOfLossReportPresenter);
                            break;
                        case FloodFlag.ContentsWks:
                            content = this.GetContentsWorksheetView(presenter as ContentsWorksheetPresenter);
                            break;
                        case FloodFlag.FinalRpt:
                            content = this.GetFinalReportView(presenter as FinalReportPresenter);
                            break;
                        case FloodFlag.PreliminaryDamageReport:
                            content = this.GetPreliminaryDamageAssessmentView(presenter as PreliminaryDamageAssessmentPresenter);
                            break;
                        case FloodFlag.ICCAdjusterReport:
                            content = this.GetIccAdjusterReportView(presenter as IccAdjusterReportPresenter);
                            break;
                        case FloodFlag.MobileHomeWorksheet:
                            content = this.GetMobileHomeWorksheetView(presenter as MobileHomeWorksheetPresenter);
                            break;
                        case FloodFlag.NoticeOfLoss:
                            content = this.GetNoticeOfLossReportView(presenter as NoticeOfLossPresenter);
                            break;
                        case FloodFlag.PreliminaryRpt:
                            content = this.GetPreliminaryReportView(presenter as PreliminaryReportPresenter);
                            break;
                    }
                }
            }

            // Refresh runs after the view is placed so the page shows current data, whether newly
            // created or taken from the cache.
            this.ContentHolder.Content = content;
            if (presenter != null)
            {
                presenter.Refresh();
            }
        }

        private ActivityDiaryView GetActivityDiaryView(ActivityDiaryPresenter presenter)
        {
            return this.GetView<ActivityDiaryView, ActivityDiaryPresenter, ActivityDiaryModel>(presenter);
        }

        private ClaimReportsView GetClaimReportsView(ClaimReportsPresenter presenter)
        {
            return this.GetView<ClaimReportsView, ClaimReportsPresenter, ClaimReportsModel>(presenter);
        }

        private GaltavexFormsView GetGaltavexFormsView(GaltavexFormsPresenter presenter)
        {
            return this.GetView<GaltavexFormsView, GaltavexFormsPresenter, GaltavexFormsModel>(presenter);
        }

        private GaltavexReportsView GetGaltavexReportsView(GaltavexReportsPresenter presenter)
        {
            return this.GetView<GaltavexReportsView, GaltavexReportsPresenter, GaltavexReportsModel>(presenter);
        }

        private object GetFloodFormsAdminView(FloodFormsAdminPresenter floodFormsAdminPresenter)
        {
            return this.GetView<FloodFormsAdminView, FloodFormsAdminPresenter, FloodFormsAdminModel>(floodFormsAdminPresenter);
        }

        private LossRecapViewWrapper GetLossRecapView(LossRecapPresenter presenter)
        {
            return this.GetView<LossRecapView, LossRecapPresenter, LossRecapModel>(presenter);
        }

        private AdditionalLivingExpensesView GetAdditionalLivingExpensesView(AdditionalLivingExpensesPresenter presenter)
        {
            return this.GetView<AdditionalLivingExpensesView, AdditionalLivingExpensesPresenter, AdditionalLivingExpensesModel>(presenter);
        }

        private AgreedAppraisalView GetAgreedAppraisalView(AgreedAppraisalPresenter agreedAppraisalPresenter)
        {
            return this.GetView<AgreedAppraisalView, AgreedAppraisalPresenter, AgreedAppraisalModel>(agreedAppraisalPresenter);
        }

        private InsuredCorrespondenceView GetInsuredCorrespondenceView(InsuredCorrespondencePresenter insuredCorrespondencePresenter)
        {
            return this.GetView<InsuredCorrespondenceView, InsuredCorrespondencePresenter, InsuredCorrespondenceModel>(insuredCorrespondencePresenter);
        }

        private NarrativeReportView GetNarrativeReportView(NarrativeReportPresenter narrativeReportPresenter)
        {
            return this.GetView<NarrativeReportView, NarrativeReportPresenter, NarrativeReportModel>(narrativeReportPresenter);
        }

        private GeneralLossReportView GetGeneralLossReportView(GeneralLossReportPresenter generalLossReportPresenter)
        {
            return this.GetView<GeneralLossReportView, GeneralLossReportPresenter, GeneralLossReportModel>(generalLossReportPresenter);
        }

        private ProofOfLossView GetProofOfLossView(ProofOfLossPresenter proofOfLossPresenter)
        {
            return this.GetView<ProofOfLossView, ProofOfLossPresenter, ProofOfLossModel>(proofOfLossPresenter);
        }

        private PropertyReportView GetPropertyReportView(PropertyReportPresenter propertyReportPresenter)
        {
            return this.GetView<PropertyReportView, PropertyReportPresenter, PropertyReportModel>(propertyReportPresenter);
        }

        private PreliminaryDamageAssessmentView GetPreliminaryDamageAssessmentView(PreliminaryDamageAssessmentPresenter presenter)
        {
            return this.GetView<PreliminaryDamageAssessmentView, PreliminaryDamageAssessmentPresenter, PreliminaryDamageAssessmentModel>(presenter);
        }

        private PreliminaryReportView GetPreliminaryReportView(PreliminaryReportPresenter preliminaryReportPresenter)
        {
            return this.GetView<PreliminaryReportView, PreliminaryReportPresenter, PreliminaryReportModel>(preliminaryReportPresenter);
        }

        private AdvancePaymentRequestView GetAdvancePaymentRequestView(AdvancePaymentRequestPresenter advancePaymentRequestPresenter)
        {
            return this.GetView<AdvancePaymentRequestView, AdvancePaymentRequestPresenter, AdvancePaymentRequestModel>(advancePaymentRequestPresenter);
        }

        private BillingSheetView GetBillingSheetView(BillingSheetPresenter billingSheetPresenter)
        {
            return this.GetView<BillingSheetView, BillingSheetPresenter, BillingSheetModel>(billingSheetPresenter);
        }

        private BuildingWorksheetView GetBuildingWorksheetView(BuildingWorksheetPresenter buildingWorksheetPresenter)
        {
            return this.GetView<BuildingWorksheetView, BuildingWorksheetPresenter, BuildingWorksheetModel>(buildingWorksheetPresenter);
        }

        private ContentsWorksheetView GetContentsWorksheetView(ContentsWorksheetPresenter presenter)
        {
            return this.GetView<ContentsWorksheetView, ContentsWorksheetPresenter, ContentsWorksheetModel>(presenter);
        }

        private ContactLetterView GetContactLetterView(ContactLetterPresenter presenter)
        {
            return this.GetView<ContactLetterView, ContactLetterPresenter, ContactLetterModel>(presenter);
        }

        private CauseOfLossReportView GetCauseOfLossReportView(CauseOfLossReportPresenter causeOfLossReportPresenter)
        {
            return this.GetView<CauseOfLossReportView, CauseOfLossReportPresenter, CauseOfLossReportModel>(causeOfLossReportPresenter);
        }

        private FinalReportView GetFinalReportView(FinalReportPresenter finalReportPresenter)
        {
            return this.GetView<FinalReportView, FinalReportPresenter, FinalReportModel>(finalReportPresenter);
        }

        private IccAdjusterReportView GetIccAdjusterReportView(IccAdjusterReportPresenter iccAdjusterReportPresenter)
        {
            return this.GetView<IccAdjusterReportView, IccAdjusterReportPresenter, IccAdjusterReportModel>(iccAdjusterReportPresenter);
        }

        private NoticeOfLossReportView GetNoticeOfLossReportView(NoticeOfLossPresenter noticeOfLossPresenter)
        {
            return this.GetView<NoticeOfLossReportView, NoticeOfLossPresenter, NoticeOfLossModel>(noticeOfLossPresenter);
        }

        private MobileHomeWorksheetView GetMobileHomeWorksheetView(MobileHomeWorksheetPresenter mobileHomeWorksheetPresenter)
        {
            return this.GetView<MobileHomeWorksheetView, MobileHomeWorksheetPresenter, MobileHomeWorksheetModel>(mobileHomeWorksheetPresenter);
        }

        private AppraisalPlusView GetAppraisalPlusView(AppraisalPlusPresenter appraisalPlusPresenter)
        {
            return this.GetView<AppraisalPlusView, AppraisalPlusPresenter, AppraisalPlusModel>(appraisalPlusPresenter);
        }

        private AppraisalRecapView GetAppraisalRecapView(AppraisalRecapPresenter appraisalRecapPresenter)
        {
            return this.GetView<AppraisalRecapView, AppraisalRecapPresenter, AppraisalRecapModel>(appraisalRecapPresenter);
        }

        private PropertyAdjTransmittalView GetPropertyAdjTransmittalView(PropertyAdjTransmittalPresenter propertyAdjTransmittalPresenter)
        {
            return this.GetView<PropertyAdjTransmittalView, PropertyAdjTransmittalPresenter, PropertyAdjTransmittalModel>(propertyAdjTransmittalPresenter);
        }

        private ReinspectionPlusView GetReinspectionPlusView(ReinspectionPlusPresenter reinspectionPlusPresenter)
        {
            return this.GetView<ReinspectionPlusView, ReinspectionPlusPresenter, ReinspectionPlusModel>(reinspectionPlusPresenter);
        }

        /// <summary>
        /// Views are cached per presenter runtime type so returning to a page reuses its view and
        /// state. A cached entry of another view type is replaced, not reused. The cached view
        /// keeps the presenter it was first initialized with, even if a different instance of the
        /// same type is passed later.
        /// </summary>
        [NotNull]
        private V GetView<V, P, M>(P presenter)
            where V : ControlBase, IViewControl<P, M>, new()
            where P : Presenter<M>
            where M : Core.Sys.IModel
        {
            var type = presenter.GetType();
            ControlBase view;

            if (!this._cachedViews.TryGetValue(type, out view)
                    || !(view is V))
            {
                view = Activator.CreateInstance<V>();

                (view as IViewControl<P, M>).Initialize(presenter);

                this._cachedViews[type] = view;
            }

            return view as V;
        }

        public override bool NavigateToDestination(EWDestination destination)
        {
            switch (destination)
            {
                case EWDestination.ClaimManager:
                    if (this.delayNavigations)
                    {
                        // Before load, only the target presenter is remembered; OnLoad applies it
                        // once.
                        this._navigateToDestinationPresenter = this._presenter.GetActivityDiaryPresenter();
                    }
                    else
                    {
                        this._presenter.CurrentPresenter = this._presenter.GetActivityDiaryPresenter();
                    }
                    return true;

                default:
                    return base.NavigateToDestination(destination);
            }
        }

        private void ChangeMergeHidden(bool isHidden)
        {
            this._mergePane.IsHidden = isHidden;
        }

        private void ShowAddMergeDocuments(AddMergeDocumentsPresenter presenter, Action onClose)
        {
            AddMergeDocumentsDialog view = new AddMergeDocumentsDialog();

            view.Initialize(presenter);
            view.InitializeLists();

            EventHandler closer = null;

            // The handler removes itself so the dialog and the onClose callback are not kept alive
            // by this subscription.
            closer = (sender, args) =>
            {
                if (onClose != null)
                {
                    onClose();
                }

                view.Closed -= closer;
            };

            view.Closed += closer;

            view.SetOwner(this);
            // Modal, so this blocks until the dialog closes and onClose has run.
            view.ShowDialog();
        }

        private void ShowFileTypeError(string errorText)
        {
            this._errorToolTip.Content = errorText;
            // The show duration of 6000 ms roughly matches the 5.4 seconds the timer keeps the
            // tooltip open.
            ToolTipService.SetShowDuration(this._documents, 6000);
            ToolTipService.SetIsEnabled(this._documents, true);
            this._errorToolTip.IsOpen = true;
            if (this._timer == null)
            {
                this._timer = new DispatcherTimer();
            }
            // Removing before adding keeps exactly one handler when errors repeat while the timer
            // is still running.
            this._timer.Tick -= this.OnDispatherTimerTick;
            this._timer.Tick += this.OnDispatherTimerTick;
            this._timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            // Restarting the count means each new error gets the full display time.
            this._timerTicks = 0;
            this._timer.Start();
        }

        private void OnDispatherTimerTick(object sender, EventArgs e)
        {
            // The counter starts at zero and ticks every 200 ms, so the tooltip stays up for 27
            // ticks, about 5.4 seconds; each tick before that reopens it in case WPF closed it
            // when the mouse moved.
            if (this._timerTicks++ > 25)
            {
                this._timer.Stop();
                this._timer.Tick -= this.OnDispatherTimerTick;
                this._errorToolTip.IsOpen = false;
                ToolTipService.SetIsEnabled(this._documents, false);
            }
            else
            {
                this._errorToolTip.IsOpen = true;
            }
        }

        private void OnDragOverTree(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Every drag over the list shows a copy cursor; file type checks happen only after the
        /// drop, in the presenter.
        /// </summary>
        private void OnDragOverDocuments(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            e.Effects = DragDropEffects.Copy;
        }

        private void OnDropDocuments(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            string[] fileInfo;

            // Marked handled first so the drop is never passed on to other targets, even when its
            // data is ignored.
            e.Handled = true;

            var dataObject = e.Data as DataObject;

            if (dataObject == null)
            {
                return;
            }

            var outlookObject = new OutlookDataObject(dataObject);

            // A plain file drop from the shell carries real paths, so those are passed on without
            // copying anything to disk.
            var data = dataObject.GetData("FileDrop");

            if (data != null)
            {
                fileInfo = data as string[];
            }
            else if (outlookObject.GetDataPresent("FileGroupDescriptor"))
            {
                // Email attachments arrive as virtual files with no path on disk: descriptor names
                // and in-memory contents are read in matching order, so fileContents[n] belongs to
                // fileInfo[n].
                fileInfo = (string[])outlookObject.GetData("FileGroupDescriptor");
                MemoryStream[] fileContents = (MemoryStream[])outlookObject.GetData("FileContents");
                for (int fileNum = 0; fileNum < fileInfo.Length; fileNum++)
                {
                    // Only the file name part is kept and written under the temp folder, so a
                    // dropped attachment overwrites any earlier temp file of the same name
                    // (FileMode.Create truncates).
                    fileInfo[fileNum] = Path.Combine(Core.Data.Paths.TempPath, Path.GetFileName(fileInfo[fileNum]));
                    var fi = new FileInfo(fileInfo[fileNum]);
                    using (var stream = new FileStream(fi.FullName, FileMode.Create))
                    {
                        stream.Write(fileContents[fileNum].ToArray(), 0, fileContents[fileNum].ToArray().Length);
                    }
                }
            }
            else
            {
                return;
            }

            // The presenter's drop work runs off the UI thread; the presenter was handed the UI
            // dispatcher in Initialize for any work that must return to it.
            var task = new Task(() =>
            {
                this._presenter.DoDrop(fileInfo);
            });

            task.Start();
        }

        private void _dock_PaneStateChange(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // Panes created by the docking control when it floats or moves a pane can arrive
            // without a data context; they are given this view's presenter so their bindings keep
            // working.
            foreach (RadPane pane in this._dock.Panes.Where(p => p.DataContext == null))
            {
                pane.DataContext = this.DataContext;
            }

            // Only state changes of the loss summary pane affect its size and unpinned flag.
            if (!(e.OriginalSource is RadPane)
                    || !(e.OriginalSource as RadPane).Equals(this._lossRecapPane))
            {
                return;
            }

            var isPinned = this._lossRecapPane.IsPinned;

            this._lossRecapView.IsUnpinned = !isPinned;

            if (isPinned)
            {
                return;
            }

            this.UpdateLossRecapHeight(false);
        }

        private void UpdateLossRecapHeight(bool fromEstWriterView)
        {
            // A pinned pane sizes itself through docking, so only the unpinned, auto-hide height
            // is managed here.
            if (this._lossRecapPane.IsPinned)
            {
                return;
            }

            if (fromEstWriterView)
            {
                // A refresh from the estimate writer reaches here before layout has settled, so
                // the height update waits 50 ms; toggling IsPinned on and off then raises
                // PaneStateChange, which measures again through the unpinned path below.
                var timer = new DispatcherTimer(DispatcherPriority.Send) { Interval = new TimeSpan(0, 0, 0, 0, 50) };

                EventHandler tick = null;

                tick =
                    (b, d) =>
                    {
                        timer.Tick -= tick;

                        this._lossRecapPane.IsPinned = true;

                        this._lossRecapPane.IsPinned = false;

                        timer.Stop();
                        timer = null;
                    };

                timer.Tick += tick;

                timer.Start();

                return;
            }

            // The view is measured with unlimited space and arranged at its desired size so
            // ActualHeight reflects its full content even while the pane is collapsed.
            this._lossRecapView.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            this._lossRecapView.Arrange(new Rect(0, 0, this._lossRecapView.DesiredSize.Width, this._lossRecapView.DesiredSize.Height));

            // The extra 30 leaves room for the pane's own header above the content, for example
            // content 200 high gives an auto-hide height of 230.
            this._lossRecapPane.AutoHideHeight = this._lossRecapView.ActualHeight + 30;
        }

        private void OnMergePaneMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the merge pane closes any error tooltip at once and stops the timer from
            // reopening it.
            if (this._timer != null)
            {
                this._timer.Stop();
                this._timer.Tick -= this.OnDispatherTimerTick;
            }
            this._errorToolTip.IsOpen = false;
            ToolTipService.SetIsEnabled(this._documents, false);
        }

        public void RefreshLossRecap()
        {
            this._lossRecapView.Refresh();
            // Passes true so the height update is delayed until the refreshed content has been
            // laid out.
            this.UpdateLossRecapHeight(true);
        }

        public void Refresh()
        {
            this.RefreshLossRecap();

            // Only cached views that implement IRefresh are refreshed; views not yet created are
            // built fresh when first shown.
            foreach (var view in this._cachedViews.Select(view => view.Value).OfType<IRefresh>())
            {
                view.Refresh();
            }
        }
    }
}
