/*
 * Backs a dialog that sets the availability type (standard, excluded, replace, replaced-by,
 * upgrade or downgrade, each as report-time or permanent) for one or more selected estimate items.
 * The constructor first computes the hint and visibility flags, then reads the replace and
 * replaced-by links of the first selected item. When that item has no direct link, it falls back
 * to searching nearby siblings. It also ticks the check property that matches the availability
 * shared by the selection. SaveData writes the chosen type back through the estimate data, and
 * every property setter reports its own name through the PropertyChanged action.
 */
using System;
using System.Collections.Generic;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Enums;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP.Model.UI;
using Core.MP.ViewModel;
using Core.Rpt.Print;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Data.Res;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ProjAB;
using RS = Ixrerio.Data.Res.RS;


namespace Ixrerio.MP.Proj.Model
{
	/// <summary>
	/// View model whose check properties mirror radio-style choices; the Save path reads them in a
	/// fixed priority order, so more than one being true is resolved by that order rather than
	/// rejected.
	/// </summary>
	public class ItemTypeModel : IModel
	{
		//these two variables are the collected id's of the item for replace/replaceby this way we don't have to rebuilt or search for them again
		private IDRefList _replaceIDs;
		private IDRefList _replacedByIDs;
		/// <summary>
		/// Cached from ED in the constructor; supplies the profile code used for visibility and
		/// usage counts, and the translator used to build item labels.
		/// </summary>
		private IXm8State 	_xm8State;

		/// <summary>
		/// Label text of creation scenario
		/// </summary>
		private string _scenarioNameText;
	    private bool _generalIsEnabled;   
	    private bool _isWastedEnabling;
	    private bool _scenarioVisible;
	    private bool _isScenarioEnabled;
	    private string _replaceByText;
	    private string _replaceLblText;
	    private bool _replaceByVisible;
        private bool _isHintVisible;
	    private bool _replaceVisible;
	    private bool _isStandardChecked;
	    private bool _isExcludedChecked;
	    private bool _isReplaceChecked;
	    private bool _isReplacedByChecked;
	    private bool _isUpgradeChecked;
	    private bool _isDowngradeChecked;
	    private bool _isReportTimeChecked;
	    private bool _isPermanentChecked;
	    private bool _appliesGroupEnabled;

        /// <summary>
        /// Public field rather than property; SaveData temporarily swaps it to a single replacing
        /// item while saving the replaced-by case and restores it afterwards.
        /// </summary>
        public IDRefList ItemIDs;
        /// <summary>
        /// Single callback invoked with the changed property's name; left null means changes are
        /// simply not reported.
        /// </summary>
        public Action<string> PropertyChanged;

	    public Core.MP.Model.Result DialogResult { get; set; }
      
        /// <summary>
        /// Requires ItemIDs to hold at least one ID because SetData reads ItemIDs[0]; ReadOnly
        /// becomes true if either the caller asks for it or the estimate itself is read-only.
        /// </summary>
        public ItemTypeModel(EDPL edpl, IDRefList itemIDs, bool readOnly)
        {
			Edpl = edpl;
            ED = edpl.ED;
            _xm8State = ED.Xm8State;
            ItemIDs = itemIDs;
            ReadOnly = readOnly || ED.IsReadOnly();
            
            // SetVisible runs before SetData, so when SetData ticks Standard or Excluded their
            // setters recompute AppliesGroupEnabled and replace the value SetVisible just
            // assigned.
            SetVisible();
            SetData();
            OkCancelHelpButtonList = new ButtonListModel();

		}

        private void SetVisible()
        {
            // Any profile code other than "2T" shows the scenario controls; for "2T" the flag
            // keeps its default false.
            if (_xm8State.ProfileCode != "2T")
            {
                ScenarioVisible = true;
            }

            // The hint shows as soon as one selected item found in the estimate is not
            // replace-worthy; IDs that ED cannot resolve are skipped rather than counted.
            bool isHintVisible = false;
            for (int i = 0; i < ItemIDs.Count; i++)
            {
                int id = ItemIDs[i];
                ItemDoc itemDoc;

                if (ED.Get(id, out itemDoc))
                {
                    if (!IsReplaceWorthy(itemDoc))
                    {
                        isHintVisible = true;
                        break;
                    }
                }
            }

            IsHintVisible = isHintVisible;
            // Wasted and applies-group controls are enabled exactly when no hint is shown.
            IsWastedEnabling = !isHintVisible;
            AppliesGroupEnabled = !isHintVisible;
        }

