/*
 * Defines the transfer form of a price list: its selection values plus the saved document bytes.
 * The extension methods convert between PLDoc, PriceList2Record and PriceListData, always going
 * through the record's ToData or FromData and returning null on null input or failure. The culture
 * helpers pick one item per instance and name. The key helpers compare keys and key objects with
 * nulls sorting first, and wrap key-object lookups with null checks. PriceListFilter describes a
 * price list query and defines equality, text form and hashing for it.
 */
namespace Ixrerio.Interface.ITables
{
    using System;
    using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
    using Core.Data.Res;
    using Core.Interface.IDatabase;
    using Core.Sys;
    using PLKey = Jalterel.Core.Pricelist.PLKey;

	#region // PriceListData
	[Serializable]
	[DataContract]
	public class PriceListData : PriceList2SelectionItem, ITableData, ITableSelectionItem, ITableKey, IEquatable<ITableKey>
	{
		#region constructors
		public PriceListData()
		{ }

		/// <summary>
		/// base(peer) copies the selection values, and LoadFrom then gives this copy its own clone
		/// of the bytes.
		/// </summary>
		internal PriceListData(PriceListData peer)
            : base(peer)
		{
            LoadFrom(peer);
		}

		/// <summary>
		/// The array is kept by reference, not cloned.
		/// </summary>
		public PriceListData(PriceList2SelectionItem item, byte[] bytes)
            : base(item)
		{
			this.DocBytes = bytes;
		}
		#endregion constructors

		#region properties
		[DataMember]
		public byte[] DocBytes;
        #endregion properties

        #region methods
        /// <summary>
        /// Cloning keeps later writes to either array from reaching the other. A peer that is not
        /// PriceListData, or has null bytes, leaves DocBytes as it was rather than clearing it.
        /// </summary>
        public new virtual void LoadFrom(ITableData data)
        {
            base.LoadFrom(data);

            var peer = data as PriceListData;
            if (peer == null)
                return;

            if (peer.DocBytes != null)
                DocBytes = (byte[])peer.DocBytes.Clone();
        }
        #endregion methods
    }
    #endregion class PriceListData

    public static class PriceListDataExtensions
    {
        #region conversions
        /// <summary>
        /// The key is built from the instance and the doc's PLInfo name and culture.
        /// </summary>
        public static PriceList2Record ToRec(this Ixrerio.Data.PLDoc.PLDoc doc, int instance)
        {
            return doc == null
                ? null
                : new PriceList2Record(new PriceListKey(instance, doc.PLInfo.Name, doc.PLInfo.Culture), doc);
        }

        /// <summary>
        /// Null data gives null with a null reason; a failed load gives null with the load's error
        /// message.
        /// </summary>
        public static PriceList2Record ToRec(this PriceListData data, out string reason)
        {
            if (data == null)
            {
                reason = null;
                return null;
            }

            var rec = new PriceList2Record();
            if (!rec.FromData(data, out reason))
                return null;

            return rec;
        }

        public static PriceList2Record ToRec(this PriceListData data)
        {
            string reason;
            return data.ToRec(out reason);
        }

        /// <summary>
        /// Goes doc → record → data; a null doc gives null with a null reason.
        /// </summary>
        public static PriceListData ToData(this Ixrerio.Data.PLDoc.PLDoc doc, int instance, out string reason)
        {
            var rec = doc.ToRec(instance);
            if (rec == null)
            {
                reason = null;
                return null;
            }

			PriceListData data;
            if (!rec.ToData(out data, out reason))
                return null;

            return data;
        }

        public static PriceListData ToData(this Ixrerio.Data.PLDoc.PLDoc doc, int instance)
        {
            string reason;
            return doc.ToData(instance, out reason);
        }

        public static PriceListData ToData(this PriceList2Record rec, out string reason)
        {
            if (rec == null)
            {
                reason = null;
                return null;
            }

            PriceListData data;
            if (!rec.ToData(out data, out reason))
                return null;

            return data;
        }

        public static PriceListData ToData(this PriceList2Record rec)
        {
            string reason;
            return rec.ToData(out reason);
        }

        /// <summary>
        /// When DocBytes was null, rec.Doc builds a doc from the record's properties instead of
        /// returning null.
        /// </summary>
        public static Ixrerio.Data.PLDoc.PLDoc ToDoc(this PriceListData data, out string reason)
        {
            if (data == null)
            {
                reason = null;
                return null;
            }

            var rec = data.ToRec(out reason);

            return rec == null ? null : rec.Doc;
        }

