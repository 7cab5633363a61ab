/*
 * Desktop version of the preferences dialog presenter: it swaps the base page-change handler on
 * the model for its own, which builds the five valuation preference pages here and sends every
 * other page name to the base ChangePage. Each valuation page gets a model built from the
 * read-only flag, IsSystem, Xm8State, the desktop EldaVio settings and what ShallowCopy returns
 * for the matching entry of the pending preference changes. The new presenter goes to the view
 * through its Show event, and its model then becomes the active page model. CleanUp calls the base
 * first, then clears every Show event, ClearCachedPages and the active page model.
 */
using System;
using Core.MP.Model.UI;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Model.Preferences.Valuation;
using Ixrerio.MP.Proj.Presenter.Preferences.Valuation;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public partial class DesktopPreferenceDialogPresenter : PreferenceDialogPresenter<DesktopPreferenceDialogModel>
    {
        /// <summary>
        /// Same object the base receives as its model, kept with the desktop type so
        /// ShowProgressFormAction and DesktopPreferences can be reached.
        /// </summary>
        private readonly DesktopPreferenceDialogModel _desktopModel;

        /// <summary>
        /// Each Show event receives a newly built page presenter; the view subscribes to put that
        /// page on screen.
        /// </summary>
        public event Action<RemoteServerDefaultsPresenter> ShowRemoteServerSettingsPage;
        public event Action<CashSettlementControlPresenter> ShowCashSettlementSettingsPage;
        public event Action<ThirdPartyDefaultsPresenter> Show3rdPartySettingsPage;
        public event Action<AgriculturalValuationPrefPresenter> ShowAgricultureValuationPage;
        public event Action<CommercialValuationPrefPresenter> ShowCommercialValuationPage;
        public event Action<CondoValuationPrefPresenter> ShowCondoValuationPage;
        public event Action<ManufacturedHomeValuationPrefPresenter> ShowManufacturedHomeValuationPage;
        public event Action<ResidentialValuationPrefPresenter> ShowResidentialValuationPage;
        public event Action<XactContentsSystemOptionsPresenter> ShowXactContentsDefaultsPage;
        
        /// <summary>
        /// A plain delegate rather than an event, called whenever the model raises its own
        /// ClearCachedPages.
        /// </summary>
        public Action ClearCachedPages;
        
        public DesktopPreferenceDialogPresenter(DesktopPreferenceDialogModel model)
            : base(model)
        {
            // save this as a desktop model so we can call desktop functionality in the model
            _desktopModel = model;
            // Removing the base handler keeps one page request from being handled twice; removing
            // a handler that is not subscribed does nothing.
            model.ChangePage -= DoPageChange;
            model.ChangePage += DoPageChangeDesktop;
            // The lambda reads ClearCachedPages when the model raises it, so a delegate assigned
            // after construction is still the one that runs.
            model.ClearCachedPages += () => SysAction.RunAction(ClearCachedPages);
        }

        public override void Initialized()
        {
            TestEventList(
                    ShowRemoteServerSettingsPage,
                    ShowCashSettlementSettingsPage,
                    Show3rdPartySettingsPage,
                    ShowAgricultureValuationPage,
                    ShowCommercialValuationPage,
                    ShowCondoValuationPage,
                    ShowManufacturedHomeValuationPage,
                    ShowResidentialValuationPage,
                    ShowXactContentsDefaultsPage
                );
            base.Initialized();
        }

        /// <summary>
        /// Both getter and setter go straight to the desktop model, so the view can set the action
        /// without holding the model.
        /// </summary>
        public Action<ProgressFormModel> ShowProgressFormAction
        {
            get { return _desktopModel.ShowProgressFormAction; }
            set { _desktopModel.ShowProgressFormAction = value; }
        }

        public DesktopPreferenceData DesktopPreferences
        {
            get { return _desktopModel.DesktopPreferences; }
        }

        /// <summary>
        /// BeforeLeavePage runs while the old page is still active, because _activePageModel is
        /// only replaced later, inside ChangeToValuationPage.
        /// </summary>
        private void DoPageChangeDesktop(string pageName)
        {
            BeforeLeavePage();
            DesktopChangePage(pageName);
        }

        /// <summary>
        /// The five valuation pages are built here; every other page name goes to the base
        /// dialog's ChangePage. (The desktop remote-server, cash-settlement, third-party and
        /// XactContents pages are not built by either yet: their Show events stay unraised.)
        /// </summary>
        private void DesktopChangePage(string pageName)
        {
            // The == tests on string values are exact and case-sensitive; any other spelling falls
            // through to the base ChangePage.
            if (pageName == RcValuationAgricultural || pageName == RcValuationCommercial ||
                pageName == RcValuationManufactured || pageName == RcValuationCondoBWI ||
                pageName == RcValuationResidential)
            {
                ChangeToValuationPage(pageName, _model.PreferenceModifications);
                return;
            }
            ChangePage(pageName);
        }

        /// <summary>
        /// All branches follow the same steps; a name that matches none leaves _activePageModel and
        /// the view unchanged.
        /// </summary>
        private void ChangeToValuationPage(String pageName, Core.Data.PreferenceChanges prefChanges)
        {
            // Read once, so a page model and its presenter always agree: PagesReadOnly true gives
            // a read-only model and EnableInputControls false.
            var inReadOnlyMode = PagesReadOnly;
            if (pageName == RcValuationAgricultural)
            {
                // The changes object passed in is the ShallowCopy result, not the entry held in
                // PreferenceModifications.
                var agriculturalModel = new AgriculturalValuationPrefModel(inReadOnlyMode, IsSystem, Xm8State,
                    DesktopPreferences.EldaVioSettings,
                    prefChanges.AgriculturalValuationChanges.ShallowCopy());
                var agriculturalPresenter = new AgriculturalValuationPrefPresenter(agriculturalModel)
                {
                    EnableInputControls = !inReadOnlyMode
                };
                // The page is shown first, and only then does its model become the active page
                // model.
                ShowAgricultureValuationPage.RunAction(agriculturalPresenter);
                _activePageModel = agriculturalModel;
            }
            else if (pageName == RcValuationCommercial)
            {
                var commercialModel = new CommercialValuationPrefModel(inReadOnlyMode, IsSystem, Xm8State,
                    DesktopPreferences.EldaVioSettings, prefChanges.CommercialValuationChanges.ShallowCopy());
                var commercialPresenter = new CommercialValuationPrefPresenter(commercialModel)
                {
                    EnableInputControls = !inReadOnlyMode
                };
                ShowCommercialValuationPage.RunAction(commercialPresenter);
                _activePageModel = commercialModel;
            }
            else if (pageName == RcValuationManufactured)
            {
                var manufacturedModel = new ManufacturedHomeValuationPrefModel(inReadOnlyMode, IsSystem, Xm8State,
                    DesktopPreferences.EldaVioSettings,
                    prefChanges.ManufacturedHomeValuationChanges.ShallowCopy());
                var manufacturedPresenter = new ManufacturedHomeValuationPrefPresenter(manufacturedModel)
                {
                    EnableInputControls = !inReadOnlyMode
                };
                ShowManufacturedHomeValuationPage.RunAction(manufacturedPresenter);
                _activePageModel = manufacturedModel;
            }
            else if (pageName == RcValuationCondoBWI)
            {
                var condoModel = new CondoValuationPrefModel(inReadOnlyMode, IsSystem, Xm8State,
                    DesktopPreferences.EldaVioSettings, prefChanges.CondoValuationChanges.ShallowCopy());
                var condoPresenter = new CondoValuationPrefPresenter(condoModel)
                {
                    EnableInputControls = !inReadOnlyMode
                };
                ShowCondoValuationPage.RunAction(condoPresenter);
                _activePageModel = condoModel;
            }
            else if (pageName == RcValuationResidential)
            {
                var resModel = new ResidentialValuationPrefModel(inReadOnlyMode, IsSystem, Xm8State,
                    DesktopPreferences.EldaVioSettings,
                    prefChanges.ResidentialValuationChanges.ShallowCopy());
                var resPresenter = new ResidentialValuationPrefPresenter(resModel)
                {
                    EnableInputControls = !inReadOnlyMode
                };
                ShowResidentialValuationPage.RunAction(resPresenter);
                _activePageModel = resModel;
            }
        }

        /// <summary>
        /// Clearing the delegates after base cleanup leaves the presenter holding no view handlers
        /// or page model.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
            ShowRemoteServerSettingsPage = null;
            ShowCashSettlementSettingsPage = null;
            Show3rdPartySettingsPage = null;
            ShowAgricultureValuationPage = null;
            ShowCommercialValuationPage = null;
            ShowCondoValuationPage = null;
            ShowManufacturedHomeValuationPage = null;
            ShowResidentialValuationPage = null;
            ShowXactContentsDefaultsPage = null;
            ClearCachedPages = null;
            _activePageModel = null;
        }
    }
}