        //is this item worth displaying for replacement consideration (the current item is counted when checking this)
        private bool IsReplaceWorthy(ItemDoc item)
        {
            // An item is not worth offering when it loads as a transfer item and is either an "&"
            // action item whose code is on the waste list, or is reported as an upgrade or
            // upgraded item; if the transfer load fails it is treated as worthy.
            TransferItemDoc trItem = TransferItemDoc.Create();
            if (trItem.GetFromLinObj(ED, item) == ErrorStatus.Success)
            {
                if(trItem.Act == "&" && Core.Data.Item.IsItemInListForWaste(trItem.Code))
                {
                    return false;
                }

                if (ED.LIN_IsAnyItemsUpgradeOrUpgraded(new IDRefList(){item.ID}))
                {
                    return false;
                }
            }
            return true;
        }

        private void SetData()
        {
            ItemDoc itemDoc;
			ItemReplacedByType replType = default(ItemReplacedByType);
            if (ED.Get(ItemIDs[0], out itemDoc))
			{
			    _replaceIDs = itemDoc.Replaces;
				// Also fills replType, which is discarded here; only the replacing IDs are kept.
				ED.QuickLookup.GetReplacedBy(itemDoc.ID, out _replacedByIDs, out replType);

                //If For some reason the estimate did not have a direct link need to look around for it
			    if (_replaceIDs == null || _replaceIDs.Count == 0)
			    {
			        // Search previous siblings first, then next siblings, taking the first one
			        // that is Standard, replace-worthy and not part of the selection; e.g. with
			        // siblings A, B, C and B selected, A wins if it qualifies and C is tried only
			        // otherwise.
			        int id = -1;
			        ItemDoc siblingItemDoc = itemDoc;

                    // The out parameter overwrites siblingItemDoc, so each pass steps one sibling
                    // further until the chain ends or a candidate is found.
                    while (id == -1 && siblingItemDoc.GetPrevSiblingNotAttached(out siblingItemDoc))
			        {
			            if (siblingItemDoc.Availability == ItemAvailabilityType.Standard && IsReplaceWorthy(siblingItemDoc) && !IsItemSelectedInEstimateItems(ED, ItemIDs, siblingItemDoc))
			            {
			                id = siblingItemDoc.ID;
			            }
			        }

                    // Reset to the selected item so the second search starts from it rather than
                    // from the first search's end.
                    siblingItemDoc = itemDoc;
			        while (id == -1 && siblingItemDoc.GetNextSiblingNotAttached(out siblingItemDoc))
			        {
                        if (siblingItemDoc.Availability == ItemAvailabilityType.Standard && IsReplaceWorthy(siblingItemDoc) && !IsItemSelectedInEstimateItems(ED, ItemIDs, siblingItemDoc))
			            {
			                id = siblingItemDoc.ID;
			            }
			        }

			        if (id != -1)
			        {
			            _replaceIDs = new IDRefList{id};
			        }
			    }

                //If For some reason the estimate did not have a direct link need to look around for it
                if (_replacedByIDs == null || _replacedByIDs.Count == 0)
                {
                    int id = -1;
                    ItemDoc siblingItemDoc = itemDoc;

                    // Mirrors the replace search but looks at next siblings before previous ones,
                    // and additionally rejects siblings that are already replaced by another item
                    // or marked increased-quantity-replaced.
                    while (id == -1 && siblingItemDoc.GetNextSiblingNotAttached(out siblingItemDoc))
                    {
                        // Only replType from this lookup is tested; the returned ID list is not
                        // used.
                        IDRefList replaceIDs = null;
                        ED.QuickLookup.GetReplacedBy(siblingItemDoc.ID, out replaceIDs, out replType);
                        if (siblingItemDoc.Availability == ItemAvailabilityType.Standard
                            && replType != ItemReplacedByType.ItemReplacedByAnother
                            && replType != ItemReplacedByType.IncreasedQtyReplaced
                            && IsReplaceWorthy(siblingItemDoc)
                            && !IsItemSelectedInEstimateItems(ED, ItemIDs, siblingItemDoc))
                        {
                            id = siblingItemDoc.ID;
                        }
                    }

                    siblingItemDoc = itemDoc;
                    while (id == -1 && siblingItemDoc.GetPrevSiblingNotAttached(out siblingItemDoc))
                    {
                        IDRefList replaceIDs = null;
                        ED.QuickLookup.GetReplacedBy(siblingItemDoc.ID, out replaceIDs, out replType);
                        if (siblingItemDoc.Availability == ItemAvailabilityType.Standard
                            && replType != ItemReplacedByType.ItemReplacedByAnother
                            && replType != ItemReplacedByType.IncreasedQtyReplaced
                            && IsReplaceWorthy(siblingItemDoc)
                            && !IsItemSelectedInEstimateItems(ED, ItemIDs, siblingItemDoc))
                        {
                            id = siblingItemDoc.ID;
                        }
                    }

                    if (id != -1)
                    {
                        _replacedByIDs = new IDRefList{id};
                    }
                }
			}

            // Labels are built from the final lists, including any sibling found by the fallback
            // search.
            SetReplaceText(_replaceIDs, true);
            SetReplaceText(_replacedByIDs, false);

		    // Each replace row shows only when its list ended up non-empty.
		    bool isReplaceIdValid = _replaceIDs != null && _replaceIDs.Count > 0;
		    bool isReplaceByIdValid = _replacedByIDs != null && _replacedByIDs.Count > 0;

		    ReplaceVisible = isReplaceIdValid;
		    ReplaceByVisible = isReplaceByIdValid;

			//set the availability
		    ItemAvailabilityType avail = ItemAvailabilityType.Standard;
            // Stays true only if every resolvable selected item has the same availability; if the
            // first ID cannot be resolved, avail stays Standard and later items are compared
            // against that.
            bool allSame = true;
			for (int i = 0; i < ItemIDs.Count; i++)
			{
			    if (ED.Get(ItemIDs[i], out itemDoc))
			    {
			        if (i == 0)
			        {
			            avail = itemDoc.Availability;
			        }
			        else
			        {
			            if (avail != itemDoc.Availability)
			            {
			                allSame = false;
			                break;
			            }
			        }
			    }
			}

            // With a mixed selection no availability check is ticked at all.
            if (allSame)
			{
                switch (avail)
				{
                    case ItemAvailabilityType.Standard:
						IDRefList itemIDs = null;
						ItemReplacedByType type = default(ItemReplacedByType);
						// itemDoc is the item last read by the loop above; with a single selection
						// that is the selected item itself.
						ED.QuickLookup.GetReplacedBy(itemDoc.ID, out itemIDs, out type);
						// Replaced-by is preselected only for a single Standard item that some
						// other item already replaces; otherwise it shows as plain Standard.
						if (ItemIDs.Count == 1 && itemIDs != null && itemIDs.Count > 0)
						{
							IsReplacedByChecked = true;
						}
						else
						{
							IsStandardChecked = true;
						}
						break;
                    case ItemAvailabilityType.Excluded:
						IsExcludedChecked = true;
						break;
                    // Report-time variants tick IsReportTimeChecked, which also enables the
                    // scenario box; the NoITS variants tick IsPermanentChecked instead, matching
                    // the mapping SaveData uses in reverse.
                    case ItemAvailabilityType.Upgrade:
						IsUpgradeChecked = true;
						IsReportTimeChecked = true;
						break;
                    case ItemAvailabilityType.Downgrade:
						IsDowngradeChecked = true;
						IsReportTimeChecked = true;
						break;
                    case ItemAvailabilityType.ItemReplacesAnother:
						IsReplaceChecked = true;
						IsReportTimeChecked = true;
						break;
                    case ItemAvailabilityType.ReplaceNoITS:
						IsReplaceChecked = true;
						IsPermanentChecked = true;
						break;
                    case ItemAvailabilityType.UpgradeNoITS:
						IsUpgradeChecked = true;
						IsPermanentChecked = true;
						break;
                    case ItemAvailabilityType.DowngradeNoITS:
						IsDowngradeChecked = true;
						IsPermanentChecked = true;
						break;
				}
			}

			// An empty scenario on the item is displayed as the basic scenario name.
			ScenarioNameText = itemDoc.Scenario.Length==0?RS.BASIC_SCENARIO:itemDoc.Scenario;
		}

