namespace Ixrerio.MP.Proj.Model.Preferences.System
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Collections.Specialized;
    using global::System.Diagnostics;
    using global::System.Globalization;
    using global::System.Text;
    using global::System.Windows.Input;
    using Core.Data;
    using static Core.Data.PreferenceChanges;
    using Core.Sys;
    using Ixrerio.Data.InspRes;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.Res;
    using RS = Ixrerio.Data.Res.RS;

    /// <summary>
    /// Helper class to build objects to bind Inspection Rules Preferences to user interface controls
    /// </summary>
    [DebuggerDisplay("Code: {RuleLabelCode}")]
    public class InspectionRule : global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The overhead and profit by category code rule name
        /// </summary>
        public const string OVERHEAD_AND_PROFIT_PER_CAT_CODE = "INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE";

        /// <summary>
        /// The inspect factor and loss type rule name
        /// </summary>
        public const string INSPECT_FACTOR_AND_TYPE_OF_LOSS = "INSPECT_FACTOR_AND_TYPE_OF_LOSS";

        /// <summary>
        /// The master waste rule name
        /// </summary>
        public const string MASTER_WASTE = "INSPECT_MASTER_WASTE";

        /// <summary>
        /// The sketch roof waste rule name
        /// </summary>
        public const string SKETCH_ROOF_WASTE = "INSPECT_SKETCH_ROOF_NO_WASTE";

        /// <summary>
        /// The sketch roof gable waste rule name
        /// </summary>
        public const string SKETCH_ROOF_GABLE_WASTE = "INSPECT_SKETCH_ROOF_GABLE_WASTE";

        /// <summary>
        /// The sketch roof hip waste rule name
        /// </summary>
        public const string SKETCH_ROOF_HIP_WASTE = "INSPECT_SKETCH_ROOF_HIP_WASTE";

        /// <summary>
        /// The Inspect_Best_Practices_3 rule name.
        /// </summary>
        public const string INSPECT_BEST_PRACTICES_3 = "INSPECT_BEST_PRACTICES_3";
                
        /// <summary>
        /// The Inspect_Best_Practices_4 rule name.
        /// </summary>
        public const string INSPECT_BEST_PRACTICES_4 = "INSPECT_BEST_PRACTICES_4";

        /// <summary>
        /// The max label
        /// </summary>
        private const string MaxLabel = "_MAX_LABEL";

        /// <summary>
        /// The XT doc
        /// </summary>
        private readonly InspectionRuleDoc _doc;

        /// <summary>
        /// The inspection settings doc
        /// </summary>
        private readonly InspectionSettingsDoc _inspectionSettingsDoc;

        /// <summary>
        /// The available options
        /// </summary>
        private HashSet<string> _availableOptions = new HashSet<string>();

        /// <summary>
        /// The ensure available contains selected
        /// </summary>
        private bool _ensureAvailableContainsSelected;

        /// <summary>
        /// The allow run on print changes
        /// </summary>
        private readonly bool _allowRunOnPrintChanges;

        /// <summary>
        /// The allow run on complete changes
        /// </summary>
        private readonly bool _allowRunOnCompleteChanges;

        /// <summary>
        /// The allow rule related string changes
        /// </summary>
        private readonly bool _allowRuleRelatedStringChanges;

        /// <summary>
        /// The allow maximum changes
        /// </summary>
        private readonly bool _allowMaximumChanges;

        /// <summary>
        /// The company type
        /// </summary>
        private CompanyTypeEnum _companyType;

        /// <summary>
        /// The profile code
        /// </summary>
        private string _profileCode;

        /// <summary>
        /// The selected options list
        /// </summary>
        private SysSortedList<string> _selectedOptionsList;

        /// <summary>
        /// Private property to make it easier to use like the others
        /// </summary>
        private ObservableCommaDelimitedStringCollection _selectedOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="InspectionRule" /> class.
        /// </summary>
        /// <param name="doc">The doc.</param>
        public InspectionRule(InspectionRuleDoc doc, InspectionSettingsDoc inspectionSettingsDoc, CompanyTypeEnum companyType, string profileCode)
        {
            this._companyType = companyType;
            this._profileCode = profileCode;

            // Whether each setting can be edited is read once at construction and never
            // recalculated, even though the setting values themselves are read live from the doc.
            this._allowRunOnCompleteChanges = doc.IsSettingEnabled(companyType, profileCode, InspSettingsEnum.RunOnComplete);
            this._allowRunOnPrintChanges = doc.IsSettingEnabled(companyType, profileCode, InspSettingsEnum.RunOnPrint);
            this._allowRuleRelatedStringChanges = doc.IsSettingEnabled(companyType, profileCode, InspSettingsEnum.RuleRelatedString);
            this._allowMaximumChanges = doc.IsSettingEnabled(companyType, profileCode, InspSettingsEnum.Maximum);

            this._selectedOptionsList = new SysSortedList<string>();
            this.UpperRuleName = doc.RuleName.ToUpperInvariant();
            this._doc = doc;
            this._inspectionSettingsDoc = inspectionSettingsDoc;
            // The getter and setter both go straight to the doc, so this assignment writes back
            // the value it just read. ChangeFlags is still null at this point, so nothing is
            // marked as changed.
            this.EnableRunOnCompletion = doc.GetBoolSetting(companyType, profileCode, InspSettingsEnum.RunOnComplete);

            this.RuleLabelCode = Ixrerio.Data.InspRes.RC.GetConcatString(this.UpperRuleName, "_DESC");
            // This is the same kind of write-back as above. It also leaves the change flags
            // untouched.
            this.EnableRunOnPrint = doc.GetBoolSetting(companyType, profileCode, InspSettingsEnum.RunOnPrint);
            this.RuleCategory = Ixrerio.Data.InspRes.RC.GetConcatString(this.UpperRuleName, "_RULE_GROUP");
            var customRule = doc.IsCustomRule;
            this.RuleType = customRule ? RS.CUSTOM_INSPECTION_RULES : RS.MAIN_INSPECTION_RULES;
            this.RuleDetail = Ixrerio.Data.InspRes.RC.GetConcatString(this.UpperRuleName, "_OVERVIEW");

            this.ConfigureParameterProperties();
        }

        /// <summary>
        /// Gets the name of the upper rule.
        /// </summary>
        /// <value>The name of the upper rule.</value>
        public string UpperRuleName { get; private set; }

        /// <summary>
        /// Gets or sets the name of the rule label code.
        /// </summary>
        /// <value>The name of the rule label.</value>
        /// <requirement>49135</requirement>
        public string RuleLabelCode { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether Enable Run On Completion
        /// </summary>
        /// <value><c>true</c> if [enable run on completion]; otherwise, <c>false</c>.</value>
        public bool EnableRunOnCompletion
        {
            get
            {
                return this._doc.GetBoolSetting(this._companyType, this._profileCode, InspSettingsEnum.RunOnComplete);
            }

            set
            {
                this._doc.SetBoolSetting(this._companyType, this._profileCode, InspSettingsEnum.RunOnComplete, value);
                this.MarkChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Enable Run On Print
        /// </summary>
        /// <value><c>true</c> if [enable run on print]; otherwise, <c>false</c>.</value>
        public bool EnableRunOnPrint
        {
            get
            {
                return this._doc.GetBoolSetting(this._companyType, this._profileCode, InspSettingsEnum.RunOnPrint);
            }

            set
            {
                this._doc.SetBoolSetting(this._companyType, this._profileCode, InspSettingsEnum.RunOnPrint, value);
                this.MarkChanged();
            }
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>The maximum.</value>
        /// <requirement>49135</requirement>
        public double Maximum
        {
            get
            {
                double val;
                if (this.GetMaximum(out val))
                {
                    return val;
                }

                // NaN means the rule has no maximum. The setter ignores NaN, so binding the empty
                // value back does not store it.
                return double.NaN;
            }

            set
            {
                if (!double.IsNaN(value))
                {
                    this.SetMaximum(value);
                }
            }
        }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns>bool.</returns>
        public bool GetMaximum(out double val)
        {
            var doc = this._doc;
            return doc.GetDoubleSetting(this._companyType, this._profileCode, InspSettingsEnum.Maximum, out val);
        }

        /// <summary>
        /// Sets the maximum.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetMaximum(double value)
        {
            this._doc.SetDoubleSetting(this._companyType, this._profileCode, InspSettingsEnum.Maximum, value);

            // The maximum is written both to the rule doc and to the settings doc cache, using
            // invariant culture. For example, 2.5 is stored as "2.5" in every locale.
            this._inspectionSettingsDoc.SetSingleValueInCache(this.UpperRuleName, InspSettingsEnum.Maximum, value.ToString(CultureInfo.InvariantCulture));

            this.MarkChanged();
        }

        /// <summary>
        /// Gets the rule related string.
        /// </summary>
        /// <value>The rule related string.</value>
        public string RuleRelatedString
        {
            get
            {
                return this._doc.GetStringSetting(this._companyType, this._profileCode, InspSettingsEnum.RuleRelatedString);
            }

            set
            {
                this._doc.SetStringSetting(this._companyType, this._profileCode, InspSettingsEnum.RuleRelatedString, value);
                this.MarkChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the rule runs automatically without user interaction.
        /// </summary>
        /// <value><c>true</c> if run auto; otherwise, <c>false</c>.</value>
        /// <requirement>49135</requirement>
        public bool RunAuto
        {
            get
            {
                return this._doc.GetBoolSetting(this._companyType, this._profileCode, InspSettingsEnum.RunAuto);
            }

            set
            {
                this._doc.SetBoolSetting(this._companyType, this._profileCode, InspSettingsEnum.RunAuto, value);
                this.MarkChanged();
            }
        }

        /// <summary>
        /// Gets or sets the rule category.
        /// </summary>
        /// <value>The rule category.</value>
        /// <requirement>49135</requirement>
        public string RuleCategory { get; internal set; }

        /// <summary>
        /// Gets or sets the type of the rule.
        /// </summary>
        /// <value>The type of the rule.</value>
        /// <requirement>49135</requirement>
        public string RuleType { get; internal set; }

        /// <summary>
        /// Gets or sets the rule detail.
        /// </summary>
        /// <value>The rule detail.</value>
        /// <requirement>49135</requirement>
        public string RuleDetail { get; internal set; }

        /// <summary>
        /// Gets or sets the maximum prompt.
        /// </summary>
        /// <value>The maximum prompt.</value>
        public string MaxPrompt { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether to Enable Changes
        /// </summary>
        /// <value><c>true</c> if [enable changes]; otherwise, <c>false</c>.</value>
        public bool EnableChanges { get; internal set; }

        /// <summary>
        /// Gets the enable run on completion changes.
        /// </summary>
        public bool EnableRunOnCompletionChanges
        {
            get
            {
                // Each of these getters combines the rule-level lock with the per-setting
                // permission. Both must allow the change.
                return this.EnableChanges && this._allowRunOnCompleteChanges;
            }
        }

        /// <summary>
        /// Gets the enable run on print changes.
        /// </summary>
        public bool EnableRunOnPrintChanges
        {
            get
            {
                return this.EnableChanges && this._allowRunOnPrintChanges;
            }
        }

        /// <summary>
        /// Gets the enable rule related string changes.
        /// </summary>
        public bool EnableRuleRelatedStringChanges
        {
            get
            {
                return this.EnableChanges && this._allowRuleRelatedStringChanges;
            }
        }

        /// <summary>
        /// Gets the enable maximum changes.
        /// </summary>
        public bool EnableMaximumChanges
        {
            get
            {
                return this.EnableChanges && this._allowMaximumChanges;
            }
        }

        /// <summary>
        /// Gets or sets the available options.
        /// </summary>
        /// <value>The available options.</value>
        public HashSet<string> AvailableOptions
        {
            get
            {
                return this._availableOptions;
            }

            set
            {
                // A null value is ignored so the options list never becomes null. A non-null value
                // replaces the set by reference.
                if (value != null)
                {
                    this._availableOptions = value;
                    if (this._ensureAvailableContainsSelected)
                    {
                        // Selected codes are added into the new set, so a code that is no longer
                        // in the price list still appears as an option.
                        this.MergeSelectedIntoAvailable();
                    }

                    this.OnChange("AvailableOptions");
                }
            }
        }

        /// <summary>
        /// Gets the selected options.
        /// </summary>
        /// <value>The selected options.</value>
        public ObservableCommaDelimitedStringCollection SelectedOptions
        { 
            get
            {
                return this._selectedOptions;
            }

            private set
            {
                this._selectedOptions = value;
                this.OnChange("SelectedOptions");
                // The merge runs after the change notification, so the new selection can add
                // entries to the current available set.
                if (this._ensureAvailableContainsSelected)
                {
                    this.MergeSelectedIntoAvailable();
                }
            }
        }

        /// <summary>
        /// Respresents the owner of this item which tracks changes to the item.
        /// </summary>
        /// <value>The change flags.</value>
        public InspectionRuleSettingsChangeFlags ChangeFlags { get; internal set; }

        /// <summary>
        /// Gets the cat add command.
        /// </summary>
        /// <value>The cat add command.</value>
        public ICommand CatAddCommand { get; private set; }

        /// <summary>
        /// Gets the cat remove command.
        /// </summary>
        /// <value>The cat remove command.</value>
        public ICommand CatRemoveCommand { get; private set; }
        
        /// <summary>
        /// Configures the parameter properties.
        /// </summary>
        private void ConfigureParameterProperties()
        {
            this.MaxPrompt = string.Empty;

            double maxValue;
            if (this.GetMaximum(out maxValue))
            {
                // MaxPrompt is empty unless the rule has a maximum value. The view can use that
                // emptiness to hide the maximum input.
                this.MaxPrompt = Ixrerio.Data.InspRes.RC.GetConcatString(this.UpperRuleName, MaxLabel);
            }

            this.DealWithRelatedString();
        }

        /// <summary>
        /// Deals the with related string.
        /// </summary>
        private void DealWithRelatedString()
        {
            // Only the three category-code rules get a selection collection and commands. For any
            // other rule, SelectedOptions and both commands stay null.
            if (OVERHEAD_AND_PROFIT_PER_CAT_CODE != this.UpperRuleName && INSPECT_BEST_PRACTICES_3 != this.UpperRuleName && INSPECT_BEST_PRACTICES_4 != this.UpperRuleName)
            {
                return;
            }

            this._ensureAvailableContainsSelected = true;

            var relatedString = this._doc.GetStringSetting(this._companyType, this._profileCode, InspSettingsEnum.RuleRelatedString);

            if (this.UpperRuleName != OVERHEAD_AND_PROFIT_PER_CAT_CODE)
            {
                // The best-practices rules keep a prefix before the '#'. Everything up to and
                // including the '#' is dropped. When there is no '#', IndexOf returns -1, so the
                // whole string is kept.
                var indexPoundSign = relatedString.IndexOf('#');
                relatedString = relatedString.Substring(indexPoundSign + 1);
            }

            var catsCodes = relatedString.Split(',');
            // Codes are sorted using the current culture's ordering before they are shown. The
            // later sorted list keeps the selection ordered after each add or remove.
            Array.Sort(catsCodes);

            relatedString = string.Join(",", catsCodes);

            var selectedCodes = new ObservableCommaDelimitedStringCollection(relatedString);
            // The event handler is attached to this first collection and to each collection
            // created by CatAdd and CatRemove.
            selectedCodes.CollectionChanged += this.CommaDelimitedStringCollectionChanged;
            this.SelectedOptions = selectedCodes;
            foreach (var code in selectedCodes)
            {
                this._selectedOptionsList.Add(code);
            }
            
            this.CatAddCommand = new RelayCommand<string>(this.CatAdd);
            this.CatRemoveCommand = new RelayCommand<string>(this.CatRemove);
        }

        /// <summary>
        /// Merges the selected into available.
        /// </summary>
        private void MergeSelectedIntoAvailable()
        {
            if (this.SelectedOptions != null)
            {
                this.AvailableOptions.UnionWith(this.SelectedOptions);
            }
        }

        /// <summary>
        /// Handles the CollectionChanged event of the CommaDelimitedStringCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void CommaDelimitedStringCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.SelectedOptions != null)
            {
                // store the value to be evaluated when Ok Command happens
                var value = this.SelectedOptions.ToCommaDelimitedString();
                if (this.UpperRuleName != OVERHEAD_AND_PROFIT_PER_CAT_CODE)
                {
                    var current = this.RuleRelatedString;
                    value = current.Substring(0, current.IndexOf('#') + 1) + value;
                }

                this.RuleRelatedString = value;
                this.MarkChanged();
            }
        }

        /// <summary>
        /// Does the Cat add.
        /// </summary>
        /// <param name="catToAdd">The cat to add.</param>
        private void CatAdd(string catToAdd)
        {
            if (!string.IsNullOrEmpty(catToAdd) && !this.SelectedOptions.Contains(catToAdd))
            {
                // The sorted list is filled from the initial codes, so an add or remove keeps the
                // rest of the selection.
                this._selectedOptionsList.Add(catToAdd);
                this.SelectOptionsFromList();
            }
        }

        /// <summary>
        /// Does the Cat remove.
        /// </summary>
        /// <param name="catToRemove">The cat to remove.</param>
        private void CatRemove(string catToRemove)
        {
            if (!string.IsNullOrEmpty(catToRemove))
            {
                this._selectedOptionsList.Remove(catToRemove);
                this.SelectOptionsFromList();
            }
        }

        /// <summary>
        /// Shows the sorted list as the selection, watched like the first one, and stores it.
        /// </summary>
        private void SelectOptionsFromList()
        {
            var codes = new ObservableCommaDelimitedStringCollection(this._selectedOptionsList);
            codes.CollectionChanged += this.CommaDelimitedStringCollectionChanged;
            this.SelectedOptions = codes;
            this.CommaDelimitedStringCollectionChanged(codes, null);
        }

        /// <summary>
        /// Marks that the changed in ChangeFlags.
        /// </summary>
        private void MarkChanged()
        {
            var flags = this.ChangeFlags;
            if (flags != null)
            {
                flags.InspectionRuleSettingsChanged = true;
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Notify PropertyChanged event of changes.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Did OnChange.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnChange(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged
    }
}
