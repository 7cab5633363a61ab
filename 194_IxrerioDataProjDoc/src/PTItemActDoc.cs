/*
 * Represents one act line of a payment-tracker item as an XML element and exposes its attributes
 * as typed properties. Most stored values are read lazily into nullable cache fields on first
 * access and are only refreshed by their own setters, by InvalidateARC, or by
 * ActualReplacementCostIsEmpty. Each setter writes to the element and raises PropertyChanged for
 * itself and for the derived values that read it. Derived amounts build on each other:
 * ReplacementCost feeds ACV, ACV and ARC feed the replacement-cost-benefit figures, and the
 * receipt calculations split ACV and benefits across the Receipts child element. A project-wide
 * switch read from the owning ProjectDoc chooses between two quantity formulas.
 */
using System;
using System.ComponentModel;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    public partial class PTItemActDoc : XactDoc, INotifyPropertyChanged
    {
        /// <summary>
        /// Element tag used by the parameterless and parent constructors and returned by EleTag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_ITEM_ACT");

        #region Member Variables

        /// <summary>
        /// One attribute tag per stored property; each name is looked up once through XMLTagStrings
        /// when the type is initialised.
        /// </summary>
        private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");
        private static readonly XMLTag ATTR_DELETED = XMLTagStrings.GetTag("deleted");
        private static readonly XMLTag ATTR_ORDER = XMLTagStrings.GetTag("order");
        private static readonly XMLTag ATTR_ADDED_ON_SUP = XMLTagStrings.GetTag("addedOnSup");
        private static readonly XMLTag ATTR_SUPPLEMENT_NUM = XMLTagStrings.GetTag("supplementNum");
        // pre 2.5.1.2
        private static readonly XMLTag ATTR_OLD_ITEM_ACT_ID = XMLTagStrings.GetTag("oldItemActID");
        /// <summary>
        /// Read only by LineNumberPre25_2; LineNumber does not use this attribute and takes its
        /// number from the parent item instead.
        /// </summary>
        private static readonly XMLTag ATTR_LIN_NUM_PRE25_2 = XMLTagStrings.GetTag("linNum");
        private static readonly XMLTag ATTR_BASE_AMT = XMLTagStrings.GetTag("baseAmt");
        private static readonly XMLTag ATTR_BSC_AMOUNT = XMLTagStrings.GetTag("bscAmt");
        private static readonly XMLTag ATTR_BSC_CODE = XMLTagStrings.GetTag("bscCode");
        private static readonly XMLTag ATTR_BASE_ADDONS = XMLTagStrings.GetTag("baseAddons");
        private static readonly XMLTag ATTR_BASE_SALES_TAX = XMLTagStrings.GetTag("baseSalesTax");
        private static readonly XMLTag ATTR_ADDONS_ON_BSC = XMLTagStrings.GetTag("addonsOnBSC");
        private static readonly XMLTag ATTR_SALES_TAX_ON_BSC = XMLTagStrings.GetTag("salesTaxOnBSC");
        private static readonly XMLTag ATTR_REC_DEPREC = XMLTagStrings.GetTag("recDeprec");
        private static readonly XMLTag ATTR_NON_REC_DEPREC = XMLTagStrings.GetTag("nonRecDeprec");
        private static readonly XMLTag ATTR_SALVAGE_INSURED = XMLTagStrings.GetTag("salvIns");
        private static readonly XMLTag ATTR_SALVAGE_OTHER = XMLTagStrings.GetTag("salvOther");
        /// <summary>
        /// Backs ARC, and its mere presence is what ActualReplacementCostIsEmpty tests, so removing
        /// it is how the ARC is marked as never entered.
        /// </summary>
        private static readonly XMLTag ATTR_ACTUAL_REPLACMENT = XMLTagStrings.GetTag("actualReplacement");
        private static readonly XMLTag ATTR_ARC_BASE = XMLTagStrings.GetTag("arcBase");
        private static readonly XMLTag ATTR_ARC_TAX = XMLTagStrings.GetTag("arcTax");
        private static readonly XMLTag ATTR_ARC_ADJ_BELOW_ACV = XMLTagStrings.GetTag("arcAdjBelowACV");
        private static readonly XMLTag ATTR_ARC_AT_LAST_PAY = XMLTagStrings.GetTag("arcAtLastPayment");
        private static readonly XMLTag ATTR_RCB_PAID = XMLTagStrings.GetTag("rcbPaid");
        private static readonly XMLTag ATTR_RCB_PREV_PAID = XMLTagStrings.GetTag("rcbPrevPaid");
        private static readonly XMLTag ATTR_RCB_DP_OVERWRITTEN = XMLTagStrings.GetTag("rcbDPOverwritten");
        private static readonly XMLTag ATTR_RCB_DEFERRED_PAYMENT = XMLTagStrings.GetTag("rcbDeferredPayment");
        private static readonly XMLTag ATTR_RCB_CURRENT_PAYMENT = XMLTagStrings.GetTag("rcbCurrentPayment");
        private static readonly XMLTag ATTR_RCB_DEFERRED_NOTE = XMLTagStrings.GetTag("rcbDeferredNote");
        private static readonly XMLTag ATTR_RCB_DEFERRED_OVERRIDE_REASON = XMLTagStrings.GetTag("rcbDeferredOverrideReason");
        private static readonly XMLTag ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER = XMLTagStrings.GetTag("rcbDeferredOverrideReasonOther");
        private static readonly XMLTag ATTR_PARTIAL = XMLTagStrings.GetTag("partial");
        private static readonly XMLTag ATTR_ARC_LOCKED = XMLTagStrings.GetTag("arcLocked");
        private static readonly XMLTag ATTR_ARC_OVER = XMLTagStrings.GetTag("arcOverride");
        private static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        private static readonly XMLTag ATTR_ACV_PAID = XMLTagStrings.GetTag("acvPaid");
        private static readonly XMLTag ATTR_ACV_AT_LAST_SUPPLEMENT = XMLTagStrings.GetTag("acvAtLastSupp");
        private static readonly XMLTag ATTR_SALVAGE_AT_LAST_SUPPLEMENT = XMLTagStrings.GetTag("salvageAtLasSupp");
        private static readonly XMLTag ATTR_RCV_AT_LAST_SUPPLEMENT = XMLTagStrings.GetTag("rcvAtLastSupp");
        private static readonly XMLTag ATTR_NRD_AT_LAST_SUPPLEMENT = XMLTagStrings.GetTag("nonRecDeprecAtLastSupp");
        private static readonly XMLTag ATTR_QTY_AT_LAST_SUPPLEMENT = XMLTagStrings.GetTag("qtyAtLastSupp");
        private static readonly XMLTag ATTR_SINGLE_LIMIT_WARNED = XMLTagStrings.GetTag("singleLimitWarned");
        /// <summary>
        /// When this attribute is absent, GroupReceiptID reports -1, and any negative value written
        /// through that property removes it.
        /// </summary>
        private static readonly XMLTag ATTR_GROUP_RECEIPT_ID = XMLTagStrings.GetTag("groupReceipt");
        private static readonly XMLTag ATTR_IS_PWI = XMLTagStrings.GetTag("isPWI");
        private static readonly XMLTag ATTR_DIRECT_REPLACEMENT = XMLTagStrings.GetTag("mRepl");
        private static readonly XMLTag ATTR_DR_AT_LAST_SUPPLEMENT = XMLTagStrings.GetTag("drAtLastSupp");
        private static readonly XMLTag ATTR_MOST_EXPENSIVE_UPGRADE = XMLTagStrings.GetTag("mostExpensiveUpgrade");
        private static readonly XMLTag ATTR_REPLACEMENT_COST_FOR_MOST_EXP_UPGRADE = XMLTagStrings.GetTag("replacementCostForMostExpUpgrade");
        private static readonly XMLTag ATTR_HIGHLIGHT = XMLTagStrings.GetTag("highlight");
        private static readonly XMLTag ATTR_COV_APPLY_TO = XMLTagStrings.GetTag("covApplyTo");
        private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
        private static readonly XMLTag ATTR_NOTES_COUNT = XMLTagStrings.GetTag("notesCount");
        #endregion

        /// <summary>
        /// Always reports TAG_NAME, including for instances built through the constructors that
        /// take an explicit tag.
        /// </summary>
        protected override XMLTag EleTag
        {
            get 
            { 
                return TAG_NAME;
            }
        }

        /// <summary>
        /// Prefix handed to ReadIDAttribute and WriteIDAttribute; the schema pattern on ID expects
        /// it followed by digits.
        /// </summary>
        private const string ID_PREFIX = "PT";
        

        #region Constructors
        /// <summary>
        /// Creates an element with the PT_ITEM_ACT tag and no parent.
        /// </summary>
        public PTItemActDoc() : base(TAG_NAME) { }

        /// <summary>
        /// Creates a PT_ITEM_ACT element under the given parent document.
        /// </summary>
        public PTItemActDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Builds this act from an existing act through the base constructor.
        /// </summary>
        public PTItemActDoc([NotNull] PTItemActDoc peer) : base(peer) { }

        /// <summary>
        /// Creates an element that uses a caller-chosen tag instead of TAG_NAME.
        /// </summary>
        public PTItemActDoc(XMLTag tag) : base(tag) { }

        /// <summary>
        /// Creates an element with a caller-chosen tag under the given parent.
        /// </summary>
        public PTItemActDoc([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) { }
        #endregion

        /// <summary>
        /// Binds a new PTItemDoc to this element's immediate parent and returns whether that
        /// succeeded; item is never null afterwards, which is why LineNumber and IsWholeQuantity
        /// use it without checking the result.
        /// </summary>
        public bool GetItem(out PTItemDoc item)
        {
            item = new PTItemDoc();
            return GetParent(item);
        }

        /// <summary>
        /// Binds a new PTHeaderDoc two levels up and accepts it only when that ancestor carries the
        /// header tag, so an act placed elsewhere in the tree yields false while header is still a
        /// non-null object.
        /// </summary>
        public bool GetHeader(out PTHeaderDoc header)
        {
            header = new PTHeaderDoc();
            if (!GetParent(header, 2) || (header.DocTag != PTHeaderDoc.TAG_NAME))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops the cached Receipts and History wrappers so the next access builds fresh ones from
        /// this element.
        /// </summary>
        protected override void DestroySubElements()
        {
            _receipts = null;
            _history = null;
        }

        /// <summary>
        /// Null until NewQtyCalc is first read; after that the project setting is never reread for
        /// this instance.
        /// </summary>
        private bool? _newQtyCalc;

        /// <summary>
        /// Reads the project's PaymentTracker setting through CustomData, so CustomData must be a
        /// ProjectDoc when GetACVTotal or GetActualReplacementCost runs; a null CustomData makes
        /// the member access throw, unlike DefaultRCBPayment which checks for null first.
        /// </summary>
        private bool NewQtyCalc
        {
            // Properties marked ExcludeFromSchema are computed or internal and are left out of the
            // generated schema; the other SchemaMethod attributes describe how each stored value
            // appears there.
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                if (!_newQtyCalc.HasValue)
                    _newQtyCalc = ((ProjectDoc)base.CustomData).PaymentTracker.NewQtyCalc;

                return _newQtyCalc.Value;
            }
        }

        #region Attributes

        [NotNull]
        public static string IDPrefix
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ID_PREFIX; }
        }

        [NotNull]
        public int ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,Pattern="PT[0-9]+",Use=SchemaUsage.required, RequiresReview=true)]
            get { return ReadIDAttribute(IDPrefix); }
            set { WriteIDAttribute(IDPrefix, value); }
        }

        /// <summary>
        /// Cache for Act; null means the attribute has not been read yet.
        /// </summary>
        private string _act;
        [NotNull]
        public string Act
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (_act == null)
                    _act = base.ReadString(ATTR_ACT);

                return _act;
            }
            set
            {
                // The test is against the cache, so assigning the value already cached writes
                // nothing and raises no event, while a never-read cache counts as different from
                // any non-null value.
                if (_act != value)
                {
                    _act = value;
                    Write(ATTR_ACT, value);
                    OnPropertyChanged("Act");
                }
            }
        }

        /// <summary>
        /// Cache for Deleted; only SetDeleted changes it after the first read.
        /// </summary>
        private bool? _deleted;

        /// <summary>
        /// Read-only here; the only way to change it in this class is SetDeleted, which can set it
        /// to true but never back to false.
        /// </summary>
        public bool Deleted
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_deleted.HasValue)
                    _deleted = base.ReadBool(ATTR_DELETED);

                return _deleted.Value;
            }
        }
        
        /// <summary>
        /// Read and written straight through to the element with no cache and no change event.
        /// </summary>
        public int AddedOnSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return base.ReadInt(ATTR_ADDED_ON_SUP); }
            set { Write(ATTR_ADDED_ON_SUP, value); }
        }
        
        /// <summary>
        /// Cache for SupplementNum, filled on first read or first assignment.
        /// </summary>
        private int? _supplementNum;

        public int SupplementNum
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_supplementNum.HasValue)
                    _supplementNum = base.ReadInt(ATTR_SUPPLEMENT_NUM);

                return _supplementNum.Value;
            }
            set
            {
                // An empty cache compares as different, so the first assignment always writes and
                // raises an event, even if the element already held that number.
                if ((_supplementNum != value) || (!_supplementNum.HasValue))
                {
                    _supplementNum = value;
                    Write(ATTR_SUPPLEMENT_NUM, value);
                    OnPropertyChanged("SupplementNum");
                }
            }
        }

        /// <summary>
        /// Cache for Order, filled on first read or first assignment.
        /// </summary>
        private int? _order;

        public int Order
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_order.HasValue)
                    _order = base.ReadInt(ATTR_ORDER);

                return _order.Value;
            }
            set
            {
                // Same rule as SupplementNum: unchanged values are skipped only once the cache
                // holds a value.
                if ((_order != value) || (!_order.HasValue))
                {
                    _order = value;
                    Write(ATTR_ORDER, value);
                    OnPropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// Plain passthrough to the element: no cache and no change event.
        /// </summary>
        public int OldItemActID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_OLD_ITEM_ACT_ID); }
            set { Write(ATTR_OLD_ITEM_ACT_ID, value); }
        }

        /// <summary>
        /// Plain passthrough for the older stored line number; it plays no part in LineNumber.
        /// </summary>
        public int LineNumberPre25_2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return base.ReadInt(ATTR_LIN_NUM_PRE25_2); }
            set { Write(ATTR_LIN_NUM_PRE25_2, value); }
        }

        /// <summary>
        /// Builds the display line number from the parent item rather than from any attribute of
        /// this act.
        /// </summary>
        public string LineNumber
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                PTItemDoc item;
                // The success flag is ignored; item is always an object, though its LineNumber may
                // be 0 when it is not bound.
                GetItem(out item);
                int lineNumber = item.LineNumber;

                // A zero line number means no number has been assigned, shown as an empty string.
                if (lineNumber == 0)
                    return "";

                string suffix = "";
                if (item.Count > 1)
                {
                    if (Act == "-")
                        suffix = "a";
                    else
                        suffix = "b";
                }

                return lineNumber.ToString("n0") + suffix;
            }
        }

        /// <summary>
        /// Marks the act deleted in both cache and element and raises change for Deleted and for
        /// the capability flags whose answers depend on it.
        /// </summary>
        public void SetDeleted()
        {
            _deleted = true;
            this.Write(ATTR_DELETED, true);

            // rev 102286 a deleted line can no longer be changed
            OnPropertyChanged("Deleted");
            OnPropertyChanged("CanChangeARC");
            OnPropertyChanged("CanUseReceipts");
            OnPropertyChanged("CanUseGroup");
        }

        /// <summary>
        /// True when the total replacement cost is non-zero; this uses plain != rather than
        /// SysMath.CompareDoubles, and IsPayRCBenefitsOptionAvailable depends on it.
        /// </summary>
        public bool Show()
        {
            return ReplacementCost != 0;
        }
        #endregion  //---  End of Attributes  ---


        #region  SubElements

        /// <summary>
        /// Wrapper for the receipts child element, created on first access and cleared by
        /// DestroySubElements.
        /// </summary>
        private PTReceiptsDoc _receipts;

        [NotNull]
        public PTReceiptsDoc Receipts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_receipts == null)
                {
                    // Built over this element, so HasReceipts, ReceiptImagesCount and the Can*
                    // flags all see the same receipt list.
                    _receipts = new PTReceiptsDoc(this);
                }

                return _receipts;
            }
            set
            {
                // Assigns the incoming receipts into the existing wrapper rather than replacing
                // the reference, so code holding the old Receipts object keeps seeing current
                // data.
                Receipts.Assign(value);
                // Receipts change whether HasReceipts is true, which alters DefaultRCBPayment and
                // everything built on it, so all those dependent names are raised here.
                OnPropertyChanged("Receipts");
                OnPropertyChanged("DefaultRCBPayment");
                OnPropertyChanged("RCBEstimatedRemaining");
                OnPropertyChanged("RCBDeferredPayment");
                OnPropertyChanged("CanChangeARC");
                OnPropertyChanged("CanUseReceipts");
                OnPropertyChanged("CanUseGroup");
                OnPropertyChanged("ReceiptImagesCount");
                OnPropertyChanged("ARCToolTipQty");
                OnPropertyChanged("ARCToolTipACV");
                OnPropertyChanged("ARCToolTipRCB");
                OnPropertyChanged("ARCToolTipARC");
                OnPropertyChanged("CanChangeARCIncludingGroupSelectedAndQtyReplacedIsGreaterThanZero");
            }
        }

        /// <summary>
        /// Wrapper for the history child element, created on first access and cleared by
        /// DestroySubElements.
        /// </summary>
        private PTHistoryDoc _history;

        [NotNull]
        public PTHistoryDoc History
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_history == null)
                {
                    _history = new PTHistoryDoc(this);
                }

                return _history;
            }
            set
            {
                // Copies into the existing or newly created wrapper; unlike Receipts it raises no
                // change event.
                History.Assign(value);
            }
        }
        #endregion  //---  End of SubElements  ---

        
        /// <summary>
        /// Cache for BaseAmount; BaseAmount is also the clamp bound used by both salvage getters.
        /// </summary>
        private double? _baseAmount;

        public double BaseAmount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_baseAmount.HasValue)
                    _baseAmount = ReadDouble(ATTR_BASE_AMT);

                return _baseAmount.Value;
            }
            set
            {
                // A new base amount changes ReplacementCost, ACV, the salvage clamp and every RCB
                // figure, so all of those names are raised together for bound views.
                if ((_baseAmount != value) || !_baseAmount.HasValue)
                {
                    _baseAmount = value;
                    Write(ATTR_BASE_AMT, value);
                    OnPropertyChanged("BaseAmount");
                    OnPropertyChanged("ReplacementCost");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Cache for BSCAmount, one of the four parts of ReplacementCost.
        /// </summary>
        private double? _bscAmount;

        public double BSCAmount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_bscAmount.HasValue)
                    _bscAmount = ReadDouble(ATTR_BSC_AMOUNT);

                return _bscAmount.Value;
            }
            set
            {
                // Same dependents as BaseAmount, because BSCAmount enters ReplacementCost the same
                // way.
                if ((_bscAmount != value) || !_bscAmount.HasValue)
                {
                    _bscAmount = value;
                    Write(ATTR_BSC_AMOUNT, value);
                    OnPropertyChanged("BSCAmount");
                    OnPropertyChanged("ReplacementCost");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }
        
        /// <summary>
        /// Plain passthrough: no cache and no change event.
        /// </summary>
        public string BSCCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_BSC_CODE);
            }
            set
            {
                Write(ATTR_BSC_CODE, value);
            }
        }

        /// <summary>
        /// Combined add-ons from the two cached parts; their setters raise this name rather than
        /// their own.
        /// </summary>
        public double Addons
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return BaseAddons + AddonsOnBSC; }
        }

        /// <summary>
        /// Combined sales tax from the two cached parts; their setters raise this name rather than
        /// their own.
        /// </summary>
        public double SalesTax
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return BaseSalesTax + SalesTaxOnBSC; }
        }

        /// <summary>
        /// Cache for BaseAddons, half of Addons.
        /// </summary>
        private double? _baseAddons;
        
        public double BaseAddons
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_baseAddons.HasValue)
                    _baseAddons = ReadDouble(ATTR_BASE_ADDONS);

                return _baseAddons.Value;
            }
            set
            {
                // Raises Addons and every value derived from ReplacementCost; no event carries the
                // BaseAddons name itself.
                if ((_baseAddons != value) || !_baseAddons.HasValue)
                {
                    _baseAddons = value;
                    Write(ATTR_BASE_ADDONS, value);
                    OnPropertyChanged("Addons");
                    OnPropertyChanged("ReplacementCost");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Cache for BaseSalesTax, half of SalesTax.
        /// </summary>
        private double? _baseSalesTax;
        
        public double BaseSalesTax
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_baseSalesTax.HasValue)
                    _baseSalesTax = ReadDouble(ATTR_BASE_SALES_TAX);

                return _baseSalesTax.Value;
            }
            set
            {
                // Raises SalesTax and every value derived from ReplacementCost.
                if ((_baseSalesTax != value) || !_baseSalesTax.HasValue)
                {
                    _baseSalesTax = value;
                    Write(ATTR_BASE_SALES_TAX, value);
                    OnPropertyChanged("SalesTax");
                    OnPropertyChanged("ReplacementCost");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Cache for AddonsOnBSC, the other half of Addons.
        /// </summary>
        private double? _addonsOnBSC;
        
        public double AddonsOnBSC
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_addonsOnBSC.HasValue)
                    _addonsOnBSC = ReadDouble(ATTR_ADDONS_ON_BSC);

                return _addonsOnBSC.Value;
            }
            set
            {
                // Mirrors BaseAddons: raises Addons and the downstream totals.
                if ((_addonsOnBSC != value) || !_addonsOnBSC.HasValue)
                {
                    _addonsOnBSC = value;
                    Write(ATTR_ADDONS_ON_BSC, value);
                    OnPropertyChanged("Addons");
                    OnPropertyChanged("ReplacementCost");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Cache for SalesTaxOnBSC, the other half of SalesTax.
        /// </summary>
        private double? _salesTaxOnBSC;
        
        public double SalesTaxOnBSC
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_salesTaxOnBSC.HasValue)
                    _salesTaxOnBSC = ReadDouble(ATTR_SALES_TAX_ON_BSC);

                return _salesTaxOnBSC.Value;
            }
            set
            {
                // Mirrors BaseSalesTax: raises SalesTax and the downstream totals.
                if ((_salesTaxOnBSC != value) || !_salesTaxOnBSC.HasValue)
                {
                    _salesTaxOnBSC = value;
                    Write(ATTR_SALES_TAX_ON_BSC, value);
                    OnPropertyChanged("SalesTax");
                    OnPropertyChanged("ReplacementCost");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Sum of all four cost parts. Example: base 100, BSC 10, add-ons 5, tax 8.5 gives 123.5.
        /// It can be negative when the parts are negative, which the salvage and payment formulas
        /// handle with mirrored branches.
        /// </summary>
        public double ReplacementCost
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return (BaseAmount + BSCAmount + Addons + SalesTax); }
        }

        /// <summary>
        /// Cache for recoverable depreciation, which is also RCBEstimatedTotal.
        /// </summary>
        private double? _recDepreciation;

        public double RecDepreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_recDepreciation.HasValue)
                    _recDepreciation = ReadDouble(ATTR_REC_DEPREC);

                return _recDepreciation.Value;
            }
            set
            {
                // Also raises RCBEstimatedTotal, because that property simply returns this value.
                if ((_recDepreciation != value) || !_recDepreciation.HasValue)
                {
                    _recDepreciation = value;
                    Write(ATTR_REC_DEPREC, value);
                    OnPropertyChanged("RecDepreciation");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("RCBEstimatedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Cache for non-recoverable depreciation, subtracted in ACV and in the RCB payment
        /// formulas.
        /// </summary>
        private double? _nonRecDepreciation;
        
        public double NonRecDepreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_nonRecDepreciation.HasValue)
                    _nonRecDepreciation = ReadDouble(ATTR_NON_REC_DEPREC);

                return _nonRecDepreciation.Value;
            }
            set
            {
                if ((_nonRecDepreciation != value) || !_nonRecDepreciation.HasValue)
                {
                    _nonRecDepreciation = value;
                    Write(ATTR_NON_REC_DEPREC, value);
                    OnPropertyChanged("NonRecDepreciation");
                    OnPropertyChanged("ACV");
                    OnPropertyChanged("SalvageInsured");
                    OnPropertyChanged("AdjustedTotal");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Both kinds of depreciation together, used only to derive ACV.
        /// </summary>
        public double Depreciation
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return (RecDepreciation + NonRecDepreciation);
            }
        }

        /// <summary>
        /// Replacement cost less all depreciation. Example: 123.5 minus 20 recoverable and 3.5
        /// non-recoverable gives 100.
        /// </summary>
        public double ACV
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get 
            { 
                return ReplacementCost - Depreciation; 
            }
        }

        /// <summary>
        /// Cache for the raw stored salvage; the getter clamps it on every read, so the element can
        /// hold a larger value than the one reported.
        /// </summary>
        private double? _salvageInsured;

        public double SalvageInsured
        {
            // rev 55045 ensure the salvage is always within bounds
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_salvageInsured.HasValue)
                    _salvageInsured = ReadDouble(ATTR_SALVAGE_INSURED);

                // The stored value is bounded by BaseAmount and by ACV on the side of zero that
                // BaseAmount lies on.
                double stored = _salvageInsured.Value;
                double original = BaseAmount;

                // Negative base amount (a credit line): the result can be no more negative than
                // either bound. Example base -50, ACV -40, stored -60 gives max(max(-50, -40),
                // -60) = -40.
                if (SysMath.CompareDoubles(original, 0) < 0)
                {
                    return Math.Max(Math.Max(original, Math.Min(ACV, 0)), stored);
                }

                // Otherwise the result can be no larger than either bound; a zero base therefore
                // caps it at 0. Example base 100, ACV 80, stored 90 gives 80. A stored value on
                // the other side of zero, such as -10 here, passes through unchanged.
                return Math.Min(Math.Min(original, Math.Max(ACV, 0)), stored);
            }
            set
            {
                // Stores the value unclamped and raises only SalvageInsured, even though
                // AdjustedTotal reads it.
                if ((_salvageInsured != value) || !_salvageInsured.HasValue)
                {
                    _salvageInsured = value;
                    Write(ATTR_SALVAGE_INSURED, value);
                    OnPropertyChanged("SalvageInsured");
                }
            }
        }

        /// <summary>
        /// Uncached and stored without any change event; it uses the same clamp as SalvageInsured,
        /// applied on read.
        /// </summary>
        public double SalvageOther
        {
            // rev 55045 ensure the salvage is always within bounds
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Read fresh from the element on every access, unlike SalvageInsured.
                double stored = ReadDouble(ATTR_SALVAGE_OTHER);

                double original = BaseAmount;
                
                if (SysMath.CompareDoubles(original, 0) < 0)
                {
                    return Math.Max(Math.Max(original, Math.Min(ACV, 0)), stored);
                }

                return Math.Min(Math.Min(original, Math.Max(ACV, 0)), stored);
            }
            set { Write(ATTR_SALVAGE_OTHER, value); }
        }

        /// <summary>
        /// Each half is clamped on its own, so with ACV 80 both can read 80 and this total 160.
        /// </summary>
        public double SalvageTotal
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return SalvageInsured + SalvageOther; }
        }

        /// <summary>
        /// Subtracts only the insured salvage; SalvageOther plays no part here. Example: ACV 100,
        /// insured salvage 20 gives 80.
        /// </summary>
        public double AdjustedTotal
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ACV - SalvageInsured; }
        }

        /// <summary>
        /// Cache for ARC; InvalidateARC and ActualReplacementCostIsEmpty clear it.
        /// </summary>
        private double? _arc;

        public double ARC
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_arc.HasValue)
                    _arc = ReadDouble(ATTR_ACTUAL_REPLACMENT);

                return _arc.Value;
            }
            set
            {
                // The change test reads the current ARC, which fills the cache first, and it also
                // passes whenever the attribute is absent, so assigning 0 to an empty ARC still
                // writes it and makes the ARC count as entered.
                if (SysMath.CompareDoubles(ARC, value) != 0 || ActualReplacementCostIsEmpty)
                {
                    // rev 93793

                    if (SysMath.CompareDoubles(value, 0) == 0 || SysMath.CompareDoubles(value, ACV) > 0)
                        ARCAdjustedBelowACV = false;
                    else
                        ARCAdjustedBelowACV = true;

                    _arc = value;
                    WriteEmptyIsSig(ATTR_ACTUAL_REPLACMENT, value);
                    // Any accepted change of ARC clears the stored single-limit warning flag.
                    SingleLimitWarned = false;
                  
                    OnPropertyChanged("ARC");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                    OnPropertyChanged("CanBePartial");
                }
            }
        }

        // rev 66674
        public double ARCBase
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_ARC_BASE);
            }
            set
            {
                // Recomputes ARC from the stored base and current tax rate, rounded to cents.
                // Example: base 100, tax 0.0825 gives 108.25. The assignment runs through the ARC
                // setter, so its change test and flag updates apply.
                if (SysMath.CompareDoubles(ARCBase, value) != 0)
                {
                    Write(ATTR_ARC_BASE, value);
                    ARC = SysMath.Round(ARCBase * (1 + ARCTax), 2);

                    OnPropertyChanged("ARCBase");
                }
            }
        }

        #region Special

        /// <summary>
        /// This is an optimization function that replaces a re-parse with a clearing of the variable.
        /// </summary>
        public void InvalidateARC()
        {
            _arc = null;
        }

        public double ARCTax
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_ARC_TAX);
            }
            set
            {
                // Values of 1 or more are taken as percentages and scaled down: 8.25 becomes
                // 0.0825, and exactly 1 becomes 0.01, so a rate of 100% cannot be stored through
                // this setter.
                if (SysMath.CompareDoubles(value, 1) >= 0)
                    value *= 0.01;

                Write(ATTR_ARC_TAX, value);

                // ARC is only rebuilt when a base has been entered, so setting the tax first
                // leaves ARC untouched until ARCBase is set; the event is raised on every
                // assignment, changed or not.
                if (AttributeExists(ATTR_ARC_BASE))
                    ARC = SysMath.Round(ARCBase * (1 + ARCTax), 2);

                OnPropertyChanged("ARCTax");
            }
        }
        #endregion      // End of Special

        // rev 55045 - ensure the ARC is never less than the ACV

        public double EffectiveARC
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // An ARC of zero means no ARC and yields 0; otherwise ARC is raised to at least
                // ACV. Example: ARC 90 with ACV 100 gives 100; ARC 120 gives 120.
                double arc = ARC;

                if (SysMath.CompareDoubles(arc, 0.0) == 0)
                    return 0;

                double acv = ACV;

                if (SysMath.CompareDoubles(arc, acv) >= 0)
                    return arc;

                return acv;
            }
        }

        /// <summary>
        /// Stored flag maintained by the ARC setter; no cache and no event.
        /// </summary>
        public bool ARCAdjustedBelowACV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_ARC_ADJ_BELOW_ACV);
            }
            set { Write(ATTR_ARC_ADJ_BELOW_ACV, value); }
        }
        
        /// <summary>
        /// Stored flag with no cache or event; IsOverrideDeferredOptionAvailable treats an
        /// overridden ARC as still open for overriding even when fully paid.
        /// </summary>
        public bool ARCOverridden
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_ARC_OVER);
            }
            set { Write(ATTR_ARC_OVER, value); }
        }

        /// <summary>
        /// Cache for ARCLocked, set by the RCBPaid setter as well as by direct assignment.
        /// </summary>
        private bool? _arcLocked;
        
        public bool ARCLocked
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_arcLocked.HasValue)
                    _arcLocked = ReadBool(ATTR_ARC_LOCKED);

                return _arcLocked.Value;
            }
            set
            {
                // Only the capability flags are raised, since locking changes what the user may
                // edit, not any amount.
                if ((_arcLocked != value) || !_arcLocked.HasValue)
                {
                    _arcLocked = value;
                    Write(ATTR_ARC_LOCKED, value);
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        /// <summary>
        /// Cache for the ARC recorded at the last payment.
        /// </summary>
        private double? _arcAtLastPayment;

        public double ARCAtLastPayment
        {
            // rev 45411: This value is used in case an item is partially paid and then the user changes the ARC, this allows
            // the RCB calculation to recognize that the user has paid more without the need for issuing a supplement.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_arcAtLastPayment.HasValue)
                    _arcAtLastPayment = ReadDouble(ATTR_ARC_AT_LAST_PAY);

                return _arcAtLastPayment.Value;
            }
            set
            {
                // Raises the remaining and deferred RCB values, both of which read this through
                // RCBEstimatedRemaining.
                if ((_arcAtLastPayment != value) || !_arcAtLastPayment.HasValue)
                {
                    _arcAtLastPayment = value;
                    Write(ATTR_ARC_AT_LAST_PAY, value);
                    OnPropertyChanged("ARCAtLastPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                }
            }
        }

        /// <summary>
        /// The estimated benefit total is the recoverable depreciation itself, so RecDepreciation's
        /// setter raises this name too.
        /// </summary>
        public double RCBEstimatedTotal
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return RecDepreciation; }
        }

        /// <summary>
        /// Cache for the benefit amount paid so far.
        /// </summary>
        private double? _rcbPaid;
       
        public double RCBPaid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_rcbPaid.HasValue)
                    _rcbPaid = ReadDouble(ATTR_RCB_PAID);

                return _rcbPaid.Value;
            }
            set
            {
                if ((_rcbPaid != value) || !_rcbPaid.HasValue)
                {
                    _rcbPaid = value;
                    Write(ATTR_RCB_PAID, value);

                    // task 51149 see RCBEstimatedRemaining for explanation
                    if (value == 0)
                        ARCLocked = false;
                    else if (!IsPartial)
                        ARCLocked = true;

                    OnPropertyChanged("RCBPaid");
                    OnPropertyChanged("DefaultRCBPayment");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                }
            }
        }

        /// <summary>
        /// Plain passthrough with no cache or event.
        /// </summary>
        public double RCBPreviouslyPaid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_RCB_PREV_PAID); }
            set { Write(ATTR_RCB_PREV_PAID, value); }
        }

        public double RCBEstimatedRemaining
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Read once so the same paid amount is used in both the early exit and the final
                // formula.
                double rcbPaid = RCBPaid;

                // rev 57824
                if (!IsPartial)
                {
                    // rev 51149: When the user clears a partial only payment we want all RC payment benefits available to be paid. The
                    // user must then explicity set the amount.
                    if (SysMath.CompareDoubles(rcbPaid, 0) != 0 || SysMath.CompareDoubles(ARC, 0) > 0 || 
                        SysMath.CompareDoubles(ARCAtLastPayment, 0) != 0)
                    {
                        return 0;
                    }
                }

                // Otherwise the remainder is the estimated total less what is paid and what the
                // default payment would pay, floored at 0. Example: total 30, paid 0, default 0
                // gives 30; a partial act with 10 paid gives 20.
                return Math.Max(0, RCBEstimatedTotal - rcbPaid - DefaultRCBPayment);
            }
        }

        // rev 57055: We want to store the amount that the system calculates as the default.  If the user doesn't
        // do anything with the payment spinner then this is the amount we will write out (so that we only write
        // it out once).  This value will be preserved across the lifespan of the claim unless the user explicitly
        // changes the payment.

        public bool RCBDeferredPaymentOverwritten
        {
            // Set only through OverrideDeferredAmount and cleared through
            // ClearOverrideDeferredAmount.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_RCB_DP_OVERWRITTEN); }
        }

        public double RCBDeferredPayment
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // With an override, the stored amount is returned as written; without one, the
                // live DefaultRCBPayment, so the value moves with every amount it depends on.
                return RCBDeferredPaymentOverwritten ? ReadDouble(ATTR_RCB_DEFERRED_PAYMENT) : DefaultRCBPayment;
            }
        }

        public double MaxRCBPaymentPossible
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // A direct replacement never carries a payable benefit.
                if (IsDirectReplacement)		// rev 103693
                    return 0;

                // task 51048
                return Math.Max(Math.Max(Math.Max(ACV, 0) + RCBEstimatedTotal, ARC - NonRecDepreciation), 0);
            }
        }

        public double DefaultRCBPayment
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Direct replacement again yields no default payment.
                if (IsDirectReplacement)		// rev 103693
                    return 0;

                bool cfgPayActualRepCost = false;
                // Without project data the pay-actual-replacement-cost setting counts as off.
                if (CustomData != null)
                {
                    cfgPayActualRepCost = ((ProjectDoc)CustomData).PaymentTracker.PayActRepCost;
                }
                double repCost = ReplacementCost;
                double dcb = ARC;

                // With that setting or with receipts, and no non-recoverable depreciation, the
                // full ARC is the basis; otherwise ARC is capped by replacement cost, from above
                // when replacement cost is positive and from below when it is negative.
                double defaultPayment = (cfgPayActualRepCost || HasReceipts()) && SysMath.CompareDoubles(NonRecDepreciation, 0) == 0
                                            ? dcb 
                                            : SysMath.CompareDoubles(repCost, 0) >= 0 ? Math.Min(dcb, repCost) : Math.Max(dcb, repCost);

                // The basis less depreciation, ACV and what is already paid, floored at zero on
                // the basis's own side. Example: RC 130, ARC 120, non-recoverable 5, ACV 100, paid
                // 0: the basis is 120 and the result max(120 - 5 - 100 - 0, 0) = 15.
                if (SysMath.CompareDoubles(defaultPayment, 0) < 0)
                    return Math.Min(defaultPayment - NonRecDepreciation - Math.Min(ACV, 0) - RCBPaid, 0);
                else
                    return Math.Max(defaultPayment - NonRecDepreciation - Math.Max(ACV, 0) - RCBPaid, 0);
            }
        }

        public double RCBCurrentPayment
        {
            // Plain passthrough for the payment being made now.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_RCB_CURRENT_PAYMENT); }
            set { Write(ATTR_RCB_CURRENT_PAYMENT, value); }
        }

        public string RCBDeferredNote
        {
            // Running note built up by OverrideDeferredAmount; read-only here.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_RCB_DEFERRED_NOTE); }
        }

        public string RCBDeferredOverrideReason
        {
            // Last non-empty reason given to OverrideDeferredAmount.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_RCB_DEFERRED_OVERRIDE_REASON); }
        }

        public string RCBDeferredOverrideReasonOther
        {
            // Last non-empty free-text reason given to OverrideDeferredAmount.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER); }
        }

        /// <summary>
        /// Cache for the partial flag.
        /// </summary>
        private bool? _isPartial;

        /// <summary>
        /// Partial acts keep RCBEstimatedRemaining open after a payment and stop RCBPaid from
        /// locking the ARC.
        /// </summary>
        public bool IsPartial
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_isPartial.HasValue)
                    _isPartial = ReadBool(ATTR_PARTIAL);
                
                return _isPartial.Value;
            }
            set
            {
                if ((_isPartial != value) || !_isPartial.HasValue)
                {
                    _isPartial = value;
                    Write(ATTR_PARTIAL, value);
                    OnPropertyChanged("IsPartial");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                }
            }
        }

        public double Quantity
        {
            // Uncached and may be fractional; it is the divisor in the per-item methods.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_QTY); }
            set
            {
                // Raises only Quantity and its tooltip, though the per-item and receipt figures
                // also read it.
                Write(ATTR_QTY, value);
                OnPropertyChanged("Quantity");
                OnPropertyChanged("ARCToolTipQty");
            }
        }

        public bool ACVPaid
        {
            // Plain stored flag with no cache or event.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_ACV_PAID); }
            set { Write(ATTR_ACV_PAID, value); }
        }

        /// <summary>
        /// This and the following snapshot attributes are read and written straight through, with
        /// no cache, no events, and no use in this class's own formulas.
        /// </summary>
        public double ACVAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_ACV_AT_LAST_SUPPLEMENT); }
            set { Write(ATTR_ACV_AT_LAST_SUPPLEMENT, value); }
        }

        public double SalvageAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_SALVAGE_AT_LAST_SUPPLEMENT); }
            set { Write(ATTR_SALVAGE_AT_LAST_SUPPLEMENT, value); }
        }
        
        public double RCVAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_RCV_AT_LAST_SUPPLEMENT); }
            set { Write(ATTR_RCV_AT_LAST_SUPPLEMENT, value); }
        }

        public double NRDAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_NRD_AT_LAST_SUPPLEMENT); }
            set { Write(ATTR_NRD_AT_LAST_SUPPLEMENT, value); }
        }

        public bool DRAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_DR_AT_LAST_SUPPLEMENT); }
            set { Write(ATTR_DR_AT_LAST_SUPPLEMENT, value); }
        }

        public double QtyAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_QTY_AT_LAST_SUPPLEMENT); }
            set { Write(ATTR_QTY_AT_LAST_SUPPLEMENT, value); }
        }

        /// <summary>
        /// Cleared by every accepted ARC change.
        /// </summary>
        public bool SingleLimitWarned
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_SINGLE_LIMIT_WARNED); }
            set { Write(ATTR_SINGLE_LIMIT_WARNED, value); }
        }

        public int GroupReceiptID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // An absent attribute reads as -1, which is the only way to tell "no group" from
                // group 0.
                if (AttributeExists(ATTR_GROUP_RECEIPT_ID))
                    return ReadInt(ATTR_GROUP_RECEIPT_ID);

                // If it doesn't exist, default -1.
                return -1;
            }
            set
            {
                // Any negative value removes the attribute, so -1 round-trips as absent; events
                // are raised even when nothing changed.
                if (value < 0)
                    RemoveAttribute(ATTR_GROUP_RECEIPT_ID);
                else
                    Write(ATTR_GROUP_RECEIPT_ID, value);

                OnPropertyChanged("GroupReceiptID");
                OnPropertyChanged("CanUseReceipts");
                OnPropertyChanged("CanUseGroup");
            }
        }

        /// <summary>
        /// Cache for the flag that switches the most-expensive-upgrade values between ACV and
        /// recoverable depreciation.
        /// </summary>
        private bool? _isPWI;

        public bool IsPWI
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_isPWI.HasValue)
                    _isPWI = ReadBool(ATTR_IS_PWI);

                return _isPWI.Value;
            }
            set
            {
                if ((_isPWI != value) || !_isPWI.HasValue)
                {
                    _isPWI = value;
                    Write(ATTR_IS_PWI, value);
                    OnPropertyChanged("IsPWI");
                }
            }
        }

        /// <summary>
        /// Cache for the direct-replacement flag.
        /// </summary>
        private bool? _isDirectReplacement;

        /// <summary>
        /// When true, MaxRCBPaymentPossible and DefaultRCBPayment are 0 and both override options
        /// are unavailable.
        /// </summary>
        public bool IsDirectReplacement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                if (!_isDirectReplacement.HasValue)
                    _isDirectReplacement = ReadBool(ATTR_DIRECT_REPLACEMENT);

                return _isDirectReplacement.Value;
            }
            set
            {
                if ((_isDirectReplacement != value) || !_isDirectReplacement.HasValue)
                {
                    _isDirectReplacement = value;

                    Write(ATTR_DIRECT_REPLACEMENT, value);
                    OnPropertyChanged("IsDirectReplacement");
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("CanChangeARC");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");
                }
            }
        }

        public void OverrideDeferredAmount(double amount, string note, string overrideReason, string overrideReasonOther)
        {
            // The flag and amount are written on every call, while the reasons and note are
            // written only when given, so an earlier reason stays when a later call passes an
            // empty one.
            Write(ATTR_RCB_DP_OVERWRITTEN, true);
            Write(ATTR_RCB_DEFERRED_PAYMENT, amount);

            if (!string.IsNullOrEmpty(overrideReason)) 
            {
                Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON, overrideReason);
            }

            if (!string.IsNullOrEmpty(overrideReasonOther))
            {
                Write(ATTR_RCB_DEFERRED_OVERRIDE_REASON_OTHER, overrideReasonOther);
            }
            
            if (!string.IsNullOrEmpty(note)) 
            {
                // New notes are appended under a dashed separator line rather than replacing the
                // old text. Example: existing "first" plus "second" becomes "first", the
                // separator, then "second" on separate lines.
                string newNote = RCBDeferredNote;
                if (newNote.Length > 0)
                {
                    newNote += "\n-------------------------\n";
                }
                newNote += note;

                Write(ATTR_RCB_DEFERRED_NOTE, newNote);
            }

            // Only RCBDeferredPayment is raised, although the note and reason properties changed
            // too.
            OnPropertyChanged("RCBDeferredPayment");
        }

        public void ClearOverrideDeferredAmount()
        {
            // Only the flag is cleared; the stored amount, note and reasons stay in the element,
            // and the next override overwrites the amount.
            Write(ATTR_RCB_DP_OVERWRITTEN, false);
            OnPropertyChanged("RCBDeferredPayment");
        }

        public bool ActualReplacementCostIsEmpty
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get 
            {
                // BUG #764 we should just check if the ARC exists(and not bother about it's value)
                return !AttributeExists(ATTR_ACTUAL_REPLACMENT);
            }
            set
            {
                // Assigning false does nothing; assigning true removes ARC and ARCBase, but leaves
                // ARCTax, ARCAdjustedBelowACV and the ARC lock as they were.
                if (value)
                {
                    // The cache must be cleared together with the attribute, or ARC would go on
                    // returning the removed value.
                    _arc = null;
                    RemoveAttribute(ATTR_ACTUAL_REPLACMENT);
                    RemoveAttribute(ATTR_ARC_BASE);
                    OnPropertyChanged("ActualReplacementCostIsEmpty");
                    OnPropertyChanged("ARC");
                    OnPropertyChanged("ARCBase");
                    //rev 93029
                    OnPropertyChanged("RCBEstimatedRemaining");
                    OnPropertyChanged("RCBDeferredPayment");
                    OnPropertyChanged("IsPayRCBenefitsOptionAvailable");
                    OnPropertyChanged("CanUseReceipts");
                    OnPropertyChanged("CanUseGroup");

                }
            }
        }

        /// <summary>
        /// Cache for the highlight flag; an absent attribute reads as false.
        /// </summary>
        private bool? _highlight;

        public bool Highlight
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, Documentation = "ADDED:11-29-12 jqp rev 114844")]
            get
            {
                if (!_highlight.HasValue)
                    _highlight = ReadBool(ATTR_HIGHLIGHT);   // Default False

                return _highlight.Value;
            }
            set
            {
                if ((_highlight != value) || !_highlight.HasValue)
                {
                    _highlight = value;
                    Write(ATTR_HIGHLIGHT, value);
                    OnPropertyChanged("Highlight");
                }
            }
        }

        /// <summary>
        /// Cache for CovApplyTo, filled on first read or assignment.
        /// </summary>
        private CovApplyTo? _covApplyTo = null;

        public CovApplyTo CovApplyTo
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, Documentation = "ADDED:12-17-12 jqp rev 115906")]
            get
            {
                if (!_covApplyTo.HasValue)
                    _covApplyTo = (CovApplyTo)ReadInt(ATTR_COV_APPLY_TO);

                return _covApplyTo.Value;
            }
            set
            {
                if((_covApplyTo != value) || !_covApplyTo.HasValue)
                {
                    _covApplyTo = value;
                    // Stored as the enum's integer value.
                    Write(ATTR_COV_APPLY_TO, (int)value);
                    OnPropertyChanged("CovApplyTo");
                }
            }
        }

        public string Notes
        {
            // Plain passthrough; the setter raises only Notes.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_NOTES); }
            set
            {
                Write(ATTR_NOTES, value);
                OnPropertyChanged("Notes");
            }
        }

        [NotNull]
        public int NotesCount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_NOTES_COUNT); }
            set
            {
                // Written through WriteEmptyIsSig rather than Write, the same call ARC uses.
                WriteEmptyIsSig(ATTR_NOTES_COUNT, value);
                OnPropertyChanged("NotesCount");
            }
        }

        public bool NotesCountExists
        {
            // Tells whether the count attribute is present at all, which the NotesCount getter
            // alone cannot show.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return AttributeExists(ATTR_NOTES_COUNT); }
        }

        public bool MostExpensiveUpgradeItem 
        {
            // Flag that switches the three Modified properties to the stored upgrade amount.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_MOST_EXPENSIVE_UPGRADE); }
            set { Write(ATTR_MOST_EXPENSIVE_UPGRADE, value); }
        }

        public double ModifiedReplacementCostForMostExpensiveUpgradeItem
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Unknown, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Unflagged acts report their ordinary replacement cost; flagged ones report the
                // stored amount.
                if (!MostExpensiveUpgradeItem)
                    return ReplacementCost;

                return ReadDouble(ATTR_REPLACEMENT_COST_FOR_MOST_EXP_UPGRADE);
            }
            set
            {
                Write(ATTR_REPLACEMENT_COST_FOR_MOST_EXP_UPGRADE, value);
            }
        }

        public double ModifiedACVForMostExpensiveUpgradeItem
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // For a flagged act that is not PWI, the stored upgrade amount stands in for ACV.
                if (!MostExpensiveUpgradeItem || IsPWI)
                    return ACV;

                return ModifiedReplacementCostForMostExpensiveUpgradeItem;
            }
        }

        public double ModifiedRecDepreciationForMostExpensiveUpgradeItem
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // For a flagged PWI act, the stored upgrade amount stands in for recoverable
                // depreciation instead, so each flagged act redirects the amount to exactly one of
                // the two.
                if (!MostExpensiveUpgradeItem || !IsPWI)
                    return RecDepreciation;

                return ModifiedReplacementCostForMostExpensiveUpgradeItem;
            }
        }

        /// <summary> Gets a data piece from this act item. </summary>
        /// <param name="dp"> The type of data to retrieve </param>
        /// <returns> the requested data piece </returns>
        internal double GetDataPiece(PTDataPiece dp)
        {
            // Each value is computed live on the call, so a data piece always reflects current
            // cached and stored values.
            switch (dp)
            {
                case PTDataPiece.BaseAmount:
                    return BaseAmount;
                case PTDataPiece.BSC:
                    return BSCAmount;
                case PTDataPiece.Addons:
                    return Addons;
                case PTDataPiece.SalesTax:
                    return SalesTax;
                case PTDataPiece.ReplacementCost:
                    return ReplacementCost;
                case PTDataPiece.RecoverableDepreciation:
                    return RecDepreciation;
                case PTDataPiece.NonRecoverableDepreciation:
                    return NonRecDepreciation;
                case PTDataPiece.Depreciation:
                    return Depreciation;
                case PTDataPiece.ACV:
                    return ACV;
                case PTDataPiece.SalvageInsured:
                    return SalvageInsured;
                case PTDataPiece.SalvageOther:
                    return SalvageOther;
                case PTDataPiece.SalvageTotal:
                    return SalvageTotal;
                case PTDataPiece.AdjustedTotal:
                    return AdjustedTotal;
                case PTDataPiece.ARC:
                    return ARC;
                case PTDataPiece.EffectiveARC:
                    return EffectiveARC;
                case PTDataPiece.RCBEstimatedTotal:
                    return RCBEstimatedTotal;
                case PTDataPiece.RCBPaid:
                    return RCBPaid;
                case PTDataPiece.RCBPreviouslyPaid:
                    return RCBPreviouslyPaid;
                case PTDataPiece.RCBEstimatedRemaining:
                    return RCBEstimatedRemaining;
                case PTDataPiece.RCBDeferredPayment:
                    return RCBDeferredPayment;
                case PTDataPiece.RCBCurrentPayment:
                    return RCBCurrentPayment;
            }
            // Any PTDataPiece not listed above, including one added later, throws rather than
            // returning a default.
            throw new Exception("Unknown data piece");
        }
        
        

        #region Functions

        public void SetActualReplacementCostIsEmpty()
        {
            // The ARC is only cleared when nothing has been paid and no ARC was recorded at a
            // payment; both tests are exact comparisons with 0.
            if (RCBPaid == 0 && ARCAtLastPayment == 0)
                ActualReplacementCostIsEmpty = true;
        }

        public void BackoutRCBPayment(double amt)
        {
            // Goes through the RCBPaid setter, so backing out to exactly 0 also unlocks the ARC.
            RCBPaid -= amt;
            
            //rev 57824 
            if (RCBDeferredPaymentOverwritten)
            {
                // An overridden deferred amount grows by what was backed out. Example: paid 50,
                // deferred 20, backing out 30 leaves paid 20 and deferred 50.
                Write(ATTR_RCB_DEFERRED_PAYMENT, amt + ReadDouble(ATTR_RCB_DEFERRED_PAYMENT));
                OnPropertyChanged("RCBDeferredPayment");
            }
        }

        public bool ExcessARC()
        {
            // True when the effective ARC exceeds replacement cost, e.g. ARC 140 against RC 130; a
            // zero ARC gives an effective ARC of 0 and so false for positive costs.
            if (SysMath.CompareDoubles(EffectiveARC, ReplacementCost) > 0)
                return true;

            return false;
        }

        public bool ExcessRCPayment()
        {
            // True when more benefit has been paid than recoverable depreciation allows.
            if (SysMath.CompareDoubles(RCBPaid, RecDepreciation) > 0)
                return true;

            return false;
        }
         

        public bool IsWholeQuantity()
        {
            double qty = Quantity;

            // A fractional quantity such as 2.5 fails here before the unit is checked.
            if (SysMath.CompareDoubles(qty, SysMath.Round(qty, 0)) != 0)
                return false;

            PTItemDoc actItem;
            GetItem(out actItem);

            // Only the unit "EA" counts; 2 with any other unit is not whole.
            if (actItem.Unit != "EA")
                return false;

            return true;
        }

        public bool HasReceipts()
        {
            // Touching Receipts creates the wrapper if needed, so this never sees a null list.
            return Receipts.Count > 0;
        }
        
        public bool HasReceiptImages()
        {
            // Stops at the first receipt with an image.
            foreach (PTReceiptDoc receipt in Receipts)
            {
                if (receipt.HasImage)
                    return true;
            }

            return false;
        }

        #region Receipt Calculations

        /// <summary>
        /// Counts receipts with images; Receipts assignment raises this name.
        /// </summary>
        public int ReceiptImagesCount
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                int count = 0;
                foreach (PTReceiptDoc receipt in Receipts)
                {
                    if (receipt.HasImage)
                        count++;
                }

                return count;
            }
        }

        public double GetReplacementCostPerItem()
        {
            double qty = Quantity;

            // A zero quantity yields 0 rather than dividing by zero. Example: RC 130 over quantity
            // 4 gives 32.5.
            if (SysMath.CompareDoubles(qty, 0) == 0)
                return 0;

            return (ReplacementCost / qty);
        }

        public double GetACVPerItem()
        {
            double qty = Quantity;

            // Same guard as GetReplacementCostPerItem. Example: ACV 100 over quantity 4 gives 25.
            if (SysMath.CompareDoubles(qty, 0) == 0)
                return 0;

            return (ACV / qty);
        }

        public double GetRCBEstimatedPerItem()
        {
            double qty = Quantity;

            // Same guard; estimated benefits per unit.
            if (SysMath.CompareDoubles(qty, 0) == 0)
                return 0;

            return (RCBEstimatedTotal / qty);
        }

        public double GetTotalReplacementCost([NotNull] PTReceiptDoc receipt)
        {
            // Replacement cost for the units on this receipt. Example: 2 units at 32.5 gives 65.
            return (receipt.Qty * GetReplacementCostPerItem());
        }

        public double GetOveragePerItem([NotNull] PTReceiptDoc receipt)
        {
            // How much the receipt's average cost per unit exceeds replacement cost per unit,
            // never below 0. Example: 40 against 32.5 gives 7.5.
            double value = receipt.AverageCostPerItem - GetReplacementCostPerItem();

            return Math.Max(value, 0);
        }

        public double GetMaxOverage([NotNull] PTReceiptDoc receipt)
        {
            // Per-unit overage times receipt quantity, rounded to cents: 7.5 times 2 gives 15.
            return SysMath.Round(GetOveragePerItem(receipt) * receipt.Qty, 2);
        }

        [MethodCertified]
        public double GetOverageOrUnderage([NotNull] PTReceiptDoc receipt)
        {
            // A positive allowed overage is returned as is.
            var totalAllowedOverage = GetTotalAllowedOverage(receipt);

            if (SysMath.CompareDoubles(totalAllowedOverage, 0) > 0)
                return totalAllowedOverage;

            // Otherwise the result is replacement cost less the larger of the receipt total and
            // the receipt's share of ACV, negated. Example: RC 65, receipt total 50, ACV share 50
            // gives -15; a receipt total of 70 gives +5.
            double over = GetTotalReplacementCost(receipt) - Math.Max(receipt.ReceiptTotal, (GetACVPerItem() * receipt.Qty));

            return -over;
        }

        public double GetTotalAllowedOverage([NotNull] PTReceiptDoc receipt)
        {
            // Outside coverage the user-entered overage can only lower the computed one; within
            // coverage it can only raise it.
            if (!receipt.PTBenefitsWithinCoverage)
                return Math.Min(GetMaxOverage(receipt), receipt.TotalAllowedOverageUserEntered);

            return Math.Max(GetMaxOverage(receipt), receipt.TotalAllowedOverageUserEntered);
        }

        public double GetTotalAllowed([NotNull] PTReceiptDoc receipt)
        {
            double acv = GetACV(receipt);

            double repl = GetTotalReplacementCost(receipt);

            double over = GetTotalAllowedOverage(receipt);

            // The receipt total caps replacement cost plus allowed overage, and the ACV portion
            // sets a floor. Example: ACV 50, RC 65, overage 15, receipt total 90 gives max(50,
            // min(90, 80)) = 80.
            return Math.Max(acv, Math.Min(receipt.ReceiptTotal, SysMath.Round(repl + over, 2)));
        }

        /// <summary>
        /// Gets the ACV portion of a receipt.
        /// </summary>
        /// <param name="receipt"></param>
        /// <returns></returns>
        [MethodCertified]
        public double GetACV([NotNull] PTReceiptDoc receipt)
        {
            // Only as many units as the act has are counted.
            double qtyReceipt = Math.Min(receipt.Qty, Quantity);

            if (SysMath.CompareDoubles(qtyReceipt, 0) == 0)
                return 0;

            // The per-unit ACV is rounded to cents before use.
            var unitCost = SysMath.Round(GetACVPerItem(), 2);

            double last = 0;
            // The first receipt absorbs the rounding remainder for the whole act. Example: ACV 100
            // over 3 units gives 33.33 each and 99.99 in all, so the first receipt gets 0.01
            // extra: one unit there yields 33.34.
            if(receipt.IsFirst)
            {
                double result = SysMath.Round(Quantity * unitCost, 2);
                if(SysMath.CompareDoubles(result, ACV) != 0)
                    last = ACV - result;
            }

            return SysMath.Round(unitCost * qtyReceipt, 2) + last;
        }

        public double GetRCBenefits([NotNull] PTReceiptDoc receipt)
        {
            // What the receipt may be paid beyond its ACV portion, never below 0. Example: allowed
            // 80, total 90, ACV portion 50 gives 30.
            double value = Math.Min(GetTotalAllowed(receipt), receipt.ReceiptTotal) - GetACV(receipt);

            return Math.Max(value, 0);
        }

        /// <summary>
        /// Gets the total of all receipt totals or calculations(subtotals)
        /// </summary>
        /// <param name="receipts"></param>
        /// <returns></returns>
        public static double GetTotalReceiptsBase([NotNull] PTReceiptsDoc receipts)
        {
            double value = 0;

            PTReceiptDoc receipt;
            // GetFirst and GetNext walk the receipts; an empty list returns 0.
            if (receipts.GetFirst(out receipt))
            {
                do
                {
                    value += receipt.SubTotal;
                } while (receipts.GetNext(ref receipt));
            }

            return value;
        }

        public static double GetTotalReceiptsTotal([NotNull] PTReceiptsDoc receipts)
        {
            // Sums receipt totals with the same walk; an empty list gives 0.
            double value = 0;

            PTReceiptDoc receipt;
            if (receipts.GetFirst(out receipt))
            {
                do
                {
                    value += receipt.ReceiptTotal;
                } while (receipts.GetNext(ref receipt));
            }

            return value;
        }

        public static bool GetTotalReceiptsTaxPct([NotNull] PTReceiptsDoc receipts, out double taxRate)
        {
            taxRate = 0;

            // All receipts must have the same tax percentage.
            PTReceiptDoc receipt;
            // The rate comes from the first receipt, and false is returned at the first receipt
            // whose rate is not exactly equal; taxRate then still holds the first rate, and an
            // empty list gives true with 0.
            if (receipts.GetFirst(out receipt))
            {
                taxRate = receipt.SalesTaxRate;

                while (receipts.GetNext(ref receipt))
                {
                    if (receipt.SalesTaxRate != taxRate)
                        return false;
                }
            }

            return true;
        }

        public double GetTotalAllowedTotal([NotNull] PTReceiptsDoc receipts)
        {
            // Sums GetTotalAllowed over every receipt.
            double value = 0;

            PTReceiptDoc receipt;
            if (receipts.GetFirst(out receipt))
            {
                do
                {
                    value += GetTotalAllowed(receipt);
                } while (receipts.GetNext(ref receipt));
            }

            return value;
        }

        /// <summary>
        /// Gets the total of all ACV's for each receipt.
        /// </summary>
        /// <param name="receipts"></param>
        /// <returns></returns>
        [MethodCertified]
        public double GetACVTotal([NotNull] PTReceiptsDoc receipts)
        {
            // Project setting chooses between summing per-receipt ACV portions and a
            // quantity-based formula.
            if (NewQtyCalc)
            {
                double value = 0;

                foreach (PTReceiptDoc receipt in receipts)
                {
                    value += GetACV(receipt);
                }

                // The sum is capped at the act's ACV and rounded to cents.
                return SysMath.Round(Math.Min(value, ACV), 2);
            }
            else
            {
                // Old formula: per-unit ACV times units replaced, never more units than the act
                // holds. Example: quantity 4, ACV per unit 25, receipts of 3 and 2 units gives 25
                // times 4 = 100.
                double totalQtyReceipt = GetQuantityReplaced(receipts);

                //fixing bug#64787: Quanitty replaced should no be greater than the quantity at the last supp
           
                return SysMath.Round(GetACVPerItem() * Math.Min(totalQtyReceipt, Quantity), 2);
            }
        }

        /// <summary>
        /// Gets the total of all RCBenefits for each receipt.
        /// </summary>
        [MethodCertified]
        public double GetRCBenefitsTotal([NotNull] PTReceiptsDoc receipts)
        {
            // Sums GetRCBenefits over every receipt.
            double value = 0;

            PTReceiptDoc receipt;
            if (receipts.GetFirst(out receipt))
            {
                do
                {
                    value += GetRCBenefits(receipt);
                } while (receipts.GetNext(ref receipt));
            }

            return value;
        }

        public double GetOverageOrUnderageTotal([NotNull] PTReceiptsDoc receipts)
        {
            // Sums the signed per-receipt overage or underage, so overages and underages offset
            // each other.
            double value = 0;

            PTReceiptDoc receipt;
            if (receipts.GetFirst(out receipt))
            {
                do
                {
                    value += GetOverageOrUnderage(receipt);
                } while (receipts.GetNext(ref receipt));
            }

            return value;
        }

        public static double GetQuantityReplaced([NotNull] PTReceiptsDoc receipts)
        {
            // Plain sum of receipt quantities; it is not capped by the act's quantity.
            double qtyReplaced = 0;

            // BUG 60313
            // Total up the # of units replaced for all the receipts.

            PTReceiptDoc receipt;
            if (receipts.GetFirst(out receipt))
            {
                do
                {
                    qtyReplaced += receipt.Qty;
                } while (receipts.GetNext(ref receipt));
            }

            return qtyReplaced;
        }

        public double GetQuantityNotReplaced([NotNull] PTReceiptsDoc receipts)
        {
            // Units not yet covered by receipts, floored at 0. Example: quantity 4 with 3 replaced
            // gives 1.
            double qty = Quantity - GetQuantityReplaced(receipts);

            return Math.Max(0, qty);
        }

        // rev 89146 - Remaining change no longer can go negative.
        [MethodCertified]
        public double GetRemainingRCBenefits([NotNull] PTReceiptsDoc receipts)
        {
           // Estimated benefits less those already earned by receipts, floored at 0. Example: 30
           // estimated, 20 from receipts gives 10.
           return Math.Max((RCBEstimatedTotal - GetRCBenefitsTotal(receipts)), 0);
        }

        [MethodCertified]
        public double GetACVOfUnpurchasedItems([NotNull] PTReceiptsDoc receipts)
        {
            // task 51073
            // Handles the case where the user has criteria under for an item and then selects
            // ARC 'Pay' button. In this instance we use just the out of criteria ACV as the 
            // ARC because we need to preserve any remaining RC benefits that the 10% might generate.
            if (receipts.Count == 0)
                return 0.0;

            // Without receipts the earlier return gives 0; otherwise per-unit ACV times units not
            // replaced, unrounded. Example: 1 unit at 25 gives 25.
            double qty = GetQuantityNotReplaced(receipts);
            if (SysMath.CompareDoubles(qty, 0.0) <= 0)
                return 0.0;

            return GetACVPerItem() * qty;
        }

        /// <summary>
        /// Gets the ACV of all receipts + RCBenefits of all receipts!
        /// </summary>
        /// <param name="receipts">All excessive receipt lines for one act item.</param>
        /// <returns></returns>
        [MethodCertified]
        public double GetActualReplacementCost([NotNull] PTReceiptsDoc receipts)
        {
            // The new formula takes ACV plus all receipt benefits, e.g. 100 + 30 = 130; the old
            // one takes the total allowed on receipts plus the ACV of units without a receipt;
            // both are rounded to cents.
            if (NewQtyCalc)
                return SysMath.Round(ACV + GetRCBenefitsTotal(receipts), 2);
            else
                return SysMath.Round(GetTotalAllowedTotal(receipts) + GetACVOfUnpurchasedItems(receipts), 2);
        }

        #endregion

        #endregion

        #region Node_Manipulation
        internal void ConvertTaxDollarsToRate()
        {
            // Delegates the tax conversion to the receipts wrapper, creating it if needed.
            Receipts.ConvertTaxDollarsToRate();
        }
        #endregion

        #region Calculations

        public bool PayRCBenefits()
        {
            // Only an ARC of zero is replaced by replacement cost, through the ARC setter so the
            // below-ACV flag and events follow. Returns true only when it acted; an ARC already
            // set is left alone.
            if (SysMath.CompareDoubles(ARC, 0) == 0)
            {
                ARC = ReplacementCost;

                return true;
            }

            return false;
        }

        public bool IsPayRCBenefitsOptionAvailable
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // only true if ARC is 0 and there was never an ARC entered 
                return (SysMath.CompareDoubles(ARC, 0) == 0 &&
                        ActualReplacementCostIsEmpty &&
                        Show());
            }
        }

        public bool IsOverrideDeferredOptionAvailable
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // rev 94535 and 84338
                if (Receipts.Count > 0 || IsDirectReplacement ||
                    ((SysMath.CompareDoubles(RCBPaid, RCBEstimatedTotal) >= 0) && 
                     SysMath.CompareDoubles(RCBEstimatedTotal, 0) != 0    &&
                     !ARCOverridden) ||
                                        SysMath.CompareDoubles((ARC - RCBPaid), ACV) <= 0)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsOverrideDeferredOptionAvailableForGT
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Same as IsOverrideDeferredOptionAvailable without the fully-paid test.
                if (Receipts.Count > 0 || IsDirectReplacement ||
                    SysMath.CompareDoubles((ARC - RCBPaid), ACV) <= 0)
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        public bool Compare([NotNull] PTItemActDoc peer)
        {
            // Uses exact != on doubles, unlike the SysMath comparisons elsewhere. It compares
            // derived values such as ACV and the clamped salvage, so acts that split cost parts
            // differently but reach the same ACV compare equal; quantity and notes are not
            // compared.
            if (ACV != peer.ACV || NonRecDepreciation != peer.NonRecDepreciation ||
                RecDepreciation != peer.RecDepreciation || SalvageInsured != peer.SalvageInsured ||
                SalvageOther != peer.SalvageOther || ARC != peer.ARC ||
                ActualReplacementCostIsEmpty != peer.ActualReplacementCostIsEmpty ||
                RCBEstimatedTotal != peer.RCBEstimatedTotal ||
                RCBDeferredPayment != peer.RCBDeferredPayment ||
                RCBDeferredNote != peer.RCBDeferredNote ||
                RCBDeferredOverrideReason != peer.RCBDeferredOverrideReason ||
                RCBDeferredOverrideReasonOther != peer.RCBDeferredOverrideReasonOther ||
                RCBPaid != peer.RCBPaid)
                return false;

            return true;
        }

        /// <summary>
        /// Raised by the setters with names of both stored and derived properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([NotNull] string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                // Any name is accepted without checking that such a property exists, so names
                // passed here must match property names exactly for bindings to refresh.
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }
}