		public static bool IsItemSelectedInEstimateItems(EstData ed, IDRefList selItemIds, ItemDoc item)
		{
            TransferItemDoc trItem = TransferItemDoc.Create();
		    // Returns false when the item cannot be converted to a transfer item; otherwise the
		    // estimate decides whether it is among the selected IDs.
		    return trItem.GetFromLinObj(ed, item) == ErrorStatus.Success && IsItemSelectedInEstimateItems(ed, selItemIds, trItem);
		}

		public static bool IsItemSelectedInEstimateItems(EstData ed, IDRefList selItemIds, TransferItemDoc trItem)
		{     
            return ed.IsItemSelectedInEstimateItems(selItemIds, trItem);
		}
	    /// <summary>
	    /// Determines the label text for item being replaced (non-linear display) 
	    /// If there are no items the label is empty
	    /// </summary>
	    public void SetReplaceText(IDRefList ids, bool isReplace)
	    {
	        Core.Interface.ITables.Translator translator = _xm8State.Translator;
	        string textToChangeTo;
	        if(ids == null || ids.Count == 0)
	        {
	            textToChangeTo = string.Empty;
	        }
	        else if (ids.Count == 1)
	        {
	            TransferItemDoc trItem = TransferItemDoc.Create();
	            if (trItem.GetFromLinObj(ED, ids[0]) == ErrorStatus.Success)
	            {
	                // Label is the translated category and selection combined into a code, then "
	                // - ", then the translated description.
	                textToChangeTo = Core.Data.Item.BuildCode(translator.CatCodeToDisplay(trItem.Cat), translator.SelCodeToDisplay(trItem.Cat, trItem.Sel)) + " - " + translator.ItemDescToDisplay(trItem.Cat, trItem.Sel, trItem.Desc);
	            }
	            else
	            {
	                textToChangeTo = string.Empty;
	            }
            }
	        else
	        {
	            // Several IDs show a generic multiple-items label, unlike the list overload below,
	            // which shows an empty label for more than one item.
	            textToChangeTo = RS.MULTIPLE_ITEMS;
	        }

	        ReplaceText(isReplace, textToChangeTo);
	    }

