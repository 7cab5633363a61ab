/*
 * Defines blob path keys, filters and selection items, static helpers for XactDoc caches, a
 * lock-guarded cache of availability overrides, and a session state wrapper. BlobPathKey,
 * BlobPathSelectionItem and BlobPathData form one inheritance chain. Each level refines the
 * virtual Compare, and Equals in the key is built on that Compare. BlobPathSelectionItems turns a
 * full file path into an (ID, relative path) pair and back. CacheBase loads and saves documents
 * against a baseline reference, and BaseInstanceCache holds such document pairs. CoreState
 * forwards almost everything to a CoreStateBase and swaps in a new one when the user or profile
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
//Project Code
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Collections;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.Zip;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Data.XCMil;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Maps each ApplicationEnum value to its TestablePrivileges&lt;T&gt;. T is limited to
    /// IComparable types, and the class adds nothing beyond the parameterless constructor.
    /// </summary>
    public class AppPrivDictionary<T> : Dictionary<ApplicationEnum, TestablePrivileges<T>> where T : IComparable
    {
        public AppPrivDictionary()
        {
        }
    }
    #region AssignmentSmartObjectSelectionItem

    /// <summary>
    /// Selection item that adds a free-text Notes value, marked as a data member, to what
    /// SmartObjectSelectionItem carries.
    /// </summary>
    public class AssignmentSmartObjectSelectionItem : SmartObjectSelectionItem
    {
        #region Implementation

        [DataMember]
        public string Notes { get; set; }

        #endregion
    }

    #endregion

    #region AvailableOverrides

    /// <summary>
    /// Process-wide static cache of nullable availability flags keyed by AvailableEnum. A null
    /// entry means no value was found, and it is cached like any other value, so the lookup is not
    /// repeated.
    /// </summary>
    public class AvailableOverrides
    {
        /// <summary>
        /// SetOverrides replaces this field wholesale, so it can hold a caller-supplied dictionary
        /// rather than the one created here.
        /// </summary>
        private static Dictionary<AvailableEnum, bool?> _overridesCache = new Dictionary<AvailableEnum, bool?>();
        private static readonly object CacheLock = new object();

        /// <summary>
        /// Collapses the nullable result. value is true only when a true is stored, and false for
        /// both a stored false and a null; the return value tells those two cases apart. For
        /// example, a cached null gives value false and returns false.
        /// </summary>
        public static bool TryGetValue(AvailableEnum availableEnum, out bool value)
        {
            bool? val = GetValue(availableEnum);
            value = val == true; //intentionally handles nullable bool.
            return val.HasValue;
        }

        public static bool? GetValue(AvailableEnum availableEnum)
        {
            // The lock covers the lookup, the GetRegValue call and the insert together, so
            // concurrent first calls for the same key do not both add it.
            lock (CacheLock)
            {
                bool? value;
                if (_overridesCache.TryGetValue(availableEnum, out value)) return value;
                // On a miss the value comes from GetRegValue, keyed by the enum's name. That
                // method returns null, so a fresh entry stays null unless SetOverrides installed a
                // dictionary that already holds the key.
                value = GetRegValue(availableEnum.ToString());
                if (!_overridesCache.ContainsKey(availableEnum))
                {
                    _overridesCache.Add(availableEnum, value);
                }
                else
                {
                    _overridesCache[availableEnum] = value;
                }
                return value;
            }
        }

        public static void SetOverrides(Dictionary<AvailableEnum, bool?> dict)
        {
            _overridesCache = dict;
        }

        /// <summary>
        /// Returns a new dictionary, so callers can edit or keep it without touching the live
        /// cache. Passing it back to SetOverrides later restores the saved entries.
        /// </summary>
        public static Dictionary<AvailableEnum, bool?> GetCopyOfOverrides()
        {
            return new Dictionary<AvailableEnum, bool?>(_overridesCache);
        }

        private static bool? GetRegValue(string key)
        {
            return null;
        }
    }

    #endregion

    #region BaseInstanceCache

    /// <summary>
    /// Per-base-instance holder of cached documents and lookup tables. Each document that needs
    /// change tracking is paired with an orig field, which SetOrigXactDoc keeps as its baseline.
    /// </summary>
    public class BaseInstanceCache : CacheBase
    {
        #region Privates

        /// <summary>
        /// These backing fields are set only through private write-only properties, which the
        /// constructor uses.
        /// </summary>
        private int _baseInstance;
        private int BaseInstance { set { _baseInstance = value; } }

        private string _identity;
        private string Identity { set { _identity = value; } }

        #endregion

        public IsAvailableOverridesDoc _isAvailableOverrides;
        public CompanyTypeProfiles _companyTypeProfiles;
        public CurrencyInfoDoc _currencyInfo;
        public PhaseHash _phaseHash;
        public PostalTimeZonesDoc _postalTimeZones;
        public InspectionSettingsDoc _inspectionSettingsDoc;
        public InspectionSettingsDoc _origInspectionSettingsDoc;
        internal IInspectionRulesCache _inspectionRulesCache;
        public Dictionary<string, XEZipCodeData> _zipCodeData;

        // Device settings doc
        internal DeviceSettingsDoc _deviceSettingsDoc;
        internal DeviceSettingsDoc _origDeviceSettingsDoc;

        public BaseInstanceCache(string identity, int baseInstance)
        {
            BaseInstance = baseInstance;
            Identity = identity;
        }

        /// <summary>
        /// Stores the document and its baseline in one step, so the orig field always refers to the
        /// document just stored, with its change flag reset through ResetXMLChanged.
        /// </summary>
        internal void SetInspectionSettingsDoc(InspectionSettingsDoc doc)
        {
            _inspectionSettingsDoc = doc;
            SetOrigXactDoc(_inspectionSettingsDoc, ref _origInspectionSettingsDoc);
        }

        /// <summary>
        /// Sets every cached field to null. The two tracked documents go through their setters, so
        /// their orig fields are cleared as well.
        /// </summary>
        internal void Reset()
        {
            _isAvailableOverrides = null;
            _companyTypeProfiles = null;
            _currencyInfo = null;
            _phaseHash = null;
            _postalTimeZones = null;
            _zipCodeData = null;
            SetInspectionSettingsDoc(null);
            _inspectionRulesCache = null;
            SetDeviceSettingsDoc(null);
        }

        /// <summary>
        /// Same pairing as SetInspectionSettingsDoc, applied to the device settings document and
        /// its baseline.
        /// </summary>
        internal void SetDeviceSettingsDoc(DeviceSettingsDoc doc)
        {
            _deviceSettingsDoc = doc;
            SetOrigXactDoc(_deviceSettingsDoc, ref _origDeviceSettingsDoc);
        }
    }

    #endregion

    #region BillingDataRecord

    /// <summary>
    /// Serializable billing entry holding a code, whether it has been sent, and its raw bytes.
    /// </summary>
    [DataContract]
    public class BillingDataRecord
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public bool Sent { get; set; }
        [DataMember]
        public byte[] Bytes { get; set; }
    }

    #endregion

    #region BlobPathData

    /// <summary>
    /// Table row type for blob paths, built on the selection item. The copy constructor copies ID,
    /// Current and Path from the given item.
    /// </summary>
    public class BlobPathData : BlobPathSelectionItem, ITableData
    {
        #region ctor

        public BlobPathData()
        {
        }

        public BlobPathData(BlobPathSelectionItem item)
        : base(item)
        {
        }

        #endregion

        #region ITableUser

        /// <summary>
        /// For key-only comparisons, a row differs (result 1) from any key that is not itself a
        /// BlobPathData, even when the IDs match. Every other mode falls through to the
        /// selection-item comparison.
        /// </summary>
        public override int Compare(ITableKey other, Core.Interface.IDatabase.FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            if (fields == Core.Interface.IDatabase.FieldsToCompareEnum.FilterJustKey)
            {
                if (!(other is BlobPathData)) return 1;
            }
            return base.Compare(other, fields, comparisonType);
        }

        #endregion
    }

    #endregion

    #region BlobPathFilter

    /// <summary>
    /// Filter for blob path lookups, holding an optional ID list and an optional Current flag.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BlobPathFilter : TableFilter
    {
        #region Public

        [DataMember]
        public List<Int32> IDs;

        [DataMember]
        public Boolean? Current;

        #endregion

        #region ctor

        public BlobPathFilter()
        {
        }

        /// <summary>
        /// Wraps the single ID in a one-element list and delegates to the list constructor.
        /// </summary>
        public BlobPathFilter(Int32 id, Boolean? current = null)
            : this(new List<Int32> { id }, current)
        {
        }

        public BlobPathFilter(List<Int32> ids = null, Boolean? current = null)
        {
            IDs = ids;
            Current = current;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Splits a multi-ID filter into one single-ID filter per entry, each carrying the same
        /// Current value. For example, IDs {4, 7} with Current true yields two filters, {4} and
        /// {7}, both with Current true. A null ID list yields one filter with null IDs, while an
        /// empty list yields no filters at all.
        /// </summary>
        public override List<ITableFilter> GetUniqueFilters()
        {
            List<ITableFilter> uniqueFilters = new List<ITableFilter>();
            if (IDs != null)
            {
                foreach (Int32 id in IDs)
                {
                    uniqueFilters.Add(new BlobPathFilter(id, Current));
                }
            }
            else
            {
                uniqueFilters.Add(new BlobPathFilter(null, Current));
            }
            return uniqueFilters;
        }

        #endregion
    }

    #endregion

    #region Subtype: BlobPathKey

    /// <summary>
    /// Key of a blob path row, made of the integer ID alone. The KnownType attributes let data
    /// contract serialization accept the derived selection item and data types wherever a key is
    /// declared.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(BlobPathData))]
    [KnownType(typeof(BlobPathSelectionItem))]
    public class BlobPathKey : ITableKey
    {
        [DataMember]
        public Int32 ID { get; set; }

        #region ctor

        public BlobPathKey()
        {
        }

        public BlobPathKey(BlobPathKey peer)
        {
            LoadFrom(peer);
        }

        public BlobPathKey(Int32 id)
        {
            ID = id;
        }

        #endregion

        #region Overrides

        public override String ToString()
        {
            return ID.ToString();
        }

        /// <summary>
        /// Orders keys by ID alone, whatever fields and comparisonType say. Anything that is not a
        /// BlobPathKey, including null, makes this key compare as greater (1).
        /// </summary>
        public virtual Int32 Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            BlobPathKey otherKey = other as BlobPathKey;
            if (otherKey == null) return 1;
            return ID.CompareTo(otherKey.ID);
        }

        /// <summary>
        /// Copies only the ID and silently ignores keys of any other type.
        /// </summary>
        public virtual void LoadFrom(ITableKey key)
        {
            BlobPathKey otherKey = key as BlobPathKey;
            if (otherKey == null) return;
            ID = otherKey.ID;
        }

        /// <summary>
        /// Builds a filter for this single ID, with Current left null.
        /// </summary>
        public ITableFilter ToFilter()
        {
            return new BlobPathFilter(ID);
        }

        /// <summary>
        /// Equality is a key-only comparison through the virtual Compare. So a selection item
        /// equals another with the same ID even if Current or Path differ.
        /// </summary>
        public Boolean Equals(ITableKey other)
        {
            return Compare(other, FieldsToCompareEnum.FilterJustKey) == 0;
        }

        #endregion
    }

    #endregion

    #region BlobPathSelectionItem

    /// <summary>
    /// Adds the Current flag and the stored Path to the key.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BlobPathData))]
    public class BlobPathSelectionItem : BlobPathKey, ITableSelectionItem
    {
        [DataMember]
        public Boolean Current { get; set; }
        [DataMember]
        public String Path { get; set; }
        #region ctor

        public BlobPathSelectionItem()
        {
        }

        /// <summary>
        /// The base constructor copies the ID. The body then calls the ITableSelectionItem overload
        /// of LoadFrom, which copies Current and Path, and the ID once more.
        /// </summary>
        public BlobPathSelectionItem(BlobPathSelectionItem peer)
            : base(peer)
        {
            LoadFrom(peer);
        }

        /// <summary>
        /// The ID comes from key through the BlobPathKey copy constructor.
        /// </summary>
        public BlobPathSelectionItem(BlobPathKey key, bool current, String path)
            : base(key)
        {
            Current = current;
            Path = path;
        }

        #endregion

        #region Overrides

        public override Int32 Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {

            // Current is compared first, then Path, then the base ID. Current is false before
            // true, and Path uses the given comparison. When comparing columns or key only, only
            // the ID is compared.
            if (fields != FieldsToCompareEnum.Columns && fields != FieldsToCompareEnum.FilterJustKey)
            {
                BlobPathSelectionItem otherItem = other as BlobPathSelectionItem;
                // Example of a full comparison: (ID 3, Current false, Path "a") against (ID 1,
                // Current true, Path "a") returns -1, because false sorts first before the IDs are
                // looked at.
                if (otherItem == null) return 1;
                Int32 result;
                result = Current.CompareTo(otherItem.Current);
                if (result != 0) return result;
                result = String.Compare(Path, otherItem.Path, comparisonType);
                if (result != 0) return result;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// This is an overload, not an override, of the key's LoadFrom. It copies the ID through
        /// the base, then copies Current and Path only when the item is a BlobPathSelectionItem.
        /// </summary>
        public virtual void LoadFrom(ITableSelectionItem item)
        {
            base.LoadFrom(item);
            BlobPathSelectionItem selItem = item as BlobPathSelectionItem;
            if (selItem == null) return;
            Current = selItem.Current;
            Path = selItem.Path;
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// List of blob path entries used to translate between full file paths and an (ID, relative
    /// path) pair.
    /// </summary>
    public class BlobPathSelectionItems : List<BlobPathSelectionItem>
    {
        /// <summary>
        /// Joins two segments with exactly one DirectorySeparatorChar between them, trimming any
        /// run of separators at the join. If either side is null or empty, the other side is
        /// returned unchanged. With '\' as separator, "C:\Data\" and "\img\a.png" give
        /// "C:\Data\img\a.png".
        /// </summary>
        public static string CombinePaths(string a, string b)
        {
            if (string.IsNullOrEmpty(a)) return b;
            if (string.IsNullOrEmpty(b)) return a;

            return $"{a.TrimEnd(System.IO.Path.DirectorySeparatorChar)}{System.IO.Path.DirectorySeparatorChar}{b.TrimStart(System.IO.Path.DirectorySeparatorChar)}";
        }

        /// <summary>
        /// On failure, id stays 0 and relativePath is the unchanged full path.
        /// </summary>
        public bool SplitPath(string fullPath, out int id, out string relativePath)
        {
            id = 0;
            relativePath = fullPath;
            if (string.IsNullOrEmpty(fullPath) == false)
            {
                // Items are visited in descending ID order, so when several stored paths are
                // prefixes of the same full path, the one with the highest ID wins. The match is a
                // case-insensitive prefix test that must end at a separator, so a stored path of
                // "C:\Data" does not match "C:\Data2\x".
                foreach (var selectionItem in this.OrderBy(i => 0 - i.ID)) // start from the end
                {
                    var path = selectionItem.Path;
                    if (string.IsNullOrEmpty(path) == false && fullPath.StartsWith(path, StringComparison.OrdinalIgnoreCase)
                        && (fullPath.Length == path.Length || path[path.Length - 1] == System.IO.Path.DirectorySeparatorChar || fullPath[path.Length] == System.IO.Path.DirectorySeparatorChar))
                    {
                        id = selectionItem.ID;
                        // A full path equal to the stored path yields an empty relative path.
                        // Otherwise the prefix and any leading separators are removed; with stored
                        // "C:\Data", the path "C:\Data\img\a.png" yields "img\a.png".
                        relativePath = fullPath.Length == path.Length ? string.Empty : fullPath.Substring(path.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reverse of SplitPath: the first entry in list order with the given ID supplies the root,
        /// which CombinePaths joins to relativePath. With no match, fullPath is relativePath itself
        /// and the result is false.
        /// </summary>
        public bool CombinePath(int id, string relativePath, out string fullPath)
        {
            foreach (var selectionItem in this)
            {
                if (selectionItem.ID == id)
                {
                    fullPath = CombinePaths(selectionItem.Path, relativePath);
                    return true;
                }
            }
            fullPath = relativePath;
            return false;
        }

        /// <summary>
        /// Picks the entry flagged Current with the highest ID; the ordering is stable, so among
        /// equal IDs the last one in the list wins. Returns false with path null when no entry is
        /// current, and also false when that entry's Path is empty.
        /// </summary>
        public bool GetCurrentPath(out string path)
        {
            var item = this.Where(i => i.Current).OrderBy(i => i.ID).LastOrDefault();
            path = item?.Path;
            return !string.IsNullOrEmpty(path);
        }
    }

    #region CacheBase

    /// <summary>
    /// Static helpers shared by caches for loading, tracking and saving XactDoc documents against a
    /// baseline held in a separate orig reference.
    /// </summary>
    public abstract class CacheBase
    {
        #region Delegates

        /// <summary>
        /// These handlers supply a stored document, a fallback document and a persist step, so the
        /// generic helpers do not depend on any storage.
        /// </summary>
        public delegate XactDoc GetXactDocHandler();
        public delegate T GetDefaultXactDocHandler<out T>();
        public delegate Boolean AddOrUpdateHandler();

        #endregion

        #region Infrastructure

        #region Helpers

        /// <summary>
        /// The baseline is the same instance as doc, not a copy, and ResetXMLChanged is called on
        /// it so its change tracking starts fresh. A null doc sets origDoc to null and skips the
        /// reset.
        /// </summary>
        public static void SetOrigXactDoc<T>(T doc, ref T origDoc) where T : XactDoc
        {
            origDoc = doc;
            origDoc?.ResetXMLChanged();
        }

        /// <summary>
        /// A null document never counts as changed, whatever origDoc holds. Otherwise the decision
        /// is left to XactDoc.IsDifferent.
        /// </summary>
        public static Boolean XactDocChanged<T>(T doc, T origDoc)
            where T : XactDoc
        {
            return doc != null && XactDoc.IsDifferent(doc, origDoc);
        }
        #endregion

        #endregion

        #region Services

        /// <summary>
        /// Fills doc with a new T cloned from the stored document, or with the default factory's
        /// result when getFunction returns null. That document then becomes the baseline and is
        /// also returned. Both handlers must be non-null.
        /// </summary>
        public static T LoadXactDoc<T>([NotNull]GetXactDocHandler getFunction, [NotNull]GetDefaultXactDocHandler<T> getDefaultFunction, ref T doc, ref T origDoc)
             where T : XactDoc, new()
        {
            XactDoc rdoc = getFunction();
            if (rdoc != null)
            {
                doc = new T();
                doc.CloneReferenceFrom(rdoc);
            }
            else
            {
                doc = getDefaultFunction();
            }
            SetOrigXactDoc(doc, ref origDoc);
            return doc;
        }

        /// <summary>
        /// Calls the persist handler only when XactDocChanged reports a change. If the handler
        /// fails, reason names the type ("settings" gives "Could not save settings") and the
        /// baseline is left as it was, so the next save tries again. On success, or when nothing
        /// changed, reason is null and the result is true.
        /// </summary>
        public static Boolean SaveXactDoc<T>(T doc, ref T origDoc, [NotNull]AddOrUpdateHandler addOrUpdateFunction, String type, out String reason)
            where T : XactDoc
        {
            if (XactDocChanged(doc, origDoc))
            {
                if (!addOrUpdateFunction())
                {
                    reason = $"Could not save {type}";
                    return false;
                }
                SetOrigXactDoc(doc, ref origDoc);
            }
            reason = null;
            return true;
        }

        #endregion
    }

    #endregion

    #region CompanyTypeProfiles (Dictionary<CompanyType,List<string>>)

    /// <summary>
    /// Profiles keyed by an integer company type, each value a SysDictionary&lt;String&gt;.
    /// </summary>
    public class CompanyTypeProfiles : Dictionary<Int32, SysDictionary<String>>
    {

        public CompanyTypeProfiles()
        {
        }
        public override String ToString()
        {
            // Renders each pair as key=values, with pairs separated by semicolons and each value's
            // entries joined by commas. A null value prints an empty right side, so key 2 with
            // null gives "2=".
            return String.Join(";", this.Select(pair => String.Format("{0}={1}", pair.Key, pair.Value == null ? "" : String.Join(",", pair.Value))).ToArray());
        }
    }
    #endregion

    #region CoreState

    /// <summary>
    /// Facade for the current session state. Every property and most services forward to a single
    /// CoreStateBase, which user and profile changes replace with a new instance.
    /// </summary>
    public class CoreState : ICoreState
    {
        #region Entity

        /// <summary>
        /// Left null when the public constructor gets null tables, when the copy constructor gets a
        /// null source, or when the parameterless constructor is used. Members that forward to it
        /// need it set.
        /// </summary>
        protected CoreStateBase CoreStateBase;

        public CoreState(ICoreTables coreTables)
        {
            if (coreTables != null)
                this.CoreStateBase = new CoreStateBase(coreTables);

        }

        /// <summary>
        /// Copy constructor used by ConstructICopy. The copy gets its own CoreStateBase built from
        /// the source's, so replacing one object's state does not replace the other's.
        /// </summary>
        protected CoreState(CoreState coreState)
        {
            if (coreState != null)
                this.CoreStateBase = new CoreStateBase(coreState.CoreStateBase);
        }

        protected CoreState()
        {
        }

        /// <summary>
        /// Virtual so that derived states can return copies of their own type. ChangeProfileAsCopy
        /// and ChangeProfileAsCopyAsync build their copies through it.
        /// </summary>
        public virtual IBaseState ConstructICopy()
        {
            return new CoreState(this);
        }

        #endregion

        #region Basic Properties

        /// <summary>
        /// Current instance
        /// </summary>
        public int Instance
        {
            get
            {
                return CoreStateBase.Instance;
            }
        }

        public void SetInstance(int instance)
        {
            CoreStateBase.SetInstance(instance);
        }

        public int BaseInstance
        {
            get
            {
                return CoreStateBase.BaseInstance;
            }
        }

        public BuildProductEnum InstanceProduct
        {
            get
            {
                return CoreStateBase.InstanceProduct;
            }
        }

        public InstanceType InstanceType
        {
            get
            {
                return CoreStateBase.InstanceType;
            }
        }

        public bool IsXactContentsInstance
        {
            get
            {
                return CoreStateBase.IsXactContentsInstance; ;
            }
        }

        public bool IsGlobalVersion
        {
            get
            {
                return CoreStateBase.IsGlobalVersion;
            }
        }

        #endregion

        #region Main Properties

        /// <summary>
        /// Currently logged in user
        /// </summary>
        public string UserCode
        {
            get
            {
                return CoreStateBase.UserCode;
            }
        }

        public long UserXid
        {
            get
            {
                return CoreStateBase.UserXid;
            }
        }

        public ICoreTables CoreTables
        {
            get
            {
                return CoreStateBase.CoreTables;
            }
        }

        /// <summary>
        /// Current profile 
        /// </summary>
        public string ProfileCode
        {
            get
            {
                return CoreStateBase.ProfileCode;
            }
        }

        public CompanyTypeEnum CompanyType
        {
            get
            {
                return CoreStateBase.CompanyType;
            }
        }

        public UserRecord UserRecord
        {
            get
            {
                return CoreStateBase.UserRecord;
            }
        }

        //********************************** Instance settings

        // Searches
        [NotNull]
        public XCSearchOptionsDoc XCSearchOptions
        {
            get
            {
                return CoreStateBase.XCSearchOptions;
            }
        }

        // XactContents settings
        public XCUserDataDoc XCUserData
        {
            get
            {
                return CoreStateBase.XCUserData;
            }
        }

        // Postal time zones
        public PostalTimeZonesDoc PostalTimeZones
        {
            get
            {
                return CoreStateBase.PostalTimeZones;
            }
        }

        //Inspection rules cache
        public IInspectionRulesCache InspectionRulesCache
        {
            get
            {
                return CoreStateBase.InspectionRulesCache;
            }
        }

        //Instance settings
        public InstanceSettingsDoc InstanceSettings
        {
            get
            {
                return CoreStateBase.InstanceSettings;
            }
        }

        //********************************** User settings

        // UserLastUsed
        public UserLastUsedDoc UserLastUsed
        {
            get
            {
                return CoreStateBase.UserLastUsed;
            }
        }

        //Translation table
        public Translator Translator
        {
            get
            {
                return CoreStateBase.Translator;
            }
        }

        /// <summary>
        /// The only settable property; it writes straight through to the base state.
        /// </summary>
        public String CultureCode
        {
            get { return CoreStateBase.CultureCode; }
            set { CoreStateBase.CultureCode = value; }
        }

        public CurrencyInfoDoc CurrencyInfo
        {
            get
            {
                return CoreStateBase.CurrencyInfo;
            }
        }

        public CountryFilterTypeEnum CountryFilterType
        {
            get
            {
                return CoreStateBase.CountryFilterType;
            }
        }
        #endregion

        #region Services

        [NotNull]
        public virtual String GetXactNetAddress(out bool isTemporary)
        {
            return CoreStateBase.GetXactNetAddress(out isTemporary);
        }

        public void ResetAll()
        {
            CoreStateBase.ResetAll();
        }

        public bool IsEldaVioBuildType()
        {
            return CoreStateBase.IsEldaVioBuildType();
        }

        public bool SetUserAndProfile(string userCode, string profileCode, out String reason)
        {
            reason = string.Empty;
            var result = true;
            // A save of the outgoing state is requested only for the part that actually changes,
            // and only when a previous value exists. Switching user "A" to "B" under the same
            // profile saves only the user side. When UserCode and ProfileCode are still null,
            // nothing is saved.
            var saveUser = userCode != UserCode && UserCode != null;
            var saveProfile = profileCode != ProfileCode && ProfileCode != null;
            if ((saveUser || saveProfile) && !CoreStateBase.Save(saveUser, saveProfile, false, out String saveReason))
            {
                result = false;
                // Each failure appends its reason followed by a newline, so a save failure and a
                // set failure both appear, in that order.
                reason += $"{saveReason}\n";
            }
            // The change is applied to a copy of the current base state, and that copy replaces it
            // whatever the outcome. The result and reason report any failure.
            var attempt = new CoreStateBase(CoreStateBase);
            if (!attempt.SetUserAndProfile(userCode, profileCode, out String setReason))
            {
                result = false;
                reason += $"{setReason}\n";
            }
            CoreStateBase = attempt;
            return result;
        }

        /// <summary>
        /// Keeps the current user, so only the profile side can trigger a save.
        /// </summary>
        public bool ChangeProfile(string profileCode, out String reason)
        {
            return SetUserAndProfile(UserCode, profileCode, out reason);
        }

        /// <summary>
        /// Keeps the current profile, so only the user side can trigger a save.
        /// </summary>
        public bool ChangeUser(string userCode, out String reason)
        {
            return SetUserAndProfile(userCode, ProfileCode, out reason);
        }

        /// <summary>
        /// The original state is left unchanged, and the outcome of the change reaches the caller
        /// only through reason.
        /// </summary>
        public virtual ICoreState ChangeProfileAsCopy(string profileCode, out String reason)
        {
            ICoreState copy = ConstructICopy() as ICoreState;
            copy.ChangeProfile(profileCode, out reason);
            return copy; // not a deep copy if override doesn't handle!
        }

        /// <summary>
        /// This runs the change and invokes OnComplete synchronously on the caller's thread before
        /// returning. A null callback is skipped.
        /// </summary>
        public virtual void ChangeProfileAsCopyAsync(String profileCode, Action<ICoreState, String> OnComplete)
        {
            ICoreState copy = ConstructICopy() as ICoreState;
            copy.SetUserAndProfile(copy.UserCode, profileCode, out String reason);
            OnComplete?.Invoke(copy, reason);
        }

        #region Overrides

        public void GetRoofProviderCodesAsync(bool forProperty, bool ignoreProfileChecks, Action<List<MsrProviderDoc>, MsrProviderDoc> onComplete)
        {
            CoreStateBase.GetRoofProviderCodesAsync(forProperty, ignoreProfileChecks, onComplete);
        }

        public bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec)
        {
            return CoreStateBase.GetZipCodeRecord(country, zipCode, out zipCodeRec);
        }

        public virtual bool IsAvailable(AvailableEnum avail)
        {
            return CoreStateBase.IsAvailable(avail);
        }

        public virtual void GetPriceListProfilesAsync(bool forEstimateSelectionItem, Action<IEnumerable<string>> onGetProfilesComplete)
        {
            CoreStateBase.GetPriceListProfilesAsync(forEstimateSelectionItem, onGetProfilesComplete);
        }

        public virtual List<String> GetPriceListProfiles(bool forEstimateSelection)
        {
            return CoreStateBase.GetPriceListProfiles(forEstimateSelection);
        }

        public virtual IEnumerable<ProfilesSelectionItem> GetInstalledProfileItemsWithOverrides(ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions = true)
        {
            return CoreStateBase.GetInstalledProfileItemsWithOverrides(app, excludeSystem, excludeExpired, excludeDisallowedVersions);
        }

        /// <summary>
        /// Maps a build product to its base instance. Every other product, including None and
        /// EldaVioGlobal, maps to EldaVio.
        /// </summary>
        private static BaseInstanceEnum ProductToBaseInstance(BuildProductEnum product)
        {
            switch (product)
            {
                case BuildProductEnum.XactMarket: return BaseInstanceEnum.XactMarket;
                case BuildProductEnum.XactContents: return BaseInstanceEnum.XactContents;
                case BuildProductEnum.XactCoverage: return BaseInstanceEnum.XactCoverage;
                default: return BaseInstanceEnum.EldaVio;
            }
        }

        /// <summary>
        /// Resolves the base instance, product and instance type for the instance in
        /// instanceDataTable. The four base instance numbers resolve directly, while any other
        /// instance reads these values from its instance data rows.
        /// </summary>
        public static void GetInstanceInfo([NotNull] IInstanceData instanceDataTable, out int baseInstance, out BuildProductEnum instanceProduct, out InstanceType instanceType)
        {
            // Determine instance product and assume base instance if its a base instance
            int instance = instanceDataTable.Instance;
            instanceProduct = BuildProductEnum.None;
            instanceType = InstanceType.None;
            // For a non-base instance this build-derived value stays in place unless the data
            // holds a parsable BaseInstance row.
            baseInstance = (int)ProductToBaseInstance(BuildType.Product);
            switch ((BaseInstanceEnum)instance)
            {
                // For the EldaVio base instance no product is set here, so the product comes from
                // the build at the end.
                case BaseInstanceEnum.EldaVio:
                    baseInstance = instance;
                    break;
                case BaseInstanceEnum.XactMarket:
                    instanceProduct = BuildProductEnum.XactMarket;
                    baseInstance = instance;
                    break;
                case BaseInstanceEnum.XactContents:
                    instanceProduct = BuildProductEnum.XactContents;
                    baseInstance = instance;
                    break;
                case BaseInstanceEnum.XactCoverage:
                    instanceProduct = BuildProductEnum.XactCoverage;
                    baseInstance = instance;
                    break;
                default:
                    // From data
                    try
                    {
                        List<InstanceDataType> typesNeeded = new List<InstanceDataType> { InstanceDataType.BaseInstance, InstanceDataType.BuildProduct, InstanceDataType.InstanceType };
                        List<InstanceDataSelectionItem> infoForAll = instanceDataTable.GetSelectionItems(typesNeeded, false);
                        if (infoForAll != null)
                        {
                            foreach (InstanceDataSelectionItem info in infoForAll)
                            {
                                int val;
                                // Rows whose Desc does not parse as an integer are skipped, and if
                                // several rows share a type, the last one read wins.
                                if (info != null && Int32.TryParse(info.Desc, out val))
                                {
                                    switch (info.Type)
                                    {
                                        case InstanceDataType.BaseInstance:
                                            baseInstance = val;
                                            break;
                                        case InstanceDataType.BuildProduct:
                                            instanceProduct = (BuildProductEnum)val;
                                            break;
                                        case InstanceDataType.InstanceType:
                                            instanceType = (InstanceType)val;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Play it safe
                    }
                    break;
            }
            // This branch also covers a non-base instance with no parsable BuildProduct row, and a
            // read that threw before a product was set.
            if (instanceProduct == BuildProductEnum.None)
            {
                // No product, assume type of build product
                //Patch-Global needs Total logic for Product
                instanceProduct = BuildType.Product;
                if (instanceProduct == BuildProductEnum.EldaVioGlobal)
                    instanceProduct = BuildProductEnum.EldaVio;
            }
        }

        #endregion
        #endregion
    }
    #endregion
}
