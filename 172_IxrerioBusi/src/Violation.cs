namespace Ixrerio.Busi
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Core.Sys;
    using Ixrerio.Data.InspRes;

    /// <summary>
    /// Class that keeps info on each violation.
    /// </summary>
    [Serializable]
    public class Violation
    {
        /// <summary>
        /// Resource key suffixes; each is appended to the upper-cased rule name to look up that
        /// rule's text, so these values must match the resource keys exactly.
        /// </summary>
        private const string HELP = "_HELP";
        private const string DESC = "_DESC";
        private const string RULE_GROUP = "_RULE_GROUP";
        private const string OVERVIEW = "_OVERVIEW";
        private readonly int _grpId;
        private readonly string _grpName;
        private readonly string _ruleName;
        private readonly int _xnRuleId;

        private readonly List<int> _offendingItems;
        private readonly ObservableCollection<WasteXpertItem> _wasteXpertItems;

        public CoverageLimitInfo CovLimitInfo { get; set; }
        
        private readonly double _maxVal;

        private string _itemToAdd;

        private int _difference;

        private double _extMat;

        private double _linQty;

        private bool _hasNotRestoredItem;

        private ViolationEditor _violationEditor;

        private double _grandTotalBefore;

        private double _grandTotalAfter;

        private bool _doNotShow;

        private string _ruleRelatedString;

        private bool _resolvedByAdd;

        internal string _helpStringOverride;

        internal string _descStringOverride;

        internal bool _hideBypassField;

        internal XWDateTime _ruleRelatedDateTime;

        private string _miscStorage;

        private bool _treatAsWarning;

        private bool _doNotSaveViolationInXml;

        private RequiredFieldStatus _requiredFieldStatus;

        //For multi-tab rules, a specific tab on the editor control must be selected before the control is launched.
        private int _selectedTabIndexOnEditorControl;

        /// <summary>
        /// Constructor of violation.
        /// </summary>
        /// <param name="grpId">grpId</param>
        /// <param name="grpName">grpName</param>
        /// <param name="ruleName">ruleName</param>
        /// <param name="xnRuleId">xnRuleId</param>
        /// <param name="maxVal">maxVal</param>
        /// <param name="ignoredExplanationForViolation">altered explanation</param>
        /// <param name="editor">editor</param>
        /// <param name="grandTotalBefore">GrandTotalBefore</param>
        /// <param name="grandTotalAfter">GrandTotalAfter</param>
        /// <param name="helpStringOverride">User provided help string</param>
        /// <param name="descStringOverride">User provided desc string</param>
        /// <param name="doNotShow">Flag controlling whether or not to add this violation to the list</param>
        /// <param name="hideBypassField">Flag controlling whether or not to show the bypass field on the Violation Dialog</param>
        /// <param name="treatAsWarning">Flag controlling whether or not to treat this as a warning or an error</param>
        /// <param name="doNotSaveViolationInXml">Flag controlling whether or not to save the result of the violation</param>
        /// <param name="requiredFieldStatus">The status of required fields for one of the special violation editors.</param>
        public Violation(
            int grpId,
            string grpName,
            string ruleName,
            int xnRuleId,
            double maxVal,
            string ignoredExplanationForViolation,
            ViolationEditor editor,
            double grandTotalBefore,
            double grandTotalAfter,
            string helpStringOverride,
            string descStringOverride,
            bool doNotShow,
            bool hideBypassField,
            bool treatAsWarning,
            bool doNotSaveViolationInXml,
            [CanBeNull] RequiredFieldStatus requiredFieldStatus)
        {
            _grpId = grpId;

            _grpName = grpName;

            _ruleName = ruleName;

            _xnRuleId = xnRuleId;

            // Both collections are created once and never replaced; callers change them through
            // the getters rather than by assigning new ones.
            _offendingItems = new List<int>();
            _wasteXpertItems = new ObservableCollection<WasteXpertItem>();
            _maxVal = maxVal;
            IgnoredExplanationForViolation = ignoredExplanationForViolation;
            _violationEditor = editor;
            _grandTotalBefore = grandTotalBefore;
            _grandTotalAfter = grandTotalAfter;
            _doNotShow = doNotShow;

            _helpStringOverride = helpStringOverride;
            _descStringOverride = descStringOverride;
            _requiredFieldStatus = requiredFieldStatus;
            _hideBypassField = hideBypassField;
            _treatAsWarning = treatAsWarning;
            _doNotSaveViolationInXml = doNotSaveViolationInXml;
        }

        /// <summary>
        /// Current number of offending items.
        /// </summary>
        public int DebugOffendingItemCount { get; private set; }

        /// <summary>
        /// Group id.
        /// </summary>
        public int GrpId
        { 
            get { return _grpId; }
        }

        /// <summary>
        /// Group name
        /// </summary>
        public string GrpName
        {
            get
            {
                // This group name is a marker rather than display text, so it is swapped for the
                // localized resource string; every other name is shown as it stands.
                if (_grpName == "INSP_ESTIMATE_WIDE")
                {
                    return RS.INSP_ESTIMATE_WIDE;
                }

                return _grpName;
            }
        }

        /// <summary>
        /// Used to control whether or not next button is enabled for un-restorable items.
        /// </summary>
        public bool HasNotRestoredItem
        {
            get { return _hasNotRestoredItem; }
           
            set { _hasNotRestoredItem = value; }
        }

        /// <summary>
        /// Will list offending entry ids.
        /// </summary>
        public List<int> OffendingItems
        {
            get
            {
                return _offendingItems;
            }
        }

        public ObservableCollection<WasteXpertItem> WasteXpertItems
        {
            get
            {
                return _wasteXpertItems;
            }
        }

        /// <summary>
        /// Rule Name.
        /// </summary>
        public string RuleName
        {
            get { return _ruleName; }
        }

        /// <summary>
        /// Rule id.
        /// </summary>
        public int XnRuleId
        {
            get { return _xnRuleId; }
        }

        /// <summary>
        /// Max val for this rule.
        /// </summary>
        public double MaxVal
        {
            get { return _maxVal; }
        }

        /// <summary>
        /// Item to add, display on next
        /// </summary>
        public string ItemToAdd
        {
            get { return _itemToAdd; }
            
            set { _itemToAdd = value; }
        }

        /// <summary>
        /// Invoice difference.
        /// </summary>
        public int Difference
        {
            get { return _difference; }
            
            set { _difference = value; }
        }

        /// <summary>
        /// Used to control if the violation should even be shown
        /// </summary>
        public bool DoNotShow
        {
            get { return _doNotShow; }
            set { _doNotShow = value; }
        }

        /// <summary>
        /// Represents whether or not the violation was fixed by adding a line.
        /// </summary>
        public bool ResolvedByAdd
        {
            get { return _resolvedByAdd; }
            set { _resolvedByAdd = value; }
        }

        /// <summary>
        /// Controls whether or not the bypass text box is shown.
        /// </summary>
        public bool HideBypassField
        {
            get { return _hideBypassField; }
            set { _hideBypassField = value; }
        }

        /// <summary>
        /// Controls whether or not the violation is a warning or an error.
        /// </summary>
        public bool TreatAsWarning
        {
            get { return _treatAsWarning; }
            set { _treatAsWarning = value; }
        }

        /// <summary>
        /// Controls whether or not the result of the violation is saved in the database.
        /// </summary>
        public bool DoNotSaveViolationInXml
        {
            get { return _doNotSaveViolationInXml; }
            set { _doNotSaveViolationInXml = value; }
        }

        //The status of required fields for one of the special violation editors.
        public RequiredFieldStatus RequiredFieldStatus
        {
            get { return _requiredFieldStatus; }
            set { _requiredFieldStatus = value; }
        }

        //For multi-tab rules, a specific tab on the editor control must be selected before the control is launched.
        public int SelectedTabIndexOnEditorControl
        {
            get { return _selectedTabIndexOnEditorControl; }
            set { _selectedTabIndexOnEditorControl = value; }
        }
        
        /// <summary>
        /// Extended Material.
        /// </summary>
        public double ExtMat
        {
            get { return _extMat; }
            
            set { _extMat = value; }
        }
        
        /// <summary>
        /// Linear qty.
        /// </summary>
        public double LinQty
        {
            get { return _linQty; }
            
            set { _linQty = value; }
        }

        /// <summary>
        /// User provided explanation.
        /// </summary>
        public string IgnoredExplanationForViolation { get; set; }

        /// <summary>
        /// Gets or sets ViolationEditor.
        /// </summary>
        public ViolationEditor ViolationEditor
        {
            get { return _violationEditor; }
            
            set { _violationEditor = value; }
        }

        /// <summary>
        /// Grand Total Before
        /// </summary>
        public double GrandTotalBefore
        {
            get { return _grandTotalBefore; }

            set { _grandTotalBefore = value; }
        }

        /// <summary>
        /// Grand Total after
        /// </summary>
        public double GrandTotalAfter
        {
            get { return _grandTotalAfter; }

            set { _grandTotalAfter = value; }
        }

        /// <summary>
        /// Rule description.
        /// </summary>
        public string RuleDesc
        {
            get
            {
                // A null or empty override falls back to the RULENAME_DESC resource, so setting
                // this to an empty string brings back the resource text.
                return string.IsNullOrEmpty(_descStringOverride) ? 
                    RC.GetConcatString(_ruleName.ToUpper(), DESC) : 
                    _descStringOverride;
            }

            set { _descStringOverride = value; }
        }

        /// <summary>
        /// Gets rule group.
        /// </summary>
        public string RuleGroup
        {
            get { return RC.GetConcatString(_ruleName.ToUpper(), RULE_GROUP); }
        }

        /// <summary>
        /// Any extra string.
        /// </summary>
        public string RuleRelatedString
        {
            get { return _ruleRelatedString; }
            set { _ruleRelatedString = value; }
        }

        /// <summary>
        /// Any extra time.
        /// </summary>
        public XWDateTime RuleRelatedDateTime    
        {
            get { return _ruleRelatedDateTime; }
            set { _ruleRelatedDateTime = value; }
        }
        
        public string MiscStorage
        {
            get { return _miscStorage; }
            set { _miscStorage = value; }
        }
                
        /// <summary>
        /// Gets violation help string - either modifies generic help with info specific to a violation or gets a rule specific string that's stored in config DB. 
        /// </summary>
        /// <returns>violation help string</returns>
        public string GetFormattedHelpDesc()
        {
            string ret;

            // A help override always wins; no placeholder substitution is done on it.
            if (!string.IsNullOrEmpty(_helpStringOverride))
            {
                return _helpStringOverride;
            }
            
            // For this rule the help text is chosen by the coverage code in RuleRelatedString. Any
            // other code, null included, falls through to the generic RULENAME_HELP lookup below.
            if (RuleName == "Inspect_Fema_Flood_Policy_Limit_And_Deductible")
            {
                switch (RuleRelatedString)
                {
                    case "BP":
                        return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_BUILDING_AND_PERSONAL");

                    case "B":
                        return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_BUILDING");
                    
                    case "P":
                        return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_PERSONAL");
                }
            }

            var ruleHelp = RC.GetConcatString(_ruleName.ToUpper(), HELP);
            if (string.IsNullOrEmpty(ruleHelp))
            {
                return DefaultViolationHelp;
            }

            // {MAXIMUM} returns at once, so any other placeholder in the same text stays
            // unreplaced. double.ToString uses the current culture, so 1500.5 may appear as
            // "1500,5".
            if (ruleHelp.Contains("{MAXIMUM}"))
            {
                return ruleHelp.Replace("{MAXIMUM}", _maxVal.ToString());
            }

            // The text is used as a composite format string with _maxVal as argument 0, so {0:C}
            // becomes a currency amount in the current culture. Any other brace in the text must
            // be a valid format item, or string.Format throws FormatException.
            if (ruleHelp.Contains("{0:C}"))
            {
                return string.Format(ruleHelp, _maxVal);
            }

            ret = ruleHelp;

            // {EXT} is replaced and processing goes on, so it can be combined with the
            // placeholders below.
            if (ret.Contains("{EXT}"))
            {
                ret = ret.Replace("{EXT}", _extMat.ToString());
            }

            // {LIN} and {STRING} each return early, so {TOL} and {TIME} are not replaced in the
            // same text. Keep this order in mind when writing help strings.
            if (ret.Contains("{LIN}"))
            {
                return ret.Replace("{LIN}", _linQty.ToString());
            }

            if (ret.Contains("{STRING}"))
            {
                return ret.Replace("{STRING}", _ruleRelatedString);
            }

            // A null _miscStorage makes string.Replace remove the {TOL} placeholder, leaving
            // nothing in its place.
            if (ret.Contains("{TOL}"))
            {
                ret = ret.Replace("{TOL}", _miscStorage);
            }

            // {TIME} is filled in only when a time was set. If formatting fails, the exception is
            // swallowed and the placeholder is left as it is.
            if (_ruleRelatedDateTime != null && ret.Contains("{TIME}"))
            {
                try
                {
                    ret = ret.Replace("{TIME}", _ruleRelatedDateTime.ToShortTimeString());
                }
                catch
                {
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Shown when the rule has no RULENAME_HELP resource text.
        /// </summary>
        private string DefaultViolationHelp
        {
            get
            {
                return RC.GetStr("GENERIC_INSP_VIOLATION_HELP");
            }
        }

        /// <summary>
        /// Converts to violation editor enum.
        /// </summary>
        /// <param name="violationEditor">violation editor - a case sensitive string, an unknown one results in NULL editor being returned</param>
        /// <returns>Nullable violation editor (because it's a string dictated to us in config data)</returns>
        public static ViolationEditor? ConvertToViolationEditorEnum(string violationEditor)
        {
            ViolationEditor? ret;
            // The comparison is ordinal and case sensitive: "linpad" gives null, not LinPad. A
            // null argument throws NullReferenceException, because Equals is called on it. A new
            // ViolationEditor member also needs a branch here, or its name will map to null.
            if (violationEditor.Equals(ViolationEditor.LinPad.ToString()))
            {
                ret = Busi.ViolationEditor.LinPad;
            }
            else if (violationEditor.Equals(ViolationEditor.ContentsQtyUnitCost.ToString()))
            {
                ret = Busi.ViolationEditor.ContentsQtyUnitCost;
            }
            else if (violationEditor.Equals(ViolationEditor.ContentsSublimt.ToString()))
            {
                ret = Busi.ViolationEditor.ContentsSublimt;
            }
            else if (violationEditor.Equals(ViolationEditor.WasteMaster.ToString()))
            {
                ret = Busi.ViolationEditor.WasteMaster;
            }
            else if (violationEditor.Equals(ViolationEditor.BestPracticesLabTrades.ToString()))
            {
                ret = Busi.ViolationEditor.BestPracticesLabTrades;
            }
            else if (violationEditor.Equals(ViolationEditor.CheckDeductibles.ToString()))
            {
                ret = Busi.ViolationEditor.CheckDeductibles;
            }
            else if (violationEditor.Equals(ViolationEditor.OpForm.ToString()))
            {
                ret = Busi.ViolationEditor.OpForm;
            }
            else if (violationEditor.Equals(ViolationEditor.GCOPWarning.ToString()))
            {
                ret = Busi.ViolationEditor.GCOPWarning;
            }
            else if (violationEditor.Equals(ViolationEditor.BscPage.ToString()))
            {
                ret = Busi.ViolationEditor.BscPage;
            }
            else if (violationEditor.Equals(ViolationEditor.FactorAndTypeOfLoss.ToString()))
            {
                ret = Busi.ViolationEditor.FactorAndTypeOfLoss;
            }
            else if (violationEditor.Equals(ViolationEditor.VendorInvoice.ToString()))
            {
                ret = Busi.ViolationEditor.VendorInvoice;
            }
            else if (violationEditor.Equals(ViolationEditor.InvoiceSupplements.ToString()))
            {
                ret = Busi.ViolationEditor.InvoiceSupplements;
            }
            else if (violationEditor.Equals(ViolationEditor.ParamPricingCard.ToString()))
            {
                ret = Busi.ViolationEditor.ParamPricingCard;
            }
            else if (violationEditor.Equals(ViolationEditor.ParamReportCard.ToString()))
            {
                ret = Busi.ViolationEditor.ParamReportCard;
            }
            else if (violationEditor.Equals(ViolationEditor.EcsDownload.ToString()))
            {
                ret = Busi.ViolationEditor.EcsDownload;
            }
            else if (violationEditor.Equals(ViolationEditor.Coverage.ToString()))
            {
                ret = Busi.ViolationEditor.Coverage;
            }
            else if (violationEditor.Equals(ViolationEditor.CoverageLimit.ToString()))
            {
                ret = Busi.ViolationEditor.CoverageLimit;
            }
            else if (violationEditor.Equals(ViolationEditor.FemaFloodCoverage.ToString()))
            {
                ret = Busi.ViolationEditor.FemaFloodCoverage;
            }
            else if (violationEditor.Equals(ViolationEditor.AdminInsuredInfo.ToString()))
            {
                ret = Busi.ViolationEditor.AdminInsuredInfo;
            }
            else if (violationEditor.Equals(ViolationEditor.AdminOnsiteStatus.ToString()))
            {
                ret = Busi.ViolationEditor.AdminOnsiteStatus;
            }
            else if (violationEditor.Equals(ViolationEditor.AdminDates.ToString()))
            {
                ret = Busi.ViolationEditor.AdminDates;
            }
            else if (violationEditor.Equals(ViolationEditor.AdminPersonnel.ToString()))
            {
                ret = Busi.ViolationEditor.AdminPersonnel;
            }
            else if (violationEditor.Equals(ViolationEditor.AdminEstType.ToString()))
            {
                ret = Busi.ViolationEditor.AdminEstType;
            }
            else if (violationEditor.Equals(ViolationEditor.AdminConstruction.ToString()))
            {
                ret = Busi.ViolationEditor.AdminConstruction;
            }
            else if (violationEditor.Equals(ViolationEditor.LossInfo.ToString()))
            {
                ret = Busi.ViolationEditor.LossInfo;
            }
            else if (violationEditor.Equals(ViolationEditor.CoverageLoss.ToString()))
            {
                ret = Busi.ViolationEditor.CoverageLoss;
            }
            else if (violationEditor.Equals(ViolationEditor.ParamPricing.ToString()))
            {
                ret = Busi.ViolationEditor.ParamPricing;
            }
            else if (violationEditor.Equals(ViolationEditor.ParamCover.ToString()))
            {
                ret = Busi.ViolationEditor.ParamCover;
            }
            else if (violationEditor.Equals(ViolationEditor.ParamAddOns.ToString()))
            {
                ret = Busi.ViolationEditor.ParamAddOns;
            }
            else if (violationEditor.Equals(ViolationEditor.Checklist.ToString()))
            {
                ret = Busi.ViolationEditor.Checklist;
            }
            else if (violationEditor.Equals(ViolationEditor.ManagementInfo.ToString()))
            {
                ret = Busi.ViolationEditor.ManagementInfo;
            }
            else if (violationEditor.Equals(ViolationEditor.App.ToString()))
            {
                ret = Busi.ViolationEditor.App;
            }
            else if (violationEditor.Equals(ViolationEditor.FloodFinalReport.ToString()))
            {
                ret = Busi.ViolationEditor.FloodFinalReport;
            }
            else if (violationEditor.Equals(ViolationEditor.FloodFormsAdmin.ToString()))
            {
                ret = Busi.ViolationEditor.FloodFormsAdmin;
            }
            else if (violationEditor.Equals(ViolationEditor.FloodPreliminaryReport.ToString()))
            {
                ret = Busi.ViolationEditor.FloodPreliminaryReport;
            }
            else if (violationEditor.Equals(ViolationEditor.FloodProofOfLossReport.ToString()))
            {
                ret = Busi.ViolationEditor.FloodProofOfLossReport;
            }
            else if (violationEditor.Equals(ViolationEditor.FloodLossRecap.ToString()))
            {
                ret = Busi.ViolationEditor.FloodLossRecap;
            }
            else if (violationEditor.Equals(ViolationEditor.SignatureCapture.ToString()))
            {
                ret = Busi.ViolationEditor.SignatureCapture;
            }
            else
            {
                // An unknown name gives null rather than an exception, because editor names come
                // from config data.
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// Gets rule overview.
        /// </summary>
        /// <returns>rule overview string</returns>
        public string GetRuleOverview()
        {
            // RC.GetConcatString must return a non-null string here; Contains on null throws. A
            // {0:C} item is filled with _maxVal as a currency amount, as in the help text.
            var ruleOverview = RC.GetConcatString(_ruleName.ToUpper(), OVERVIEW);
            if (ruleOverview.Contains("{0:C}"))
            {
                return string.Format(ruleOverview, _maxVal);
            }
            
            return ruleOverview;
        }

        /// <summary>
        /// Adds item.
        /// </summary>
        /// <param name="id">item id</param>
        public void AddOffendingItem(int id)
        {
            // The list keeps each entry id only once, but the debug counter goes up on every call.
            // Adding id 7 twice leaves one entry and a count of 2.
            if (!_offendingItems.Contains(id))
            {
                _offendingItems.Add(id);
            }

            DebugOffendingItemCount++;
        }

        /// <summary>
        /// Multi Item flavor of the command above
        /// </summary>
        /// <param name="applicableItems">a list of items which are all applicable to the rule</param>
        internal void AddOffendingItems([NotNull] List<EstItem> applicableItems)
        {
            // Items are added in list order; an id already present is not added again.
            foreach (var cond in applicableItems)
            {
                AddOffendingItem(cond.Id);
                DebugOffendingItemCount++;
            }
        }

        // The same for the Inspections rules' items (IEstItem) and for bare item IDs (UnfactoredRoofingItems and
        // the rules engine's BaseRulesEngineInspector), which call it in these forms.
        internal void AddOffendingItems([NotNull] IEnumerable<IEstItem> applicableItems)
        {
            foreach (var item in applicableItems)
            {
                AddOffendingItem(item.Id);
                DebugOffendingItemCount++;
            }
        }

        public void AddOffendingItems([NotNull] IEnumerable<int> ids)
        {
            foreach (var id in ids)
            {
                AddOffendingItem(id);
                DebugOffendingItemCount++;
            }
        }

    }
}
