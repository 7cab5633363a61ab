/*
 * Collects the line items to be changed in bulk, then steps through them one at a time, offering
 * each item's current values alongside the pending choices and applying those choices to it. The
 * constructor gathers item IDs, either from the items of marked groups (optionally narrowed by an
 * ID list) or from the line links of given summaries. GotoNextItem must be called before any
 * Current or New member is read: it loads the item and its transfer copy, and gives _ret a fresh
 * clone of the original return. The New setters store a choice only when it differs from the
 * item's present state. CommitChangesForCurrentItem applies the category and selection first,
 * possibly asynchronously, then the remaining changes in a fixed order, and writes the transfer
 * copy back through Edpl.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EDPL
{
    /// <summary>
    /// Keeps an ordered list of item IDs and a cursor over it. _origRet is the template shared by
    /// all items, while _ret is replaced by a new clone for each item, so choices made while one
    /// item is shown don't carry over to the next.
    /// </summary>
    public class GlobalEstChangesItems
    {
        /// <summary>
        /// Gathers items from each marked group; when linIDs is not null it both narrows the result
        /// to those IDs and sets the list's initial capacity. The cursor starts before the first
        /// item.
        /// </summary>
        public GlobalEstChangesItems(EDPL edPL, GroupMarks groupMarks, IDRefList linIDs, GlobalEstChangesReturn ret)
        {
            Edpl = edPL;
            _origRet = ret;
            _itemIDs = linIDs != null ? new List<int>( linIDs.Count ) : new List<int>();

            AddItems( groupMarks, linIDs );
        }

        /// <summary>
        /// Gathers items reached through the line links of each summary ID whose group is marked.
        /// sumIDs is enumerated directly, so it must not be null.
        /// </summary>
        public GlobalEstChangesItems(EDPL edPL, List<int> sumIDs, GroupMarks groupMarks, GlobalEstChangesReturn ret)
        {
            Edpl = edPL;
            _origRet = ret;
            _itemIDs = new List<int>();

            AddItems( sumIDs, groupMarks );
        }

        /// <summary>
        /// The return object exactly as passed in; the depreciation step reads its values from here
        /// rather than from the per-item clone.
        /// </summary>
        public GlobalEstChangesReturn Ret
        {
            get { return _origRet; }
        }

        /// <summary>
        /// Per-item clone made by GotoNextItem; null until the first call that lands on an index in
        /// range.
        /// </summary>
        public GlobalEstChangesReturn NewRet
        {
            get { return _ret; }
        }

        public TransferItemDoc NewItem
        {
            get { return _currentTrItem; }
        }

        public ItemDoc NewItemDoc
        {
            get { return _currentItem; }
        }

        public EstData EstData
        {
            get { return Edpl.ED; }
        }

        public EDPL Edpl { get; private set; }

        /// <summary>
        /// Number of collected IDs, which bounds how many times GotoNextItem can succeed after a
        /// reset.
        /// </summary>
        public int Count { get { return _itemIDs.Count; } }

        public string CurrentRoom
        {
            get { return EstData.BuildGroupPath( _currentItem.GrpID, true, false ); }
        }

        public int CurrentRoomID
        {
            get { return _currentItem.GrpID; }
        }

        /// <summary>
        /// Returns an empty string when the item has no summary reference or the summary doc can't
        /// be loaded; otherwise builds two lines, with display codes for category, selection,
        /// activity and description first, then calc, quantity, unit, unit price and extended cost.
        /// </summary>
        public string CurrentItemDescription
        {
            get
            {
                ItemSummaryRefDoc sumRefDoc;
                if ( !_currentItem.GetSummaryRef( out sumRefDoc ) )
                    return string.Empty;

                SumItemDoc sumDoc;
                if ( !((ProjectDoc)EstData).Get( sumRefDoc.SumRef, out sumDoc ) )
                    return string.Empty;

                // The price comes from GetPrice, so it reflects the pending repaired-by choice and
                // activity factors rather than the stored item, and it is rounded to the
                // estimate's unit-price decimal places before the cost uses it.
                var price = SysMath.Round( this.GetPrice(), Edpl.ED.QuickLookup.UnitPriceDecPlaces );
                
                double itemCost = Calculate.ExtendedCost( price, _currentTrItem.Qty, 2 );

                var translator = Edpl.Translator;
                // {7:C} and {8:C} format as currency in the current culture, and \r\n splits the
                // text into two lines.
                string format = string.Format( "{0} {1} {2} {3}\r\n{4}  {5} {6} @ {7:C} = {8:C}",
                    translator.CatCodeToDisplay( _currentTrItem.Cat ),
                    translator.SelCodeToDisplay( _currentTrItem.Cat, _currentTrItem.Sel ),
                    translator.ActCodeToDisplay( _currentTrItem.Act ),
                    translator.ItemDescToDisplay( _currentTrItem.Cat, _currentTrItem.Sel, _currentTrItem.Desc ),
                    translator.CalcToDisplay( _currentTrItem.Calc ),
                    _currentTrItem.Qty,
                    translator.UnitCodeToDisplay( _currentTrItem.Unit ),
                    price,
                    itemCost );

                return format;
            }
        }

        /// <summary>
        /// Resolves both IDs from the transfer item on every read and returns the coverage part;
        /// CurrentSubCoverageID makes the same call and returns the other part.
        /// </summary>
        public int CurrentCoverageID
        {
            get
            {
                int cov, subCov;
                EstData.ResolveCoverageIDs( _currentTrItem, false, out cov, out subCov );
                return cov;

            }
        }

        public int CurrentSubCoverageID
        {
            get
            {
                int cov, subCov;
                EstData.ResolveCoverageIDs( _currentTrItem, false, out cov, out subCov );
                return subCov;
            }
        }

        /// <summary>
        /// Under DoNotChange the getter reports the item's current coverage, so a caller always
        /// sees the effective value.
        /// </summary>
        public int NewCoverageID
        {
            get
            {
                if (_ret.CoverageTypeOptionSelected == GlobalEstChangesReturn.CoverageTypeOption.DoNotChange)
                    return CurrentCoverageID;

                return _ret.CoverageID;
            }
            set
            {
                // Only a value that differs from the stored ID is recorded, and the option moves
                // to ChangeTo only if it also differs from the item's current coverage. E.g.
                // current 5 with DoNotChange: setting 5 stores 5 but leaves DoNotChange, while
                // setting 7 stores 7 and switches to ChangeTo.
                if ( _ret.CoverageID != value )
                {
                    if ( _ret.CoverageTypeOptionSelected == GlobalEstChangesReturn.CoverageTypeOption.DoNotChange && value != CurrentCoverageID )
                    {
                        _ret.CoverageTypeOptionSelected = GlobalEstChangesReturn.CoverageTypeOption.ChangeTo;
                    }
                    _ret.CoverageID = value;
                }
            }
        }

        /// <summary>
        /// Same rule as NewCoverageID, checked against the sub-coverage. Both share
        /// CoverageTypeOptionSelected, and applying the option passes both stored IDs.
        /// </summary>
        public int NewSubCoverageID
        {
            get
            {
                if ( _ret.CoverageTypeOptionSelected == GlobalEstChangesReturn.CoverageTypeOption.DoNotChange )
                    return CurrentSubCoverageID;

                return _ret.SubCoverageID;
            }
            set
            {
                if ( _ret.SubCoverageID != value )
                {
                    if ( _ret.CoverageTypeOptionSelected == GlobalEstChangesReturn.CoverageTypeOption.DoNotChange && value != CurrentSubCoverageID )
                    {
                        _ret.CoverageTypeOptionSelected = GlobalEstChangesReturn.CoverageTypeOption.ChangeTo;
                    }
                    _ret.SubCoverageID = value;
                }
            }
        }

        /// <summary>
        /// 0 stands for "no minimum"; a stored 0 makes MakeLaborMinimumChangesForCurrentItem clear
        /// the item's minimum.
        /// </summary>
        public int CurrentLaborMinimumRefID
        {
            get 
            {
                if ( _currentTrItem.Minimum == null )
                    return 0;

                return _currentTrItem.Minimum.RefID;
            }
        }

        /// <summary>
        /// Getter and setter follow the coverage pattern: the item's own ref ID under DoNotChange,
        /// and a switch to ChangeTo only for a value that differs from it.
        /// </summary>
        public int NewLaborMinimumRefID
        {
            get
            {
                if ( _ret.LaborMinimumTypeOptionSelected == GlobalEstChangesReturn.LaborMinimumTypeOption.DoNotChange )
                    return CurrentLaborMinimumRefID;

                return _ret.LaborMinimumRefID;
            }
            set
            {
                if ( _ret.LaborMinimumRefID != value )
                {
                    if (_ret.LaborMinimumTypeOptionSelected == GlobalEstChangesReturn.LaborMinimumTypeOption.DoNotChange && value != CurrentLaborMinimumRefID)
                    {
                        _ret.LaborMinimumTypeOptionSelected = GlobalEstChangesReturn.LaborMinimumTypeOption.ChangeTo;
                    }
                    _ret.LaborMinimumRefID = value;
                }
            }
        }

        public string NewCat
        {
            get
            {
                return _ret.NewCat;
            }
            // A differing value raises CatChanged, which MakeCatSelChangesForCurrentItem tests.
            // Nothing here clears the flag, so setting the category back to an earlier value still
            // leaves it set.
            set
            {
                if (_ret.NewCat != value)
                {
                    _ret.CatChanged = true;
                    _ret.NewCat = value;
                }
            }
        }

        /// <summary>
        /// Stored without a flag; it takes effect only inside the category change, when CatChanged
        /// is set.
        /// </summary>
        public string NewSel
        {
            get { return _ret.NewSel; }
            set { _ret.NewSel = value; }
        }

        public double NewLifeExpectancy
        {
            get { return _ret.NewLifeExpectancy; }
            // A differing value sets UpdateLifeExpectancy, which the category callback reads; like
            // CatChanged, the flag stays set once raised.
            set
            {
                if( _ret.NewLifeExpectancy != value )
                {
                    _ret.UpdateLifeExpectancy = true;
                    _ret.NewLifeExpectancy = value;
                }
            }
        }

        public int CurrentJobType
        {
            get { return _currentTrItem.TaxJobType; }
        }

        /// <summary>
        /// Same pattern as the coverage properties, checked against the item's tax job type.
        /// </summary>
        public int NewJobType
        {
            get
            {
                return _ret.JobTypeOptionSelected == GlobalEstChangesReturn.JobTypeOption.DoNotChange ? CurrentJobType : _ret.JobType;
            }
            set
            {
                if (_ret.JobType != value)
                {
                    if (_ret.JobTypeOptionSelected == GlobalEstChangesReturn.JobTypeOption.DoNotChange && value != CurrentJobType)
                    {
                        _ret.JobTypeOptionSelected = GlobalEstChangesReturn.JobTypeOption.ChangeTo;
                    }
                    _ret.JobType = value;
                }
            }
        }

        /// <summary>
        /// The live list held by _ret, already narrowed by FilterActivities to the current item's
        /// activity; editing it changes what FactorActivities and GetPrice use.
        /// </summary>
        public List<ActFactoring> NewActFactoring
        {
            get { return _ret.ActFactoringItems; }
        }

        public string CurrentOP
        {
            get
            {
                // Picks one of four RS strings, first by the item's RawOPable flag and then by
                // whether the OPTietAndLumpSum feature is available.
                var op = _currentTrItem.RawOPable
                             ? EstData.Xm8State.IsAvailable( AvailableEnum.OPTietAndLumpSum )
                                   ? RS.EWD2_M_M
                                   : RS.IXRERIO_XFR_OP
                             : EstData.Xm8State.IsAvailable( AvailableEnum.OPTietAndLumpSum )
                                   ? RS.EWD2_NON_M_M
                                   : RS.IXRERIO_XFR_NON_OP;
                return op;
            }
        }

        public GlobalEstChangesReturn.OPOption NewOP
        {
            // An explicit choice is returned as is. Under DoNotChange the value is derived: for a
            // homeowner item whose pending choice is Contractor, with a price list available, it
            // comes from the price list entry for the same cat, sel and act; otherwise it comes
            // from the item's own RawOPable.
            get
            {
                GlobalEstChangesReturn.OPOption newOP = _ret.OPOptionSelected;
                if ( _ret.OPOptionSelected == GlobalEstChangesReturn.OPOption.DoNotChange )
                {
                    var getNewValue = true;
                    if ( _currentTrItem.Homeowner == true )
                    {
                        // When repairing by homeowner, we get OP from PL.
                        // But only set to PL if repaired by contractor.
                        if ( _ret.RepairedByOptionSelected == GlobalEstChangesReturn.RepairedByOption.Contractor
                            && Edpl.PriceListAvailable )
                        {
                            // The lookup doc is temporary and never saved. A failed lookup leaves
                            // getNewValue true, so the item's own flag is used.
                            var trDoc = TransferItemDoc.Create();
                            if ( trDoc.GetFromPriceList( Edpl.PL, _currentTrItem.Cat, _currentTrItem.Sel, _currentTrItem.Act,
                                ItemFlags.Item, LaborEfficienciesType.DontApply ) == ErrorStatus.Success )
                            {
                                newOP = trDoc.RawOPable ? GlobalEstChangesReturn.OPOption.OP : GlobalEstChangesReturn.OPOption.NonOP;
                                getNewValue = false;
                            }
                        }
                    }
                    if ( getNewValue )
                    {
                        newOP = _currentTrItem.RawOPable ? GlobalEstChangesReturn.OPOption.OP : GlobalEstChangesReturn.OPOption.NonOP;
                    }
                }
                return newOP;
            }
            set
            {
                // From DoNotChange, an option is stored only when it differs from the item's
                // present OP state, so picking the state the item already has keeps DoNotChange.
                // Once an option is explicit, any different value replaces it, including
                // DoNotChange. E.g. for a RawOPable item, setting OP changes nothing, while
                // setting NonOP stores NonOP.
                if ( _ret.OPOptionSelected != value )
                {
                    if (_ret.OPOptionSelected == GlobalEstChangesReturn.OPOption.DoNotChange)
                    {
                        if ((_currentTrItem.RawOPable == false && value != GlobalEstChangesReturn.OPOption.NonOP)
                        || (_currentTrItem.RawOPable == true && value != GlobalEstChangesReturn.OPOption.OP))
                        {
                            _ret.OPOptionSelected = value;
                        }
                    }
                    else
                    {
                        _ret.OPOptionSelected = value;
                    }
                }
            }
        }

        public string CurrentTax
        {
            get { return _currentTrItem.Taxable ? RS.TAXABLE : RS.EXEMPT; }
        }

        public GlobalEstChangesReturn.TaxOption NewTax
        {
            // Mirrors NewOP: an explicit option is returned unchanged, and DoNotChange reports the
            // item's present taxable state.
            get
            {
                GlobalEstChangesReturn.TaxOption newTax = _ret.TaxOptionSelected;
                if ( _ret.TaxOptionSelected == GlobalEstChangesReturn.TaxOption.DoNotChange )
                {
                    newTax = _currentTrItem.Taxable ? GlobalEstChangesReturn.TaxOption.Taxable : GlobalEstChangesReturn.TaxOption.Exempt;
                }
                return newTax;
            }
            set
            {
                // Same storing rule as NewOP, checked against Taxable.
                if ( _ret.TaxOptionSelected != value )
                {
                    if (_ret.TaxOptionSelected == GlobalEstChangesReturn.TaxOption.DoNotChange)
                    {
                        if ( (_currentTrItem.Taxable == true && value != GlobalEstChangesReturn.TaxOption.Taxable)
                        || (_currentTrItem.Taxable == false && value != GlobalEstChangesReturn.TaxOption.Exempt))
                        {                    
                            _ret.TaxOptionSelected = value;
                        }
                    }
                    else
                    {
                        _ret.TaxOptionSelected = value;
                    }
                }
            }
        }

        public string CurrentPWI
        {
            get { return _currentTrItem.PaidIfIncurred ? RS.EWD2_SET_PWI_DESC : RS.EWD2_UNSET_PWI_DESC; }
        }
        
        public GlobalEstChangesReturn.PWIOption NewPWI
        {
            get
            {
                var option = _ret.PWIOptionSelected;
                if( option == GlobalEstChangesReturn.PWIOption.DoNotChange )
                    option = _currentTrItem.PaidIfIncurred ? GlobalEstChangesReturn.PWIOption.SetPaidWhenIncurred : GlobalEstChangesReturn.PWIOption.UnsetPaidWhenIncurred;
                return option;
            }
            set
            {
                // Does nothing when no item is loaded; otherwise follows the NewOP rule, checked
                // against PaidIfIncurred.
                if (_ret.PWIOptionSelected != value && _currentTrItem != null) {
                    if (_ret.PWIOptionSelected == GlobalEstChangesReturn.PWIOption.DoNotChange) {
                        if ((_currentTrItem.PaidIfIncurred == false && value != GlobalEstChangesReturn.PWIOption.UnsetPaidWhenIncurred)
                        || (_currentTrItem.PaidIfIncurred == true && value != GlobalEstChangesReturn.PWIOption.SetPaidWhenIncurred)) {
                            _ret.PWIOptionSelected = value;
                        }
                    } else {
                        _ret.PWIOptionSelected = value;
                    }
                }
            }
        }

        public string CurrentRepairedBy
        {
            get { return _currentTrItem.Homeowner ? RS.REP_BY_HOMEOWNER : RS.REP_BY_CONTRACTOR; }
        }

        public GlobalEstChangesReturn.RepairedByOption NewRepairedBy
        {
            get
            {
                // NewOP, GetPrice and MakeTOPRBChangesForCurrentItem all read this choice, so its
                // DoNotChange reading, taken from the item's Homeowner flag, matters beyond
                // display.
                GlobalEstChangesReturn.RepairedByOption newRepairedBy = _ret.RepairedByOptionSelected;
                if ( _ret.RepairedByOptionSelected == GlobalEstChangesReturn.RepairedByOption.DoNotChange )
                {
                    newRepairedBy = _currentTrItem.Homeowner
                                    ? GlobalEstChangesReturn.RepairedByOption.Homeowner
                                    : GlobalEstChangesReturn.RepairedByOption.Contractor;
                }
                return newRepairedBy;
            }
            set
            {
                // Does nothing when no item is loaded; otherwise follows the NewOP rule, checked
                // against Homeowner.
                if ( _ret.RepairedByOptionSelected != value && _currentTrItem != null )
                {
                    if (_ret.RepairedByOptionSelected == GlobalEstChangesReturn.RepairedByOption.DoNotChange)
                    {
                        if ((_currentTrItem.Homeowner == false && value != GlobalEstChangesReturn.RepairedByOption.Contractor)
                        || (_currentTrItem.Homeowner == true && value != GlobalEstChangesReturn.RepairedByOption.Homeowner))
                        {                   
                            _ret.RepairedByOptionSelected = value;
                        }
                    }
                    else
                    {
                        _ret.RepairedByOptionSelected = value;
                    }
                }
            }
        }

        public string CurrentPriceNoteStatus
        {
            // PriceNote.Length is read directly, so PriceNote must not be null here; any non-empty
            // note reports as a note.
            get {  return _currentTrItem.PriceNote.Length > 0 ? RS.EDPL_NOTE : RS.EWD2_PRICE; }
        }

        public TransferItemActivitiesDoc CurrentActivities
        {
            get { return _currentTrItem.ItemActivities; }
        }

        public string CurrentPriceNote
        {
            get { return _currentTrItem.PriceNote; }
        }

        /// <summary>
        /// Under DoNotChange both outputs come from the item: Note with its text when it has one,
        /// otherwise Price with an empty string. An explicit option returns the stored text, even
        /// when the option is Price.
        /// </summary>
        public GlobalEstChangesReturn.PriceNoteOption GetNewPriceNote( out string note )
        {
            note = _ret.PriceNote;

            var newPriceNote = _ret.PriceNoteOptionSelected;
            if ( newPriceNote == GlobalEstChangesReturn.PriceNoteOption.DoNotChange )
            {
                newPriceNote = _currentTrItem.PriceNote.Length > 0
                               ? GlobalEstChangesReturn.PriceNoteOption.Note
                               : GlobalEstChangesReturn.PriceNoteOption.Price;
                note = _currentTrItem.PriceNote;
            }

            return newPriceNote;
        }

        public void SetNewPriceNote( GlobalEstChangesReturn.PriceNoteOption opt, string note )
        {
            // Acts when either the option or the text differs from what is stored. From
            // DoNotChange, the change is recorded only if the option differs from the item's
            // state. E.g. an item with note "A" and a call of (Note, "B") leaves setChanges false,
            // so nothing is stored.
            if ( _ret.PriceNoteOptionSelected != opt || note != _ret.PriceNote )
            {
                bool setChanges = true;
                if ( _ret.PriceNoteOptionSelected == GlobalEstChangesReturn.PriceNoteOption.DoNotChange )
                {
                    setChanges = ( _currentTrItem.PriceNote.Length > 0 && opt != GlobalEstChangesReturn.PriceNoteOption.Note )
                                 || ( _currentTrItem.PriceNote.Length == 0 && opt != GlobalEstChangesReturn.PriceNoteOption.Price );
                }

                if ( setChanges )
                {
                    _ret.PriceNoteOptionSelected = opt;
                    _ret.PriceNote = note;
                }
            }
        }

        public string NewItemActivity
        {
            get { return _ret.ActivityStringSelected; }
            set { _ret.ActivityStringSelected = value; }
        }

        public string CurrentItemAct
        {
            get { return _currentTrItem.Act; }
        }

        public string CurrentItemCat
        {
            get { return _currentTrItem.Cat; }
        }

        public string CurrentItemSel
        {
            get { return _currentTrItem.Sel; }
        }

        public double CurrentItemLifeExpectancy
        {
            get { return _currentTrItem.GetLifeExpectancy(); }
        }

        public int CurrentItemIndex { get { return _currentItemIndex; } }

        /// <summary>
        /// Raised only after an item and its transfer copy have loaded and its factoring list has
        /// been filtered.
        /// </summary>
        public event EventHandler SelectedNextItem;

        /// <summary>
        /// Returns false once past the end, or when the transfer copy fails to load. In that second
        /// case the cursor has still advanced, and _ret, _currentItem and _currentTrItem already
        /// refer to that item.
        /// </summary>
        public bool GotoNextItem()
        {
            ++_currentItemIndex;
            if ( _currentItemIndex < _itemIDs.Count )
            {
                // The per-item clone leaves _origRet untouched, so it can serve as the template
                // for every later item.
                _ret = _origRet.Clone() as GlobalEstChangesReturn;
                _currentItem = null;
                ((ProjectDoc)EstData).Get( _itemIDs[_currentItemIndex], out _currentItem );
                _currentTrItem = TransferItemDoc.Create();
                if ( _currentTrItem.GetFromLinObj( EstData, _currentItem.ID ) == ErrorStatus.Success )
                {
                    // Filtering runs before the event, so handlers see only the factoring entries
                    // that apply to this item's activity.
                    FilterActivities();
                    OnSelectedNextItem(EventArgs.Empty);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only rewinds the cursor; the loaded item and _ret remain until the next GotoNextItem.
        /// </summary>
        public void ResetToBeforeBeginning()
        {
            _currentItemIndex = -1;
        }

        public void MakeCoverageChangesForCurrentItem()
        {
            // && binds tighter than ||, so an item the quick lookup reports as upgraded is skipped
            // even when it is not itself an upgrade item.
            if (_ret.CoverageTypeOptionSelected != GlobalEstChangesReturn.CoverageTypeOption.DoNotChange)
            {
                // Skip upgraded items and items that replace upgraded
                if (ItemDoc.IsUpgradeItem(_currentTrItem.Availability) && _currentTrItem.Replaces.Count > 0
                              || EstData.QuickLookup.IsUpgradedItem( _currentTrItem.RefItemID ))
                    return;

                // The old coverage ID is captured before ChangeCoverageInfo replaces it, because
                // the flood update takes it as an argument; the other flood updates in this class
                // pass -1. After the change, an upgrade item gains PaidIfIncurred when that
                // feature is available, and this method never sets it back to false.
                int oldCoverageID = _currentTrItem.KnownCoverageID;
                // The last argument is true when the item replaces other items.
                _currentTrItem.ChangeCoverageInfo(EstData, _ret.CoverageID, _ret.SubCoverageID,
                    _currentTrItem.Replaces.Count > 0);
				
				// In case item was fema flood line item
                if (EstData.Info.IsFemaFlood)
                    EstData.UpdateTransferItemForFemaFloodDefaults(Edpl.PL, _currentTrItem, oldCoverageID);

                // Paid When Incurred feature
                if ( EstData.Xm8State.IsAvailable( AvailableEnum.PaidIfIncurred ) && ItemDoc.IsUpgradeItem( _currentTrItem.Availability ) &&
                    _currentTrItem.PaidIfIncurred == false)
                    _currentTrItem.PaidIfIncurred = true;
            }
        }

        /// <summary>
        /// A stored ref ID is resolved in order: 0 clears the minimum; -1 takes the price list
        /// default; any other value loads that project minimum. If -1 finds no default, the project
        /// lookup is still tried with -1, and when that lookup fails the item keeps its current
        /// minimum.
        /// </summary>
        public void MakeLaborMinimumChangesForCurrentItem()
        {
            if ( _ret.LaborMinimumTypeOptionSelected != GlobalEstChangesReturn.LaborMinimumTypeOption.DoNotChange )
            {
                // Credit items and items with a price note start as finished, so none of the
                // assignments below touch them; the flood update at the end still runs.
                bool bFinished = _currentTrItem.CreditItem || !string.IsNullOrEmpty( _currentTrItem.PriceNote );
                if ( bFinished == false && _ret.LaborMinimumRefID == 0 )
                {
                    _currentTrItem.Minimum = null;
                    bFinished = true;
                }

                TransferMinimumDoc defaultMinimum;
                if ( bFinished == false && _ret.LaborMinimumRefID == -1 && EstData.GetDefaultLaborMinimumFromPL( Edpl.PL, _currentTrItem, out defaultMinimum ) )
                {
                    // The default minimum takes the item's known coverage and sub-limit coverage
                    // before it is attached.
                    defaultMinimum.SetCoverageInfo( EstData, _currentTrItem.KnownCoverageID, _currentTrItem.KnownSubLimitCoverageID, false );
                    _currentTrItem.Minimum = defaultMinimum;
                    bFinished = true;
                }

                MinimumDoc minDoc;
                if ( bFinished == false && ((ProjectDoc)EstData).Get( _ret.LaborMinimumRefID, out minDoc ) )
                {
                    _currentTrItem.Minimum = TransferMinimumDoc.GetFromProject( EstData, minDoc, false );
                }

                // Fix fema parts for the minimum, if needed.
                if (EstData.Info.IsFemaFlood)
                    EstData.UpdateTransferItemForFemaFloodDefaults( Edpl.PL, _currentTrItem, -1 );
            }
        }

        /// <summary>
        /// Applies the price note, OP, tax, repaired-by and PWI choices in that order, each only
        /// when its option is not DoNotChange.
        /// </summary>
        public void MakeTOPRBChangesForCurrentItem()
        {
            if ( _ret.PriceNoteOptionSelected != GlobalEstChangesReturn.PriceNoteOption.DoNotChange )
            {
                if ( _ret.PriceNoteOptionSelected == GlobalEstChangesReturn.PriceNoteOption.Note )
                {
                    _currentTrItem.PriceNote = _ret.PriceNote;
                }
                else
                {
                    _currentTrItem.PriceNote = string.Empty;
                }
                // A cleared note gets the price list default minimum, and a note removes the
                // minimum. Both helpers re-test CurrentPriceNote, which reads the item just
                // updated, so their checks agree with this branch.
                if ( string.IsNullOrEmpty( _currentTrItem.PriceNote ) )
                {
                    SetLaborMinimumToDefault();
                }
                else
                {
                    RemoveLaborMinimum();
                }
            }

            // OP is written only when the effective repaired-by choice is not Homeowner.
            // NewRepairedBy is used, so an unchanged homeowner item is skipped too.
            if ((_ret.OPOptionSelected != GlobalEstChangesReturn.OPOption.DoNotChange)
                && this.NewRepairedBy != GlobalEstChangesReturn.RepairedByOption.Homeowner)
            {
                _currentTrItem.RawOPable = _ret.OPOptionSelected == GlobalEstChangesReturn.OPOption.OP;
            }

            if ( _ret.TaxOptionSelected != GlobalEstChangesReturn.TaxOption.DoNotChange )
            {
                _currentTrItem.Taxable = ( _ret.TaxOptionSelected == GlobalEstChangesReturn.TaxOption.Taxable );
            }

            if ( _ret.RepairedByOptionSelected != GlobalEstChangesReturn.RepairedByOption.DoNotChange )
            {
                _currentTrItem.SetRepairedByHomeowner( EstData.Xm8State, EstData, _ret.RepairedByOptionSelected == GlobalEstChangesReturn.RepairedByOption.Homeowner, true );
            }

            if ( _ret.PWIOptionSelected != GlobalEstChangesReturn.PWIOption.DoNotChange )
            {
                // PaidIfIncurred ends up true only for a Set choice on a non-credit item with zero
                // salvage; an Unset choice, or either condition failing, gives false.
                _currentTrItem.PaidIfIncurred = ( _ret.PWIOptionSelected == GlobalEstChangesReturn.PWIOption.SetPaidWhenIncurred &&
                    _currentTrItem.CreditItem == false && SysMath.IsZero( _currentTrItem.SalvageAmount ) );
            }

            // Make sure the taxable/op info flows if this was fema flood
            if (EstData.Info.IsFemaFlood)
                EstData.UpdateTransferItemForFemaFloodDefaults(Edpl.PL, _currentTrItem, -1);
        }

        /// <summary>
        /// Clears the minimum only when the item now carries a price note.
        /// </summary>
        private void RemoveLaborMinimum()
        {
            if ( string.IsNullOrEmpty( CurrentPriceNote ) == false )
            {
                _currentTrItem.Minimum = null;
            }
        }

        /// <summary>
        /// Leaves the existing minimum in place when the item has a note or the price list has no
        /// default for it.
        /// </summary>
        private void SetLaborMinimumToDefault()
        {
            TransferMinimumDoc defaultMinimum;
            if ( string.IsNullOrEmpty( CurrentPriceNote ) && EstData.GetDefaultLaborMinimumFromPL( Edpl.PL, _currentTrItem, out defaultMinimum ) )
            {
                defaultMinimum.SetCoverageInfo( EstData, _currentTrItem.KnownCoverageID, _currentTrItem.KnownSubLimitCoverageID, false );
                _currentTrItem.Minimum = defaultMinimum;
            }
        }

        public void MakeFactoringChangesForCurrentItem()
        {
            FactorActivities();
        }

        public void MakeJobTaxTypeChangesForCurrentItem()
        {
            if ( _ret.JobTypeOptionSelected != GlobalEstChangesReturn.JobTypeOption.DoNotChange )
            {
                _currentTrItem.TaxJobType = _ret.JobType;
            }
        }

        /// <summary>
        /// When the category is unchanged, onComplete runs directly. Otherwise it runs inside the
        /// callback passed to GetTransferCatDocAsync, on failure as well as success, so later steps
        /// don't depend on the lookup succeeding.
        /// </summary>
        public void MakeCatSelChangesForCurrentItem( Action onComplete )
        {
            Ixrerio.Data.PLDoc.ItemDoc itemDoc;

            if ( _ret.CatChanged )
            {
                if ( Edpl.PL != null )
                {
                    // The price list is searched for the new category with the new selection, or
                    // the item's current one when none is set. On a hit, the depreciation cap,
                    // life expectancy, taxable state and activities come from that entry. A
                    // missing price list or entry skips this step, but the category still changes.
                    if ( Edpl.PL.GetItem( _ret.NewCat, _ret.NewSel ?? _currentTrItem.Sel, out itemDoc ) )
                    {
                        _currentTrItem.MaxDeprecPercent = itemDoc.MaxDeprecPercent;
                        _currentTrItem.SetLifeExpectancy( itemDoc.LifeExpectancy );

                        Edpl.SetTaxableAndActivities( _currentTrItem, _currentItem.GrpID );
                    }
                }

                // The category is assigned before the async call. Selection and a user-set life
                // expectancy are applied only when the category doc loads, and that life
                // expectancy overrides the price list value set above.
                _currentTrItem.Cat = _ret.NewCat;

                Action<bool, TransferCategoryDoc> callback = ( success, catDoc ) =>
                {
                    if ( success )
                    {
                        _currentTrItem.CatDoc = catDoc;

                        // A null or empty NewSel keeps the item's current selection.
                        if ( string.IsNullOrEmpty( _ret.NewSel ) == false )
                        {
                            _currentTrItem.Sel = _ret.NewSel;
                        }

                        if (_ret.UpdateLifeExpectancy)
                        {
                            _currentTrItem.SetLifeExpectancy(_ret.NewLifeExpectancy);
                        }
                    }

                    onComplete();
                };

                Edpl.GetTransferCatDocAsync( _ret.NewCat, callback );
            }
            else
            {
                onComplete();
            }
        }

        /// <summary>
        /// Both the criteria test and the values come from the shared Ret, not the per-item clone.
        /// The method returns true whenever the item fits the criteria, even when SetTrItemValues
        /// reports nothing set.
        /// </summary>
        public bool MakeDepreciationChangesForCurrentItem()
        {
            var change = false;

            if ( DeprOptItems.ItemFitsCriteria( EstData, _currentItem, null, Ret ) )
            {
                // Optimization to not call Set{Non}Recoverable/Deductible/AgedOrBetterment
                // multiple times (one for each item).
                bool bChangeRecoverable = false;
                bool bChangeDeductible = false;
                // When values were set, PaidIfIncurred survives only for Age depreciation; any
                // other type clears it.
                if ( DeprOptItems.SetTrItemValues( _currentTrItem, EstData, Ret, ref bChangeRecoverable, ref bChangeDeductible ) )
                {
                    // FB 362 - Depreciate Pre-incurred. We need to default it in case we are not incurring the item, since only one Aged or Better value is allowed
                    // for PWI
                    _currentTrItem.PaidIfIncurred = _currentTrItem.DeprecType == Core.Data.Estimation.DeprecType.Age && _currentTrItem.PaidIfIncurred;
                }
                change = true;

                // Make changes for fema keyed items
                if ( Ret.ChangeRecoverable && EstData.Info.IsFemaFlood)
                    EstData.UpdateTransferItemForFemaFloodDefaults(Edpl.PL, _currentTrItem, -1);
            }
            
            return change;
        }

        /// <summary>
        /// Each added note becomes a new note-type transfer item attached to the current item and
        /// inserted in the same group through Edpl.LIN_InsertItem; the new ID and insert position
        /// are discarded.
        /// </summary>
        public void MakeNotesChangesForCurrentItem()
        {
            if ( _ret.NotesAdded )
            {
                foreach ( GlobalEstChangesReturn.AddedNote note in _ret.Notes )
                {
                    TransferItemDoc nttrItem = TransferItemDoc.Create();
                    nttrItem.Type = Jalterel.Core.Project.TransferItemType.Note;
                    nttrItem.ItemAutoCreated = ItemAutoCreatedType.User;
                    nttrItem.ItemNote.Text = note.NoteText;
                    nttrItem.Attached = true;
                    nttrItem.ItemNote.InternalNote = note.Internal;

                    int newItemID;
                    int insertIndex;
                    Edpl.LIN_InsertItem( nttrItem, _currentItem.ID, out newItemID, _currentItem.GrpID, 0, LinInsertSource.Standard, out insertIndex );
                }
            }
        }

        /// <summary>
        /// AddTags merges the chosen collection, RemoveTags removes tags by name, and ModifyTags
        /// replaces only tags the item already has, never adding new ones. A null collection does
        /// nothing. The edited collection is assigned back to Tags so the transfer item takes the
        /// changed set.
        /// </summary>
        public void MakeTagsChangesForCurrentItem()
        {
            if ( _ret.TagOptionSelected == GlobalEstChangesReturn.TagOption.AddTags )
            {
                if ( _ret.TC != null )
                {
                    var tagCollection = _currentTrItem.Tags;
                    tagCollection.MergeCollection( _ret.TC );
                    _currentTrItem.Tags = tagCollection;
                }
            }

            if ( _ret.TagOptionSelected == GlobalEstChangesReturn.TagOption.RemoveTags )
            {
                if ( _ret.TC != null )
                {
                    var tagCollection = _currentTrItem.Tags;
                    foreach ( var tag in _ret.TC )
                    {
                        tagCollection.RemoveTag( tag.Name );
                    }
                    _currentTrItem.Tags = tagCollection;
                }
            }

            if ( _ret.TagOptionSelected == GlobalEstChangesReturn.TagOption.ModifyTags )
            {
                if ( _ret.TC != null )
                {
                    var tagCollection = _currentTrItem.Tags;
                    foreach ( var tag in _ret.TC )
                    {
                        if ( tagCollection.ContainsTag( tag.Name ) )
                        {
                            // Company Rule 118-48-92
                            if ( (tag.Type == TagTypeEnum.Number ||
                                tag.Type == TagTypeEnum.Number)
                                && string.IsNullOrEmpty( tag.TagStringValue ) )
                            {
                                // A number tag with no string value is set to 0 before it replaces
                                // the item's tag.
                                tag.SetValue( 0 );
                            }

                            tagCollection.ReplaceInCollection( tag );
                            _currentTrItem.Tags = tagCollection;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Task items in non-standard projects are left alone, the same rule ShouldAddItem applies.
        /// All other steps and SaveChanges run in the completion of the category change, so nothing
        /// is saved before the category doc is set. That completion reads the current-item fields
        /// when it runs, so the cursor must not move until it has finished.
        /// </summary>
        public void CommitChangesForCurrentItem()
        {
            // Don't mess with task subrooms
            if ( EstData.Info.ProjType != ProjectType.Standard && !string.IsNullOrEmpty( _currentItem.TaskProjectGUID ) )
            {
                return;
            }

            MakeCatSelChangesForCurrentItem( () =>
            {
                // TOPRB runs first so the coverage and factoring steps see the item as that step
                // left it. The labor minimum step runs after it, so an explicit minimum choice
                // overrides the default attached there.
                MakeTOPRBChangesForCurrentItem();
                MakeCoverageChangesForCurrentItem();
                MakeFactoringChangesForCurrentItem();
                MakeJobTaxTypeChangesForCurrentItem();
                MakeDepreciationChangesForCurrentItem();
                MakeTagsChangesForCurrentItem();
                MakeNotesChangesForCurrentItem();
                MakeLaborMinimumChangesForCurrentItem();
                SaveChanges();
            } );
        }

        /// <summary>
        /// Writes the transfer copy back over the current line item; the error item output is
        /// ignored.
        /// </summary>
        public void SaveChanges()
        {
            int errItem;
            Edpl.LIN_ModifyItem( _currentItem.ID, _currentTrItem, false, out errItem );
        }

        protected virtual void OnSelectedNextItem(EventArgs e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            EventHandler handler = SelectedNextItem;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region Implementation

        /// <summary>
        /// Follows each summary's line links from the quick lookup, skipping unknown summaries and
        /// links whose group isn't marked. Items are added in sumIDs order, then in link order.
        /// </summary>
        private void AddItems(List<int> sumIDs, GroupMarks groupMarks)
        {
            foreach( var sumID in sumIDs ) {
                var qlSum = this.EstData.QuickLookup.GetQLSum( sumID );
                if ( qlSum != null) {
                    var linkCount = qlSum.LinLinkCount;
                    for( var linkPosition = 0; linkPosition < linkCount; linkPosition++ ) {
                        var link = qlSum.GetNthLinLink( linkPosition );
                        if ( groupMarks.IsMarked( link.GrpID ) ) {
                            ItemDoc item;
                            if ( this.EstData.Get( link.LinID, out item ) && this.ShouldAddItem( item ) )
                                _itemIDs.Add( item.ID );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks each marked group's items sibling by sibling. The continue inside the do-while
        /// jumps to the while condition, so GetNextSibling still advances past items missing from
        /// linIDs. The linIDs test is a linear scan for each item.
        /// </summary>
        private void AddItems(GroupMarks groupMarks, IDRefList linIDs)
        {
            var count = groupMarks.Count;
            for ( int i = 0; i < count; ++i )
            {
                GroupingDoc grp;
                ItemDoc item;
                // Groups that fail to load or have no first item are skipped.
                if ( ((ProjectDoc)EstData).Get( groupMarks[i], out grp ) && grp.Items.GetFirst( out item ) )
                {
                    do
                    {
                        if ( linIDs != null )
                        {
                            bool bFoundLinIDs = false;
                            foreach ( int linIDItem in linIDs )
                            {
                                if ( item.ID == linIDItem )
                                {
                                    bFoundLinIDs = true;
                                    break;
                                }
                            }

                            if ( bFoundLinIDs == false )
                            {
                                continue;
                            }
                        }


                        if ( ShouldAddItem( item ) )
                        {
                            _itemIDs.Add( item.ID );
                        }
                    } while ( item.GetNextSibling( out item ) );
                }
            }
        }

        /// <summary>
        /// Only line items that load into a transfer object, whose category is marked, and which
        /// are not task items in a non-Jalterel project are collected.
        /// </summary>
        private bool ShouldAddItem(ItemDoc item)
        {
            // Only summary-reference items qualify, and others are rejected before any transfer
            // doc is built. The category test then uses the original return's marked categories,
            // keyed by category code.
            if (item.Type != ItemType.SummaryRef)
                return false;

            TransferItemDoc tr = TransferItemDoc.Create();
            if ( tr.GetFromLinObj( EstData, item ) != ErrorStatus.Success )
                return false;

            // Make sure the category is the desired one being modified.
            if ( _origRet.MarkedCategories.ContainsKey( tr.Cat ) == false )
                return false;

            // Don't add task items.
            if ( this.EstData.Info.ProjType != ProjectType.Standard &&
                 string.IsNullOrEmpty( item.TaskProjectGUID ) == false )
                return false;

            return true;
        }

        /// <summary>
        /// Rebuilds _ret's factoring list for the current item. For an item whose activity is
        /// "&amp;", "-" entries go to the front and "+" entries to the end, and all others are
        /// dropped; for any other activity only entries with the same symbol are kept. E.g. entries
        /// [+, -, X] give [-, +] on a "&amp;" item and [X] on an "X" item. A null list becomes
        /// empty, so later code can read Count.
        /// </summary>
        private void FilterActivities()
        {
            var newActFactoring = new List<ActFactoring>();
            var origActFactoring = _ret.ActFactoringItems;
            if (origActFactoring != null)
            {
                foreach (ActFactoring actF in origActFactoring)
                {
                    string sFactoredAct = actF.Symbol;
                    string sCurrentAct = _currentTrItem.Act;

                    // If the item takes profits and overhead, we inject specifc activities
                    // depening on wether the activity is recoverable or not.
                    if (sCurrentAct == "&")
                    {
                        if (sFactoredAct == "-")
                            newActFactoring.Insert(0, actF);
                        else if (sFactoredAct == "+")
                            newActFactoring.Add(actF);
                        continue;
                    }

                    // For all other cases only factor the Act that matches the item.
                    if (sCurrentAct == sFactoredAct)
                    {
                        newActFactoring.Add(actF);
                    }
                }
            }

            _ret.ActFactoringItems = newActFactoring;
        }

        /// <summary>
        /// For each entry kept by FilterActivities, the homeowner adjustment or the market
        /// conditions value is replaced, depending on the item's Homeowner flag. nba = round(up ×
        /// factor − (up − ba), 2); e.g. up 100, ba 10 and factor 1.2 give 120 − 90 = 30.
        /// </summary>
        private void FactorActivities()
        {
            bool isHomeowner = _currentTrItem.Homeowner;
            TransferItemActivitiesDoc trIactDoc = _currentTrItem.ItemActivities;
            foreach (ActFactoring af in _ret.ActFactoringItems)
            {
                TransferItemActivityDoc trIactDocFact;
                trIactDoc.Get(af.Symbol, out trIactDocFact);

                // Need to recompute labor property if very new
                trIactDocFact.RecomputeLabBurForProjItemAct(EstData);

                // Get BU and calculate new BU
                double ba = isHomeowner ? trIactDocFact.HomeownerAdjustment : trIactDocFact.MarketConditions;

                // Get unit price and calculate new unit price
                double up = trIactDocFact.GetUnitPrice(true, isHomeowner, _currentTrItem.CreditItem, EstData.QuickLookup.UnitPriceDecPlaces);
                double nba = SysMath.Round(up * af.GetFactor() - (up - ba), 2);

                // Set the new BU based on the homeowner or contractor state of the current item.
                if (isHomeowner)
                    trIactDocFact.HomeownerAdjustment = nba;
                else
                    trIactDocFact.MarketConditions = nba;
            }
        }

        /// <summary>
        /// Works on a clone, so the preview never alters the copy that SaveChanges writes.
        /// </summary>
        private double GetPrice()
        {
            // The price calculation uses both TransferItemDoc and TransferItemActivityDoc objects.
            // Since the UI does not keep track of the activity factors applied to the item we
            // apply them to the new object.
            TransferItemDoc trDoc = _currentTrItem.Clone();

            // The pending repaired-by choice decides the homeowner state, and under DoNotChange
            // the item's own state is used.
            bool setToHomeowner = _ret.RepairedByOptionSelected == GlobalEstChangesReturn.RepairedByOption.Homeowner
                || (_ret.RepairedByOptionSelected == GlobalEstChangesReturn.RepairedByOption.DoNotChange && _currentTrItem.Homeowner == true);

            trDoc.SetRepairedByHomeowner( this.EstData.Xm8State, this.EstData, setToHomeowner, true );

            double price;
            // With factoring entries, the price is the sum of each matching activity's unit price
            // times its factor; e.g. 40 × 1.0 plus 60 × 1.5 gives 130. Without entries, it is the
            // clone's unit price for its own activity.
            if ( _ret.ActFactoringItems.Count > 0 )
            {
                price = 0;

                var trIactDocColl = trDoc.ItemActivities;
                var actfColl = _ret.ActFactoringItems;

                foreach ( ActFactoring af in actfColl )
                {
                    TransferItemActivityDoc trIactDoc;
                    trIactDocColl.Get( af.Symbol, out trIactDoc );

                    trIactDoc.RecomputeLabBurForProjItemAct( this.EstData );
                    price += trIactDoc.GetUnitPrice( true, setToHomeowner, trDoc.CreditItem,
                        this.EstData.QuickLookup.UnitPriceDecPlaces ) * af.GetFactor();
                }
            }
            else
            {
                price = trDoc.GetUnitPrice( trDoc.Act, this.Edpl.ED.QuickLookup.UnitPriceDecPlaces );
            }

            return price;
        }

        #endregion

        /// <summary>
        /// -1 means before the first item, the state ResetToBeforeBeginning restores.
        /// </summary>
        private int _currentItemIndex = -1;
        private GlobalEstChangesReturn _ret;
        /// <summary>
        /// Template cloned into _ret for each item; it is never reassigned.
        /// </summary>
        private readonly GlobalEstChangesReturn _origRet;
        /// <summary>
        /// Fixed once the constructor finishes; the cursor indexes into it.
        /// </summary>
        private readonly List<int> _itemIDs;
        private ItemDoc _currentItem;
        /// <summary>
        /// Working copy that the Make steps edit and SaveChanges writes back; it is replaced on
        /// each GotoNextItem.
        /// </summary>
        private TransferItemDoc _currentTrItem;
    }
}
