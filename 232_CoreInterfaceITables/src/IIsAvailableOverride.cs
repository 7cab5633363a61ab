/*
 * Models availability overrides as nested XML documents: a root container of named override
 * groups, each holding ordered entries that give a true or false result for matching instances,
 * company types and profiles. IsAvailableOverridesDoc.HasOverrideValue finds and caches the group
 * for an AvailableEnum name. IsAvailableOverrideDoc.HasOverrideValue then returns the Value of its
 * first entry whose three criteria all match. The file also holds notification key and record
 * types that copy and compare their fields, and paged query parameters that order notifications by
 * a column.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
    /// <summary>
    /// One override entry: the boolean Value plus three comma-separated criteria lists stored as
    /// XML attributes, each with a flag that turns it from an inclusion list into an exclusion
    /// list.
    /// </summary>
    public class IsAvailableOverrideValueDoc : XactDocContained
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IS_AVAILABLE_OVERRIDE_VALUE");
        static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
        static readonly XMLTag ATTR_COMPANY_TYPES = XMLTagStrings.GetTag("companyTypes");
        static readonly XMLTag ATTR_COMPANY_TYPES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("companyTypesAreExclusions");
        static readonly XMLTag ATTR_INSTANCES = XMLTagStrings.GetTag("instances");
        static readonly XMLTag ATTR_INSTANCES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("instancesAreExclusions");
        static readonly XMLTag ATTR_PROFILES = XMLTagStrings.GetTag("profiles");
        static readonly XMLTag ATTR_PROFILES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("profilesAreExclusions");

        public IsAvailableOverrideValueDoc() : base(TAG_NAME) {}
        public IsAvailableOverrideValueDoc(IsAvailableOverrideValueDoc peer) : base(peer) {}

        public void Assign(IsAvailableOverrideValueDoc peer)
        {
            base.Assign(peer);
        }

        [NotNull] public bool Value { get => ReadBool(ATTR_VALUE); set => Write(ATTR_VALUE, value); }

        /// <summary>
        /// Each list getter parses the attribute on every read and returns a new dictionary, so
        /// changing the returned dictionary doesn't change the document; assigning the property
        /// writes it back. A missing attribute reads as an empty dictionary.
        /// </summary>
        [NotNull] public SysDictionary<int> CompanyTypes { get => StringToIntDictionary(ReadString(ATTR_COMPANY_TYPES) ?? string.Empty); set => Write(ATTR_COMPANY_TYPES, SysDictionaryToString(value)); }
        [NotNull] public bool CompanyTypesAreExclusions { get => ReadBool(ATTR_COMPANY_TYPES_ARE_EXCLUSIONS); set => Write(ATTR_COMPANY_TYPES_ARE_EXCLUSIONS, value); }

        [NotNull] public SysDictionary<int> Instances { get => StringToIntDictionary(ReadString(ATTR_INSTANCES) ?? string.Empty); set => Write(ATTR_INSTANCES, SysDictionaryToString(value)); }
        [NotNull] public bool InstancesAreExclusions { get => ReadBool(ATTR_INSTANCES_ARE_EXCLUSIONS); set => Write(ATTR_INSTANCES_ARE_EXCLUSIONS, value); }

        /// <summary>
        /// Profiles are upper-cased when read, not when written, so the stored text keeps its
        /// original case.
        /// </summary>
        [NotNull] public SysDictionary<string> Profiles { get => StringToStringDictionary(ReadString(ATTR_PROFILES) ?? string.Empty); set => Write(ATTR_PROFILES, SysDictionaryToString(value)); }
        [NotNull] public bool ProfilesAreExclusions { get => ReadBool(ATTR_PROFILES_ARE_EXCLUSIONS); set => Write(ATTR_PROFILES_ARE_EXCLUSIONS, value); }

        /// <summary>
        /// Joins entries with commas, e.g. entries 3 and 5 become "3,5"; a null or empty dictionary
        /// becomes an empty string.
        /// </summary>
        static string SysDictionaryToString<T>(SysDictionary<T> dictionary) where T : System.IComparable
        {
            var sb = new StringBuilder();
            if (dictionary != null)
                foreach (var o in dictionary.ToArray())
                {
                    if (sb.Length != 0) sb.Append(",");
                    sb.Append(o);
                }
            return sb.ToString();
        }

        /// <summary>
        /// Empty pieces are dropped, entries that don't parse as int are skipped, and repeats are
        /// kept once, so "3,,x,5,3" reads as 3 and 5.
        /// </summary>
        static SysDictionary<int> StringToIntDictionary(string text)
        {
            var dictionary = new SysDictionary<int>();
            var values = text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var value in values)
            {
                if (int.TryParse(value, out int v))
                    dictionary.AddIfNotExists(v);
            }
            return dictionary;
        }

        /// <summary>
        /// Entries are upper-cased and stored once each, so "ab,AB" reads as the single entry AB.
        /// Whitespace around an entry is not trimmed.
        /// </summary>
        static SysDictionary<string> StringToStringDictionary(string text)
        {
            var dictionary = new SysDictionary<string>();
            var values = text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var value in values)
            {
                if (value != null) dictionary.AddIfNotExists(value.ToUpper());
            }
            return dictionary;
        }

        /// <summary>
        /// An empty list matches every value. Otherwise a listed value matches when the list is
        /// inclusive and fails when it is an exclusion list, and an unlisted value does the
        /// opposite. Example with Instances "3,5": instance 5 matches and 7 does not; with
        /// InstancesAreExclusions set, 5 fails and 7 matches.
        /// </summary>
        static bool ValueMatches<T>(T value, SysDictionary<T> dictionary, bool areExclusions) where T : System.IComparable
        {
            if (dictionary != null && dictionary.Count != 0)
            {
                if (dictionary.Contains(value)) return !areExclusions;
                return areExclusions;
            }
            return true;
        }

        public bool InstanceMatches(int instance) => ValueMatches(instance, Instances, InstancesAreExclusions);
        public bool CompanyTypeMatches(int companyType) => ValueMatches(companyType, CompanyTypes, CompanyTypesAreExclusions);
        /// <summary>
        /// Upper-cases the profile to match the stored entries. A null profile becomes an empty
        /// string, which can't be among the parsed entries, so it passes only an empty list or an
        /// exclusion list.
        /// </summary>
        public bool ProfileMatches([CanBeNull] string profile) => ValueMatches(profile == null ? string.Empty : profile.ToUpper(), Profiles, ProfilesAreExclusions);
        /// <summary>
        /// All three criteria must hold; evaluation stops at the first failure, checking the
        /// profile first.
        /// </summary>
        public bool IsMatch(int instance, int companyType, string profile) => ProfileMatches(profile) && CompanyTypeMatches(companyType) && InstanceMatches(instance);
        /// <summary>
        /// The container key is the Value text, "True" or "False", not the criteria.
        /// </summary>
        public override string GetKey() => Value.ToString();

        protected override XMLTag EleTag => TAG_NAME;
    }

    /// <summary>
    /// Named group of override entries; its name is the key IsAvailableOverridesDoc searches by.
    /// </summary>
    public class IsAvailableOverrideDoc : XactDocContainer<IsAvailableOverrideValueDoc>
    {
        public IsAvailableOverrideDoc() : base(TAG_NAME) { }
        public IsAvailableOverrideDoc(IsAvailableOverrideDoc peer) : base(peer) { }

        public void Assign(IsAvailableOverrideDoc peer) => base.Assign(peer);

        [NotNull]
        public string Name { get => ReadString(ATTR_NAME); set => Write(ATTR_NAME, value); }
        public override string GetKey() => Name;

        /// <summary>
        /// Walks entries in document order and returns the Value of the first match, so earlier
        /// entries take precedence over later ones. With no entries or no match it returns false
        /// with value set to false.
        /// </summary>
        public bool HasOverrideValue(int instance, int companyType, string profile, out bool value)
        {
            if (GetFirst(out IsAvailableOverrideValueDoc overrideValueDoc))
            {
                do
                {
                    if (overrideValueDoc.IsMatch(instance, companyType, profile))
                    {
                        value = overrideValueDoc.Value;
                        return true;
                    }
                } while (GetNext(ref overrideValueDoc));
            }
            value = false;
            return false;
        }

        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IS_AVAILABLE_OVERRIDE");
        static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        protected override XMLTag EleTag => TAG_NAME;
    }

    /// <summary>
    /// Root of the overrides document, with one group per AvailableEnum name; every constructor
    /// sets CheckCRC to true.
    /// </summary>
    public class IsAvailableOverridesDoc : XactDocContainer<IsAvailableOverrideDoc>
    {
        /// <summary>
        /// These timestamps are copied by the copy constructor and Assign; nothing else in this
        /// class writes them.
        /// </summary>
        public System.DateTime LastChecked;
        public System.DateTime LastModified;
        /// <summary>
        /// Cache from AvailableEnum to its group, including names whose lookup failed.
        /// </summary>
        ConcurrentDictionary<AvailableEnum, IsAvailableOverrideDoc> _lookup = new ConcurrentDictionary<AvailableEnum, IsAvailableOverrideDoc>();

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IS_AVAILABLE_OVERRIDES");

        public IsAvailableOverridesDoc() : base(TAG_NAME) { CheckCRC = true; }

        /// <summary>
        /// The cache is not copied; the new document starts with an empty one and fills it on
        /// lookup.
        /// </summary>
        public IsAvailableOverridesDoc([NotNull] IsAvailableOverridesDoc peer) : base(peer)
        {
            CheckCRC = true;
            LastChecked = peer.LastChecked;
            LastModified = peer.LastModified;
        }

        public IsAvailableOverridesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { CheckCRC = true; }

        public void Assign([NotNull] IsAvailableOverridesDoc peer)
        {
            base.Assign(peer);
            LastChecked = peer.LastChecked;
            LastModified = peer.LastModified;
        }

        /// <summary>
        /// The cache is replaced before the children are destroyed, so later lookups can't return
        /// groups that no longer belong to this document.
        /// </summary>
        protected override void DestroySubElements()
        {
            _lookup = new ConcurrentDictionary<AvailableEnum, IsAvailableOverrideDoc>();
            base.DestroySubElements();
        }

        /// <summary>
        /// The first call for a name searches by the enum's ToString text and caches the outcome;
        /// later calls use the cache.
        /// </summary>
        public bool HasOverrideValue(AvailableEnum name, int instance, int companyType, string profile, out bool value)
        {
            if (_lookup.TryGetValue(name, out IsAvailableOverrideDoc doc))
            {
                if (doc != null)
                    return doc.HasOverrideValue(instance, companyType, profile, out value);
                value = false;
                return false;
            }

            if (Get(name.ToString(), out doc))
            {
                _lookup[name] = doc;
                return doc.HasOverrideValue(instance, companyType, profile, out value);
            }
            // Caches the failed lookup's out value; when it is null, the cache-hit branch above
            // answers false without searching again.
            _lookup[name] = doc;
            value = false;
            return false;
        }
    }

    /// <summary>
    /// Identity of a notification: a Local flag and an ID string.
    /// </summary>
    public class NotificationKey
    {
        public NotificationKey() { }
        public NotificationKey(NotificationKey peer)
        {
            if (peer == null)
                return;
            Local = peer.Local;
            ID = peer.ID;
        }

        public bool Local { get; set; }

        public string ID { get; set; }

        /// <summary>
        /// True when peer is null or when ID (ordinal string equality) or Local differs.
        /// </summary>
        public bool IsDifferent(NotificationKey peer)
        {
            if (peer == null)
                return true;
            if (ID != peer.ID)
                return true;
            if (Local != peer.Local)
                return true;
            return false;
        }
    }

    public class NotificationRecord : NotificationKey
    {
        public NotificationRecord() { }

        public NotificationRecord(NotificationRecord peer) : base(peer)
        {
            if (peer == null)
                return;
            Xid = peer.Xid;
            Instance = peer.Instance;
            From = peer.From;
            Created = peer.Created;
            Sent = peer.Sent;
            Type = peer.Type;
            Subject = peer.Subject;
            Body = peer.Body;
            Status = peer.Status;
        }

        public long Xid { get; set; }
        public int Instance { get; set; }
        public string From { get; set; }
        public XWDateTime Created { get; set; }
        public XWDateTime Sent { get; set; }
        public int Type { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int Status { get; set; }

        /// <summary>
        /// Checks the key first, which returns true for a null peer before any other field is read.
        /// This overload is picked only when the argument's static type is NotificationRecord;
        /// through a NotificationKey reference, only the key is compared.
        /// </summary>
        public bool IsDifferent(NotificationRecord peer)
        {
            if (base.IsDifferent(peer))
                return true;
            if (Status != peer.Status)
                return true;
            if (Xid != peer.Xid)
                return true;
            if (Instance != peer.Instance)
                return true;
            if (From != peer.From)
                return true;
            if (Created != peer.Created)
                return true;
            if (Sent != peer.Sent)
                return true;
            if (Type != peer.Type)
                return true;
            if (Subject != peer.Subject)
                return true;
            if (Body != peer.Body)
                return true;
            return false;
        }
    }

    public class NotificationsPagedQueryParams : PagedQueryParams
    {
        public NotificationsPagedQueryParams() { }

        public NotificationsPagedQueryParams(NotificationsPagedQueryParams toCopy) : base(toCopy)
        {
            OrderBy = toCopy.OrderBy;
        }

        public NotificationsColumnEnum OrderBy { get; set; }

        /// <summary>
        /// Parameters of another type compare as less (-1); otherwise the order follows the OrderBy
        /// enum values.
        /// </summary>
        protected override int OnCompareTo(PagedQueryParams baseParams)
        {
            var param = baseParams as NotificationsPagedQueryParams;
            if (param == null)
                return -1;

            return OrderBy.CompareTo(param.OrderBy);
        }
    }
}
