/*
 * Holds the settings passed to or from an install and turns them into a dictionary of named byte
 * arrays and back. SelectionList and ProductList are lists of per-suite records. Each list
 * serializes to one string by joining its records' tab-separated text with newlines, and
 * InstallData.Serialize stores those strings as bytes under fixed keys, beside the key code,
 * flags, products document and scalar fields. Deserialize reads the same keys back, so every key
 * that Serialize writes must be present. The IsDifferent methods compare two objects field by
 * field: two nulls are equal, and one null differs from any non-null value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Core.Sys;

namespace Core.Data.XactNet
{
    /// <summary>
    /// This can be used to transfer data to or from a kc install.
    /// </summary>
    public class SelectionList : List<SelectionData>
    {
        /// <summary>
        /// Wraps the three values in a new SelectionData and appends it, so callers need not build
        /// the record themselves.
        /// </summary>
        public void Add(int id, LicenseCount licenses, bool includeInCodes)
        {
            SelectionData selection = new SelectionData()
            {
                SuiteID = id,
                Licenses = licenses,
                IncludeInCodes = includeInCodes
            };

            Add(selection);
        }

        /// <summary>
        /// Records are compared pairwise by index, so lists holding the same records in a different
        /// order count as different. Two null lists are equal, and a null list differs from any
        /// non-null one, including an empty one.
        /// </summary>
        public static bool IsDifferent(SelectionList a, SelectionList b)
        {
            if (a == null || b == null)
                return (a != b);

            if (a.Count != b.Count)
                return true;
            
            for (int i = 0; i < a.Count; i++)
            {
                if (SelectionData.IsDifferent(a[i], b[i]))
                    return true;
            }

            return false;
        }

        private const char SEPARATOR = '\n'; //RETURN (ascii 10) can't be in license count or product matrix
        /// <summary>
        /// Each record is followed by a newline and the final newline is then dropped. Two records
        /// give "id\tlicenses\tbool\nid\tlicenses\tbool", and an empty list gives an empty string.
        /// </summary>
        [CanBeNull]
        public static String Serialize(SelectionList list)
        {
            // A null list stays null, and Deserialize maps null back to null, so null and empty
            // lists stay distinct.
            if (list == null) { return null; }

            StringBuilder sb = new StringBuilder();

            foreach (SelectionData data in list)
            {
                sb.Append(SelectionData.Serialize(data));
                sb.Append(SEPARATOR);
            }

            // Removes the separator appended after the last record; this is skipped when nothing
            // was appended.
            if (sb.Length > 0)
                sb = sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        [CanBeNull]
        public static SelectionList Deserialize(String serialized)
        {
            if (serialized == null) { return null; }

            SelectionList list = new SelectionList();
            // An empty string deserializes to an empty list.
            if (serialized.Length == 0) { return list; }
            // Splitting happens only on non-empty input, because String.Split on "" would give one
            // empty token and add a record for it.
            String[] tokens = serialized.Split(SEPARATOR);
            foreach (String token in tokens)
            {
                // Whatever SelectionData.Deserialize returns for a token, including null, is added
                // as it is.
                list.Add(SelectionData.Deserialize(token));
            }

            return list;
        }
    }
    /// <summary>
    /// One suite's selection: its ID, a license count, and whether it is included in codes.
    /// </summary>
    public class SelectionData
    {
        public int SuiteID;
        public LicenseCount Licenses;
        public bool IncludeInCodes;

        /// <summary>
        /// Both operators use SuiteID alone. For IDs 7 and 3, a - b gives 4 and a + b gives 10, and
        /// the other fields are ignored.
        /// </summary>
        public static int operator -(SelectionData data, SelectionData peer)
        {
            return (data.SuiteID - peer.SuiteID);
        }
        public static int operator +(SelectionData data, SelectionData peer)
        {
            return (data.SuiteID + peer.SuiteID);
        }

        /// <summary>
        /// Checks SuiteID, then the licenses through LicenseCount.IsDifferent, then the flag, and
        /// returns at the first mismatch.
        /// </summary>
        public static bool IsDifferent(SelectionData a, SelectionData b)
        {
            if (a == null || b == null)
                return (a != b);

            if (a.SuiteID != b.SuiteID)
                return true;

            if (LicenseCount.IsDifferent(a.Licenses, b.Licenses))
                return true;

            if (a.IncludeInCodes != b.IncludeInCodes)
                return true;

            return false;
        }

        /// <summary>
        /// Tab separates the three fields inside one record and newline separates records, so field
        /// text containing a tab would break the split into three tokens.
        /// </summary>
        private const char SEPARATOR = '\t';
        [NotNull]
        public static String Serialize(SelectionData data)
        {
            // Null becomes an empty string rather than null, which keeps the result non-null as
            // the attribute states.
            if (data == null)
                return String.Empty;

            // Produces "SuiteID\tlicenses\tTrue" or "...\tFalse". bool.ToString gives True or
            // False, which bool.TryParse accepts on the way back.
            return String.Format("{0}{1}{2}{3}{4}",
                data.SuiteID, SEPARATOR,
                LicenseCount.Serialize(data.Licenses), SEPARATOR,
                data.IncludeInCodes);
        }

        [CanBeNull]
        public static SelectionData Deserialize(String serialized)
        {
            if (serialized == null)
                return null;

            String[] tokens = serialized.Split(SEPARATOR);
            // Exactly three tokens are required. For example "5\tX" gives two tokens and returns
            // null, as does a record with an extra tab.
            if (tokens.Length != 3)
                return null;

            int id;
            if (!int.TryParse(tokens[0], out id))
                return null;

            bool includeInCodes;
            if (!bool.TryParse(tokens[2], out includeInCodes))
                return null;

            // Unlike the ID and flag tokens, the license token goes to LicenseCount.Deserialize
            // without a check here.
            SelectionData data = new SelectionData()
            {
                SuiteID = id,
                Licenses = LicenseCount.Deserialize(tokens[1]),
                IncludeInCodes = includeInCodes
            };

            return data;
        }
    }

    /// <summary>
    /// This can be used to transfer data to or from a kc install.
    /// </summary>
    public class ProductList : List<ProductData>
    {
        public ProductList()
            : base()
        {
        }

        /// <summary>
        /// Linear search that returns the index of the first record with the given SuiteID. It
        /// returns -1 when no record matches or the list is empty.
        /// </summary>
        public int Find(int suiteID)
        {
            int numItems = Count;
            for (int i = 0; i < numItems; i++)
            {
                ProductData data = this[i];
                if (data.SuiteID == suiteID)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Follows the same rules as SelectionList.IsDifferent: null handling first, then the count
        /// check, then a pairwise comparison by index, so order matters.
        /// </summary>
        public static bool IsDifferent(ProductList a, ProductList b)
        {
            if (a == null || b == null)
                return (a != b);

            if (a.Count != b.Count)
                return true;

            for (int i = 0; i < a.Count; i++)
            {
                if (ProductData.IsDifferent(a[i], b[i]))
                    return true;
            }

            return false;
        }

        private const char SEPARATOR = '\n'; //RETURN (ascii 10) can't be in license count or product matrix
        /// <summary>
        /// Uses the same format as SelectionList.Serialize: records joined by newlines with no
        /// trailing separator, and null in gives null out.
        /// </summary>
        [CanBeNull]
        public static String Serialize(ProductList list)
        {
            if (list == null) { return null; }

            StringBuilder sb = new StringBuilder();

            foreach (ProductData data in list)
            {
                sb.Append(ProductData.Serialize(data));
                sb.Append(SEPARATOR);
            }

            if (sb.Length > 0)
                sb = sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        [CanBeNull]
        public static ProductList Deserialize(String serialized)
        {
            if (serialized == null) { return null; }

            ProductList list = new ProductList();
            // Empty input gives an empty list without splitting, which would otherwise yield one
            // empty token.
            if (serialized.Length == 0) { return list; }
            String[] tokens = serialized.Split(SEPARATOR);
            foreach (String token in tokens)
            {
                list.Add(ProductData.Deserialize(token));
            }

            return list;
        }
    }

    /// <summary>
    /// One product per suite: its ID, its license counts and a latch date. Licenses starts as an
    /// empty LicenseCounts, so it is not null on a new record.
    /// </summary>
    public class ProductData
    {
        public int SuiteID;
        public LicenseCounts Licenses = new LicenseCounts();
        public XWDateTime LatchDate;

        public static int operator +(ProductData data, ProductData peer)
        {
            return (data.SuiteID + peer.SuiteID);
        }
        public static int operator -(ProductData data, ProductData peer)
        {
            return (data.SuiteID - peer.SuiteID);
        }

        /// <summary>
        /// Checks SuiteID, then the license counts, then the latch date with !=, and stops at the
        /// first difference.
        /// </summary>
        public static bool IsDifferent(ProductData a, ProductData b)
        {
            if (a == null || b == null)
                return (a != b);

            if (a.SuiteID != b.SuiteID)
                return true;

            if (LicenseCounts.IsDifferent(a.Licenses, b.Licenses))
                return true;

            if (a.LatchDate != b.LatchDate)
                return true;

            return false;
        }
        
        private const char SEPARATOR = '\t';
        [NotNull]
        public static String Serialize(ProductData data)
        {
            if (data == null)
                return String.Empty;

            // Writes the fields in order, separated by tabs: SuiteID, the serialized license
            // counts, then the serialized latch date.
            return String.Format("{0}{1}{2}{3}{4}",
                data.SuiteID, SEPARATOR,
                LicenseCounts.Serialize(data.Licenses), SEPARATOR,
                XWDateTime.Serialize(data.LatchDate));
        }

        [CanBeNull]
        public static ProductData Deserialize(String serialized)
        {
            if (serialized == null)
                return null;

            String[] tokens = serialized.Split(SEPARATOR);
            // A record must split into exactly three tokens; otherwise null is returned.
            if (tokens.Length != 3)
                return null;

            int id;
            if (!int.TryParse(tokens[0], out id))
                return null;

            // Only the ID is checked here. The counts and date tokens go straight to their own
            // Deserialize methods.
            ProductData data = new ProductData()
                {
                    SuiteID = id,
                    Licenses = LicenseCounts.Deserialize(tokens[1]),
                    LatchDate = XWDateTime.Deserialize(tokens[2])
                };
            return data;
        }
    }
    /// <summary>
    /// A class that can be used to transfer data to or from a kc install.
    /// </summary>
    public class InstallData
    {
        /// <summary>
        /// Stored without hyphens. It is null only until the first read, or after Deserialize reads
        /// a null entry.
        /// </summary>
        private string _keyCode;
        public string KeyCode
        {
            // Reading never yields null: a null field is replaced by an empty string, which is
            // then cached.
            get { return _keyCode ?? (_keyCode = String.Empty); }
            // Hyphens are removed on every set, so "AB-12-CD" is stored as "AB12CD". Null becomes
            // an empty string.
            set { _keyCode = (value == null ? String.Empty : value.Replace("-", "")); }
        }

        public InstallFlags Flags;

        private KeyCodeProductsDoc _keyCodeProductsDoc;

        [NotNull]
        public KeyCodeProductsDoc KeyCodeProductsDoc
        {
            // Created on first read, so callers always get an object. The setter may store null,
            // which the next read replaces.
            get { return _keyCodeProductsDoc ?? (_keyCodeProductsDoc = new KeyCodeProductsDoc()); }
            set { _keyCodeProductsDoc = value; }
        }

        /// <summary>
        /// Null means no license count was given, as distinct from zero.
        /// </summary>
        [CanBeNull]
        public int? NumLicenses = null;

        private ProductList _productList;

        [NotNull]
        public ProductList ProductList
        {
            // Lazily created like KeyCodeProductsDoc; a null assigned here is replaced by an empty
            // list on the next read.
            get { return _productList ?? (_productList = new ProductList()); }
            set { _productList = value; }
        }

        private SelectionList _selectionList;

        [NotNull]
        public SelectionList SelectionList
        {
            get { return _selectionList ?? (_selectionList = new SelectionList()); }
            set { _selectionList = value; }
        }

        public LicenseCount TotalAltaBexLicenses;
        public bool IsOnlyStandardVersion;
        public string ProfilesToInstall;//what you have, only for previous profile handling
        /// <summary>
        /// Static, so one value is shared by every instance. Deserialize on any instance overwrites
        /// it.
        /// </summary>
        public static bool InstallClientSucceeded;
        public int AppID;
        public string AppName;

        //returns true if at least one bit (in flag) is on in (flags).
        public static bool IsFlagOn(InstallFlags flag, InstallFlags flags)
        {
            // Masks flags with flag and tests for a nonzero result. With flag = 6 (binary 110) and
            // flags = 2 (binary 010), the mask is 2, so it returns true even though only one of
            // flag's bits is set.
            return ((((int)flags) & ((int)flag)) > 0);
        }

        /// <summary>
        /// Each of these properties tests one InstallFlags value against Flags.
        /// </summary>
        public bool LicenseInstall { get { return IsFlagOn(InstallFlags.Licences, Flags); } }
        public bool IsAltaBex { get { return IsFlagOn(InstallFlags.AltaBex, Flags); } }
        public bool InstallNewProfiles { get { return IsFlagOn(InstallFlags.InstallNewProfiles, Flags); } }
        public bool Uninstall { get { return IsFlagOn(InstallFlags.Uninstall, Flags); } }
        public bool DisableKeyCode { get { return IsFlagOn(InstallFlags.DisableKeyCode, Flags); } }
        public bool Ixrerio { get { return IsFlagOn(InstallFlags.Ixrerio, Flags); } }

        /// <summary>
        /// Compares the backing fields, not the properties. An object whose lists were never read
        /// (null fields) therefore differs from one where a getter created empty lists.
        /// </summary>
        public static bool IsDifferent(InstallData a, InstallData b)
        {
            if (a == null || b == null)
                return (a != b);

            if (a._keyCode != b._keyCode)
                return true;

            if (a.Flags != b.Flags)
                return true;

            if (XactDoc.IsDifferent(a._keyCodeProductsDoc, b._keyCodeProductsDoc))
                return true;

            if (a.NumLicenses != b.NumLicenses)
                return true;//if values are different, or if one is null, return true

            if (ProductList.IsDifferent(a._productList, b._productList))
                return true;

            if (SelectionList.IsDifferent(a._selectionList, b._selectionList))
                return true;

            if (LicenseCount.IsDifferent(a.TotalAltaBexLicenses, b.TotalAltaBexLicenses))
                return true;

            if (a.IsOnlyStandardVersion != b.IsOnlyStandardVersion)
                return true;

            if (a.ProfilesToInstall != b.ProfilesToInstall)
                return true;

            if (a.AppID != b.AppID)
                return true;

            if (a.AppName != b.AppName)
                return true;

            return false;
        }

        /// <summary>
        /// Bools and ints are stored as the bytes of their ToString text, converted by SysConvert.
        /// </summary>
        private static byte[] SerializeBool(bool val)
        {
            return SysConvert.StringToByteArray(val.ToString());
        }

        /// <summary>
        /// Unparsable text gives false instead of an exception.
        /// </summary>
        private static bool DeserializeBool(byte[] bytes)
        {
            String localized = SysConvert.ByteArrayToString(bytes);
            bool value;
            if (!bool.TryParse(localized, out value))
                return false;
            return value;
        }

        private static byte[] SerializeInt(int val)
        {
            return SysConvert.StringToByteArray(val.ToString());
        }

        /// <summary>
        /// Unparsable text gives 0 instead of an exception.
        /// </summary>
        private static int DeserializeInt(byte[] bytes)
        {
            String localized = SysConvert.ByteArrayToString(bytes);
            int value;
            if (!int.TryParse(localized, out value))
                return 0;
            return value;
        }

        // Keys name the fields, done to preserve previous serialization format after changing the naming of the private member fields
        [NotNull]
        public Dictionary<string, byte[]> Serialize()
        {
            // Null fields are stored as null values under their keys rather than left out, so
            // Deserialize always finds every key.
            Dictionary<string, byte[]> dictionary = new Dictionary<string, byte[]>();
            dictionary.Add("_keyCode", _keyCode == null ? null : SysConvert.StringToByteArray(_keyCode));
            dictionary.Add("Flags", SerializeInt((int)Flags));
            dictionary.Add("KeyCodeProductsDoc", _keyCodeProductsDoc == null ? null : _keyCodeProductsDoc.Serialize());
            dictionary.Add("NumLicenses", !NumLicenses.HasValue ? null : SerializeInt(NumLicenses.Value));
            // A null list is stored as null, while an empty list is stored as the bytes of an
            // empty string, so the two remain distinct.
            String serialized = _productList == null ? null : ProductList.Serialize(_productList);
            dictionary.Add("_productList", serialized == null ? null : SysConvert.StringToByteArray(serialized));
            serialized = _selectionList == null ? null : SelectionList.Serialize(_selectionList);
            dictionary.Add("_selectionList", serialized == null ? null : SysConvert.StringToByteArray(serialized));
            dictionary.Add("TotalAltaBexLicenses", TotalAltaBexLicenses == null ? null : SysConvert.StringToByteArray(LicenseCount.Serialize(TotalAltaBexLicenses)));
            dictionary.Add("IsOnlyStandardVersion", SerializeBool(IsOnlyStandardVersion));
            dictionary.Add("ProfilesToInstall", ProfilesToInstall == null ? null : SysConvert.StringToByteArray(ProfilesToInstall));
            // The static InstallClientSucceeded is written together with this instance's fields.
            dictionary.Add("InstallClientSucceeded", SerializeBool(InstallClientSucceeded));
            dictionary.Add("AppID", SerializeInt(AppID));
            dictionary.Add("AppName", AppName == null ? null : SysConvert.StringToByteArray(AppName));
            return dictionary;
        }

        public void Deserialize([NotNull] Dictionary<String, Byte[]> dictionary)
        {
            // A new products document is created before loading, so content held by the old one is
            // not merged into the result.
            _keyCodeProductsDoc = new KeyCodeProductsDoc();
            // Each indexer lookup throws KeyNotFoundException if its key is absent, so the
            // dictionary must hold every key that Serialize writes.
            byte[] arr = dictionary["_keyCode"];
            // Assigned to the field directly, which bypasses the setter's hyphen removal; the
            // getter still turns null into an empty string.
            _keyCode = arr == null ? null : SysConvert.ByteArrayToString(arr);
            Flags = (InstallFlags)DeserializeInt(dictionary["Flags"]);
            _keyCodeProductsDoc.Deserialize(dictionary["KeyCodeProductsDoc"]);
            arr = dictionary["NumLicenses"];
            // Null bytes give a null count. Present bytes are parsed, and unparsable text becomes
            // 0.
            NumLicenses = arr == null ? (int?)null : DeserializeInt(arr);
            arr = dictionary["_productList"];
            String temp = arr == null ? null : SysConvert.ByteArrayToString(arr);
            // A null entry leaves the field null, and the getter then creates an empty list on
            // first read.
            _productList = temp == null ? null : ProductList.Deserialize(temp);
            arr = dictionary["_selectionList"];
            temp = arr == null ? null : SysConvert.ByteArrayToString(arr);
            _selectionList = temp == null ? null : SelectionList.Deserialize(temp);
            arr = dictionary["TotalAltaBexLicenses"];
            TotalAltaBexLicenses = arr == null ? null : LicenseCount.Deserialize(SysConvert.ByteArrayToString(arr));
            IsOnlyStandardVersion = DeserializeBool(dictionary["IsOnlyStandardVersion"]);
            arr = dictionary["ProfilesToInstall"];
            ProfilesToInstall = arr == null ? null : SysConvert.ByteArrayToString(arr);
            InstallClientSucceeded = DeserializeBool(dictionary["InstallClientSucceeded"]);
            AppID = DeserializeInt(dictionary["AppID"]);
            arr = dictionary["AppName"];
            AppName = arr == null ? null : SysConvert.ByteArrayToString(arr);
        }
    }
}