        public static Ixrerio.Data.PLDoc.PLDoc ToDoc(this PriceListData data)
        {
            string reason;
            return data.ToDoc(out reason);
        }
        #endregion conversions

        #region culture
        /// <summary>
        /// Returns the item in the given list that best matches the preferred culture.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <param name="preferredCulture">Uses Cultures.Current if null.</param>
        /// <param name="bestMatch"></param>
        /// <returns></returns>
        public static bool GetBestMatchItem<T>(List<T> items, string preferredCulture, out T bestMatch) where T : class, IPriceListKey
        {
            // Checks in this order: an exact culture match, then the first item whose culture
            // starts with the preferred language, then the first starting with "en", then the
            // first with no culture, then the first item. For example, cultures ["", "fr-CA",
            // "en-US"] with "fr-FR" preferred give "fr-CA". With "de-DE" preferred they give
            // "en-US".
            if (items == null || items.Count == 0)
            {
                bestMatch = null;
                return false;
            }

            string preferred = preferredCulture ?? Cultures.Current;
            // If both cultures are null, preferredLanguage is empty, and every non-empty culture
            // starts with "". The first item that has a culture then becomes the language match.
            string preferredLanguage = preferred ?? string.Empty;
            int ix = preferredLanguage.IndexOf('-');
            if (ix != -1)
                preferredLanguage = preferredLanguage.Substring(0, ix);
            const string preferredEnglishLanguage = "en";

            T perfectMatch = null;
            T englishLanguageMatch = null;
            T globalMatch = null;

            foreach (T plKeyItem in items)
            {
                string culture = plKeyItem.Culture;

                // An exact match returns at once, even if earlier items already matched by
                // language.
                if (preferred != null && String.Compare(culture, preferred, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    bestMatch = plKeyItem;
                    return true;
                }

                // Items without a culture serve only as the fallback and skip the language checks.
                if (String.IsNullOrEmpty(culture))
                {
                    if (globalMatch == null)
                        globalMatch = plKeyItem;
                    continue;
                }

                if (perfectMatch == null && culture.StartsWith(preferredLanguage, StringComparison.OrdinalIgnoreCase))
                    perfectMatch = plKeyItem;

                if (englishLanguageMatch == null && culture.StartsWith(preferredEnglishLanguage, StringComparison.OrdinalIgnoreCase))
                    englishLanguageMatch = plKeyItem;
            }

            bestMatch = perfectMatch ?? englishLanguageMatch ?? globalMatch ?? items[0];
            return true;
        }

        /// <summary>
        /// Returns a list of unique pls with same XID value - culture filtered by cultures object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<T> RemoveDuplicates<T>(List<T> list, string preferredCulture) where T : class, IPriceListKey
        {
            // Groups items by the lowercased "instance|name" key. For example, (1, "Retail") and
            // (1, "RETAIL") both map to "1|retail". One best-culture item is kept per group; the
            // groups are never empty, so each adds one item. The result follows Dictionary
            // enumeration order.
            if (list == null)
                return null;

            var set = new Dictionary<string, List<T>>();
            foreach (var item in list)
            {
                var xidKey = String.Format("{0}|{1}", item.Instance, item.Name).ToLower();
                List<T> plSet;
                if (!set.TryGetValue(xidKey, out plSet))
                {
                    plSet = new List<T>();
                    set.Add(xidKey, plSet);
                }
                plSet.Add(item);
            }

            var deDup = new List<T>();
            foreach (var pls in set)
            {
                T bestMatch;
                if (GetBestMatchItem(pls.Value, preferredCulture, out bestMatch))
                    deDup.Add(bestMatch);
            }

            return deDup;
        }
        #endregion culture

        #region PriceListKey
        /// <summary>
        /// A null key sorts before any non-null key, and two nulls are equal.
        /// </summary>
        public static int CompareKeys(this PriceListKey a, PriceListKey b)
        {
            if (a == null)
            {
                return b == null ? 0 : -1;
            }
            if (b == null)
            {
                return +1;
            }

            // Non-null keys use the full comparison with all fields set.
            return a.Compare(b, FieldsToCompareEnum.All); // calling the full blown Compare() method with all flags set
        }

        public static bool IsNullOrEmpty(this PriceListKey plKey)
        {
            string name = plKey != null ? plKey.Name : null;
            return string.IsNullOrEmpty(name);
        }
        #endregion PriceListKey

        #region PriceListKeyObject
        public static string GetName(this PriceListKeyObject plKeyObj)
        {
            return (plKeyObj != null) ? plKeyObj.Name : null;
        }

        public static bool IsNullOrEmpty(this PriceListKeyObject plKeyObj)
        {
            string name = (plKeyObj != null) ? plKeyObj.Name : null;
            return string.IsNullOrEmpty(name);
        }

        /// <summary>
        /// Nulls sort first. Non-null strings use string.CompareTo, which compares using the
        /// current culture.
        /// </summary>
        public static int CompareStrings(string a, string b)
        {
            if (a == null)
            {
                return (b == null) ? 0 : -1;
            }

            if (b == null)
            {
                return +1;
            }

            return a.CompareTo(b);
        }

        /// <summary>
        /// A null object equals only a null name; otherwise the object's name is compared, and a
        /// null name on the object sorts first.
        /// </summary>
        public static int CompareNames(this PriceListKeyObject plKeyObj, string name)
        {
            if (plKeyObj == null)
            {
                return (name == null) ? 0 : -1;
            }

            return CompareStrings(plKeyObj.Name, name);
        }

		public static int CompareKeys(this PriceListKeyObject a, PriceListKeyObject b)
		{
			// A null b is compared as a null key, so a null a and a null b give 0.
			return a.CompareKeys(b != null ? b.Key : null);
		}

		public static int CompareKeys(this PriceListKeyObject a, PLKey b)
        {
            if (a == null)
            {
                return ((b == null) ? 0 : -1);
            }
            if (b == null)
            {
                return +1;
            }

            // Compares by name, then by culture. For example, equal names "Retail" with cultures
            // null and "en" give -1.
            int result = CompareStrings(a.Name, b.Name);
            if (result != 0)
            {
                return result;
            }

            return CompareStrings(a.Culture, b.Culture);
        }

        public static PriceListKeyObject GetMostDerived(this PriceListKeyObject a, PriceListKeyObject b)
        {
            // Returns b only when a's key compares greater in CompareDerivedClasses; ties and
            // nulls keep a.
            if (PriceListKey.CompareDerivedClasses((a != null) ? a.Key : null, (b != null) ? b.Key : null) > 0)
                return b;
            return a;
        }

        public static int CompareKeys(this PriceListKeyObject a, PriceListKey b)
        {
            // A non-null a hands its Key to the PriceListKey comparison, which handles a null b.
            return a == null ? (b == null ? 0 : -1) : a.Key.CompareKeys(b);
        }

        public static bool Exists(this PriceListKeyObject plKeyObj)
        {
            // Each wrapper below returns false or null for a null object instead of calling the
            // _WithoutNullCheck method. The async forms still pass false or null to onComplete
            // through SysAction.RunAction.
            return (plKeyObj == null) ? false : plKeyObj.Exists_WithoutNullCheck();
        }

        public static void ExistsAsync(this PriceListKeyObject plKeyObj, Action<bool> onComplete)
        {
            if (plKeyObj == null)
            {
                SysAction.RunAction(onComplete, false);
                return;
            }

            plKeyObj.ExistsAsync_WithoutNullCheck(onComplete);
        }

        public static PriceListKey GetKey(this PriceListKeyObject plKeyObj)
        {
            return (plKeyObj == null) ? null : plKeyObj.GetKey_WithoutNullCheck();
        }

        public static void GetKeyAsync(this PriceListKeyObject plKeyObj, Action<PriceListKey> onComplete)
        {
            if (plKeyObj == null)
            {
                SysAction.RunAction<PriceListKey>(onComplete, null);
                return;
            }

            plKeyObj.GetKeyAsync_WithoutNullCheck(onComplete);
        }

        public static PriceList2SelectionItem GetItem(this PriceListKeyObject plKeyObj)
        {
            return (plKeyObj == null) ? null : plKeyObj.GetItem_WithoutNullCheck();
        }

        public static void GetItemAsync(this PriceListKeyObject plKeyObj, Action<PriceList2SelectionItem> onComplete)
        {
            if (plKeyObj == null)
            {
                SysAction.RunAction<PriceList2SelectionItem>(onComplete, null);
                return;
            }

            plKeyObj.GetItemAsync_WithoutNullCheck(onComplete);
        }

        public static PriceList2Record GetRec(this PriceListKeyObject plKeyObj)
        {
            return (plKeyObj == null) ? null : plKeyObj.GetRec_WithoutNullCheck();
        }

        public static void GetRecAsync(this PriceListKeyObject plKeyObj, Action<PriceList2Record> onComplete)
        {
            if (plKeyObj == null)
            {
                SysAction.RunAction<PriceList2Record>(onComplete, null);
                return;
            }

            plKeyObj.GetRecAsync_WithoutNullCheck(onComplete);
        }
        #endregion PriceListKeyObject
    }

