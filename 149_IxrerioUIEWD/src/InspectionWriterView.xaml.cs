/*
 * Hosts an inspection editor window with a page navigator and a content area that shows one editor
 * page at a time. The presenter raises ChangePageEvent with a navigation item and a page
 * presenter. ChangePage then asks PrepareViolationPage for a ModifyItemCtrlView wrapper for that
 * page's InspectionPageEnum, detaches the previous page, reloads the page presenter's data and
 * places the wrapper either straight into the _Content grid or inside the _pagePnl scroll host.
 * Wrappers are cached per page enum for the life of the window, so each page kind's editor is
 * built once and shown again on later visits, and CleanUpView releases them. Window size and
 * position are restored from the presenter's dialogs document during initialization and saved
 * whenever the presenter raises SaveWindow.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.EWD;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.AdminInfo;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.BestPractices;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.UI.Contact;
using Ixrerio.UI.Proj;
using Ixrerio.UI.VendorInvoice;
using Ixrerio.UI.CovLoss;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.EWD.AdminInfoViews;
using Ixrerio.UI.EWD.ParameterInformation;
using Ixrerio.UI.EWD.XactContents.CatSelReview;
using Ixrerio.UI.ClaimManager;
using Ixrerio.MP.ClaimManager.Presenter.ClaimMemo;
using Ixrerio.UI.ClaimManager.ClaimMemo;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Ixrerio.MP.ClaimManager.Presenter.Correspondence;
using Ixrerio.UI.ClaimManager.Correspondence;
using Ixrerio.MP.ClaimManager.Presenter.InspectionNotice;
using Ixrerio.UI.ClaimManager.InspectionNotice;
using Ixrerio.MP.ClaimManager.Presenter.LoeContacts;
using Ixrerio.UI.ClaimManager.LoeContacts;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for InspectionWriterView.xaml
    /// </summary>
    public partial class InspectionWriterView : InspectionWriterViewWrapper, IViewControl<InspectionWriterPresenter, InspectionWriterModel>
    {
        /// <summary>
        /// The wrapper currently on screen, kept so SendFocusToPage can forward focus requests to
        /// it. CleanupPreviousPage sets it to null before each page change, and ChangePage sets it
        /// again once a wrapper is in place.
        /// </summary>
        private ControlBase _currentPage;
        /// <summary>
        /// Set only by the two-argument Initialize overload, alongside the standard presenter
        /// initialization.
        /// </summary>
        private VendorInvoiceSLView _vendorInvoiceSL;
        /// <summary>
        /// One wrapper per page enum, created on first visit and then reused. Entries are only
        /// added, never removed, so a page's editor and the presenter it was first built with stay
        /// alive until CleanUpView runs.
        /// </summary>
        private Dictionary<InspectionPageEnum, ModifyItemCtrlView> _modifyItemCtrlViews;

        public InspectionWriterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overload that stores a caller-supplied vendor invoice view in addition to running the
        /// base presenter initialization.
        /// </summary>
        public void Initialize(InspectionWriterPresenter presenter, [NotNull]VendorInvoiceSLView vendorInvoiceSL)
        {
            base.Initialize(presenter);
            _vendorInvoiceSL = vendorInvoiceSL;
        }

        /// <summary>
        /// Initializes the specified presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        protected override void OnInitialize(InspectionWriterPresenter presenter)
        {
            // Initialize
            if (_presenter != null)
            {
                // The handlers are attached before LoadNavigatorAsync starts, so any page change
                // or save request raised while the navigator loads already reaches this view.
                _presenter.ChangePageEvent += ChangePage;
                _presenter.SaveWindow += SaveWindowSize;
                _presenter.LoadNavigatorAsync();
            }
            // Runs even when no presenter is set, so the navigator tree always opens fully
            // expanded.
            _pageNavigator.ExpandAll();
            base.OnInitialize(presenter);
            // Restoring runs last, after base initialization. It reads the presenter's dialogs
            // document, so it depends on the presenter set up above.
            RestoreWindowSize();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Closing the window goes through the presenter's finish logic before the base close
            // handling runs.
            _presenter.FinishClick();
            base.OnClosed(e);
        }

        private Dictionary<InspectionPageEnum, ModifyItemCtrlView> ModifyItemCtrlViews
        {
            // Created lazily on first access. CleanUpView can therefore iterate it even if no page
            // was ever shown, and it then sees an empty dictionary.
            get { return _modifyItemCtrlViews ?? (_modifyItemCtrlViews = new Dictionary<InspectionPageEnum, ModifyItemCtrlView>()); }
        }

        /// <summary>
        /// Cleans up controlBase.
        /// </summary>
        public void CleanUpView()
        {
            // The order matters: the displayed page is detached first. The handlers are then
            // removed so the presenter no longer calls back into this view, bindings and resources
            // are dropped, and the presenter cleans up. Finally each cached wrapper releases the
            // presenters it holds.
            CleanupPreviousPage();

            // Detaches double-click focus forwarding from the navigator so the tree no longer
            // calls into this view.
            _pageNavigator.ItemDoubleClick -= SendFocusToPage;
            _presenter.ChangePageEvent -= ChangePage;
            _presenter.SaveWindow -= SaveWindowSize;
            DataContext = null;
            Resources = null;
            _presenter.Cleanup();
            // After this point the window has no presenter, so every method here that dereferences
            // _presenter depends on CleanUpView not having run yet.
            _presenter = null;
            // Wrappers are cleaned after the main presenter, and each one cleans up the presenters
            // of the editor it hosts.
            foreach (var v in ModifyItemCtrlViews)
            {
                // clean up the presenters inside each view item.
                v.Value.CleanUpControl();
            }
        }

        /// <summary>
        /// Cleanups the previous page.
        /// </summary>
        private void CleanupPreviousPage()
        {
            // Clearing _currentPage and the panel content also detaches a wrapper that was hosted
            // inside _pagePnl, so the same wrapper can be added to a panel again later.
            _currentPage = null;
            _pagePnl.Content = null;

            // Only a wrapper whose main control is the CatSelReviewView is added straight to
            // _Content, so scanning the grid's children finds it. ChangePage sets
            // IsCurrentlyVisible back to true when that page is shown again.
            foreach (var item in _Content.Children)
            {
                var modifyItemCtrlView = item as ModifyItemCtrlView;
                if (modifyItemCtrlView != null)
                {
                    var xactCatSelReviewView = modifyItemCtrlView.GetMainControl() as CatSelReviewView;
                    if (xactCatSelReviewView != null)
                    {
                        //hack... to remove the quick facts flyout since we've change the view (hiding the flyout)
                        xactCatSelReviewView.IsCurrentlyVisible = false;
                    }
                }
            }


            // Removes both _pagePnl and any wrapper added directly. A WPF element can have only
            // one logical parent, so a cached wrapper must be detached here before ChangePage adds
            // it again.
            _Content.Children.Clear();
        }

        /// <summary>
        /// Changes the page.
        /// </summary>
        /// <param name="pageID">The page ID.</param>
        /// <param name="pagePresenter">The page presenter.</param>
        private void ChangePage([NotNull]InspectionNavItem pageID, [NotNull]IInspectionPresenter pagePresenter)
        {
            // The wrapper is fetched or built before the old page is torn down. A null
            // UniqueItemID becomes an empty string so GetPageEnum always receives a string. The
            // cast requires the navigation item to be an InspViolationNavItem; any other item type
            // throws InvalidCastException.
            var pageItem = PrepareViolationPage(((InspViolationNavItem)pageID).UniqueItemID ?? "", ref pagePresenter);
            CleanupPreviousPage();
            // Data is reloaded after the previous page is detached, so the page about to be shown
            // reflects the presenter's current state.
            pagePresenter.ReloadData();
            // The enum is looked up again here only to decide where the wrapper is placed. The
            // lookup inside PrepareViolationPage is local to that method.
            var pageEnum = _presenter.GetPageEnum(((InspViolationNavItem)pageID).UniqueItemID);
            if (pageItem != null)
            {
                _currentPage = pageItem;
                // The category-selection page bypasses the scroll panel. Every other page kind is
                // hosted inside _pagePnl.
                if (pageEnum == InspectionPageEnum.DmgZoneCatSel)
                {
                    //add the pageItem directly to the grid, don't wrap the pageItem (exactcatsel in this case) into the _pagePnl
                    //since we want the dropdown (yes, lol, cat sel dropdown) to render on top (of the _pageipnl/everything)
                    var view = (CatSelReviewView)pageItem.GetMainControl();
                    // The wrapper becomes a direct child of the grid, and that is where
                    // CleanupPreviousPage finds it on the next change to reset its visibility
                    // flag.
                    _Content.Children.Add(pageItem);
                    view.IsCurrentlyVisible = true;

                }
                else
                {
                    //Note::We use this _pagePnl to give our control a scender for the page right (verticle scroll bar)
                    _Content.Children.Add(_pagePnl);
                    //So the view being added to the _pagePnl will have a scrollbar on the right
                    _pagePnl.Content = pageItem;
                }
                //After cleanup if we add back the same view and don't move the focus
                //The view shows the text but doesn't have focus (I don't know why)
                pageItem.Focusable = false;
                // While Focusable is false the page cannot hold focus, so focus moves to the
                // navigator. Focusable is then turned back on so the page can take focus later,
                // for example through SendFocusToPage.
                _pageNavigator.Focus();
                pageItem.Focusable = true;
            }
            else
            {
                _pagePnl.Content = _loadingLbl;
            }
        }

        /// <summary>
        /// Prepares the violation page.
        /// </summary>
        /// <param name="pageID">The page ID.</param>
        /// <param name="pagePresenter">The page presenter.</param>
        private ModifyItemCtrlView PrepareViolationPage([NotNull]string pageID, [NotNull]ref IInspectionPresenter pagePresenter)
        {
            // Every named case follows the same pattern. It checks the cache, and on a miss it
            // builds the page-specific editor, initializes it with the wrapper presenter's
            // MainCtrlPresenter cast to the editor's presenter type (a mismatch throws
            // InvalidCastException), sets its layout and wraps it through AddModifyControl. On a
            // hit nothing is rebuilt, and the cached wrapper keeps the presenter it was first
            // built with.
            ModifyItemCtrlView modifyItemCtrlView;
            InspectionPageEnum pageEnum = _presenter.GetPageEnum(pageID);
            // A soft cast. If pagePresenter is not a ModifyItemCtrlPresenter this is null, and any
            // cache miss or the default branch would throw when it dereferences it.
            var modifyItemCtrlPresenter = pagePresenter as ModifyItemCtrlPresenter;
            switch (pageEnum)
            {
                // Most editors below are left-aligned with a fixed width of 750. Those that set no
                // width size to their content.
                case InspectionPageEnum.DamageZoneInfoAccess:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        // The contact editor is initialized for the Policyholder contact flag,
                        // with false passed as its third argument.
                        var accesControlView = new ContactNameView();
                        accesControlView.Initialize((ContactNamePresenter)modifyItemCtrlPresenter.MainCtrlPresenter,
                                                    Data.Contact.ContactFlags.Policyholder, false);
                        accesControlView.HorizontalAlignment = HorizontalAlignment.Left;
                        accesControlView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, accesControlView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                // The two enums share one builder but are separate cache keys, so each gets its
                // own AdminInfoDatesView instance and presenter.
                case InspectionPageEnum.DatesInfoDates:
                case InspectionPageEnum.DatesInfoClaim:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var dateEditorView = new AdminInfoDatesView();
                        dateEditorView.Initialize((AdminInfoDatesPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        dateEditorView.HorizontalAlignment = HorizontalAlignment.Left;
                        dateEditorView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, dateEditorView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.DatesInfoPersonnel:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var personnelView = new AdminInfoPersonnelView();
                        personnelView.Initialize((AdminInfoPersonnelPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        personnelView.HorizontalAlignment = HorizontalAlignment.Left;
                        personnelView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, personnelView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                case InspectionPageEnum.ECSDownload:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var ecsDLView = new ECSDownloadView();
                        ecsDLView.Initialize((ECSDownloadPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        ecsDLView.HorizontalAlignment = HorizontalAlignment.Left;
                        ecsDLView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, ecsDLView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                // Both enums build a CoverageLossView with its denial card collapsed and content
                // stretched. LossSettlementFinal uses the same view type but keeps the denial card
                // and aligns left and top instead.
                case InspectionPageEnum.CovLoss:
                case InspectionPageEnum.DeductibleInfo:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var covLossView = new CoverageLossView();
                        covLossView.Initialize((CoverageLossPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        covLossView._denialCard.Visibility = Visibility.Collapsed;
                        covLossView.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                        AddModifyControl(out modifyItemCtrlView, covLossView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                // Same setup as the coverage case but with the flood coverage editor, and with no
                // denial card to hide.
                case InspectionPageEnum.EditFloodCov:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var covLossView = new FloodCoverageView();
                        covLossView.Initialize((FloodCoveragePresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        covLossView.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                        AddModifyControl(out modifyItemCtrlView, covLossView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                case InspectionPageEnum.BpInsStds:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var insStdsView = new InsStdsView();
                        insStdsView.Initialize((InsStdsPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        insStdsView.HorizontalAlignment = HorizontalAlignment.Left;
                        insStdsView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, insStdsView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                // The service charge list gets no fixed width, so it sizes to its content.
                case InspectionPageEnum.FinServChgs:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var baseSvcChargeListView = new EstimateBaseServiceChargeList();
                        baseSvcChargeListView.Initialize((EstimateBaseServiceChargeListPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        baseSvcChargeListView.HorizontalAlignment = HorizontalAlignment.Left;
                        AddModifyControl(out modifyItemCtrlView, baseSvcChargeListView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                case InspectionPageEnum.DmgZoneGCOP:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var gcopEditor = new GCOPEditorView();
                        // Unlike the other editors, this one also receives the main presenter's
                        // EdPl value during initialization.
                        gcopEditor.Initialize((GCOPEditorPresenter)modifyItemCtrlPresenter.MainCtrlPresenter, _presenter.EdPl);
                        gcopEditor.HorizontalAlignment = HorizontalAlignment.Left;
                        gcopEditor.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, gcopEditor, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;


                case InspectionPageEnum.MiscInfoWaste:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var wasteOptionsEditor = new ManualWasteView();
                        wasteOptionsEditor.Initialize((ManualWastePresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        wasteOptionsEditor.HorizontalAlignment = HorizontalAlignment.Left;
                        wasteOptionsEditor.VerticalAlignment = VerticalAlignment.Top;
                        wasteOptionsEditor.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, wasteOptionsEditor, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                case InspectionPageEnum.DeductibleCoverageLimit:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var coverageLimitsView = new CoverageLimitsControlView();
                        coverageLimitsView.Initialize((CoverageLimitsPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        coverageLimitsView.HorizontalAlignment = HorizontalAlignment.Left;
                        coverageLimitsView.VerticalAlignment = VerticalAlignment.Top;
                        coverageLimitsView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, coverageLimitsView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                // This case constructs a fresh VendorInvoiceSLView and sets no alignment or width
                // on it.
                case InspectionPageEnum.VendorInvoice:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var vendorInvoiceSlView = new VendorInvoiceSLView();
                        vendorInvoiceSlView.Initialize((VendorInvoiceSLPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        AddModifyControl(out modifyItemCtrlView, vendorInvoiceSlView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.TypeOfLossInfo:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var tOLControlView = new TOLControlView();
                        tOLControlView.Initialize((TOLControlPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        tOLControlView.HorizontalAlignment = HorizontalAlignment.Left;
                        tOLControlView.VerticalAlignment = VerticalAlignment.Top;
                        tOLControlView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, tOLControlView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                case InspectionPageEnum.MiscInfoReportedBy:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var RptText = new ReportText();
                        RptText.Initialize((ReportTextPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        // For this page the report text editor hides its opening and closing
                        // groups and its company header editor and label. The ParameterInfoSecRpt
                        // case uses the same view type with all of these left visible.
                        RptText._groupOpening.Visibility = Visibility.Collapsed;
                        RptText._groupClosing.Visibility = Visibility.Collapsed;
                        RptText._companyHeaderSmartEditor.Visibility = Visibility.Collapsed;
                        RptText._labelCompanyHeadr.Visibility = Visibility.Collapsed;
                        RptText.HorizontalAlignment = HorizontalAlignment.Left;
                        RptText.VerticalAlignment = VerticalAlignment.Top;
                        RptText.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, RptText, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.MiscInfoPrcgAdj:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var Pri = new Pricing();
                        Pri.Initialize((PricingPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        Pri.HorizontalAlignment = HorizontalAlignment.Left;
                        Pri.VerticalAlignment = VerticalAlignment.Top;
                        // In this variant the Pricing editor hides the activity parameter,
                        // repaired-by and labor efficiency elements. ParameterInfoPrcgAdj shows
                        // them and has no fixed width.
                        Pri._activityParameter.Visibility = Visibility.Collapsed;
                        Pri._repairedBy.Visibility = Visibility.Collapsed;
                        Pri._laborEffLbl.Visibility = Visibility.Collapsed;
                        Pri.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, Pri, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                //**************************************BEGIN CLAIM MANAGER******************************************
                case InspectionPageEnum.CauseOfLossInfo:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var LossInfoControlView = new LossInfoControlView();
                        LossInfoControlView.Initialize((LossInfoControlPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        LossInfoControlView.HorizontalAlignment = HorizontalAlignment.Left;
                        LossInfoControlView.VerticalAlignment = VerticalAlignment.Top;
                        AddModifyControl(out modifyItemCtrlView, LossInfoControlView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                // The same editor type as the CovLoss case, but cached under its own key, so it is
                // a separate instance with the denial card left visible.
                case InspectionPageEnum.LossSettlementFinal:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var covLossView = new CoverageLossView();
                        covLossView.Initialize((CoverageLossPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        covLossView.HorizontalAlignment = HorizontalAlignment.Left;
                        covLossView.VerticalAlignment = VerticalAlignment.Top;
                        AddModifyControl(out modifyItemCtrlView, covLossView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                case InspectionPageEnum.MiscInfoTypeOfLoss:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var TypeOfLossView = new AdminInfoTypeOfLossView();
                        TypeOfLossView.Initialize((AdminInfoTypeOfLossPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        TypeOfLossView.HorizontalAlignment = HorizontalAlignment.Left;
                        TypeOfLossView.VerticalAlignment = VerticalAlignment.Top;
                        TypeOfLossView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, TypeOfLossView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.MiscInfoConstruction:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var ConstView = new AdminInfoConstructionView();
                        ConstView.Initialize((AdminInfoConstructionPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        ConstView.HorizontalAlignment = HorizontalAlignment.Left;
                        ConstView.VerticalAlignment = VerticalAlignment.Top;
                        ConstView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, ConstView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                //**************************************END CLAIM MANAGER******************************************
                //**************************************BEGIN FLOOD INSPECTION MODIFY ITEM CTRLS******************************************
                case InspectionPageEnum.ParameterInfoAdditionalOptions:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var addonsView = new AddOns();
                        addonsView.Initialize((AddOnsPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        addonsView.HorizontalAlignment = HorizontalAlignment.Left;
                        addonsView.VerticalAlignment = VerticalAlignment.Top;
                        addonsView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, addonsView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.ParameterInfoSecRpt:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        // Second use of ReportText, cached separately from MiscInfoReportedBy,
                        // with every section visible.
                        var secondaryRpt = new ReportText();
                        secondaryRpt.Initialize((ReportTextPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        secondaryRpt.HorizontalAlignment = HorizontalAlignment.Left;
                        secondaryRpt.VerticalAlignment = VerticalAlignment.Top;
                        secondaryRpt.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, secondaryRpt, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.ParameterInfoPrcgAdj:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var pricing = new Pricing();
                        pricing.Initialize((PricingPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        pricing.HorizontalAlignment = HorizontalAlignment.Left;
                        pricing.VerticalAlignment = VerticalAlignment.Top;
                        AddModifyControl(out modifyItemCtrlView, pricing, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.UnderwritingCompany:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var underwritingCheckListView = new UnderwritingChecklistView();
                        underwritingCheckListView.Initialize((UnderwritingChecklistPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        underwritingCheckListView.InitForm(() => { });//Show first tab, kind of a horrible hack.
                        underwritingCheckListView.HorizontalAlignment = HorizontalAlignment.Left;
                        underwritingCheckListView.VerticalAlignment = VerticalAlignment.Top;
                        underwritingCheckListView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, underwritingCheckListView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                // The category-selection editor is marked visible when created and given a fixed
                // height of 250 rather than a width. ChangePage and CleanupPreviousPage switch its
                // visibility flag on each visit.
                case InspectionPageEnum.DmgZoneCatSel:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var quickFactsView = new CatSelReviewView();
                        quickFactsView.Initialize((CatSelReviewPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        quickFactsView.IsCurrentlyVisible = true;
                        quickFactsView.HorizontalAlignment = HorizontalAlignment.Left;
                        quickFactsView.VerticalAlignment = VerticalAlignment.Top;
                        quickFactsView.Height = 250;
                        AddModifyControl(out modifyItemCtrlView, quickFactsView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.Appraisal:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var appraisalView = new AppraisalView();
                        appraisalView.Initialize((AppraisalPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        appraisalView.HorizontalAlignment = HorizontalAlignment.Left;
                        appraisalView.VerticalAlignment = VerticalAlignment.Top;
                        appraisalView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, appraisalView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                    #region :: Habitational Claim Manager ::
                case InspectionPageEnum.HabtClaimAdmin:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var adminView = new FloodFormsAdminView();
                        adminView.Initialize((FloodFormsAdminPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        adminView.HorizontalAlignment = HorizontalAlignment.Left;
                        adminView.VerticalAlignment = VerticalAlignment.Top;
                        adminView.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, adminView, modifyItemCtrlPresenter, pageEnum);
                    }
                    // Runs on every visit, cached or new, so the tab chosen through the navigator
                    // item is applied each time the page is shown. The type check keeps the cast
                    // from throwing if the wrapper hosts some other control.
                    if (modifyItemCtrlView.GetMainControl() is FloodFormsAdminView)
                    {
                        ((FloodFormsAdminView)modifyItemCtrlView.GetMainControl()).SetSelectedIndex(((InspectionNavItem)_presenter.SelectedNavItem).EditorControlSelectedIndex);
                    }
                    break;
                case InspectionPageEnum.FinalReport:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var finalReport = new FinalReportView();
                        finalReport.Initialize((FinalReportPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        finalReport.HorizontalAlignment = HorizontalAlignment.Left;
                        finalReport.VerticalAlignment = VerticalAlignment.Top;
                        finalReport.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, finalReport, modifyItemCtrlPresenter, pageEnum);
                    }
                    // Same per-visit tab selection as the admin page, taken from the selected
                    // navigation item's EditorControlSelectedIndex.
                    if (modifyItemCtrlView.GetMainControl() is FinalReportView)
                    {
                        ((FinalReportView)modifyItemCtrlView.GetMainControl()).SetSelectedIndex(((InspectionNavItem)_presenter.SelectedNavItem).EditorControlSelectedIndex);
                    }
                    break;
                case InspectionPageEnum.PrelimReport:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var preliminaryReport = new PreliminaryReportView();
                        preliminaryReport.Initialize((PreliminaryReportPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        preliminaryReport.HorizontalAlignment = HorizontalAlignment.Left;
                        preliminaryReport.VerticalAlignment = VerticalAlignment.Top;
                        // This report is given a width of 800 instead of the 750 used by most
                        // pages.
                        preliminaryReport.Width = 800;
                        AddModifyControl(out modifyItemCtrlView, preliminaryReport, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
                case InspectionPageEnum.ProofOfLoss:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var proofOfLoss = new ProofOfLossView();
                        proofOfLoss.Initialize((ProofOfLossPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        proofOfLoss.HorizontalAlignment = HorizontalAlignment.Left;
                        proofOfLoss.VerticalAlignment = VerticalAlignment.Top;
                        proofOfLoss.Width = 750;
                        AddModifyControl(out modifyItemCtrlView, proofOfLoss, modifyItemCtrlPresenter, pageEnum);
                    }
                    // The tab index is nullable. When it is null the presenter's current tab is
                    // left unchanged; otherwise it is written to the editor's presenter on every
                    // visit.
                    var proofView = modifyItemCtrlView.GetMainControl();
                    if (proofView is ProofOfLossView)
                    {
                        int? tabIndex = ((InspectionNavItem)_presenter.SelectedNavItem).EditorControlSelectedIndex;
                        if (tabIndex.HasValue)
                        {
                            ((ProofOfLossView)proofView).Presenter.SelectedTabIndex = tabIndex.Value;
                        }
                    }
                    break;

                case InspectionPageEnum.LossRecap:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var lossRecap = new LossRecapView();
                        lossRecap.Initialize((LossRecapPresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        lossRecap.HorizontalAlignment = HorizontalAlignment.Left;
                        lossRecap.VerticalAlignment = VerticalAlignment.Top;
                        AddModifyControl(out modifyItemCtrlView, lossRecap, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;

                case InspectionPageEnum.SignatureCapture:
                    if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
                    {
                        var sigView = new SignatureCaptureView();
                        sigView.Initialize((SignatureCapturePresenter)modifyItemCtrlPresenter.MainCtrlPresenter);
                        sigView.HorizontalAlignment = HorizontalAlignment.Left;
                        sigView.VerticalAlignment = VerticalAlignment.Top;
                        AddModifyControl(out modifyItemCtrlView, sigView, modifyItemCtrlPresenter, pageEnum);
                    }
                    break;
#endregion Habitational Claim Manager
                //**************************************END FLOOD INSPECTION MODIFY ITEM CTRLS******************************************

                default:
                    // Page kinds without a dedicated editor skip the cache check here. On every
                    // visit the given presenter's events are reattached, and AddModifyControl then
                    // returns the cached wrapper or creates one. A null main control leaves the
                    // wrapper's own content in place.
                    modifyItemCtrlPresenter.ReattachEvents();
                    AddModifyControl(out modifyItemCtrlView, null, modifyItemCtrlPresenter, pageEnum); //If we need to add a new view, we need to create a new template, and add the template to elwriter window resources.
                    break;
            }
            // The wrapper's alignment is reset on every return, whether it was just built or came
            // from the cache.
            if (modifyItemCtrlView != null)
            {
                modifyItemCtrlView.VerticalAlignment = VerticalAlignment.Top;
                modifyItemCtrlView.HorizontalAlignment = HorizontalAlignment.Left;
            }
            return modifyItemCtrlView;
           
        }

        /// <summary>
        /// Sends the focus to page.
        /// </summary>
        /// <param name="pageID">The page ID.</param>
        /// <param name="radRoutedEventArgs">The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        private void SendFocusToPage(object pageID, RadRoutedEventArgs radRoutedEventArgs)
        {
            // The window takes focus first. The navigator's event sender is then passed to the
            // current page as the focus target, but only when that page implements
            // IInspectionView.
            Focus();
            var inspControlView = _currentPage as IInspectionView;
            if (inspControlView != null)
            {
                inspControlView.SetFocus(pageID);
            }
            
        }

        /// <summary>
        /// Adds the modify control.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="mainItemControl">The main item control.</param>
        /// <param name="modifyItemCtrlPresenter">The modify item CTRL presenter.</param>
        /// <param name="pageEnum">The MP page enum.</param>
        private void AddModifyControl(out ModifyItemCtrlView view, [CanBeNull]ControlBase mainItemControl, ModifyItemCtrlPresenter modifyItemCtrlPresenter, InspectionPageEnum pageEnum)
        {
            // The cache is checked again because the default branch calls this without its own
            // lookup. The named cases reach this only after a miss, so for them a new wrapper is
            // always created.
            ModifyItemCtrlView modifyItemCtrlView;
            if (!ModifyItemCtrlViews.TryGetValue(pageEnum, out modifyItemCtrlView))
            {
                modifyItemCtrlView = new ModifyItemCtrlView();
                modifyItemCtrlView.Initialize(modifyItemCtrlPresenter);
                modifyItemCtrlView.HorizontalAlignment = HorizontalAlignment.Left;
                // The key was just found missing, so Add cannot hit a duplicate key.
                ModifyItemCtrlViews.Add(pageEnum, modifyItemCtrlView);
            }
            // With a null main control, as the default branch passes, the wrapper keeps whatever
            // content it already shows.
            if (mainItemControl != null)
            {
                modifyItemCtrlView.ReplaceMainControl(mainItemControl);
            }
            view = modifyItemCtrlView;
        }

        /// <summary>
        /// Saves the window size.
        /// </summary>
        private void SaveWindowSize()
        {
            // Window placement is stored in the presenter's dialogs document under the
            // UIInspectionWriter dialog ID. This runs whenever the presenter raises SaveWindow.
            this.SaveWindowSizeToDoc(Core.Data.DialogIDEnum.UIInspectionWriter, _presenter.GetDialogsDoc());
        }

        /// <summary>
        /// Restores the window size.
        /// </summary>
        private void RestoreWindowSize()
        {
            // If no saved placement is found under this dialog ID, the window uses manual sizing,
            // meaning its own Width and Height rather than its content size, and opens centered on
            // its owner.
            if (!this.RestoreWindowInfoFromDoc(Core.Data.DialogIDEnum.UIInspectionWriter, _presenter.GetDialogsDoc()))
            {
                SizeToContent = SizeToContent.Manual;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
