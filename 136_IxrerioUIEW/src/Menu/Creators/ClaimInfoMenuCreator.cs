using System.Windows.Threading;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.UI.ClaimManager;
using Ixrerio.UI.EWD;
using Ixrerio.UI.EWD.AdminInfoViews;
using Ixrerio.UI.Low;
using Ixrerio.UI.Low.Menu;

namespace Ixrerio.UI.EW.Menu.Creators
{
    /// <summary>
    /// Builds the claim information pages, keyed by the runtime type name of the menu item.
    /// </summary>
    internal class ClaimInfoMenuCreator : BaseMenuCreator
    {
        private EstimateWriterPresenter _writerPresenter;

        private EstimateDoc _doc;

        public ClaimInfoMenuCreator(SideBarControl sideBar, EstimateWriterPresenter estWriterPresenter) :
            base(sideBar)
        {
            _writerPresenter = estWriterPresenter;
            // The constructor needs a presenter whose EstData is already loaded; a null presenter
            // or data throws here.
            _doc = _writerPresenter.EstData.EstimateDoc;
        }

        #region Helper Functions

        internal MP.Low.Menu.MenuItemParams.ClaimInfoParameters CreateClaimInfoParameters()
        {
            return new MP.Low.Menu.MenuItemParams.ClaimInfoParameters()
            {
                IsFemaFlood = _doc.Info.ProjType == Ixrerio.Data.ProjDoc.ProjectType.FemaFlood,
                EstUiDoc = _doc.UI,
                HasPreviousLossIxrerio = _doc.PreviousLossesIxrerio != null && _doc.PreviousLossesIxrerio.Items.Count > 0,
                HasPreviousLossIso = _doc.PreviousLossesISO != null && _doc.PreviousLossesISO.Items.Count > 0,
#if false // No version of Ixrerio.Data.ProjDoc's EstimateDoc holds PropertyMeasurements.
                HasPropeortyInSightData = _doc.PropertyMeasurements != null && _doc.PropertyMeasurements.Count > 0,
#endif
            };
        }

