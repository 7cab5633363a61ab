/*
 * Drives the third-party defaults preferences page, where the selected third-party item string
 * decides which settings panel the view shows. FigureOutWhatToShow clears five visibility flags,
 * sets the one whose model name string equals the selection and announces all five. It runs in the
 * constructor and again each time SelectedThirdPartyItem is set. Other properties pass through to
 * the model, mostly with change notifications. The QuickBooks company button is a RelayCommand
 * that hands the read-only flag, current company and Xm8State to the view-assigned
 * ShowQBCompanySLAction.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.MP.Proj.Model.Preferences;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public class ThirdPartyDefaultsPresenter : PreferencePagePresenter<ThirdPartyDefaultsModel>
    {
        #region constructors
        public ThirdPartyDefaultsPresenter(ThirdPartyDefaultsModel model)
            : base(model)
        {
            // Runs before any binding exists, so the flags already reflect the selection stored in
            // the model when the view first reads them.
            FigureOutWhatToShow();
            ShowQuickBooksCompanySL = new RelayCommand(QuickBooksSLClicked);
        }
        #endregion

        #region Public Action Properties for View Action Binding
        /// <summary>
        /// Public field the view assigns; while it is null, QuickBooksSLClicked does nothing.
        /// </summary>
        public Action<bool, string, IXm8State> ShowQBCompanySLAction;
        #endregion

        #region Presenter Overrides
        public override void Initialized()
        {
            //If your presenter has more action properties to functions,
            //add them into the array to get them tested
            TestEventList(ShowQBCompanySLAction);
            
            base.Initialized();
        }
        #endregion

        #region Private Functions
        //This is a Scheme Based Preference Page.  The View looks at these booleans to know
        //whether or not to show, visible=true, or hide, VisibilityConverter handles this,
        //the different third party windows.
        private void FigureOutWhatToShow()
        {            
            // Every flag is cleared first so that switching selection hides the previous panel.
            // Example: going from the QuickBooks name to the MS Project name leaves
            // QuickBooksVisible false and sets only MSProjectVisible.
            QuickBooksVisible = false;
            MSProjectVisible = false;
            PSAContractorVisible = false;
            SketchExportVisible = false; 
            RoofProviderOrderVisible = false;

            string selectedThirdPartyItem = _model.SelectedThirdPartyItem;
            // A null selection, or one matching none of the five names, leaves all panels hidden;
            // the else-if chain sets at most one flag, and the first matching name wins.
            if (selectedThirdPartyItem != null)
            {
                if (_model.StrMsProject == selectedThirdPartyItem)
                { MSProjectVisible = true; }
                else if (_model.StrPsaRestorationContractor == selectedThirdPartyItem)
                { PSAContractorVisible = true; }
                else if (_model.StrQuickBooks == selectedThirdPartyItem)
                { QuickBooksVisible = true; }
                else if (_model.StrSketchRoofExport == selectedThirdPartyItem)
                { SketchExportVisible = true; }
                else if (_model.StrRoofMeasurementProviderOrder == selectedThirdPartyItem)
                { RoofProviderOrderVisible = true; }               
            }

            // The flags are auto-properties that raise nothing on their own, so all five are
            // announced here, including those that stayed false.
            OnChange("QuickBooksVisible");
            OnChange("MSProjectVisible");
            OnChange("PSAContractorVisible");
            OnChange("SketchExportVisible");
            OnChange("RoofProviderOrderVisible");
        }
        #endregion

        #region Public Bindings
        
        /// <summary>
        /// Inverse of the model's ReadOnly flag, read on demand with no change notification.
        /// </summary>
        public bool Enabled
        {
            get
            { return !_model.ReadOnly; }
        }

        public List<String> ThirdPartyItems
        {
            get
            { return _model.ThirdPartyItems; }
        }

        public String SelectedThirdPartyItem
        {
            get
            { return _model.SelectedThirdPartyItem; }
            set
            {
                // Stores and announces the new selection before recomputing the panel flags, so
                // the flags are derived from the value just stored.
                _model.SelectedThirdPartyItem = value;
                OnChange("SelectedThirdPartyItem");
                FigureOutWhatToShow();
            }
        }

        public String QuickBooksCompany
        {
            get
            { return _model.QuickBooksCompany; }
            set
            {
                _model.QuickBooksCompany = value;
                OnChange("QuickBooksCompany");
            }
        }

        public String MSProjectPath
        {
            get
            { return _model.MSProjectPath; }
            set
            {
                _model.MSProjectPath = value;
                OnChange("MSProjectPath");
            }
        }

        public Int32 MSCrewSize
        {
            get
            { return _model.MSCrewSize; }
            set
            {
                _model.MSCrewSize = value;
                OnChange("MSCrewSize");
            }
        }

        public String PSAExportPath
        {
            get
            { return _model.PSAExportPath; }
            set
            {
                _model.PSAExportPath = value;
                OnChange("PSAExportPath");
            }
        }

        public String SketchExportPath
        {
            get
            { return _model.SketchExportPath; }
            set
            {
                _model.SketchExportPath = value;
                OnChange("SketchExportPath");
            }
        }

        public ObservableCollection<String> QBCompanies
        {
            get
            { return _model.QBCompanies; }
        }


        public IList<String> RoofProviderCodes
        {
            get { return _model.RoofProviderCodes; }
        }

        public String SelectedRoofProviderCode
        {
            get { return _model.SelectedRoofProviderCode; }
            set 
            { 
                _model.SelectedRoofProviderCode = value;
                OnChange("SelectedRoofProviderCode");
            }
        }

        public RelayCommand ShowQuickBooksCompanySL { get; private set; }

        /// <summary>
        /// DefaultValue is metadata only; the field initializer below supplies the starting true,
        /// and the setter does not notify.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get
            {
                return _enableInputControls;
            }
            set
            {
                _enableInputControls = value;
            }
        }

        //Bindings to turn on and off visibility of third party windows.
        public bool QuickBooksVisible { get; private set; }
        public bool MSProjectVisible { get; private set; }
        public bool PSAContractorVisible { get; private set; }
        public bool SketchExportVisible { get; private set; }
        public bool RoofProviderOrderVisible { get; private set; }
        #endregion

        #region Private Variables
        private bool _enableInputControls = true;        
        #endregion

        #region Private Methods
        /// <summary>
        /// Passes the model's ReadOnly flag, the current QuickBooksCompany value and the model's
        /// Xm8State to the view's action; with no action assigned, the click is ignored.
        /// </summary>
        private void QuickBooksSLClicked()
        {
            if (ShowQBCompanySLAction != null)
            { ShowQBCompanySLAction(_model.ReadOnly, QuickBooksCompany, _model.Xm8State); }
        }
        #endregion
    }
}
