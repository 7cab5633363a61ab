/*
 * Describes one estimate line of the variation usage section beside its price-list counterpart:
 * codes, description, unit, quantity, prices, two unit-price breakdowns and flags about how it
 * matches the price list. The flags are stored values and nothing here derives them from the
 * prices, so whoever fills the item must keep them consistent. VariationType classifies the line,
 * CompareTo orders lines by codes, flags and prices, and the rounding checks recompute both
 * extended prices. The breakdowns and notes are created on first read.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Item in variation usage section.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = false)]
    public class VariationUsageItem : IComparable
    {
        private int _count;
        private string _cat;
        private string _sel;
        private string _act;
        private string _desc;
        private string _unit;
        private double _qty;
        private double _unitPrice;
        private double _extPrice;
        private bool _isMIL;

        private bool _existsInPL;
        private bool _sameAsPL;
        private bool _sameDescAsPL;
        private bool _2ndPartOfRemRepl;
        private bool _xpertCreated;

        private string _plDesc;
        private string _plUnit;
        private double _plUnitPrice;
        private double _plExtPrice;

        /// <summary>
        /// Both breakdowns may stay null until their properties are first read.
        /// </summary>
        private VariationUnitPriceInfo _unitPriceInfo;
        private VariationUnitPriceInfo _plUnitPriceInfo;

        private SysSortedList<string> _notes;

        public VariationUsageItem() {
        }

        /// <summary>
        /// Copies the scalar fields and both upgraded amounts directly, but builds new breakdown
        /// objects and a new note list from the peer's properties, so editing the copy's breakdowns
        /// does not change the peer's. Reading those properties also creates any breakdown or note
        /// list the peer was still missing.
        /// </summary>
        public VariationUsageItem([NotNull] VariationUsageItem peer) {
            _count = peer._count;
            _cat = peer._cat;
            _sel = peer._sel;
            _act = peer._act;
            _desc = peer._desc;
            _unit = peer._unit;
            _qty = peer._qty;
            _unitPrice = peer._unitPrice;
            _extPrice = peer._extPrice;
            _isMIL = peer._isMIL;
            _existsInPL = peer._existsInPL;
            _sameAsPL = peer._sameAsPL;
            _sameDescAsPL = peer._sameDescAsPL;
            _2ndPartOfRemRepl = peer._2ndPartOfRemRepl;
            _xpertCreated = peer._xpertCreated;
            _plDesc = peer._plDesc;
            _plUnit = peer._plUnit;
            _plUnitPrice = peer._plUnitPrice;
            _plExtPrice = peer._plExtPrice;
            UpgradedItemExtendedPrice = peer.UpgradedItemExtendedPrice;
            PriceListUpgradedItemExtendedPrice = peer.PriceListUpgradedItemExtendedPrice;
            _unitPriceInfo = new VariationUnitPriceInfo(peer.UnitPriceInfo);
            _plUnitPriceInfo = new VariationUnitPriceInfo(peer.PriceListUnitPriceInfo);
            _notes = new SysSortedList<string>(peer.Notes);
        }

        public int Count {
            get { return _count; }
            set { _count = value; }
        }

        public string CategoryCode {
            get { return _cat; }
            set { _cat = value; }
        }

        public string SelectorCode {
            get { return _sel; }
            set { _sel = value; }
        }

        public string ActivityCode {
            get { return _act; }
            set { _act = value; }
        }

        public string Description {
            get { return _desc; }
            set { _desc = value; }
        }

        public string Unit {
            get { return _unit; }
            set { _unit = value; }
        }

        public double Quantity {
            get { return _qty; }
            set { _qty = value; }
        }

        public double UnitPrice {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }

        public double ExtendedPrice {
            get { return _extPrice; }
            set { _extPrice = value; }
        }

        public bool IsMIL {
            get { return _isMIL; }
            set { _isMIL = value; }
        }

        public bool ExistsInPriceList {
            get { return _existsInPL; }
            set { _existsInPL = value; }
        }

        public bool SameAsPriceList {
            get { return _sameAsPL; }
            set { _sameAsPL = value; }
        }

        public bool SameDescriptionAsPriceList {
            get { return _sameDescAsPL; }
            set { _sameDescAsPL = value; }
        }

        public bool Is2ndPartOfRemoveAndReplace {
            get { return _2ndPartOfRemRepl; }
            set { _2ndPartOfRemRepl = value; }
        }

        public bool XpertCreated {
            get { return _xpertCreated; }
            set { _xpertCreated = value; }
        }

        public string PriceListDescription {
            get { return _plDesc; }
            set { _plDesc = value; }
        }

        public string PriceListUnit {
            get { return _plUnit; }
            set { _plUnit = value; }
        }

        public double PriceListUnitPrice {
            get { return _plUnitPrice; }
            set { _plUnitPrice = value; }
        }

        public double PriceListExtendedPrice {
            get { return _plExtPrice; }
            set { _plExtPrice = value; }
        }

        /// <summary>
        /// Never returns null: a missing breakdown is created with all parts zero on first read.
        /// The setter accepts null, and the next read then creates a fresh empty one.
        /// </summary>
        [NotNull]
        public VariationUnitPriceInfo UnitPriceInfo {
            get {
                if(_unitPriceInfo == null) {
                    _unitPriceInfo = new VariationUnitPriceInfo();
                }
                return _unitPriceInfo;
            }
            set { _unitPriceInfo = value; }
        }

        /// <summary>
        /// Follows the same lazy rule for the price-list breakdown.
        /// </summary>
        [NotNull]
        public VariationUnitPriceInfo PriceListUnitPriceInfo {
            get {
                if(_plUnitPriceInfo == null) {
                    _plUnitPriceInfo = new VariationUnitPriceInfo();
                }
                return _plUnitPriceInfo;
            }
            set { _plUnitPriceInfo = value; }
        }

        /// <summary>
        /// Created empty on first read and has no setter, so notes change only through this list,
        /// directly or through AddNote.
        /// </summary>
        [NotNull]
        public SysSortedList<string> Notes {
            get {
                if(_notes == null) {
                    _notes = new SysSortedList<string>();
                }
                return _notes;
            }
        }

        /// <summary>
        /// Checks run in this order and the first match wins: a selector starting with NFCP, then
        /// absence from the price list, then a price-list unit price of zero, else Basic. For
        /// example, an NFCP line missing from the price list is still NFCP. SelectorCode must not
        /// be null, or StartsWith throws NullReferenceException; StartsWith(string) compares using
        /// the current culture.
        /// </summary>
        public VariationTypeEnum VariationType {
            get {
                if (SelectorCode.StartsWith("NFCP")) return VariationTypeEnum.NFCP;
                if (! ExistsInPriceList) return VariationTypeEnum.NotInPL;
                if(SysMath.IsZero(PriceListUnitPrice)) return VariationTypeEnum.ItemZeroInPL;
                return VariationTypeEnum.Basic;
            }
        }

        /// <summary>
        /// The extended price of only the components that belong to an upgraded CPU
        /// used with 2nd part of remove and replace items
        /// </summary>
        public double UpgradedItemExtendedPrice { get; set; }

        /// <summary>
        /// The price list extended price of only the components that belong to an upgraded CPU
        /// used with 2nd part of remove and replace items
        /// </summary>
        public double PriceListUpgradedItemExtendedPrice { get; set; }

        /// <summary>
        /// Estimate minus price list for the upgraded components only; e.g. 250 against 200 gives
        /// 50, and the result is negative when the price list is higher.
        /// </summary>
        [MethodCertified]
        public double UpgradedItemDeviation {
            get {
                return UpgradedItemExtendedPrice - PriceListUpgradedItemExtendedPrice;
            }
        }

        /// <summary>
        /// Ignores null and empty text and skips a note already present, so repeated calls with the
        /// same text keep one copy.
        /// </summary>
        public void AddNote(string noteText) {
            if(!string.IsNullOrEmpty(noteText) && !Notes.Contains(noteText)){
                Notes.Add(noteText);
            }
        }

        #region IComparable Members

        /// <summary>
        /// Orders by category, selector and activity, then the two match flags, description, unit
        /// and unit price, each key breaking ties left by the ones before it. For the flags false
        /// sorts before true, so within the same codes the lines that differ from the price list
        /// come first. Any object that is not a VariationUsageItem, null included, gets 1, so this
        /// item sorts after it.
        /// </summary>
        public int CompareTo(object obj) {
            var other = obj as VariationUsageItem;
            if(other == null) return 1;
            int result = string.CompareOrdinal(_cat, other._cat);
            if(result != 0) return result;
            result = string.CompareOrdinal(_sel, other._sel);
            if(result != 0) return result;
            result = string.CompareOrdinal(_act, other._act);
            if(result != 0) return result;
            result = _sameAsPL.CompareTo(other._sameAsPL);
            if(result != 0) return result;
            result = _sameDescAsPL.CompareTo(other._sameDescAsPL);
            if(result != 0) return result;
            // When either item was created by Xpert, the description is skipped, so the result is
            // the same whichever side is compared.
            result = (_xpertCreated || other._xpertCreated) ? 0 : string.CompareOrdinal(_desc, other._desc);
            if(result != 0) return result;
            result = string.CompareOrdinal(_unit, other._unit);
            if(result != 0) return result;
            // Unit prices go through SysMath.CompareDoubles; quantity and extended price play no
            // part in the order.
            return SysMath.CompareDoubles(_unitPrice, other._unitPrice);
        }

        #endregion

        /// <summary>
        /// Recomputes the extended price from unit price and quantity, passing 2 to ExtendedCost,
        /// and compares it with the stored extended price rounded to two places; true means they
        /// differ.
        /// </summary>
        public bool RoundingIssue() {
            var real = Calculate.ExtendedCost(UnitPrice, Quantity, 2);
            return SysMath.CompareDoubles(real, SysMath.Round(ExtendedPrice, 2)) != 0;
        }

        /// <summary>
        /// Uses the estimate's own Quantity with the price-list unit price, because this item keeps
        /// no separate price-list quantity, unlike VariationBSCItem.
        /// </summary>
        public bool PLRoundingIssue() {
            var real = Calculate.ExtendedCost(PriceListUnitPrice, Quantity, 2);
            return SysMath.CompareDoubles(real, SysMath.Round(PriceListExtendedPrice, 2)) != 0;
        }
    }
}