        /// <summary>
        /// Returns the cached control when one exists; otherwise builds it, wires the item's hooks
        /// and caches it.
        /// </summary>
        internal NotifyControl GetControl(EstimateMenuItemBase menuItem)
        {
            if (_menuControls.TryGetValue(menuItem, out NotifyControl child))
            {
                return child;
            }
            // A null item falls to the default branch, and Dictionary.Add then throws on the null
            // key.
            switch (menuItem?.GetType().Name)
            {
                case "ClaimInfoMenuItem":
                {
                    child = GetNavHeader(menuItem, _writerPresenter);
                    _menuControls.Add(menuItem, child);
                    return child;
                }
#if false // 149's AdminInfoView stays out there (its XAML is in no part).
                case "InsuredInfoMenuItem":
                {
                    // On leaving, postal changes are handled first and the state change is run as
                    // their continuation.
                    menuItem.Leave = (s, e) => { _writerPresenter.DealWithPostalChangesAsync(() => { _writerPresenter.StateChangedHandlerAsync(null); }); };
                    AdminInfoView v = new AdminInfoView();
                    menuItem.GetPresenter = () => _writerPresenter.AdminInfoPresenter;
                    _menuControls.Add(menuItem, v);
                    return v;
                }
#endif
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 058's AssignReferralView a ControlBase tab page.
                case "AssignmentReferralMenuItem":
                {
                    AssignReferralView v = new AssignReferralView();
                    menuItem.GetPresenter = () => _writerPresenter.AssignReferralPresenter;
                    _menuControls.Add(menuItem, v);
                    return v;
                }
#endif
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 149's/100's views are ControlBase tab pages.
                case "CovLossMenuItem":
                {
                    menuItem.Enter = (s, e) =>
                    {
                        // The flag is set on entry and cleared on leave, so it holds only while
                        // this page is shown.
                        _writerPresenter.ShouldSaveClearFocus = true;
                    };
                    menuItem.Leave = (s, e) =>
                    {
                        // Both line item pads drop their cached coverage lists so they pick up
                        // coverage edits made on this page.
                        _writerPresenter.NonLazyEstimateViewPresenter?.LinPadContainerItemPresenter?.LineItemPadPresenter?.ResetCoverageListCache();
                        _writerPresenter.NonLazySketchPresenter?.LinPadDialogPresenter?.LineItemPadPresenter?.ResetCoverageListCache();
                        _writerPresenter.ShouldSaveClearFocus = false;
                    };
                    CoverageLossView v = new CoverageLossView();
                    menuItem.GetPresenter = () => _writerPresenter.CoverageLossPresenter;
                    // Also set at creation, because the page being built is about to be shown.
                    _writerPresenter.ShouldSaveClearFocus = true;
                    _menuControls.Add(menuItem, v);
                    return v;
                }
                case "ParametersMenuItem":
                {
                    ParameterInformationView v = new ParameterInformationView();
                    menuItem.Enter = (s, e) => { _writerPresenter.ParameterInformationPresenter.OnEnteringParameterInfo(); };
                    menuItem.Leave = (s, e) => { _writerPresenter.ParameterInformationPresenter.OnLeavingParameterInfo(); };
                    menuItem.GetPresenter = () => _writerPresenter.ParameterInformationPresenter;
                    _menuControls.Add(menuItem, v);
                    return v;
                }
#endif
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 058's LossRecapView a ControlBase tab page.
                case "LossRecapMenuItem":
                {
                    LossRecapView pageControl = new LossRecapView();
                    // The view is refreshed on every entry, not only when it is first built.
                    menuItem.Enter = (s, e) =>
                    {
                        pageControl.Refresh();
                    };
                    menuItem.Leave = (s, e) => { _writerPresenter.LossRecapPresenter.LeavingLossRecap(); };
                    menuItem.GetPresenter = () => _writerPresenter.LossRecapPresenter;
                    // The presenter is handed to the view before InitializeComponent runs.
                    pageControl.Initialize(_writerPresenter.LossRecapPresenter);
                    pageControl.InitializeComponent();
                    _menuControls.Add(menuItem, pageControl);
                    return pageControl;
                }
#endif
#if false // 149's PreviousLoss stays out there (its XAML is in no part).
                case "PrevLossMenuItem":
                {
                    PreviousLoss previousLoss = new PreviousLoss();
                    menuItem.GetPresenter = () => _writerPresenter.PreviousLossViewModelIxrerio;
                    _menuControls.Add(menuItem, previousLoss);
                    return previousLoss;
                }
                case "ISOClaimSearchMenuItem":
                {
                    PreviousLoss previousLoss = new PreviousLoss();
                    menuItem.GetPresenter = () => _writerPresenter.PreviousLossViewModelIso;
                    _menuControls.Add(menuItem, previousLoss);
                    return previousLoss;
                }
#endif
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 058's ActivityDiaryView a ControlBase tab page.
                case "ActivityReportMenuItem":
                {
                    ActivityDiaryView v = new ActivityDiaryView();
                    menuItem.GetPresenter = () => _writerPresenter.ActivityDiaryPresenter;
                    _menuControls.Add(menuItem, v);
                    return v;
                }
#endif
#if false // 058's PropertyInsightView stays out there.
                case "ValbenixPropertyMenuItem":
                {
                    menuItem.Enter = (s, e) =>
                    {
                        // Sketch mode is switched to Property only while this page is shown;
                        // leaving restores Normal.
                        if (_writerPresenter?.EstData?.SketchHost != null)
                        {
                            _writerPresenter.EstData.SketchHost.SkMode = Sketch.Interface.SketchMode.PIMode;
                        }
                    };
                    var dispatcher = Dispatcher.CurrentDispatcher;
                    menuItem.Leave = (s, e) =>
                    {
                        _writerPresenter?.PropertyInsightPresenter?.StopAnimation();
                        if (_writerPresenter?.EstData?.SketchHost != null)
                        {
                            _writerPresenter.EstData.SketchHost.SkMode = Sketch.Interface.SketchMode.IXRERIO;
                        }
                    };
                    PropertyInsightView v = new PropertyInsightView();
                    menuItem.GetPresenter = () => _writerPresenter.PropertyInsightPresenter;
                    v.Initialize(_writerPresenter.PropertyInsightPresenter);
                    v.InitializeComponent();
                    _menuControls.Add(menuItem, v);
                    return v;
                }
#endif
                default:
                {
                    // Unknown item types are cached as null, so later calls return null without
                    // reaching the switch again.
                    _menuControls.Add(menuItem, null);
                    return null;
                }
            }
        }
        #endregion Helper Functions
        /// <summary>
        /// The base cleanup runs first, while the presenter is still set.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            _writerPresenter = null;
            _doc = null;
        }
    }
}