	#region // PriceListFilter
	[Serializable]
	[DataContract]
	public class PriceListFilter : InstanceFilter
	{
        #region constructor
        public PriceListFilter()
		{ }

		/// <summary>
		/// peer?.Instance gives the base a null instance when peer is null. Profiles gets its own
		/// copy, and PreferredCulture comes from the peer instead of the current culture.
		/// </summary>
		public PriceListFilter(PriceListFilter peer)
			: base(peer?.Instance)
		{
			if (peer == null)
				return;

			Name = peer.Name;
			Culture = peer.Culture;
		    if (peer.Profiles != null)
		        Profiles = new List<string>(peer.Profiles);
			Type = peer.Type;
			PreferredCulture = peer.PreferredCulture;
			DistinctNames = peer.DistinctNames;
		}

		public PriceListFilter(int? instance, string name = null, string culture = null, List<string> profiles = null, PLSelectionRestriction type = PLSelectionRestriction.None)
			: base(instance)
		{
			Name = name;
			Culture = culture;
			Profiles = profiles;
			Type = type;

			// Only this constructor sets the current culture; the parameterless one leaves
			// PreferredCulture null.
			PreferredCulture = Cultures.Current;
		}

		[DataMember]
		public string Name;

		[DataMember]
		public string Culture;

