/*
 * Models a price-list item and a list of such items. SKDDItem keeps an item code or multi-length
 * ID, framing sizes read from tags, and additional items looked up by tag. Its display name is
 * built lazily, translated for the current UI culture, and cached until the culture or a name
 * input changes. SKDDItemComparer orders items by that name with the localized none text first.
 * SKDDItems adds first-match searches by persist name, item code or multi-length ID, and
 * TagItemPair is a small immutable triple of tag, value and item code.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Utils;
using System.Threading;
using System.Linq;

namespace Sketch.Interface
{
    public struct TagItemPair
    {
        public readonly string Tag;
        public readonly string Value;
        public readonly string ItemCode;
        /// <summary>
        /// The two-argument form leaves Value null.
        /// </summary>
        public TagItemPair(string tag, string itemCode)
        {
            Tag = tag;
            Value = null;
            ItemCode = itemCode;
        }

        public TagItemPair(string tag, string value, string itemCode)
        {
            Tag = tag;
            Value = value;
            ItemCode = itemCode;
        }
    }

    public class SKDDItemComparer : IComparer<SKDDItem>
    {
        /// <summary>
        /// The instance is created on first use without a lock, so two threads arriving together
        /// may each build one; the comparer holds no state, so either instance works.
        /// </summary>
        static SKDDItemComparer _cachedSKDDItemComparer = null;
        public static SKDDItemComparer GetInstance()
        {
            if (_cachedSKDDItemComparer == null)
            {
                _cachedSKDDItemComparer = new SKDDItemComparer();
            }

            return _cachedSKDDItemComparer;
        }

        /// <summary>
        /// Both items must be non-null, since DisplayName is read from each. Equal names return 0
        /// before the none check, so two none entries compare equal. Otherwise the none text sorts
        /// first and everything else goes to SktStringWithNumbersComparer.
        /// </summary>
        public int Compare(SKDDItem item1, SKDDItem item2)
        {
            string name1 = item1.DisplayName;
            string name2 = item2.DisplayName;

            // compare with string culture sensitive
            if (name1 == name2)
            {
                return 0;
            }
            if (name1 == SktRC.StringNone)
            {
                return -1;
            }
            if (name2 == SktRC.StringNone)
            {
                return 1;
            }

            return SktStringWithNumbersComparer.GetInstance().Compare(name1, name2);
        }
    }

    [Serializable]
    public class SKDDItem
    {
        string _itemCode;
        string _multiLengthID;
        bool _notFoundInPL;
        string _displayName;
        Dictionary<string, double> _mlidItemCodes;
        /// <summary>
        /// _translatedName and _translatedCulture cache DisplayName; setting _translatedName to
        /// null forces the next read to rebuild it.
        /// </summary>
        string _translatedName;

        string _translatedCulture;
        /// <summary>
        /// This field is not serialized, so a deserialized item has no translator and shows its
        /// untranslated name.
        /// </summary>
        [NonSerialized]
        ISketchTranslator _translator;
        public SKDDItems AdditionalItems;

        public string TagName { get; set; }
        public string TagValue { get; set; }

        public double Depth = 0.0;
        public double Width = 0.0;
        public double Length = 0.0;

        public double? OcSpacing = null;
        public bool? IsBearing = null;
        public bool AddLength = false;
        public bool EachItem = false;
        public bool VariableLength = false;
        public bool HasNoLength = false;

        public double PurchaseableMinLength = 0.0;
        public double PurchaseableIncrement = 0.0;
        public double PurchaseableMaxLength = 0.0;

        public double MaxTrussSlope = 0.0;
        public bool IsDefault = false;
        SKDDItem()
            : this((ISketchTranslator)null)
        {
        }

        public SKDDItem(ISketchTranslator translator)
        {
            _translator = translator;
            AdditionalItems = new SKDDItems();
        }

        public SKDDItem(string tagName, string itemCode, ISketchTranslator translator)
            : this(translator)
        {
            TagName = tagName;
            ItemCode = itemCode;
        }

        /// <summary>
        /// The name inputs are copied but not the cached name, so the copy translates afresh on its
        /// first read. Additional items are copied one by one through this same constructor.
        /// AdditionalItems stays null when the source's is null, because this constructor does not
        /// chain to the one that creates the list.
        /// </summary>
        public SKDDItem(SKDDItem skddItem)
        {
            _multiLengthID = skddItem._multiLengthID;
            _itemCode = skddItem._itemCode;
            TagName = skddItem.TagName;
            TagValue = skddItem.TagValue;
            _displayName = skddItem._displayName;
            _notFoundInPL = skddItem._notFoundInPL;
            IsDefault = skddItem.IsDefault;
            _translator = skddItem._translator;
            if (skddItem._mlidItemCodes != null)
            {
                _mlidItemCodes = new Dictionary<string, double>();
                foreach (KeyValuePair<string, double> pair in skddItem.MultLengthItemCodes)
                {
                    _mlidItemCodes.Add(pair.Key, pair.Value);
                }
            }

            if (skddItem.AdditionalItems != null)
            {
                AdditionalItems = new SKDDItems();
                foreach (SKDDItem item in skddItem.AdditionalItems)
                {
                    AdditionalItems.Add(new SKDDItem(item));
                }
            }
            Depth = skddItem.Depth;
            Width = skddItem.Width;
            Length = skddItem.Length;

            OcSpacing = skddItem.OcSpacing;
            IsBearing = skddItem.IsBearing;
            AddLength = skddItem.AddLength;
            EachItem = skddItem.EachItem;
            VariableLength = skddItem.VariableLength;
            HasNoLength = skddItem.HasNoLength;

            PurchaseableMinLength = skddItem.PurchaseableMinLength;
            PurchaseableIncrement = skddItem.PurchaseableIncrement;
            PurchaseableMaxLength = skddItem.PurchaseableMaxLength;
        }

        public string DisplayName
        {
            get
            {
                // dynamically hook up the translator

                string curCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                // The name is rebuilt when nothing is cached or the thread's UI culture differs
                // from the culture cached with it. E.g. cached under en-US with the thread
                // switched to fr-FR: the translator is moved to fr-FR, the name is rebuilt, and
                // fr-FR is stored. With no translator the stored culture is always en-US, so under
                // any other UI culture every read rebuilds.
                if (_translatedName == null || curCulture != _translatedCulture)
                {
                    if (_translator != null && _translator.Culture != curCulture)
                    {
                        // The copy constructor shares the translator object with its copies, so
                        // this also changes their culture.
                        _translator.SetCulture(System.Threading.Thread.CurrentThread.CurrentUICulture.Name, null);
                    }

                    // A null translation is stored as empty text, so the cache check above does
                    // not treat it as missing.
                    _translatedName = GetTranslatedName() ?? string.Empty;
                    _translatedCulture = _translator == null ? "en-US" : _translator.Culture;
                }
                return _translatedName;
            }
        }

        // NOTE - this item code is not unique, especially for MultiLength items
        // use PersistName for a unique ID
        public string ItemCode
        {
            get { return _itemCode; }
            set
            {
                _itemCode = value;
                // force name translate so it knows it has to be refreshed
                _translatedName = null;
            }
        }
        public string MultiLengthID
        {
            get { return _multiLengthID; }
            set
            {
                _multiLengthID = value;
                // force name translate so it knows it has to be refreshed
                _translatedName = null;
            }
        }

        [XmlIgnore]
        public Dictionary<string, double> MultLengthItemCodes
        {
            // Reading this creates an empty dictionary when none exists, so it never returns null;
            // after any read, the copy constructor copies it as an empty dictionary.
            get
            {
                // NOTE - this being null means that we are not a MultiLength item, otherwise this list would have at least the
                // item code and length of this item several times
                if (_mlidItemCodes == null)
                {
                    _mlidItemCodes = new Dictionary<string, double>();
                }

                return _mlidItemCodes;
            }
        }

        public bool IsMultiLength { get { return !string.IsNullOrEmpty(MultiLengthID); } }
        /// <summary>
        /// E.g. ItemCode "A" with MultiLengthID "M1" persists as "M1"; with MultiLengthID null or
        /// empty it persists as "A".
        /// </summary>
        public string PersistName { get { return IsMultiLength ? MultiLengthID : ItemCode; } }

        public bool NotFoundInPL
        {
            get { return _notFoundInPL; }
            set
            {
                _notFoundInPL = value;
                // force name translate so it knows it has to be refreshed
                _translatedName = null;
            }
        }

        /// <summary>
        /// Chooses, in order: a name set by SetUntranslatedName, translated when a translator
        /// exists; the none or auto text for the NONE_OPTION and AUTO_OPTION persist names;
        /// otherwise the persist name itself, wrapped in the not-in-price-list message when
        /// NotFoundInPL is set.
        /// </summary>
        string GetTranslatedName()
        {
            if (_displayName != null)
            {
                if (_translator != null)
                {
                    return _translator.ItemDescToDisplay(null, null, _displayName);
                }
                else
                {
                    return _displayName;
                }
            }

            if (PersistName == "NONE_OPTION")
            {
                return SktRC.StringNone;
            }
            else if (PersistName == "AUTO_OPTION")
            {
                return RS.AUTO;
            }

            string translatedName = PersistName;
            if (_notFoundInPL)
            {
                translatedName = RS.SKETCH_ITEM_NOT_PRESENT_IN_PL(PersistName);
            }
            return translatedName;
        }

        public void SetUntranslatedName(string displayName)
        {
            _displayName = displayName;
            _translatedName = null;
        }

        /// <summary>
        /// Reads the framing properties from a price-list item's tags: the SKDDTags.PROP_FRAMING_*
        /// values that SKDDTags.GetItemDim reads, as they stand in the tag. A tag that is missing or
        /// does not read as a number leaves its field as it is; load bearing is any non-zero value.
        /// Ixrerio.Busi.PL's PriceList calls it for each item of a tagged list.
        /// </summary>
        public void LoadItemProperties(Core.Data.TagCollection tags)
        {
            double val;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_DEPTH, out val)) Depth = val;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_WIDTH, out val)) Width = val;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_LENGTH, out val)) Length = val;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_OC_SPACING, out val)) OcSpacing = val;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_LOAD_BEARING, out val)) IsBearing = val != 0;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_PURCHASEABLE_MIN_LEN, out val)) PurchaseableMinLength = val;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_PURCHASEABLE_MAX_LEN, out val)) PurchaseableMaxLength = val;
            if (GetTagDbl(tags, SKDDTags.PROP_FRAMING_PURCHASEABLE_INC_LEN, out val)) PurchaseableIncrement = val;
        }

        /// <summary>
        /// Succeeds only if the tag exists, has non-empty text, and SKDDTags.GetItemTagValDbl
        /// parses it; val is zeroed first because an out parameter must be assigned.
        /// </summary>
        static bool GetTagDbl(Core.Data.TagCollection tags, string tagName, out double val)
        {
            Core.Data.Tag tag;
            val = 0.0;
            return tags.GetTagByName(tagName, out tag) && !string.IsNullOrEmpty(tag.TagStringValue)
                && SKDDTags.GetItemTagValDbl(tag.TagStringValue, out val);
        }

        /// <summary>
        /// Returns the first additional item whose TagName matches tag exactly (ordinal,
        /// case-sensitive), or null when none does.
        /// </summary>
        public SKDDItem GetAdditionalItem(string tag)
        {
            if (AdditionalItems != null)
            {
                foreach (SKDDItem item in AdditionalItems)
                {
                    if (item.TagName.Equals(tag))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public string GetAdditionalItemCode(string tag)
        {
            SKDDItem item = GetAdditionalItem(tag);
            if (item == null) { return null; }
            return item.ItemCode;
        }

        /// <summary>
        /// The SKDDWS_ARC_LBR tag matches on its name alone. Other tags also need an OcSpacing on
        /// the item, the same load-bearing flag with an unset IsBearing counting as false, and
        /// SktMathExt.EQ to accept the two spacings with 127.0 as its third argument. E.g.
        /// isBearing false against an item whose IsBearing is null matches.
        /// </summary>
        public SKDDItem GetAdditionalLaborItem(string tag, double ocSpacing, bool isBearing)
        {
            if (AdditionalItems != null)
            {
                foreach (SKDDItem item in AdditionalItems)
                {
                    if (tag == "SKDDWS_ARC_LBR" && item.TagName.Equals(tag))
                    {
                        return item;
                    }
                    if (item.TagName.Equals(tag) && item.OcSpacing.HasValue && (isBearing == (item.IsBearing != null && item.IsBearing.Value)) && SktMathExt.EQ(ocSpacing, (double)item.OcSpacing, 127.0))
                    {
                        if (item.IsBearing == null || isBearing == item.IsBearing.Value)
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }

        public string GetAdditionalLaborItemCode(string tag, double ocSpacing, bool isBearing)
        {
            SKDDItem item = GetAdditionalLaborItem(tag, ocSpacing, isBearing);
            return item == null ? null : item.ItemCode;
        }

        /// <summary>
        /// Returns true when an additional item has both the given tag and item code; tag and
        /// itemCode are the receivers of Equals, so both must be non-null.
        /// </summary>
        public bool IsDuplicateItem(string tag, string itemCode)
        {
            foreach (SKDDItem item in AdditionalItems)
            {
                if (tag.Equals(item.TagName) && itemCode.Equals(item.ItemCode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Items are equal when their display names match and their IDs match: item codes if this
        /// item is not multi-length, multi-length IDs if it is. Comparing display names triggers
        /// translation on both items.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool res = false;
            SKDDItem item = obj as SKDDItem;
            if (item != null)
            {
                res = DisplayName == item.DisplayName &&
                    ((!IsMultiLength && ItemCode == item.ItemCode) ||
                    (IsMultiLength && MultiLengthID == item.MultiLengthID));
            }
            return res;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    [Serializable]
    public class SKDDItems : List<SKDDItem>
    {
        public SKDDItems()
            : base()
        {
        }
        public SKDDItems(int capacity)
            : base(capacity)
        {
        }
        public SKDDItems(IEnumerable<SKDDItem> collection)
            : base(collection)
        {
        }

        public bool ContainsPersistName(string persistName)
        {
            return FindPersistName(persistName) != null;
        }

        /// <summary>
        /// Each finder returns the first matching item in list order, or null; a duplicate later in
        /// the list is never returned.
        /// </summary>
        public SKDDItem FindPersistName(string persistName)
        {
            return this.FirstOrDefault((item) => (item.PersistName == persistName));
        }

        public SKDDItem FindItemCode(string itemCode)
        {
            return this.FirstOrDefault((item) => (item.ItemCode == itemCode));
        }

        public SKDDItem FindMultiLengthID(string mlid)
        {
            return this.FirstOrDefault((item) => (item.MultiLengthID == mlid));
        }
    }
}
