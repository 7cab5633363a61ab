/*
 * Carries a price list's descriptive attributes (profile code, description, timestamps, currency,
 * version, note, flags) on top of its key of instance, name and culture. Values come from explicit
 * constructor arguments, from another item through LoadFrom or the copy constructor, or from an
 * open price list document through LoadFromIDoc. The protection settings are single bits in one
 * flags word, read and written through the private flag helpers, and the static Is* methods test
 * the same bits on a raw flags value. Compare orders items by these attributes before handing over
 * to the key comparison.
 */
using Core.Interface.IDatabase;
using Core.Sys;
using System;
using System.Runtime.Serialization;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Ixrerio.Data.PLDoc;
using SysMath = Core.Sys.SysMath;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// KnownType lets the data contract serializer accept a PriceListData wherever this type is
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(PriceListData))]
    public class PriceList2SelectionItem : PriceListKey, ITableSelectionItem, IPriceListSelectionItem
    {
        protected string                _profileCode;
        protected string                _desc;
        protected bool                  _fendanexPricing;
        protected string                _assignmentStamp;
        protected XWDateTime            _created;
        protected XWDateTime            _modified;
        protected int                   _currencyID;
        protected string                _version;
        protected string                _note;
        protected XWDateTime            _salesTaxesModified;
        /// <summary>
        /// One bit per PriceListFlagIndexes position, built by IndexToFlag. It is stored unsigned
        /// and exposed as int through Flags.
        /// </summary>
        protected uint                  _flags;

        [DataMember]
        public virtual string ProfileCode { get { return _profileCode; } set { _profileCode = value; } }
        [DataMember]
        public virtual string Description { get { return _desc; } set { _desc = value; } }
        [DataMember]
        public virtual bool FendanexPricing { get { return _fendanexPricing; } set { _fendanexPricing = value; } }
        [DataMember]
        public virtual string AssignmentStamp { get { return _assignmentStamp; } set { _assignmentStamp = value; } }
        [DataMember]
        public virtual XWDateTime Created { get { return _created; } set { _created = value; } }
        [DataMember]
        public virtual XWDateTime Modified { get { return _modified; } set { _modified = value; } }
        [DataMember]
        public virtual int CurrencyID { get { return _currencyID; } set { _currencyID = value; } }
        [DataMember]
        public virtual string Version { get { return _version; } set { _version = value; } }
        [DataMember]
        public virtual string Note { get { return _note; } set { _note = value; } }
        [DataMember]
        public virtual XWDateTime SalesTaxesModified { get { return _salesTaxesModified; } set { _salesTaxesModified = value; } }
        /// <summary>
        /// In the default unchecked context both casts keep the bit pattern, so a value with the
        /// top bit set reads back as a negative int, and Compare orders Flags by that signed value.
        /// </summary>
        [DataMember]
        public virtual int Flags { get { return (int)_flags; } set { _flags = (uint)value; } }

        /// <summary>
        /// Index 0 gives mask 1 and index 3 gives mask 8. C# uses only the low five bits of an int
        /// shift count, so only indexes 0 to 31 give distinct bits.
        /// </summary>
        private static uint IndexToFlag(PriceListFlagIndexes index) { return (uint)(1 << (int)index); }
        /// <summary>
        /// Picks SysMath's set or clear helper for the single-bit mask of the index, depending on
        /// value.
        /// </summary>
        private void SetFlag(PriceListFlagIndexes index, bool value) {
            if (value) SysMath.SetFlag(ref _flags, IndexToFlag(index));
            else SysMath.ClearFlag(ref _flags, IndexToFlag(index));
        }
        private bool IsFlagOn(PriceListFlagIndexes index) { return IsFlagOn(_flags, index); }
        /// <summary>
        /// The static overload works on any flags value, so the Is* helpers below can test flags
        /// held elsewhere without building an item.
        /// </summary>
        private static bool IsFlagOn(uint flags, PriceListFlagIndexes index) { return SysMath.IsFlagOn(flags, IndexToFlag(index)); }

        public bool PasswordProtected { get { return IsFlagOn(PriceListFlagIndexes.PasswordProtected); } set { SetFlag(PriceListFlagIndexes.PasswordProtected, value); } }
        public static bool IsPasswordProtected(uint flags) { return IsFlagOn(flags, PriceListFlagIndexes.PasswordProtected); }

        public bool ProtectModify { get { return IsFlagOn(PriceListFlagIndexes.ProtectModify); } set { SetFlag(PriceListFlagIndexes.ProtectModify, value); } }
        public static bool IsProtectModify(uint flags) { return IsFlagOn(flags, PriceListFlagIndexes.ProtectModify); }

        public bool ProtectDelete { get { return IsFlagOn(PriceListFlagIndexes.ProtectDelete); } set { SetFlag(PriceListFlagIndexes.ProtectDelete, value); } }
        public static bool IsProtectDelete(uint flags) { return IsFlagOn(flags, PriceListFlagIndexes.ProtectDelete); }

        public bool ProtectDuplicate { get { return IsFlagOn(PriceListFlagIndexes.ProtectDuplicate); } set { SetFlag(PriceListFlagIndexes.ProtectDuplicate, value); } }
        public static bool IsProtectDuplicate(uint flags) { return IsFlagOn(flags, PriceListFlagIndexes.ProtectDuplicate); }

        public PriceList2SelectionItem() { }
        /// <summary>
        /// The base constructor copies the key part, and LoadFrom then copies the descriptive
        /// fields and flags from peer.
        /// </summary>
        public PriceList2SelectionItem(PriceList2SelectionItem peer) : base(peer) { LoadFrom(peer); }
        /// <summary>
        /// Copies the key through the base constructor and stores every argument as given, with no
        /// checks. The int flags value is stored bit for bit as unsigned.
        /// </summary>
        public PriceList2SelectionItem(PriceListKey key, string profileCode, string desc, bool fendanexPricing,
                string assignmentStamp, XWDateTime created, XWDateTime modified, int currencyID,
                string version, string note, XWDateTime salesTaxesModified, int flags)
            : base(key) {
            _profileCode = profileCode;
            _desc = desc;
            _fendanexPricing = fendanexPricing;
            _assignmentStamp = assignmentStamp;
            _created = created;
            _modified = modified;
            _currencyID = currencyID;
            _version = version;
            _note = note;
            _salesTaxesModified = salesTaxesModified;
            _flags = (uint)flags;
        }

        /// <summary>
        /// For any fields value other than Key, the descriptive fields are compared first, in the
        /// fixed order below, and the first difference decides. Only when they are all equal does
        /// the base compare the key, so sorting with All orders by profile code before name. With
        /// Key the method goes straight to the base. A peer that is not a PriceList2SelectionItem
        /// gives 1 without its key being looked at.
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal) {
            if (fields != FieldsToCompareEnum.Key) {
                PriceList2SelectionItem peer = other as PriceList2SelectionItem;
                if (peer == null) return 1;
                // string.Compare puts null before any string, so an item with no profile code
                // sorts first.
                int compareResult = string.Compare(ProfileCode, peer.ProfileCode, comparisonType);
                if (compareResult != 0) return compareResult;
                compareResult = string.Compare(Description, peer.Description, comparisonType);
                if (compareResult != 0) return compareResult;
                // bool.CompareTo puts false before true.
                compareResult = FendanexPricing.CompareTo(peer.FendanexPricing);
                if (compareResult != 0) return compareResult;
                compareResult = string.Compare(AssignmentStamp, peer.AssignmentStamp, comparisonType);
                if (compareResult != 0) return compareResult;
                compareResult = Created.CompareTo(peer.Created);
                if (compareResult != 0) return compareResult;
                compareResult = Modified.CompareTo(peer.Modified);
                if (compareResult != 0) return compareResult;
                compareResult = CurrencyID.CompareTo(peer.CurrencyID);
                if (compareResult != 0) return compareResult;
                compareResult = string.Compare(Version, peer.Version, comparisonType);
                if (compareResult != 0) return compareResult;
                compareResult = string.Compare(Note, peer.Note, comparisonType);
                if (compareResult != 0) return compareResult;
                compareResult = SalesTaxesModified.CompareTo(peer.SalesTaxesModified);
                if (compareResult != 0) return compareResult;
                compareResult = Flags.CompareTo(peer.Flags);
                if (compareResult != 0) return compareResult;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// Copies the base part first. The descriptive fields and flags are copied only when item
        /// is also a PriceList2SelectionItem; for any other item they keep their current values.
        /// </summary>
        public virtual void LoadFrom(ITableSelectionItem item) {
            base.LoadFrom(item);
            PriceList2SelectionItem peer = item as PriceList2SelectionItem;
            if (peer == null) return;
            ProfileCode = peer.ProfileCode;
            Description = peer.Description;
            FendanexPricing = peer.FendanexPricing;
            AssignmentStamp = peer.AssignmentStamp;
            Created = peer.Created;
            Modified = peer.Modified;
            CurrencyID = peer.CurrencyID;
            Version = peer.Version;
            Note = peer.Note;
            SalesTaxesModified = peer.SalesTaxesModified;
            Flags = peer.Flags;
        }

        /// <summary>
        /// Every timestamp read from a document goes through this, tagged with SaveFormat.DateTime.
        /// </summary>
        public static XWDateTime DateTimeToXWDateTime(DateTime dateTime) { return new XWDateTime(dateTime, SaveFormat.DateTime); }
        /// <summary>
        /// Fills the key and descriptive fields from the document's PLInfo, and the instance comes
        /// from the argument. A null document leaves the item unchanged. AssignmentStamp is not set
        /// here and keeps whatever value it had.
        /// </summary>
        public void LoadFromIDoc(int instance, IPLDoc iDoc)
        {
            if (iDoc == null) return;
            var info = iDoc.PLInfo;
            Instance           = instance;
            Name               = info.Name;
            Culture            = info.Culture;
            ProfileCode        = info.ProfileCode;
            Description        = info.Desc;
            FendanexPricing    = info.FendanexPricing;
            Created            = DateTimeToXWDateTime(info.Created);
            Modified           = DateTimeToXWDateTime(info.Modified);
            // The document's currency and flags values are cast to int, and the Flags setter then
            // stores the bits unsigned.
            CurrencyID         = (int)info.Currency;
            Version            = info.Version;
            Note               = info.Note;
            SalesTaxesModified = DateTimeToXWDateTime(info.SalesTaxesModified);
            Flags              = (int)info.Flags;
        }
    }
}