		[DataMember]
		public List<string> Profiles;

		[DataMember]
		public PLSelectionRestriction Type;

		[DataMember]
		public bool DistinctNames;

		[DataMember]
		public string PreferredCulture;
        #endregion constructor

		#region ITableData/ITableInterface
		public override ITableFilter ConstructICopy()
		{
			return new PriceListFilter(this);
		}
		#endregion

		#region overrides
		public override object LeafValue
		{
			get { return Name; }
			// A value that is not a string sets Name to null.
			set { Name = value as string; }
		}

	    /// <summary>
	    /// Order is ignored: the counts must match and each element of a must appear in b, so ["a",
	    /// "b"] equals ["b", "a"].
	    /// </summary>
	    private static bool AreListsEqual(List<string> a, List<string> b)
	    {
	        if (a == null)
	            return (b == null);
	        if (b == null)
	            return false;
	        bool sameLength = (a.Count == b.Count);
	        if (!sameLength)
	            return false;
	        foreach (var s in a)
	        {
	            if (!b.Contains(s))
	                return false;
	        }
	        return true;
	    }

		public override bool Equals(object obj)
		{
			var  a = this;
			var  b = obj as PriceListFilter;

			if (a == null)
				return (b == null);
			if (b == null)
				return false;

			// Compares every data member; string fields use ordinal ==, and Profiles uses the
			// order-free list check.
			if (a.Instance != b.Instance)
				return false;

			if (a.Name != b.Name)
				return false;
			if (a.DistinctNames != b.DistinctNames)
				return false;

			if (a.Culture != b.Culture)
				return false;

			if (a.PreferredCulture != b.PreferredCulture)
				return false;

			if (a.Type != b.Type)
				return false;

		    if (!AreListsEqual(a.Profiles, b.Profiles))
		        return false;

			return true;
		}

		/// <summary>
		/// A null a equals only a null b; otherwise the instance Equals decides.
		/// </summary>
		public static bool Equals(PriceListFilter a, PriceListFilter b)
		{
			if (a == null)
				return (b == null);

			return a.Equals(b);
		}

		/// <summary>
		/// Pipe-joined fields with "&lt;null&gt;" for null strings and Y or N for DistinctNames,
		/// for example "1|Retail|N|&lt;null&gt;|en-US|None|a,b" when Type is None.
		/// </summary>
		public override string ToString()
		{
			return string.Format(
				"{0}|{1}|{2}|{3}|{4}|{5}|{6}",
				Instance,
				Name ?? "<null>",
				DistinctNames ? "Y" : "N",
				Culture ?? "<null>",
				PreferredCulture ?? "<null>",
				Type.ToString(),
			    Profiles == null ? "<null>" : String.Join(",", Profiles)
                );
		}

		/// <summary>
		/// The hash comes from the compared fields and the profile count only, so filters that
		/// Equals treats as equal hash the same whatever the profile order.
		/// </summary>
		public override int GetHashCode()
		{
			return new { Instance, Name, DistinctNames, Culture, PreferredCulture, Type, Profiles = Profiles == null ? -1 : Profiles.Count }.GetHashCode();
		}

		public override List<ITableFilter> GetUniqueFilters()
		{
			var list = new List<ITableFilter>();

			// Returns this filter itself, not a copy, so callers share the instance.
			list.Add(this);

			return list;
		}
		#endregion overrides
	}
	#endregion // priceListFilter
}
