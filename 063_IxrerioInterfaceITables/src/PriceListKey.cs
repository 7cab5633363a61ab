/*
 * Identifies a price list by the instance inherited from InstanceKey plus a name and a culture. It
 * gives that key a text form, an ordering, copying and conversion to a filter. ToString and
 * FromString round-trip the key as pipe-separated text. Compare and both CompareTo methods order
 * by the base key, then name, then culture. CompareDerivedClasses ranks keys by their runtime
 * type.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(PriceList2Record))]
    [KnownType(typeof(PriceListData))]
    [KnownType(typeof(PriceList2SelectionItem))]
    public class PriceListKey : InstanceKey, IComparable<PriceListKey>, IPriceListKey, IComparable
    {
        /// <summary>
        /// Written in place of a null Culture so the text form can be parsed back to null.
        /// </summary>
        private const string NullValue = "<null>";

        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Culture { get; set; }

        public PriceListKey() { }
        public PriceListKey(PriceListKey peer) { LoadFrom(peer); }
        public PriceListKey(int instance, string name, string culture)
            : base(instance) {
            Name = name;
            Culture = culture;
        }

        public override object LeafValue { get { return Name; } set { Name = value as string; } }
        /// <summary>
        /// Example: if the base writes B, the key Retail with no culture becomes
        /// B|Retail|&lt;null&gt;. Only Culture gets the marker; a null Name is written as empty
        /// text and reads back as empty.
        /// </summary>
        public override string ToString() { return string.Format("{0}|{1}|{2}", base.ToString(), Name, Culture ?? NullValue); }
        /// <summary>
        /// Name and Culture are taken from the last two segments, and the rest, rejoined with '|',
        /// goes to the base, so the base text may itself contain '|'. Fewer than three segments
        /// fails. Name and Culture are assigned before the base parse, so they stay changed even
        /// when the base returns false.
        /// </summary>
        public override bool FromString(string text) {
            if (text == null) return false;
            string[] arr = text.Split('|');
            if (arr.Length < 3) return false;
            Name = arr[arr.Length - 2];
            Culture = arr[arr.Length - 1];
            if (Culture == NullValue) Culture = null;
            return base.FromString(string.Join("|", arr, 0, arr.Length - 2));
        }
        public static PriceListKey CreateFromString(string text) {
            PriceListKey key = new PriceListKey();
            if (!key.FromString(text)) return null;
            return key;
        }

        public string ToDisplay() { return SysFormat.TextWithOptionalQualifier(Name, Culture); }

        /// <summary>
        /// The base key decides first. After that, a peer that is not a PriceListKey gives 1, and
        /// Name then Culture are compared whatever fields says.
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal) {
            int result = base.Compare(other, fields, comparisonType);
            if (result != 0) return result;
            PriceListKey peer = other as PriceListKey;
            if (peer == null) return 1;
            result = string.Compare(Name, peer.Name, comparisonType);
            if (result != 0) return result;
            return string.Compare(Culture, peer.Culture, comparisonType);
        }
        public int CompareTo(PriceListKey other) { return Compare(other, FieldsToCompareEnum.All, StringComparison.Ordinal); }
        public int CompareTo(object obj) { return Compare(obj as ITableKey, FieldsToCompareEnum.All, StringComparison.Ordinal); }

        public override void LoadFrom(ITableKey key) {
            base.LoadFrom(key);
            PriceListKey peer = key as PriceListKey;
            if (peer == null) return;
            Name = peer.Name;
            Culture = peer.Culture;
        }

        public override ITableFilter ToFilter() { return new PriceListFilter(Instance, Name, Culture, null, PLSelectionRestriction.None); }

        /// <summary>
        /// Ranks a record above a selection item, a selection item above a plain key, and a plain
        /// key above null; two keys of the same rank give 0. Example: a record against a plain key
        /// gives 1, and null against a selection item gives -1.
        /// </summary>
        internal static int CompareDerivedClasses(PriceListKey aKey, PriceListKey bKey) {
            bool aIsRec = aKey is PriceList2Record, bIsRec = bKey is PriceList2Record;
            if (aIsRec && bIsRec) return 0;
            if (aIsRec && !bIsRec) return 1;
            if (bIsRec && !aIsRec) return -1;
            bool aIsItem = aKey is PriceList2SelectionItem, bIsItem = bKey is PriceList2SelectionItem;
            if (aIsItem && bIsItem) return 0;
            if (aIsItem && !bIsItem) return 1;
            if (bIsItem && !aIsItem) return -1;
            bool aIsKey = aKey != null, bIsKey = bKey != null;
            if (aIsKey && bIsKey) return 0;
            if (aIsKey && !bIsKey) return 1;
            if (bIsKey && !aIsKey) return -1;
            return 0;
        }
    }
}