        /// <summary>
        /// isReplace selects the replace label; false selects the replaced-by label.
        /// </summary>
        private void ReplaceText(bool isReplace, string textToChangeTo)
        {
            if(isReplace)
            {
                ReplaceLblText = textToChangeTo;
            }
            else
            {
                ReplaceByText = textToChangeTo;
            }
        }

        /// <summary>
        /// Overload for callers that already hold loaded transfer items, so no estimate lookup is
        /// needed.
        /// </summary>
        public void SetReplaceText(List<TransferItemDoc> trItemDocs, bool isReplace)
	    {
            Core.Interface.ITables.Translator translator = _xm8State.Translator;
            string textToChangeTo;
	        if (trItemDocs == null || trItemDocs.Count == 0)
	        {
	            textToChangeTo = string.Empty;
	        }
	        else if (trItemDocs.Count == 1)
	        {
	            textToChangeTo = Core.Data.Item.BuildCode(translator.CatCodeToDisplay(trItemDocs[0].Cat), translator.SelCodeToDisplay(trItemDocs[0].Cat, trItemDocs[0].Sel)) + " - " + translator.ItemDescToDisplay(trItemDocs[0].Cat, trItemDocs[0].Sel, trItemDocs[0].Desc);
	        }
	        else
	        {
                textToChangeTo = string.Empty;
	        }
            ReplaceText(isReplace, textToChangeTo);
	    }

		public bool SaveData()
		{
			// Runs first so existing replaced-by links on the selection are cleared before the new
			// availability is written.
			HandlePreviousReplacedBy();
            ItemAvailabilityType setToType = ItemAvailabilityType.Standard;
			bool saveReplace = true;
            bool isReportTime = IsReportTimeChecked;

            // Priority when several checks are true: Excluded, then Replace, Replaced-by, Upgrade,
            // Downgrade; with none ticked the type stays Standard.
            if (IsExcludedChecked)
			{
                setToType = ItemAvailabilityType.Excluded;
			}
			else if (IsReplaceChecked)
			{
			    setToType = isReportTime ? ItemAvailabilityType.ItemReplacesAnother : ItemAvailabilityType.ReplaceNoITS;
			}
			else if (IsReplacedByChecked)
			{
                // Replaced-by is stored inverted: each replacing item is saved as replacing the
                // selection. For selection {5} replaced by {8, 9}, this recurses with ItemIDs {8}
                // and replaces {5}, then {9} and replaces {5}. The recursion takes the Replace
                // branch, giving ItemReplacesAnother or ReplaceNoITS depending on
                // IsReportTimeChecked.
                IDRefList isRefList = ItemIDs;
				IsReplacedByChecked = false;
				IsReplaceChecked = true; 
				foreach (int id in _replacedByIDs)
				{
                    ItemIDs = new IDRefList{id};
					_replaceIDs = new IDRefList(isRefList);
					SaveData();
				}
				// ItemIDs and the check flags are restored, but _replaceIDs keeps the selection
				// assigned in the loop.
				ItemIDs = isRefList;
				IsReplacedByChecked = true;
				IsReplaceChecked = false;
				// Prevents this outer call from also writing an availability to the selected items
				// themselves.
				saveReplace = false;
			}
			else if (IsUpgradeChecked)
			{
                setToType = isReportTime ? ItemAvailabilityType.Upgrade : ItemAvailabilityType.UpgradeNoITS;
				// Usage is counted once per save, not once per item.
				Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.EstItemUpgrade, _xm8State.ProfileCode);
			}
			else if (IsDowngradeChecked)
			{
                setToType = isReportTime ? ItemAvailabilityType.Downgrade : ItemAvailabilityType.DowngradeNoITS;
				Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.EstItemReplaceDowngrade, _xm8State.ProfileCode);
			}

