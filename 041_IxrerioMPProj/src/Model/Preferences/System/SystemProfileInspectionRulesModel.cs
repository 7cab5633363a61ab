namespace Ixrerio.MP.Proj.Model.Preferences.System
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Linq;
    using Core.Data;
    using static Core.Data.PreferenceChanges;
    using Core.Sys;
    using Ixrerio.Data.InspRes;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Inspection Rules Model, used by the system profile Inspection Rules Preferences
    /// </summary>
    public class SystemProfileInspectionRulesModel : IPreferenceModel
    {
        /// <summary>
        /// Flag for when all the rules have been loaded
        /// </summary>
        private const byte ALL_RULES_LOADED = 0x01;

        /// <summary>
        /// Flag for when the price list data must be ready
        /// </summary>
        private const byte PL_DATA_READY = 0x02;

        /// <summary>
        /// The ixrerio state
        /// </summary>
        private IXm8State _xm8State;

        /// <summary>
        /// The ins doc
        /// </summary>
        private InspectionSettingsDoc _insDoc;

        /// <summary>
        /// The plc category codes
        /// </summary>
        private HashSet<string> _plCategoryCodes;

        /// <summary>
        /// A bitwise tracker of whether the ALL_RULES_LOADED bit is set and whether the PL_DATA_READY bit is set for this model
        /// </summary>
        private byte _inspectionRulesModelState;

        /// <summary>
        /// The rules needing pl cat code
        /// </summary>
        private List<InspectionRule> _rulesNeedingPLCatCode = new List<InspectionRule>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemProfileInspectionRulesModel" /> class.
        /// </summary>
        public SystemProfileInspectionRulesModel(bool readOnly, [NotNull] IXm8State xm8State, [NotNull] InspectionSettingsDoc inspectionSettingsDoc, InspectionRuleSettingsChangeFlags changeFlags)
        {
            // The state is kept before anything else because every later step, including the price
            // list callbacks, reads it through this field.
            this._xm8State = xm8State;
            // A read-only view expands its groups automatically, so the same flag drives both the
            // view state and the edit lock.
            this.AutoExpandGroups = readOnly;
            // When this feature flag is off, rules stay locked unless GetEnableRuleChangesOverride
            // grants a per-rule exception.
            this.IsAllowedModifyFromFeatureFlag = xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.EnablePreferencesInspectionRuleCustomizationUi);
            this.ReadOnly = readOnly;
            // The list must exist before CommonInitAfterRulesLoaded runs, because SetupRules adds
            // to it.
            this.InspectionRules = new List<InspectionRule>();
            this._insDoc = inspectionSettingsDoc;
            // Every InspectionRule built in SetupRules gets this same object, so a change to any
            // rule marks the whole preference set as changed.
            this.ChangeFlags = changeFlags;

            // This runs last because SetupRules reads ReadOnly, the feature flag, the settings doc
            // and ChangeFlags, which are all set above.
            this.CommonInitAfterRulesLoaded();
        }

        /// <summary>
        /// Gets or sets the inspection rules.
        /// </summary>
        /// <value>The inspection rules.</value>
        public List<InspectionRule> InspectionRules { get; private set; }

        /// <summary>
        /// Gets or sets the read only.
        /// </summary>
        /// <value>The read only.</value>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets a value indicating whether [is allowed modify from feature flag].
        /// </summary>
        /// <value><c>true</c> if [is allowed modify from feature flag]; otherwise, <c>false</c>.</value>
        internal bool IsAllowedModifyFromFeatureFlag { get; private set; }

        /// <summary>
        /// Gets or sets the view state property indicating whether the view should automatically expand groups.
        /// </summary>
        /// <value>A boolean value indicating whether the view should automatically expand groups.</value>
        internal bool AutoExpandGroups { get; private set; }

        /// <summary>
        /// Gets the change flags.
        /// </summary>
        /// <value>The change flags.</value>
        public InspectionRuleSettingsChangeFlags ChangeFlags { get; private set; }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="modified">if set to <c>true</c> [modified].</param>
        /// <returns>Success of attempting to save the data</returns>
        internal bool SaveData(out bool modified)
        {
            // A read-only model never writes, so the caller is told nothing was modified and the
            // save did not happen.
            if (this.ReadOnly || this._xm8State == null)
            {
                modified = false;
                return false;
            }

            // The whole settings doc is stored back, so every edit made through the InspectionRule
            // objects is persisted in a single write.
            this._xm8State.CoreTables.GlobalData.AddOrUpdate(null, Core.Interface.ITables.GlobalDataType.InspectionSettings, this._insDoc);
            // A successful save always reports modified as true, even when no rule was actually
            // edited.
            modified = true;
            return true;
        }

        /// <summary>
        /// Common initialization code that should be run after all of the rules are loaded:
        /// </summary>
        private void CommonInitAfterRulesLoaded()
        {
            // The price list is requested before the rules are built, but the callback may fire
            // before or after SetupRules finishes. The two state bits let
            // FixRulesThatNeedPriceList run only once both are done.
            this.LoadPriceListData();
            this.SetupRules();
        }

        /// <summary>
        /// Loads the price list doc data from the first available price list profile.
        /// </summary>
        private void LoadPriceListData()
        {
            // The project's default price list is used when one is named. Otherwise the code falls
            // back to the first selectable price list profile.
            string name = this._xm8State.ProjDefaults.PriceList;
            if (!string.IsNullOrEmpty(name))
            {
                this._xm8State.Xm8Tables.PriceList.SelectDocAsync(name, this.OnPLDocSelected);
                return;
            }

            // If the profile list comes back null, no price list doc is ever selected, and the
            // category-code rules keep only the codes they already have selected.
            this._xm8State.GetPriceListProfilesAsync(
                false,
                profiles =>
                {
                    if (profiles != null)
                    {
                        this._xm8State.Xm8Tables.PriceList.GetSelectionItemsAsync(profiles.ToList(), null, Interface.ITables.PLSelectionRestriction.None, this.OnPriceListSelectionsReady);
                    }
                });
        }

        /// <summary>
        /// Does initializing steps that involve the Price List doc being available
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="reason">The reason.</param>
        private void OnPLDocSelected(PLDoc doc, string reason)
        {
            if (doc != null)
            {
                var categories = doc.Categories;
                // A new set is created on every selection, so a later price list replaces the
                // earlier codes instead of adding to them.
                this._plCategoryCodes = new HashSet<string>();
                CategoryDoc catDoc;
                // GetFirst and GetNext walk the category collection. An empty collection leaves
                // the set empty, but the ready bit is still set.
                if (categories.GetFirst(out catDoc))
                {
                    do
                    {
                        this._plCategoryCodes.Add(catDoc.Code);
                    }
                    while (categories.GetNext(ref catDoc));
                }

                // The bit is set before the fix-up call, so that call can go ahead if the rules
                // have already been loaded.
                this._inspectionRulesModelState |= PL_DATA_READY;
                // If this callback runs before SetupRules has finished, the call does nothing, and
                // SetupRules repeats it after it sets ALL_RULES_LOADED.
                this.FixRulesThatNeedPriceList();
            }
        }

        /// <summary>
        /// Fixes the rules that need price list.
        /// </summary>
        private void FixRulesThatNeedPriceList()
        {
            // Both bits must be set. This method is called from two places and only the later of
            // the two calls does the work.
            if ((this._inspectionRulesModelState & (ALL_RULES_LOADED | PL_DATA_READY)) == (ALL_RULES_LOADED | PL_DATA_READY))
            {
                var rulesCount = this._rulesNeedingPLCatCode.Count;
                for (int i = 0; i < rulesCount; ++i)
                {
                    // Each rule gets its own copy of the set, because InspectionRule merges its
                    // selected codes into AvailableOptions, and a shared set would leak one rule's
                    // codes into another.
                    this._rulesNeedingPLCatCode[i].AvailableOptions = new HashSet<string>(this._plCategoryCodes);
                }
            }
        }

        /// <summary>
        /// Does initializing steps that can only be done when the selection items from the price list are ready
        /// </summary>
        /// <param name="selectionItems">The selection items.</param>
        private void OnPriceListSelectionsReady(IList<PriceListSelectionItem> selectionItems)
        {
            // Only the first selection item is used. An empty or null list leaves PL_DATA_READY
            // unset, so the price list fix-up never runs.
            if (selectionItems != null && selectionItems.Count > 0)
            {
                this._xm8State.Xm8Tables.PriceList.SelectDocAsync(selectionItems[0].Name, this.OnPLDocSelected);
            }
        }

        /// <summary>
        /// Sets the up rules.
        /// </summary>
        private void SetupRules()
        {
            var profileCode = this._xm8State.ProfileCode;
            var companyType = this._xm8State.CompanyType;
            // The product is compared as its integer value written as text, because the inclusion
            // and exclusion lists hold strings. For example, a product with value 3 is matched as
            // "3".
            var currentBuildProduct = ((int)this._xm8State.InstanceProduct).ToString();

            int numRules = this._insDoc.Count;
            for (int i = 0; i < numRules; i++)
            {
                var ruleDoc = this._insDoc[i];

                // skip the required fields and rules that are not specified in the release
                if (ruleDoc.IsRequiredField || ruleDoc.BuildProductExclusions.Contains(currentBuildProduct))
                {
                    continue;
                }

                var buildInclusions = ruleDoc.BuildProductInclusions;
                // An empty inclusion list means every product is allowed. A non-empty list limits
                // the rule to the products it names.
                if (buildInclusions.Length > 0 && !buildInclusions.Contains(currentBuildProduct))
                {
                    continue;
                }

                // Vendor invoice rules are only shown when the vendor invoice feature is available
                var ruleName = ruleDoc.RuleName;
                if ((ruleName == "Inspect_Vendor_Invoices_1"
                     || ruleName == "Inspect_Vendor_Invoices_2"
                     || ruleName == "Inspect_Invoice_Supplements")
                    && !this._xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.VendorInvoices))
                {
                    continue;
                }

                // ECS Download rule is a guided process. Rule should be hidden unless CompanyType is custom (9)
                if (ruleName == "Inspect_Ecs_Download" && companyType != CompanyTypeEnum.Custom)
                {
                    continue;
                }

                // Since we support capitol and non-capitol rules, we allow rules with Inspect_ and Contents_ as the prefixs
                // to go through:
                var upperRuleName = ruleName.ToUpper();
                // ToUpper uses the current culture here, while InspectionRule uses
                // ToUpperInvariant. Only rules with one of these two prefixes are shown.
                if (!upperRuleName.StartsWith("INSPECT_") && !upperRuleName.StartsWith("CONTENTS_"))
                {
                    continue;
                }

                // if Prefs are read-only, then no changes should be allowed
                var enableRuleChanges = !this.ReadOnly;

                // If feature flag for enabling modification is not enabled, then check the individual overrides
                if (enableRuleChanges && !this.IsAllowedModifyFromFeatureFlag)
                {
                    // When the override is checked, its result replaces the default, so only a
                    // rule that GetEnableRuleChangesOverride approves stays editable.
                    enableRuleChanges = GetEnableRuleChangesOverride(this._xm8State, ruleDoc);
                }

                // ChangeFlags is set through the object initializer, which runs after the
                // constructor. Changes made inside the constructor therefore never mark the flags.
                var rule = new InspectionRule(ruleDoc, this._insDoc, companyType, profileCode) { ChangeFlags = this.ChangeFlags, EnableChanges = enableRuleChanges };
                this.InspectionRules.Add(rule);

                // We track the following rules because they need priceListDoc to be available before they can be fully functional.  This will not change
                // too often, but we now have to take it into account for them:
                if ("INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE" == rule.UpperRuleName || "INSPECT_BEST_PRACTICES_3" == rule.UpperRuleName || "INSPECT_BEST_PRACTICES_4" == rule.UpperRuleName)
                {
                    // These three names match the rules for which
                    // InspectionRule.DealWithRelatedString builds category-code selection, so
                    // these rules are given price list codes as their options.
                    this._rulesNeedingPLCatCode.Add(rule);
                }
            }

            // The bit is set only after every rule has been added, so a price list callback never
            // fills in a rule list that is only partly built.
            this._inspectionRulesModelState |= ALL_RULES_LOADED;

            this.FixRulesThatNeedPriceList();
        }

        /// <summary>
        /// Gets the enable rule changes override.
        /// </summary>
        /// <param name="xm8State">State of the ixrerio.</param>
        /// <param name="ruleDoc">The rule doc.</param>
        /// <returns>bool.</returns>
        private static bool GetEnableRuleChangesOverride(IXm8State xm8State, InspectionRuleDoc ruleDoc)
        {
            var upperRuleName = ruleDoc.RuleName.ToUpperInvariant();
            // The master waste preference flag only unlocks the master waste rule. Every other
            // rule stays locked while the feature flag is off.
            if (upperRuleName == "INSPECT_MASTER_WASTE" && xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.MasterWastePreference))
            {
                // we're overriding it, so allow changes here
                return true;
            }

            return false;
        }
    }
}
