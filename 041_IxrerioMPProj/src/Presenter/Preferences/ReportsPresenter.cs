/*
 * Presents the report preference page by exposing a ReportsModel's settings as bindable
 * properties, most of which write through to the model and raise OnChange with their own name. The
 * constructor builds the RTF editor and resequence-settings child presenters, derives the
 * XML-export enabled flags from DoExportXML, and makes sure at least one report language is
 * checked. Language check boxes are kept from all being cleared: each check change reaches
 * LangCheckChanged, which re-checks a box that would leave none used and otherwise saves the
 * language list through the model. Each export *Enabled property combines a stored flag,
 * recomputed whenever DoExportXML changes, with EnableInputControls.
 */
using System;
using System.Linq;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using System.ComponentModel;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences.System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Ixrerio.MP.Proj.ViewModel;
using Core.Data;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public class ReportsPresenter : PreferencePagePresenter<ReportsModel>
    {
        /************************************
        *********** Construction ***********
        ***********************************/
        public ReportsPresenter([NotNull] ReportsModel model)
            : base(model)
        {
            RtfPresenter = new RtfEditorPresenter(model.RtfModel);
            // Derives the export enabled flags from the model's current DoExportXML before any
            // view binds, so they start consistent with the stored setting.
            SetExportPathFields();
            ResequenceSettingsPresenter = new SystemInspectionWasteResequenceSettingsPresenter(_model.ResequenceSettingsModel);
            SelectAllCommand = new RelayCommand(SetAllCheckboxes);
            // Runs last; it attaches the check-change handler to every language before it may mark
            // a default language as used.
            InitializeLanguages();
        }

        /// <summary>
        /// Runs only when no language is used: it marks every language whose Code equals the
        /// model's default code and falls back to the first list entry when none matches. Codes are
        /// compared ignoring case with invariant culture, so a default of "EN-us" against
        /// candidates "en-US" and "fr-FR" marks only "en-US", while against "de-DE" alone it marks
        /// "de-DE" as the fallback.
        /// </summary>
        private void InitializeLanguages()
        {
            SetLangChangedDelegate();

            if (AtLeastOneLanguageIsChecked())
                return;

            // set the default language
            string code = GetDefaultLanguageCode();
            bool check = false;
            // More than one entry can be marked if the list holds duplicate codes, since every
            // match is set rather than only the first.
            foreach (ReportLanguageViewModel lang in LanguageList.Where(lang => String.Compare(code, lang.Code, StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                check = true;
                lang.Used = true;
            }
            // The fallback assumes LanguageList has at least one item; indexing element 0 of an
            // empty collection throws ArgumentOutOfRangeException.
            if (!check)
                LanguageList[0].Used = true; // if the system default language is not one of the candidate languages, use the first item in the list
        }
   
        /************************************
        ************ Initialized ***********
        ***********************************/
        public override void Initialized()
        {

        }

        /// <summary>
        /// Only attaches to a language whose CheckChanged is still null, so repeated calls do not
        /// add the handler twice. A language that already carries any handler is skipped and will
        /// not notify this presenter.
        /// </summary>
        private void SetLangChangedDelegate()
        {
            foreach (ReportLanguageViewModel lang in LanguageList)
            {
                if (lang.CheckChanged == null)
                    lang.CheckChanged += LangCheckChanged;
            }
        }

        private string GetDefaultLanguageCode()
        {
            return _model.GetDefaultLanguageCode();
        }

        /// <summary>
        /// Sets every export-related enabled flag to the DoExportXML value and raises a change
        /// notice for each through the private setters. The line-items breakdown additionally needs
        /// ExportLineItems: with DoExportXML true and ExportLineItems false, every flag is true
        /// except the breakdown.
        /// </summary>
        private void SetExportPathFields()
        {
            bool enabled = DoExportXML;

            SeparateRemoveAndReplaceItemsEnabled = enabled;
            ExportXMLPathFieldEnabled = enabled;
            ExportHeaderEnabled = enabled;
            ExportCoverSheetEnabled = enabled;
            ExportCoveragesEnabled = enabled;
            ExportLineItemsEnabled = enabled;
            ExportLineItemsBreakdownEnabled = enabled && ExportLineItems;
            RecapByRoomEnabled = enabled;
            RecapByCategoryEnabled = enabled;
            ReportTotalsEnabled = enabled;
        }

        private bool AtLeastOneLanguageIsChecked()
        {
            return LanguageList.Any(lang => lang.Used);
        }

        private bool NoLanguageIsChecked()
        {
            return LanguageList.All(lang => !lang.Used);
        }

        /// <summary>
        /// Backs SelectAllCommand: calls Check on every language, then saves the list once through
        /// the model. This save happens whether or not the per-language LangCheckChanged callbacks
        /// also save.
        /// </summary>
        private void SetAllCheckboxes()
        {
            foreach (ReportLanguageViewModel language in LanguageList)
                language.Check();
            _model.SaveLanguages();
        }

        /// <summary>
        /// Keeps at least one language used: if the change was an uncheck and no language is used
        /// afterwards, the sender's Check is called and nothing is saved in that pass. Any other
        /// change is saved immediately, so the model's languages follow each click.
        /// </summary>
        private void LangCheckChanged(ReportLanguageViewModel sender, bool value)
        {
            if (NoLanguageIsChecked() && !value)
            {
                sender.Check();
                return;
            }
            _model.SaveLanguages();
        }

        public ICommand SelectAllCommand { get; private set; }

        private bool _enableInputControls = true;
        /// <summary>
        /// Gates every *Enabled property below through their getters; the setter only stores the
        /// value and raises no change notice itself.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get { return _enableInputControls; }
            set { _enableInputControls = value; }
        }

        public bool ReadOnly { get { return _model.ReadOnly; } }

        public RtfEditorPresenter RtfPresenter { get; private set; }

        public SystemInspectionWasteResequenceSettingsPresenter ResequenceSettingsPresenter { get; private set; }

        public string EmailSubjectLine
        {
            get { return _model.EmailSubjectLine; }
            set
            {
                _model.EmailSubjectLine = value;
                OnChange("EmailSubjectLine");
            }
        }

        public bool IncludeSignature
        {
            get { return _model.IncludeSignature; }
            set 
            {
                _model.IncludeSignature = value;
                OnChange("IncludeSignature");
            }
        }

        public bool IncludeSignatureVisible
        {
            get { return _model.IncludeSignatureVisible; }
        }

        public bool UseInsuredEmail
        {
            get { return _model.UseInsuredEmail; }
            set 
            {
                _model.UseInsuredEmail = value;
                OnChange("UseInsuredEmail");
            }
        }

        public bool ReportLanguageVisible
        {
            get { return _model.ReportLanguageVisible; }
        }

        public string ReportLanguageSettingsHeader
        {
            get { return _model.ReportLanguageSettingsHeader; }
        }

        /// <summary>
        /// Observable Collection containing the settable languages
        /// </summary>
        public ObservableCollection<ReportLanguageViewModel> LanguageList
        {
            get { return _model.LanguageList; }
        }

        /// <summary>
        /// Observable Collection containing the language of the report
        /// </summary>
        public ObservableCollection<ReportLanguageRecord> RecordList
        {
            get { return _model.RecordList; }
        }

        private bool _exportXMLPathFieldEnabled;
        public bool ExportXMLPathFieldEnabled
        {
            // True only when XML export has turned this field on and EnableInputControls is true;
            // every *Enabled property that follows uses the same pattern. For example, DoExportXML
            // true with EnableInputControls false still yields false.
            get { return _exportXMLPathFieldEnabled && EnableInputControls; }
            private set
            {
                _exportXMLPathFieldEnabled = value;
                OnChange("ExportXMLPathFieldEnabled");
            }
        }

        private bool _exportHeaderEnabled;
        public bool ExportHeaderEnabled
        {
            get { return _exportHeaderEnabled && EnableInputControls; }
            private set
            {
                _exportHeaderEnabled = value;
                OnChange("ExportHeaderEnabled");
            }
        }

        private bool _exportCoverSheetEnabled;
        public bool ExportCoverSheetEnabled
        {
            get { return _exportCoverSheetEnabled && EnableInputControls; }
            private set
            {
                _exportCoverSheetEnabled = value;
                OnChange("ExportCoverSheetEnabled");
            }
        }

        private bool _exportCoveragesEnabled;
        public bool ExportCoveragesEnabled
        {
            get { return _exportCoveragesEnabled && EnableInputControls; }
            private set
            {
                _exportCoveragesEnabled = value;
                OnChange("ExportCoveragesEnabled");
            }
        }

        private bool _exportLineItemsEnabled;
        public bool ExportLineItemsEnabled
        {
            get { return _exportLineItemsEnabled && EnableInputControls; }
            private set
            {
                _exportLineItemsEnabled = value;
                OnChange("ExportLineItemsEnabled");
            }
        }

        private bool _exportLineItemsBreakdownEnabled;
        public bool ExportLineItemsBreakdownEnabled
        {
            get { return _exportLineItemsBreakdownEnabled && EnableInputControls; }
            private set
            {
                _exportLineItemsBreakdownEnabled = value;
                OnChange("ExportLineItemsBreakdownEnabled");
            }
        }

        private bool _recapByCategoryEnabled;
        public bool RecapByCategoryEnabled
        {
            get { return _recapByCategoryEnabled && EnableInputControls; }
            private set
            {
                _recapByCategoryEnabled = value;
                OnChange("RecapByCategoryEnabled");
            }
        }

        private bool _recapByRoomEnabled;
        public bool RecapByRoomEnabled
        {
            get { return _recapByRoomEnabled && EnableInputControls; }
            private set
            {
                _recapByRoomEnabled = value;
                OnChange("RecapByRoomEnabled");
            }
        }

        private bool _reportTotalsEnabled;
        public bool ReportTotalsEnabled
        {
            get { return _reportTotalsEnabled && EnableInputControls; }
            private set
            {
                _reportTotalsEnabled = value;
                OnChange("ReportTotalsEnabled");
            }
        }

        private bool _separateRemoveAndReplaceItemsEnabled;
        public bool SeparateRemoveAndReplaceItemsEnabled
        {
            get { return _separateRemoveAndReplaceItemsEnabled && EnableInputControls; }
            private set
            {
                _separateRemoveAndReplaceItemsEnabled = value;
                OnChange("SeparateRemoveAndReplaceItemsEnabled");
            }
        }
        
        // ============ Visibility Tags ============
        public bool ExportRoughDraftVisible { get { return _model.ExportRoughDraftVisible; } }

        /// <summary>
        /// This presenter never raises OnChange for any *Visible property; each value is read
        /// straight from the model whenever a view asks for it.
        /// </summary>
        public bool ExportHeaderVisible { get { return _model.ExportHeaderVisible; } }

        public bool ExportCoverSheetVisible { get { return _model.ExportCoverSheetVisible; } }

        public bool ExportCoveragesVisible { get { return _model.ExportCoveragesVisible; } }

        public bool ExportLineItemsVisible { get { return _model.ExportLineItemsVisible; } }

        public bool ExportLineItemsBreakdownVisible { get { return _model.ExportLineItemsBreakdownVisible; } }

        public bool RecapByCategoryVisible { get { return _model.RecapByCategoryVisible; } }

        public bool RecapByRoomVisible { get { return _model.RecapByRoomVisible; } }

        public bool ReportTotalsVisible { get { return _model.ReportTotalsVisible; } }
        
		// ============ Variables ============
        public bool DoExportXML
        {
            get { return _model.DoExportXML; }
            set
            {
                // Writes the model and notifies before recomputing the enabled flags, so
                // SetExportPathFields reads the new DoExportXML value.
                _model.DoExportXML = value;
                OnChange("DoExportXML");
                SetExportPathFields();
            }
        }

        public bool SeparateRemoveAndReplaceItems
        {
            get { return _model.SeparateRemoveAndReplaceItems; }
            set
            {
                _model.SeparateRemoveAndReplaceItems = value;
                OnChange("SeparateRemoveAndReplaceItems");
            }
        }

        public bool ExportHeader
        { 
            get { return _model.ExportHeader; } 
            set 
            {
                _model.ExportHeader = value;
                OnChange("ExportHeader");
            } 
        }

        public bool ExportCoverSheet
        { 
            get { return _model.ExportCoverSheet; } 
            set 
            {
                _model.ExportCoverSheet = value;
                OnChange("ExportCoverSheet");
            } 
        }

        public bool ExportCoverages
        { 
            get { return _model.ExportCoverages; } 
            set 
            {
                _model.ExportCoverages = value;
                OnChange("ExportCoverages");
            } 
        }

        public bool ExportLineItems
        { 
            get { return _model.ExportLineItems; } 
            set 
            {
                _model.ExportLineItems = value;
                // Breakdown availability follows the new value directly; DoExportXML is not
                // consulted here, only in SetExportPathFields.
                ExportLineItemsBreakdownEnabled = value;
                OnChange("ExportLineItems");
            } 
        }

        public bool ExportLineItemsBreakdown
        { 
            get { return _model.ExportLineItemsBreakdown; } 
            set 
            {
                _model.ExportLineItemsBreakdown = value;
                OnChange("ExportLineItemsBreakdown");
            } 
        }

        public bool RecapByRoom
        { 
            get { return _model.RecapByRoom; } 
            set 
            {
                _model.RecapByRoom = value;
                OnChange("RecapByRoom");
            } 
        }

        public bool RecapByCategory
        { 
            get { return _model.RecapByCategory; } 
            set 
            {
                _model.RecapByCategory = value;
                OnChange("RecapByCategory");
            } 
        }

        public bool ReportTotals
        { 
            get { return _model.ReportTotals; } 
            set 
            {
                _model.ReportTotals = value;
                OnChange("ReportTotals");
            } 
        }

        public string ExportXMLPath
        {
            get { return _model.ExportXMLPath; }
            set
            {
                _model.ExportXMLPath = value;
                OnChange("ExportXMLPath");
            }
        }

        public string RtfText
        {
            get { return _model.RtfText; }
            set
            {
                _model.RtfText = value;
                OnChange("RtfText");
            }
        }
    }
}