			if (saveReplace)
			{
				string scenarioName = string.Empty;
                IDRefList itemIDs = ItemIDs;
                IDRefList replaceIDs = null;


				// Only the report-time types carry a scenario name, with blank text saved as the
				// basic scenario; only the two replace types pass replace IDs, and all others pass
				// an empty name and null.
				switch (setToType)
				{
                    case ItemAvailabilityType.Upgrade:
                        scenarioName = ScenarioNameText.Trim().Length == 0 ? RS.BASIC_SCENARIO : ScenarioNameText;
						break;
                    case ItemAvailabilityType.Downgrade:
                        scenarioName = ScenarioNameText.Trim().Length == 0 ? RS.BASIC_SCENARIO : ScenarioNameText;
						break;
                    case ItemAvailabilityType.ItemReplacesAnother:
                        scenarioName = ScenarioNameText.Trim().Length == 0 ? RS.BASIC_SCENARIO : ScenarioNameText;
						replaceIDs = _replaceIDs;
						break;
                    case ItemAvailabilityType.ReplaceNoITS:
						replaceIDs = _replaceIDs;
						break;
				}

				// Per item, labor minimums for the new type are added before the availability
				// change and non-linked ones are removed after it, so this order should be kept.
				int count = itemIDs.Count;
				for(int i=0;i<count;++i)
				{   
					//add rules of thumb and add min type labors
					ED.AddDefaultLaborMinToScenarioItem(itemIDs[i], Edpl.PL, setToType);

					//change the availability
					ED.LIN_ChangeAvailability(itemIDs[i], setToType, scenarioName, replaceIDs);

					//remove non-linked labor mins
					ED.RemoveLaborMinimumForNonAccumScenarioItems(itemIDs[i]);
				}
			}

