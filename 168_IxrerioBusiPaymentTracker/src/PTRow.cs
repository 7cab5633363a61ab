using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PaymentTracker
{
    /// <summary>
    /// View-model row for one item act in the payment tracker. Item, header and act documents are
    /// cached and reloaded from the project document on demand after Reset clears them; property
    /// changes on the act document are forwarded as row-level notifications.
    /// </summary>
    public class PTRow: INotifyPropertyChanged
    {
        public const string EMPTY_NOEDIT = "---";
        public const string EMPTY_EDIT = "?";
        protected int _id;
        protected int _itmID;
        protected int _hdrID;
        protected int _num;
        protected string _group;
        protected string _cat;
        protected string _itemCode;
        protected PTItemActDoc _ptAct;
        protected PTItemDoc _ptItm;
        protected PTHeaderDoc _ptHdr;
        protected PTInfo _ptInfo;
        protected ItemActIDList _itmIDs;
        protected ItemActIDList _hdrIDs;
        protected bool _selected;
        private readonly bool _isBraveBex;
        private readonly bool _receiptARCIncludesAllACV;
        private bool? _hdrDR;

        public bool HasImageNote
        {
            // Reads through NotesCollection, so the notes are loaded if they have not been read yet.
            get { return NotesCollection.Any(note => note.ItemDoc.Type == ItemType.Image); }
        }

        /// <summary>This is an enumerable, that returns a capped number of notes, to prevent the application from hanging for
        /// rows with too many notes (PR17877, PR18120).  The collection has a limit of 10 note results.
        /// If this collection has greater than 10 results, the enumerable will have 10 notes that are concatenated
        /// with a special note (cast as a QuickEntryNote) that appends about 'x' more notes.</summary>
        [NotNull]
        public IEnumerable<QuickEntryNote> LimitedNotesCollection
        {
            get
            {
                // Up to ten notes are returned as the live collection; above ten the caller gets a
                // new sequence of the first ten plus one summary note, so with 25 notes it yields
                // 11 entries.
                if (NotesCount <= 10)
                    return _notesCollection;

                return _notesCollection.Take(10)
                                       .Concat(new[] { new QuickEntryNote(RS.TRUNCATED_NOTES_LIST) });
            }
        }

        /// <summary>Attempts to get notes from cache.  If notes aren't in cache, load from ProjectDocument.</summary>
        [NotNull]
        public ObservableCollection<QuickEntryNote> NotesCollection
        {
            get
            {
                // Loaded once and then cached; later changes to the project's notes are not picked
                // up until the row is rebuilt.
                return _notesCollection ??
                       (_notesCollection = _ptInfo.GetNotesForItem(_ptItm.RefID));
            }
        }

        public int LineItemNumber
        {
            get { return (Item != null) ? Item.LineNumber : -1; }
        }

        public PTItemActDoc PTAct
        {
            get
            {
                // Lazily reloaded after Reset sets the cache to null. The reloaded act is
                // subscribed to _ptAct_PropertyChanged again, so notifications keep being forwarded.
                if (_ptAct == null)
                {
                    ((ProjectDoc)_ptInfo.EstData).Get(ID, out _ptAct);
                    if (_ptAct != null)
                        _ptAct.PropertyChanged += new PropertyChangedEventHandler(_ptAct_PropertyChanged);
                }
                return _ptAct;
            }
        }

        public int ID
        {
            get { return _id; }
        }
        public string IDStr
        {
            get { return ID.ToString(); }
        }
        public ItemActIDList ItmIDs
        {
            get { return _itmIDs; }
        }
        public ItemActIDList HdrIDs
        {
            get { return _hdrIDs; }
        }
        public int Num
        {
            get { return _num; }
        }
        
        public string Sup
        {
            get
            {
                // A supplement number of zero shows nothing; otherwise the supplement prefix is
                // followed by the number, for example prefix plus "2".
                return (PTAct.SupplementNum == 0) ? string.Empty : RS.PMT_TRACKER_SUP_CHAR + PTAct.SupplementNum;
            }
        }
        
        public string ItemCode
        {
            // The getter appends the act to the stored code, but the setter compares and stores
            // the value without it, so assigning back what the getter returned stores the code
            // with the act attached.
            get { return _itemCode + Act; }
            set 
            {
                if (value != _itemCode)
                {
                    _itemCode = value;
                    OnPropertyChanged("ItemCode");
                }
            }
        }
        
        public string Group
        {
            get { return _group; }
        }
        
        [NotNull]
        public string Cat
        { 
            get { return _cat; }
        }

        public virtual int ItemGroup
        {
            get { return PTAct.Order;  }            
        }

        public PTItemDoc Item
        {
            get 
            {
                if (_ptItm == null)
                    ((ProjectDoc)_ptInfo.EstData).Get(_itmID, out _ptItm);
                return _ptItm;
            }
        }

        public PTHeaderDoc Header
        {
            get
            {
                if (_ptHdr == null)
                    ((ProjectDoc)_ptInfo.EstData).Get(_hdrID, out _ptHdr);
                return _ptHdr;
            }
        }

        public string AdditionalCoverage
        {
            get
            {
                CoverageDoc topCov;
                int onCov = Item.CoverageID;

                // Only an additional coverage contributes a name; a missing coverage or an
                // ordinary one yields an empty string.
                if (((ProjectDoc)_ptInfo.EstData).Get(onCov, out topCov))
                {
                    if (topCov.IsAdditionalCoverage)
                        return ((BaseCoverageDoc)topCov).Name;            
                }
                return "";
            }
        }

        public string Desc
        {
            get
            {
                // The number prefix is only added when the item's line number is positive, yet the
                // printed number is the act's line number, not the item's.
                string sDesc = _ptInfo.GetTranslatedItemDesc(Item.ID, PTAct.Act, PTAct.IsPWI, false);
                if (Item.LineNumber > 0) //only add the number if its greater than 0. 0 is the default value, so it should have this number explicitly above 0
                    sDesc = PTAct.LineNumber + ". " + sDesc;
                return PTAct.IsDirectReplacement ? RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(sDesc) : sDesc;
            }
        }

        public string Notes
        {
            get
            { 
                return Item.Notes; 
            }
        }

        public int NotesCount
        {
            get 
            {
                return NotesCollection.Count;
            }
        }

        public int ReceiptImagesCount
        {
            get { return PTAct.ReceiptImagesCount; }
        }

        /// <summary>Returns tooltip string denoting the total quantity and the quantity replaced for an item act.</summary>
        public string ARCToolTipQty
        {
            get
            {
                double qtyrep = PTItemActDoc.GetQuantityReplaced(PTAct.Receipts);
                double qtyact = PTAct.Quantity;
                // Whole quantities are shown with no decimals and others with three, for example 4
                // against 2.375.
                string qtyFormat = PTAct.IsWholeQuantity() ? "n0" : "n3";

                return string.Format(RS.PMT_TRACKER_QTY_REPLACED(qtyrep.ToString(qtyFormat), qtyact.ToString(qtyFormat)));
            }
        }

        /// <summary>Returns tooltip string denoting total of all ACV (ACV of replaced items plus ACV of all unpurchased items in ARC).</summary>
        public string ARCToolTipACV
        {
            get
            { 
                var receipts = PTAct.Receipts;
                bool newQtyCalc = _ptInfo.PaymentTracker.NewQtyCalc;
                // The two quantity-calculation modes build the same figure in opposite directions.
                // The new mode adds the unpurchased ACV to the receipt ACV total when receipts
                // include all ACV. The old mode subtracts it from the line ACV when they do not.
                // Example: ACV 100 with 30 unpurchased gives 70 in the old mode without the
                // setting.
                double acv = newQtyCalc
                           ? PTAct.GetACVTotal(receipts) + (_receiptARCIncludesAllACV ? PTAct.GetACVOfUnpurchasedItems(receipts) : 0)
                           : PTAct.ACV - (_receiptARCIncludesAllACV ? 0 : PTAct.GetACVOfUnpurchasedItems(receipts));
                return SysMath.Round(acv, 2).ToString("c2");
            }
        }
        /// <summary>Returns tooltip string denoting total of all RCB (RCB of replaced items plus RCB of all unpurchased items in ARC).</summary>
        public string ARCToolTipRCB
        {
            get
            {
                return PTAct.GetRCBenefitsTotal(PTAct.Receipts).ToString("c2");
            }
        }
        /// <summary>Returns tooltip string denoting ARC, or, sum of all receipt totals (if using the item/header ARC, ARC-base, or ARC-tax results in the ARC total being ignored).</summary>
        public string ARCToolTipARC
        {
            get
            {
                var receipts = PTAct.Receipts;

                // When receipts include all ACV the tooltip shows the act's actual replacement
                // cost; otherwise it shows the sum of the allowed totals of the receipts.
                double arc = _receiptARCIncludesAllACV
                           ? PTAct.GetActualReplacementCost(receipts)  
                           : PTAct.GetTotalAllowedTotal(receipts);

                return arc.ToString("c2");
            }
        }
        public string ItemDesc
        {
            get
            {
                string sDesc = _ptInfo.GetTranslatedItemDesc(Item.ID, null, Item.IsPWI, false);
                if (Item.LineNumber > 0) //only add the number if its greater than 0. 0 is the default value, so it should have this number explicitly above 0
                    sDesc = Item.LineNumber + ". " + sDesc;
                return Item.IsDirectReplacement ? RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(sDesc) : sDesc;
            }
        }
        public string Act
        {
            get { return PTAct.Act; }
        }
        public double BaseAmount
        {
            get { return PTAct.BaseAmount; }
        }
        public double BSC
        {
            get { return PTAct.BSCAmount; }
        }
        public double AddOns
        {
            get { return PTAct.Addons; }
        }
        public double SalesTax
        {
            get { return PTAct.SalesTax; }
        }
        public double RepCost
        {
            get { return PTAct.ReplacementCost; }
        }
        public double RecDep
        {
            get { return PTAct.RecDepreciation; }
        }
        public double NonRecDep
        {
            get { return PTAct.NonRecDepreciation; }
        }
        public double ACV
        {
            get {return PTAct.ACV; }            
        }
        public double SalRetIns
        {
            get { return PTAct.SalvageInsured; }
        }
        public double AdjTot
        {
            get { return PTAct.AdjustedTotal; }
        }
        public double ActRepCost
        {
            get 
            {
                var itemAct = PTAct;

                // QuickEntry setting is false and both ReceiptARC and LineARC is non-zero (so we know we have receipts that were created)
                //   OR the QuickEntry setting is false and ReceiptARC is non-zero AND LineARC is zero (i.e. we have receipts, but we delete all receipts and try to view LineARC)
                if (!_receiptARCIncludesAllACV && itemAct.HasReceipts())
                    return PTItemActDoc.GetTotalReceiptsTotal(itemAct.Receipts);

                return itemAct.ARC; }
            set
            {
                double prevARC = PTAct.ARC;

                // The ARC can never drop below the ARC recorded at the last payment; entering 50
                // when the prior ARC is 80 stores 80.
                value = Math.Max (value, PriorARC); //PTRow stores the ARC - that is the only place to enforce prior ARC (PR16103) //only allow amounts >= prior arc

                // Zero is treated as "no ARC entered" only while nothing has been paid; once a
                // payment exists, zero is stored as a real amount.
                if (SysMath.CompareDoubles (value, 0.00d) == 0 && SysMath.CompareDoubles(Paid, 0.00d) == 0)
                {
                    PTAct.SetActualReplacementCostIsEmpty();
                }
                else
                {
                    if (SysMath.CompareDoubles(value, prevARC) != 0) //if PTAct.ARC != value, there must have been a cost override, change RC base SUCH THAT: ACV = RCBenefits + RCBase
                        PTAct.ARCBase = 0;
                    PTAct.ARC = value;
                }

                // Compared against the value after clamping, so an entry raised to the prior ARC
                // that equals the old ARC leaves the deferred override in place.
                if (SysMath.CompareDoubles(value, prevARC) != 0) //When ARC (LineRC) changes ACV (Av) if there was an existing Deferred Amount Payment Preference the overrided DAPP should be cleared for all automated scenarios (manual override is cleared from the DAPP dialog)
                    PTAct.ClearOverrideDeferredAmount();

                // Dependent properties whose values rest on the ARC are refreshed together so the
                // bound view stays consistent.
                OnPropertyChanged("ActRepCost");
                OnPropertyChanged("CanUseReceipts");
                OnPropertyChanged("Override");
                OnPropertyChanged("AllowedRC");
                OnPropertyChanged("RCLocked");
            }
        }
        public double PriorARC
        {
            get { return PTAct.ARCAtLastPayment;  }
        }

        public void ClearOverDef()
        {
            PTAct.ClearOverrideDeferredAmount();
        }

        public bool ARCLocked
        {
            get { return PTAct.ARCLocked; }
        }

        public virtual double ActRepCostMod
        {
            get 
            {
                var itemAct = PTAct;

                // QuickEntry setting is false and both ReceiptARC and LineARC is non-zero (so we know we have receipts that were created)
                //   OR the QuickEntry setting is false and ReceiptARC is non-zero AND LineARC is zero (i.e. we have receipts, but we delete all receipts and try to view LineARC)
                if (!_receiptARCIncludesAllACV && itemAct.HasReceipts())
                    return PTItemActDoc.GetTotalReceiptsTotal(itemAct.Receipts);
                // QuickEntry setting is true (so we don't need to check the LineARC)
                //   OR the QuickEntry setting is false but we don't have any receipts and LineARC is zero (so we should report that LineARC is empty)
                else if (itemAct.ActualReplacementCostIsEmpty && SysMath.CompareDoubles(RecDep, 0.00d) == 0 && _isBraveBex)
                    return PTAct.ReplacementCost; //BraveBex will use RC when recovery depreciation is 0.00

                return PTAct.ARC;
            }
        }                

        public virtual string ActRepCostStrInitEdHdr //avoids computing the string over and over again
        {            
            get
            {
                // An editable header with no ARC shows an empty edit box rather than a zero
                // amount.
                if (_ptInfo.IsModifiable(HdrIDs) && _ptInfo.IsARCEmpty(HdrIDs))
                    return string.Empty;
                else 
                    return _ptInfo.GetActualReplacementCost(HdrIDs).ToString(); 
            }
        }
        public virtual string ActRepCostStrInitEdItm //avoids computing the string over and over again
        {
            get
            {
                if (_ptInfo.IsModifiable(ItmIDs) && _ptInfo.IsARCEmpty(ItmIDs))
                    return string.Empty;
                else 
                    return _ptInfo.GetActualReplacementCost(ItmIDs).ToString(); 
            }
        }
        public virtual string ActRepCostStrInitEd //avoids computing the string over and over again
        {            
            get
            { 
                return !PTAct.ActualReplacementCostIsEmpty ? PTAct.ARC.ToString() : string.Empty; 
            }            
        }

        public virtual string ActRepCostStr
        {    
            get 
            {
                var itemAct = PTAct;

                // QuickEntry setting is false and both ReceiptARC and LineARC is non-zero (so we know we have receipts that were created)
                //   OR the QuickEntry setting is false and ReceiptARC is non-zero AND LineARC is zero (i.e. we have receipts, but we delete all receipts and try to view LineARC)
                if (!_receiptARCIncludesAllACV && itemAct.HasReceipts())
                {
                    double totalReceiptsTotal = PTItemActDoc.GetTotalReceiptsTotal(itemAct.Receipts);
                    return totalReceiptsTotal.ToString("c2");
                }
                // QuickEntry setting is true (so we don't need to check the LineARC)
                //   OR the QuickEntry setting is false but we don't have any receipts and LineARC is zero (so we should report that LineARC is empty)
                if (itemAct.ActualReplacementCostIsEmpty)
                {
                    if (SysMath.CompareDoubles(RecDep, 0.00d) == 0)
                    {
                        if (_isBraveBex)
                        {
                            double repCost = itemAct.ReplacementCost;
                            return repCost.ToString("c2"); //BraveBex will use RC when recovery depreciation is 0.00
                        }

                        return EMPTY_NOEDIT;
                    }
                    return EMPTY_EDIT;
                }
                double arc = itemAct.ARC;
                return arc.ToString("c2");
            }
            set 
            {
                // An empty string is ignored, so clearing the cell changes nothing. Unlike the
                // ActRepCost setter, this path does not enforce the prior ARC.
                if(value.Length > 0)
                {
                    // The previous value is the displayed ARC, which is the receipt total when
                    // receipts drive it, not necessarily the stored ARC.
                    double prevARC = ActRepCost;

                    double v;
                    // A failed parse leaves v at zero, which clears the ARC when nothing has been
                    // paid.
                    double.TryParse(value, out v);

                    if (SysMath.CompareDoubles(v, 0.00d) == 0 && SysMath.CompareDoubles(Paid, 0.00d) == 0)
                    {
                        PTAct.SetActualReplacementCostIsEmpty();
                    }
                    else
                    {
                        if (SysMath.CompareDoubles(v, prevARC) != 0d) //if PTAct.ARC != value, there must have been a cost override, change RC base SUCH THAT: ACV = RCBenefits + RCBase
                            PTAct.ARCBase = 0;
                        PTAct.ARC = v;
                    }
                    if (SysMath.CompareDoubles(v, prevARC) != 0d) //When ARC (LineRC) changes ACV (Av) if there was an existing Deferred Amount Payment Preference the overrided DAPP should be cleared for all automated scenarios (manual override is cleared from the DAPP dialog)
                        PTAct.ClearOverrideDeferredAmount();
                    OnPropertyChanged("ActRepCostStr");
                }
            }
        }
        public string ActRepCostStrItm //avoids computing the string over and over again
        {
            get
            {
                // A group that cannot be modified always shows EMPTY_NOEDIT, regardless of its
                // ARC.
                if (!_ptInfo.IsModifiable(ItmIDs))
                    return EMPTY_NOEDIT;
                else if (_ptInfo.IsARCEmpty(ItmIDs))
                {
                    if (!_ptInfo.HasRecoverable(ItmIDs))
                    {
                        //NOTE: The applications uses this ARC value as the replacement cost, if there is 0 recoverable depreciation
                        if (_isBraveBex)
                            return _ptInfo.GetReplacementCost(ItmIDs).ToString("c2"); //BraveBex will use RC when recovery depreciation is 0.00
                        return EMPTY_NOEDIT;
                    }
                    return EMPTY_EDIT;                    
                }
                else
                    return string.Empty;
            }
        }
        public string ActRepCostStrHdr //avoids computing the string over and over again
        {
            get
            {
                if (!_ptInfo.IsModifiable(HdrIDs))
                    return EMPTY_NOEDIT;
                else if (_ptInfo.IsARCEmpty(HdrIDs))
                {
                    if (!_ptInfo.HasRecoverable(HdrIDs))
                    {
                        //NOTE: The applications uses this ARC value as the replacement cost, if there is 0 recoverable depreciation
                        if (_isBraveBex)
                            return _ptInfo.GetReplacementCost(HdrIDs).ToString("c2"); //BraveBex will use RC when recovery depreciation is 0.00
                        return EMPTY_NOEDIT;
                    }
                    return EMPTY_EDIT;                    
                }
                else
                    return string.Empty;
            }
        }

        public bool ARCEmpty
        {
            get { return PTAct.ActualReplacementCostIsEmpty; }
        }
        
        public virtual string ARCBaseStr
        {
            get
            {                
                var itemAct = PTAct;

                // QuickEntry setting is false and both ReceiptARC and LineARC is non-zero (so we know we have receipts that were created)
                //   OR the QuickEntry setting is false and ReceiptARC is non-zero AND LineARC is zero (i.e. we have receipts, but we delete all receipts and try to view LineARC)
                if (!_receiptARCIncludesAllACV && itemAct.HasReceipts())
                {
                    double totalReceiptsBase = PTItemActDoc.GetTotalReceiptsBase(itemAct.Receipts);
                    return totalReceiptsBase.ToString("c2");
                }
                // QuickEntry setting is true (so we don't need to check the LineARC)
                //   OR the QuickEntry setting is false but we don't have any receipts and LineARC is zero (so we should report that LineARC is empty)
                if (itemAct.ActualReplacementCostIsEmpty)
                {
                    if (SysMath.CompareDoubles(RecDep, 0.00d) == 0)
                        return EMPTY_NOEDIT;
                    return EMPTY_EDIT;                    
                }
                // An ARC base of zero is shown as EMPTY_NOEDIT instead of a zero amount.
                if (SysMath.CompareDoubles(PTAct.ARCBase, 0.00d) == 0)
                    return EMPTY_NOEDIT;
                else
                {
                    double arcBase = itemAct.ARCBase;
                    return arcBase.ToString("c2");
                }
            }
            set
            {
                if (value.Length > 0)
                {
                    double prevARC = ARCBase;

                    double v;
                    double.TryParse(value, out v);

                    if (SysMath.CompareDoubles(v, 0.00d) == 0 && SysMath.CompareDoubles(Paid, 0.00d) == 0)
                    {
                        PTAct.SetActualReplacementCostIsEmpty();
                    }
                    else
                    {
                        if (SysMath.CompareDoubles(v, prevARC) != 0d) //if PTAct.ARC != value, there must have been a cost override, change RC base SUCH THAT: ACV = RCBenefits + RCBase
                            PTAct.ARCBase = 0;
                        PTAct.ARCBase = v;
                    }
                    if (SysMath.CompareDoubles(v, prevARC) != 0d) //When ARC (LineRC) changes ACV (Av) if there was an existing Deferred Amount Payment Preference the overrided DAPP should be cleared for all automated scenarios (manual override is cleared from the DAPP dialog)
                        PTAct.ClearOverrideDeferredAmount();
                    OnPropertyChanged("ARCBaseStr");
                }
            }
        }
        public string ARCBaseStrItm
        {
            get
            {
                if (!_ptInfo.IsModifiable(ItmIDs))
                    return string.Empty;
                else if (_ptInfo.IsARCEmpty(ItmIDs))
                {
                    if (!_ptInfo.HasRecoverable(ItmIDs))
                        return EMPTY_NOEDIT;
                    return EMPTY_EDIT;                    
                }
                else
                    return string.Empty;
            }
        }
        public string ARCBaseStrHdr //avoids computing the string over and over again
        {
            get
            {
                if (!_ptInfo.IsModifiable(HdrIDs))
                    return string.Empty;
                else if (_ptInfo.IsARCEmpty(HdrIDs))
                {
                    if (!_ptInfo.HasRecoverable(HdrIDs))
                        return EMPTY_NOEDIT;
                    return EMPTY_EDIT;                    
                }
                else
                    return string.Empty;
            }
        }
        public double ARCBase
        {
            get 
            {
                var itemAct = PTAct;

                // QuickEntry setting is false and both ReceiptARC and LineARC is non-zero (so we know we have receipts that were created)
                //   OR the QuickEntry setting is false and ReceiptARC is non-zero AND LineARC is zero (i.e. we have receipts, but we delete all receipts and try to view LineARC)
                if (!_receiptARCIncludesAllACV && itemAct.HasReceipts())
                    return PTItemActDoc.GetTotalReceiptsBase(itemAct.Receipts);
                // QuickEntry setting is true (so we don't need to check the LineARC)
                //   OR the QuickEntry setting is false but we don't have any receipts and LineARC is zero (so we should report that LineARC is empty)
                return itemAct.ARCBase; 
            }
            set
            {
                double prevBase = PTAct.ARCBase;

                // The base is clamped to the prior ARC, which is a whole-line amount, so a base
                // below the prior ARC is raised to it.
                value = Math.Max(value, PriorARC); //PTRow stores the ARC - that is the only place to enforce prior ARC (PR16103) //only allow amounts >= prior arc

                if (SysMath.CompareDoubles(value, 0.00d) == 0 && SysMath.CompareDoubles(Paid, 0.00d) == 0)
                {
                    PTAct.SetActualReplacementCostIsEmpty();
                }
                else
                    PTAct.ARCBase = value;

                if (SysMath.CompareDoubles(value, prevBase) != 0d) //When ARC (LineRC) changes ACV (Av) if there was an existing Deferred Amount Payment Preference the overrided DAPP should be cleared for all automated scenarios (manual override is cleared from the DAPP dialog)
                    PTAct.ClearOverrideDeferredAmount();

                OnPropertyChanged("ARCBase");
                OnPropertyChanged("CanUseReceipts");
            }
        }


        public double ARCTax
        {
            get 
            { 
                    return PTAct.ARCTax; 
            }
            set 
            { 
                PTAct.ARCTax = value;
                OnPropertyChanged("ARCTax");
                OnPropertyChanged("CanUseReceipts");
            }
        }
        public string ARCTaxStr
        {
            get {
                var itemAct = PTAct;

                // QuickEntry setting is false and both ReceiptARC and LineARC is non-zero (so we know we have receipts that were created)
                //   OR the QuickEntry setting is false and ReceiptARC is non-zero AND LineARC is zero (i.e. we have receipts, but we delete all receipts and try to view LineARC)
                if (!_receiptARCIncludesAllACV && itemAct.HasReceipts())
                {
                    double pctTax;
                    bool sameTax = PTItemActDoc.GetTotalReceiptsTaxPct(itemAct.Receipts, out pctTax);
                    if (sameTax)
                    {
                        // Receipts store the tax as a whole percent, while "p3" multiplies by 100,
                        // so 8.25 is scaled to 0.0825 to display 8.250 %.
                        pctTax *= 0.01;
                        return pctTax.ToString("p3");
                    }
                    // Receipts with differing tax rates show the multiple-values marker instead of
                    // a rate.
                    return MiscStrings.MULTString;
                }
                // QuickEntry setting is true (so we don't need to check the LineARC)
                //   OR the QuickEntry setting is false but we don't have any receipts and LineARC is zero (so we should report that LineARC is empty)
                return itemAct.ARCTax.ToString("p3"); 
            }            
            set 
            {
                double v;
                bool p = double.TryParse(value, out v);

                // The parsed text is stored without scaling back from a percent, unlike the
                // receipt path in the getter.
                if (p && PTAct.ARCTax != v)
                {
                    PTAct.ARCTax = v;
                    OnPropertyChanged("ARCTaxStr");
                }
            }
        }

        #region Row Selection and Function
        public bool Selected
        {
            // Selection is reported false for deleted, direct-replacement or already-grouped rows,
            // even if the backing flag is still set.
            get { return _selected && !(Deleted || IsDirectReplacement) && PTAct.GroupReceiptID < 0; }
            set 
            { 
                // A row with its own receipts ignores selection changes, because a row cannot have
                // both single and group receipts.
                if (_selected != value && CanBeInGroup)
                {
                    _selected = value;
                    OnPropertyChanged("Selected");
                    // Selection is also broadcast through the shared message hub so group-receipt
                    // controls can recount selected rows.
                    PaymentTrackerMessages.GetInstance().BoundDataChanged("Selected");
                    OnPropertyChanged("CanUseReceipts");
                }
            }
        }
        /// <summary>If an item has a receipt, it cannot have a group receipt</summary>
        public bool CanBeInGroup
        {
            get { return !HasReceipts; }
        }

        public bool Partial
        {
            get { return PTAct.IsPartial;  }
            set 
            { 
                if (PTAct.IsPartial != value)
                {
                    PTAct.IsPartial = value;
                    OnPropertyChanged("Partial");
                }
            }
        }

        public bool HdrPartial
        {
            get { return _ptInfo.IsPartialPayment(HdrIDs); }
            set { _ptInfo.SetPartialPayment(HdrIDs, value); OnPropertyChanged("HdrPartial"); }
        }

        public bool ItmPartial
        {
            get { return _ptInfo.IsPartialPayment(ItmIDs); }
            set { _ptInfo.SetPartialPayment(ItmIDs, value); OnPropertyChanged("ItmPartial"); }
        }

        public bool CanBePartial
        {
            get { return _ptInfo.CanBePartialPayment(ID); }
        }

        public bool CanBePartialItm
        {
            get { return _ptInfo.CanBePartialPayment(ItmIDs); }
        }

        public bool CanBePartialHdr
        {
            get { return _ptInfo.CanBePartialPayment(HdrIDs); }
        }
        #endregion

        #region Receipts
        public double EstTot
        {
            get { return PTAct.RCBEstimatedTotal; }
        }
        public double EstTotItm
        {
            get { return _ptInfo.GetRCBEstimatedTotal(ItmIDs); }
        }

        public double Paid
        {
            get { return PTAct.RCBPaid; }
        }
        public double EstRem
        {
            get { return PTAct.RCBEstimatedRemaining; }
        }
        public double EstRemItm
        {
            get { return _ptInfo.GetRCBEstimatedRemaining(ItmIDs); }
        }

        public double PendPay
        {
            get { return PTAct.RCBDeferredPayment; }
        }

        public double MinRC
        {
            get 
            {
                var actdoc = PTAct;
                // No minimum applies when the ARC does not exceed the ACV or the ACV is negative.
                if (SysMath.CompareDoubles(actdoc.ARC, actdoc.ACV) <= 0 || SysMath.CompareDoubles(actdoc.ACV, 0) < 0)
                    return 0;

                // Minimum RC is the smaller of ARC−ACV and RC−ACV, less what is already paid,
                // floored at zero and rounded to cents. Example: ARC 120, RC 110, ACV 80, paid 10
                // gives min(40,30)−10 = 20.
                return SysMath.Round(Math.Max(Math.Min(actdoc.ARC - actdoc.ACV, actdoc.ReplacementCost - actdoc.ACV) - actdoc.RCBPaid, 0), 2);
            }
        }
        public double MinRCItm
        {
            get
            {
                double arc = _ptInfo.GetActualReplacementCost(ItmIDs);
                double acv = _ptInfo.GetACV(ItmIDs);
                if (SysMath.CompareDoubles(arc, acv) <= 0 || SysMath.CompareDoubles(acv, 0) < 0)
                    return 0;

                return SysMath.Round(Math.Max(Math.Min(arc - acv, _ptInfo.GetReplacementCost(ItmIDs) - acv) - _ptInfo.GetRCBPaid(ItmIDs), 0), 2);
            }
        }

        public double MinRCHdr
        {
            get
            {
                double arc = _ptInfo.GetActualReplacementCost(HdrIDs);
                double acv = _ptInfo.GetACV(HdrIDs);
                if (SysMath.CompareDoubles(arc, acv) <= 0 || SysMath.CompareDoubles(acv, 0) < 0)
                    return 0;

                return SysMath.Round(Math.Max(Math.Min(arc - acv, _ptInfo.GetReplacementCost(HdrIDs) - acv) - _ptInfo.GetRCBPaid(HdrIDs), 0), 2);
            }
        }

        public double MaxRC
        {
            get { return _ptInfo.GetMaximumOverrideAmount(ID); }
        }
        public double MaxRCItem
        {
            get { return _ptInfo.GetMaximumOverrideAmount(ItmIDs); }
        }
        public double MaxRCHeader
        {
            get { return _ptInfo.GetMaximumOverrideAmount(HdrIDs); }
        }
        #endregion
        public bool Deleted
        {
            get { return PTAct.Deleted; }
        }
        public bool ItmDeleted
        {            
            get { return Item.Deleted; }
        }
        public bool HdrDeleted
        {            
            get { return Header.Deleted; }
        }


        public bool IsDirectReplacement
        {
            get { return PTAct.IsDirectReplacement; }
        }

        public bool IsDirectReplacementHdr
        {
            get  
            { 
                // Computed once and cached. Ids that fail to load are skipped, and an empty header
                // counts as all direct replacement.
                if(_hdrDR == null)
                {
                    _hdrDR = true; //if this header has any items in it which are not DR, then this will be false
                    foreach(int id in HdrIDs)
                    {
                        PTItemActDoc actDoc;
                        if(((ProjectDoc)_ptInfo.EstData).Get(id, out actDoc) && !actDoc.IsDirectReplacement)
                        {
                            _hdrDR = false;
                            break;
                        }
                    }
                }
                return _hdrDR.Value;                        
            }
        }
        
        public bool ModifiableItm
        {
            get { return _ptInfo.IsModifiable(ItmIDs); }
        }
        public bool ModifiableHdr
        {
            get { return _ptInfo.IsModifiable(HdrIDs); }
        }
        
        public bool CanChangeARC
        {
            get { return _ptInfo.CanARCBeSet(ID); }
        }
        public bool CanChangeARCIncludingGroupSelected
        {
            get { return CanChangeARC && PTAct.GroupReceiptID < 0 && !Selected && !Deleted && !IsDirectReplacement; }
        }
        public bool CanChangeARCIncludingGroupSelectedAndQtyReplacedIsGreaterThanZero
        {
            get 
            {
                //if we have no receipts - we should always be able to edit the ARC - even if the qty replaced is zero
                if (PTItemActDoc.GetQuantityReplaced(PTAct.Receipts) == 0)
                    return true;
                //if we do have receipts - only allow ARC to be changed when you could stop qty replaced from being > than zero
                else
                    return CanChangeARCIncludingGroupSelected; 
                
            }
        }

        public bool ReceiptARCIncludesAllACV
        {
            get { return _receiptARCIncludesAllACV; }
        }

        public bool CanChangeItmARC
        {
            get { return _ptInfo.CanARCBeSet(ItmIDs); }
        }
        public bool CanChangeHdrARC
        {
            get { return _ptInfo.CanARCBeSet(HdrIDs); }
        }

        #region Receipt Properties and Methods
        public bool HasReceipts
        {
            get { return PTAct.HasReceipts(); }
        }
        public PTReceiptsDoc Receipts
        {
            get { return PTAct.Receipts; }
            set
            { PTAct.Receipts = value; }
        }
        public double Quantity
        {
            get { return PTAct.Quantity; }
        }
        public PTItemActDoc ActDoc
        {
            get { return PTAct; }
        }
        public bool AnyReceiptAmountExceedsTotalAllowed()
        {
            foreach (PTReceiptDoc receipt in Receipts)
            {
                //assumption: receipt must be fully payable to direct a profile (e.g. can not switch profile)
                if (receipt.IsEditable &&
                       (receipt.ReceiptTotal > PTAct.GetTotalAllowed(receipt) || PTAct.GetTotalAllowedOverage(receipt) > 0.00d))
                    return true;
            }
            return false;
        }        
        
        public bool ExcessPayment
        {
            get { return _ptInfo.ExcessARC(ID); }            
        }
        public bool ExcessPaymentItm
        {
            get { return _ptInfo.ExcessARC(ItmIDs); }
        }
        public bool ExcessPaymentHdr
        {
            get { return _ptInfo.ExcessARC(HdrIDs); }
        }
        
        [NotNull]
        private ObservableCollection<QuickEntryNote> _notesCollection;
        #endregion


        public bool CanUseGroup
        {
            get { return PTAct.GroupReceiptID < 0 && ARCEmpty && !Deleted && !IsDirectReplacement && PTAct.Show(); }
        }
        public bool CanUseReceipts
        {
            // Rows with receipts can always use them; otherwise they need an editable, ungrouped,
            // unselected row with no ARC entered yet.
            get { return (Receipts.Count > 0) || (CanChangeARC && PTAct.GroupReceiptID < 0 && !Selected && ARCEmpty); }
        }
        public string Sublimit
        {
            get 
            {                
                string name = _ptInfo.EstData.GetSubCovName(Item.CoverageID, Item.SubCoverage);
                return ((Core.Interface.ITables.Translator)_ptInfo.EstData.Translator).CoverageDescToDisplay(name);
            }
        }
        public bool Highlight
        {
            get { return PTAct.Highlight; }
            set { if (PTAct.Highlight != value) {PTAct.Highlight = value; OnPropertyChanged("Highlight"); }}
        }

        public bool CanPayRC()
        {            
            return PTAct.IsPayRCBenefitsOptionAvailable;
        }

        public bool CanPayRCItm()
        {
            return _ptInfo.IsPayRCBenefitsOptionAvailable(ItmIDs);
        }
        public bool CanPayRCHdr()
        {
            return _ptInfo.IsPayRCBenefitsOptionAvailable(HdrIDs);
        }

        public bool PayRCBenefits()
        {
            if (CanPayRC())
            {
                // Selection is cleared first, so a row being paid is not kept in a pending group
                // receipt.
                Selected = false;
                return PTAct.PayRCBenefits();
            }
            return false;
        }

        public bool PayRCBenefitsItm()
        {
            if (CanPayRCItm())
            {
                // Group payments report success once the availability check passes, without a
                // result from the payment itself.
                _ptInfo.PayRCBenefits(ItmIDs);
                return true;
            }
            return false;
        }
        public bool PayRCBenefitsHdr()
        {
            if (CanPayRCHdr())
            {
                _ptInfo.PayRCBenefits(HdrIDs);
                return true;
            }
            return false;
        }

        public void RCOverride(double amt, string note, string overrideReason, string overrideReasonOther)
        {
            PTAct.OverrideDeferredAmount(amt, note, overrideReason, overrideReasonOther);
        }

        public void Reset()
        {
            // The act is unsubscribed only when it is loaded.
            if (_ptAct != null)
                _ptAct.PropertyChanged -= new PropertyChangedEventHandler(_ptAct_PropertyChanged);
            _ptAct = null;
            _ptItm = null;            
            _ptHdr = null;
        }

        public void InvalidateARC()
        {
            // Uses PTAct, so the act is reloaded if Reset has cleared it.
            PTAct.InvalidateARC();
        }

        public void SetActualReplacementCostIsEmpty()
        {
            PTAct.SetActualReplacementCostIsEmpty();
        }   

        /// <summary>
        /// The empty delegate lets OnPropertyChanged raise the event without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public void OnPropertyChanged([NotNull] string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));            
        }

        public PTRow(int num, string group, PTItemActDoc ptAct, PTItemDoc ptItm, PTHeaderDoc ptHdr, PTInfo ptInfo, ItemActIDList hdrIDs)
        {
            _num = num;
            _group = group;            
            _itemCode = Core.Data.Item.BuildCode(ptItm.Cat, ptItm.Sel);
            _cat = ptItm.Cat;
            _id = ptAct.ID;                        
            _itmID = ptItm.ID;
            _hdrID = ptHdr.ID;
            _ptAct = ptAct;
            _ptItm = ptItm;
            _ptHdr = ptHdr;
            _ptInfo = ptInfo;
            _hdrIDs = hdrIDs;
            // Item ids are resolved from the item document once; header ids are supplied by the
            // caller.
            _itmIDs = _ptInfo.GetItemActIDs(_ptItm);
            // Both settings are captured when the row is built; later changes to them are not seen
            // by this row.
            _isBraveBex = _ptInfo.IsBraveBex;
            _receiptARCIncludesAllACV = _ptInfo.ReceiptARCIncludesAllACV;

            _ptAct.PropertyChanged += new PropertyChangedEventHandler(_ptAct_PropertyChanged);
        }

        /// <summary>
        /// Maps act document property names to row property names, which differ for several fields.
        /// Names not listed here raise no notification.
        /// </summary>
        private void _ptAct_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Act": OnPropertyChanged("Desc"); break;
                case "ACV": OnPropertyChanged("ACV"); break;
                case "Addons": OnPropertyChanged("AddOns"); break;                
                case "AdjustedTotal": OnPropertyChanged("AdjTot"); break;
                // An ARC change affects every ARC display form and the minimum RC, so all of them
                // are refreshed.
                case "ARC": 
                    OnPropertyChanged("ActRepCost"); 
                    OnPropertyChanged("ActRepCostMod"); 
                    OnPropertyChanged("ActRepCostStrInitEd");
                    OnPropertyChanged("ActRepCostStr"); 
                    OnPropertyChanged("MinRC"); 
                    break;
                case "ARCBase": OnPropertyChanged("ARCBase"); break;
                case "ARCTax": OnPropertyChanged("ARCTax"); break;
                case "ARCToolTipACV": OnPropertyChanged("ARCToolTipACV"); break;
                case "ARCToolTipARC": OnPropertyChanged("ARCToolTipARC"); break;
                case "ARCToolTipQty": OnPropertyChanged("ARCToolTipQty"); break;
                case "ARCToolTipRCB": OnPropertyChanged("ARCToolTipRCB"); break;
                case "BaseAmount": OnPropertyChanged("BaseAmount"); break;
                case "BSCAmount": OnPropertyChanged("BSC"); break;
                case "CanBePartial": OnPropertyChanged("CanBePartial"); break;
                case "CanChangeARC": OnPropertyChanged("CanChangeARC"); break;
                case "CanChangeARCIncludingGroupSelectedAndQtyReplacedIsGreaterThanZero": OnPropertyChanged("CanChangeARCIncludingGroupSelectedAndQtyReplacedIsGreaterThanZero"); break;
                case "CanUseGroup": OnPropertyChanged("CanUseGroup"); break;
                case "CanUseReceipts": OnPropertyChanged("CanUseReceipts"); break;
                case "Deleted": OnPropertyChanged("Deleted"); OnPropertyChanged("Selected");  break;
                case "GroupReceiptID": OnPropertyChanged("Selected"); break;
                case "IsDirectReplacement": OnPropertyChanged("IsDirectReplacement"); OnPropertyChanged("Selected"); OnPropertyChanged("Desc"); break;
                case "IsPartial": OnPropertyChanged("Partial"); break;
                case "IsPWI": OnPropertyChanged("Desc"); break;
                case "NonRecDepreciation": OnPropertyChanged("NonRecDep"); break;
                case "Order": OnPropertyChanged("ItemGroup"); break;                
                case "Quantity": OnPropertyChanged("Quantity"); break;
                case "RCBDeferredPayment": OnPropertyChanged("PendPay"); break;
                case "RCBEstimatedRemaining": OnPropertyChanged("EstRem"); break;
                case "RCBEstimatedTotal": OnPropertyChanged("EstTot"); break;
                case "RCBPaid": OnPropertyChanged("Paid"); break;                
                case "RecDepreciation": OnPropertyChanged("RecDep"); break;
                case "ReceiptImagesCount": OnPropertyChanged("ReceiptImagesCount"); break;
                // A change to the receipts only refreshes ARCBase, even though several ARC
                // displays read from the receipts.
                case "Receipts": OnPropertyChanged("ARCBase"); break;
                case "ReplacementCost": OnPropertyChanged("RepCost"); break;
                case "SalesTax": OnPropertyChanged("SalesTax"); break;
                case "SalvageInsured": OnPropertyChanged("SalRetIns"); break;
                case "SupplementNum": OnPropertyChanged("Sup"); break;
            }
        }
    }
}