			// Always reports success; failures inside the estimate calls are not reflected here.
			return true;
		}

		//since some items have a link between them but not both items have that link if we want to remove a link we should do both ways to be safe
		private void HandlePreviousReplacedBy()
		{
			// Skipped for replaced-by because that path rewrites links through recursion. Inside
			// that recursion the flag is false, so clearing runs for each replacing item.
			if (IsReplacedByChecked)
			{ 
				return; 
			}

			ItemReplacedByType replType = default(ItemReplacedByType);
			IDRefList replacedBy = null;
           
			foreach (int id in ItemIDs)
			{
				ED.QuickLookup.GetReplacedBy(id, out replacedBy, out replType);

				if (replacedBy != null)
				{
					// Iterates a copy, so the loop is unaffected if resetting an item alters the
					// list returned by the lookup.
					foreach (int id2 in new IDRefList(replacedBy))
					{
                        // Each item currently replacing a selected item is reset to Standard with
                        // no scenario and an empty replace list.
                        ED.LIN_ChangeAvailability(id2, ItemAvailabilityType.Standard, "", new IDRefList());
					}
				}
			}
		}

		#region Public Properties

		public ButtonListModel OkCancelHelpButtonList { get; set; }

        internal ButtonController OkButton { get; set; }

        public bool ReadOnly { get; set; }

        
		public EstData ED { get; set; }

        public EDPL Edpl { get; set; }

		public string ScenarioNameText
		{
			get
			{
				return _scenarioNameText;
			}
			set 
			{ 
				_scenarioNameText = value; 
				OnChange("ScenarioNameText"); 
			}
		}

        public bool GeneralIsEnabled
		{
			get 
			{ 
				return _generalIsEnabled; 
			}
			set
			{ 
				_generalIsEnabled = value;  
				OnChange("GeneralIsEnabled");
			}
		}

        public bool IsWastedEnabling
		{
			get 
			{ 
				return _isWastedEnabling; 
			}
			set
			{ 
				_isWastedEnabling = value;  
				OnChange("IsWastedEnabling");
			}
		}

        public bool IsHintVisible
        {
            get
            {
                return _isHintVisible;
            }
            set
            {
                _isHintVisible = value;
                OnChange("IsHintVisible");
            }

        }

        public bool AppliesGroupEnabled
        {
            get
            {
                return _appliesGroupEnabled;
            }
            set
            {
                _appliesGroupEnabled = value;
                OnChange("AppliesGroupEnabled");
            }
        }

        public bool ScenarioVisible
        {
            get
            {
                return _scenarioVisible;
            }
            set
            {
                _scenarioVisible = value;
                OnChange("ScenarioVisible");
            }
        }

        public bool ScenarioEnabled
		{
			get 
			{ 
				return _isScenarioEnabled; 
			}
			set
			{ 
				_isScenarioEnabled = value;  
				OnChange("ScenarioEnabled");
			}
		}

		public string ReplaceByText
		{
			get 
			{ 
				return _replaceByText; 
			}
			set 
			{ 
				_replaceByText = value; 
				OnChange("ReplaceByText"); 
			}
		}
		
		public string ReplaceLblText
		{
			get 
			{ 
				return _replaceLblText; 
			}
			set 
			{ 
				_replaceLblText = value; 
				OnChange("ReplaceLblText"); 
			}
		}
		
		public bool ReplaceByVisible
		{
			get 
			{ 
				return _replaceByVisible; 
			}
			set
			{ 
				_replaceByVisible = value;  
				OnChange("ReplaceByVisible");
			}
		}
		
		public bool ReplaceVisible
		{
			get 
			{ 
				return _replaceVisible; 
			}
			set
			{ 
				_replaceVisible = value;  
				OnChange("ReplaceVisible");
			}
		}
		
		
        /// <summary>
        /// Setting Standard or Excluded recomputes AppliesGroupEnabled; the other check setters do
        /// not.
        /// </summary>
        public bool IsStandardChecked
		{
			get 
			{ 
				return _isStandardChecked; 
			}
			set
			{ 
				_isStandardChecked = value;  
				SetAppliesGroupEnabled(); 
				OnChange("IsStandardChecked");
			}
		}

	    public bool IsExcludedChecked
		{
			get 
			{ 
				return _isExcludedChecked; 
			}
			set
			{ 
				_isExcludedChecked = value;  
				SetAppliesGroupEnabled(); 
				OnChange("IsExcludedChecked");
			}
		}

	    public bool IsReplaceChecked
		{
			get 
			{ 
				return _isReplaceChecked; 
			}
			set
			{ 
				_isReplaceChecked = value;  
				OnChange("IsReplaceChecked");
			}
		}

	    public bool IsReplacedByChecked
		{
			get 
			{ 
				return _isReplacedByChecked; 
			}
			set
			{ 
				_isReplacedByChecked = value;  
				OnChange("IsReplacedByChecked");
			}
		}

	    public bool IsUpgradeChecked
		{
			get 
			{ 
				return _isUpgradeChecked; 
			}
			set
			{ 
				_isUpgradeChecked = value;  
				OnChange("IsUpgradeChecked");
			}
		}


	    public bool IsDowngradeChecked
		{
			get 
			{ 
				return _isDowngradeChecked; 
			}
			set
			{ 
				_isDowngradeChecked = value;  
				OnChange("IsDowngradeChecked");
			}
		}


	    public bool IsReportTimeChecked
		{
			get 
			{ 
				return _isReportTimeChecked; 
			}
			set
			{
			    // Report-time also drives ScenarioEnabled, so unticking it disables the scenario
			    // name box.
			    ScenarioEnabled = value;
				_isReportTimeChecked = value;
				OnChange("IsReportTimeChecked");
			}
		}


	    public bool IsPermanentChecked
		{
			get 
			{ 
				return _isPermanentChecked; 
			}
			set
			{ 
				_isPermanentChecked = value;  
				OnChange("IsPermanentChecked");
			}
		}

		private void SetAppliesGroupEnabled()
        {
            // Reads the backing fields; e.g. Standard false and Excluded false gives true, and
            // either one true gives false.
            AppliesGroupEnabled = !_isStandardChecked && !_isExcludedChecked;
		}
		#endregion
		
		private void OnChange(string propName)
		{
            // Copies the delegate first so it cannot become null between the check and the call.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null) propertyChanged(propName);
		}
    }
}
