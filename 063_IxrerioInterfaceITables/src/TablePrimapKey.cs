/*
 * Defines the keys that identify an estimate, and the record that holds form filter settings.
 * EstimateProjIDKey holds a project ID and an optional instance. EstimateNameKey holds an instance
 * with a profile and a name. EstimateKeyPlus extends the primary key and carries a name key beside
 * it. Every key writes itself as '|'-delimited tokens through KeyString, which prepends tokens and
 * removes them from the end, so each SaveToString writes tokens in the order its LoadFromString
 * reads them. Extension methods convert between key shapes, find a key by profile and name, and
 * wrap key serialization. FormRecord keeps five filter sets, each with an Excludes flag and a
 * comma-text form, plus an XML document held as bytes and parsed on demand into a cached document.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Ixrerio.Data;

namespace Ixrerio.Interface.ITables
{
    // Encapsulates multiple table and table view keys into a single class
    [DataContract(IsReference = true)]
    public class EstimateKeyPlus : EstimatePrimaryKey, IEstimateKeyPlus, IEquatable<EstimateKeyPlus>
    {
        /// <summary>
        /// NameKey holds the instance, profile and name, beside the project ID held by the base.
        /// Both constructors create it, so it is non-null after construction. Because the contract
        /// has IsReference true, serialization keeps object identity, so the self-reference in
        /// ProjIDKey does not produce a second copy.
        /// </summary>
        [DataMember]
        public readonly EstimateNameKey NameKey;

        /// <summary>
        /// Both constructors point ProjIDKey at this same object, so it exposes the key's own
        /// project-ID part rather than a separate key; GetProjectIDFolder reads the project ID
        /// through it.
        /// </summary>
        [DataMember]
        public readonly EstimateProjIDKey ProjIDKey;

        /// <summary>
        /// Leaves the base project ID and instance at their defaults and gives NameKey Instance 0.
        /// DeserializeEstKeyAs relies on this parameterless constructor and then fills both parts
        /// through LoadFromString.
        /// </summary>
        public EstimateKeyPlus()
        {
            NameKey = new EstimateNameKey();
            ProjIDKey = this;
        }

        /// <summary>
        /// The instance goes to both the base and NameKey, so the two agree at this point. For
        /// example, (3, "PR", "Bridge", "P1") gives a base of P1 with instance 3 and a name key of
        /// 3/PR/Bridge.
        /// </summary>
        public EstimateKeyPlus(int instance, string profile, string name, string projectID)
            : base(projectID, instance)
        {
            NameKey = new EstimateNameKey(instance, profile, name);
            ProjIDKey = this;
        }

        /// <summary>
        /// With `new` and no setter, the project ID is read-only through an EstimateKeyPlus
        /// reference. Through a base-typed reference the base setter is still reachable.
        /// </summary>
        public new string ProjectID
        {
            get { return base.ProjectID; }
        }

        #region IEstimateKey
        /// <summary>
        /// This int comes from NameKey and hides the nullable Instance of EstimateProjIDKey. The
        /// two match after the four-argument constructor, but after the default constructor NameKey
        /// holds 0 while the base holds null.
        /// </summary>
        public int Instance
        {
            get { return NameKey.Instance; }
        }

        public string ProfileCode
        {
            get { return NameKey.Profile; }
        }

        public string ProjectName
        {
            get { return NameKey.Name; }
        }
        #endregion

        #region IKeyItem
        /// <summary>
        /// Writes the base tokens first and the name-key tokens after them into the same text.
        /// KeyString returns tokens from the end in the order they were written, so LoadFromString
        /// must read the parts in this same order.
        /// </summary>
        public override string SaveToString(ref string text)
        {
            base.SaveToString(ref text);
            if ((object)this == NameKey) return ProjIDKey.SaveToString(ref text);
            return NameKey.SaveToString(ref text);
        }

        /// <summary>
        /// Mirrors SaveToString by reading the base tokens, then the name-key tokens. It stops at
        /// the first failure with that reason and leaves any part already read in place.
        /// </summary>
        public override bool LoadFromString(ref string text, out string reason)
        {
            if (false == base.LoadFromString(ref text, out reason)) return false;
            if ((object)this == NameKey) return ProjIDKey.LoadFromString(ref text, out reason);
            return NameKey.LoadFromString(ref text, out reason);
        }

        /// <summary>
        /// Prefers the name display and falls back to the project-ID display when the name is null
        /// or empty. With name "Bridge" and ID "P1" it returns "Bridge"; with an empty name it
        /// returns the inherited display.
        /// </summary>
        public override string ToDisplay()
        {
            string nameDisplay = null;
            string projIDDisplay = null;
            if ((object)this == NameKey) // EstimateKeyPlus
            {
                nameDisplay = base.ToDisplay();// NOT NameKey.ToDisplay() which would be wrong as it would be calling the EstimateKeyPlus.ToDisplay() recursively
                projIDDisplay = ProjIDKey?.ToDisplay();
            }
            else // EstimatePrimaryKey
            {
                // After either constructor NameKey is a separate object, so this branch applies.
                // The name comes from EstimateNameKey.ToDisplay, which returns Name.
                nameDisplay = NameKey?.ToDisplay();
                projIDDisplay = base.ToDisplay();// NOT ProjIDKey.ToDisplay() which would be wrong as in this instance it'll be the same obj as this
            }

            if (!String.IsNullOrEmpty(nameDisplay)) return nameDisplay;
            return projIDDisplay;
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// Anything that is not an EstimateKeyPlus becomes null through the cast and compares
        /// unequal. This includes a plain EstimatePrimaryKey with the same ID.
        /// </summary>
        public override bool Equals(Object other)
        {
            return this.Equals(other as EstimateKeyPlus);
        }

        /// <summary>
        /// Equal only when the part picked by the branch matches and the inherited comparison also
        /// holds. In the NameKey branch, instance, profile and name must all match.
        /// </summary>
        public bool Equals(EstimateKeyPlus other)
        {
            if (null == other) return false;
            if ((object)this == NameKey)
            {
                if (false == ProjIDKey.Equals(other.ProjIDKey)) return false;
            }
            else
            {
                if (!NameKey.Equals(other.NameKey)) return false;
            }
            return base.Equals(other);
        }
        #endregion

        /// <summary>
        /// The hash comes from the inherited ToKey, or 0 when that returns null. Keys that differ
        /// only in their name part can therefore share a hash, and Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return ToKey()?.GetHashCode() ?? 0;
        }
    }

    /// <summary>
    /// Names an estimate by instance plus the Profile and Name set on it. It serializes as the base
    /// tokens followed by the instance. KnownType lets a DataContract serializer accept an
    /// EstimateKeyPlus where this type is declared.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(EstimateKeyPlus))]
    public class EstimateNameKey : EstimateKeyItem, IEquatable<EstimateNameKey>
    {
        public EstimateNameKey() { }

        public EstimateNameKey(int instance, string profile, string name)
        {
            Instance = instance;
            Profile = profile;
            Name = name;
        }

        #region Instance
        [DataMember]
        public int Instance
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Virtual, and returns Name as is, which can be null.
        /// </summary>
        public virtual string ToDisplay()
        {
            return Name;
        }

        #region KeyItem Overrides
        /// <summary>
        /// The base tokens are written first and Instance is enqueued after them. Because reads
        /// come from the end in write order, the instance is read after the base tokens.
        /// </summary>
        public override string SaveToString(ref string text)
        {
            base.SaveToString(ref text);
            return KeyString.Enqueue(Instance.ToString(), ref text);
        }

        /// <summary>
        /// Reads the base tokens, then one token that must parse as an int. A token "x" fails with
        /// the reason "Could not convert text 'x' to an integer" and leaves Instance unchanged.
        /// </summary>
        public override bool LoadFromString(ref string text, out string reason)
        {
            if (false == base.LoadFromString(ref text, out reason)) return false;
            string tmp;
            if (false == KeyString.Dequeue(ref text, out tmp, out reason)) return false;
            int tmpIntVal;
            if (false == Int32.TryParse(tmp, out tmpIntVal)) { reason = "Could not convert text '" + tmp + "' to an integer"; return false; }
            Instance = tmpIntVal;
            reason = null;
            return true;
        }

        /// <summary>
        /// Joins Instance and the base key with '|', so instance 3 and base key "K" give "3|K".
        /// This separator is not escaped the way KeyString tokens are.
        /// </summary>
        public string ToKey()
        {
            return String.Format("{0}|{1}", Instance, base.ToKey());
        }
        #endregion

        #region IEquatable
        public override bool Equals(Object other)
        {
            return this.Equals(other as EstimateNameKey);
        }

        /// <summary>
        /// Compares Instance first, then Profile and Name. GetHashCode draws on ToKey, so the base
        /// ToKey must reflect Profile and Name for equal keys to share a hash.
        /// </summary>
        public bool Equals(EstimateNameKey other)
        {
            if (null == other) return false;
            if (other.Instance != Instance) return false;
            return other.Profile == Profile && other.Name == Name;
        }
        #endregion

        public override int GetHashCode()
        {
            return ToKey().GetHashCode();
        }
    }

    public static class EstimateKeyExtensions
    {
        /// <summary>
        /// The key is built from projectID and instance alone.
        /// </summary>
        public static EstimatePrimaryKey ToKey(int instance, string projectName, string profileCode, string projectID)
        {
            return new EstimatePrimaryKey(projectID, instance);
        }

        /// <summary>
        /// Convenience method to allow an EstimatePrimaryKey to be fetched by its name / profile key instead.
        /// This is not highly efficient so would not recommend using this where speed is required.
        /// </summary>
        public static EstimatePrimaryKey GetEstKey(this IXm8State xm8State, string profile, string name)
        {
            // The estimate table finds the record by profile and name; its project ID makes the key,
            // and null is returned when there is none.
            EstimateRecord rec;
            if (false == xm8State.Xm8Tables.Estimate.Get(profile, name, out rec) || null == rec) return null;
            // The instance comes from the state, not from the record, so the key belongs to the
            // state's instance.
            return new EstimatePrimaryKey(rec.ProjectID, xm8State.Instance);
        }


        /// <summary>
        /// Passes the key's own Instance to the instance-taking ToKey. A null key yields null
        /// rather than throwing.
        /// </summary>
        public static EstimatePrimaryKey ToKey(this IEstimateKeyPlus iKey)
        {
            if (null != iKey) return iKey.ToKey(iKey.Instance);
            return null;
        }

        /// <summary>
        /// Copies the instance, profile code and project name into a new name key that does not
        /// share state with the source.
        /// </summary>
        public static EstimateNameKey ToNameKey(this IEstimateKeyPlus iKey)
        {
            if (null != iKey) return new EstimateNameKey(iKey.Instance, iKey.ProfileCode, iKey.ProjectName);
            return null;
        }

        public static EstimateKeyPlus ToKeyPlus(this IEstimateKeyPlus iKey)
        {
            if (null != iKey) return iKey.ToKeyPlus(iKey.Instance);
            return null;
        }

        public static EstimatePrimaryKey ToKey(this IEstimateKeyPlusNoInstance iKey, int instance)
        {
            if (null != iKey) return ToKey(instance, iKey.ProjectName, iKey.ProfileCode, iKey.ProjectID);
            return null;
        }

        /// <summary>
        /// Builds a new EstimateKeyPlus from the interface fields with the given instance, in the
        /// order the constructor expects: instance, profile, name, ID.
        /// </summary>
        public static EstimateKeyPlus ToKeyPlus(this IEstimateKeyPlusNoInstance iKey, int instance)
        {
            if (null != iKey) return new EstimateKeyPlus(instance, iKey.ProfileCode, iKey.ProjectName, iKey.ProjectID);
            return null;
        }

        /// <summary>
        /// True for a null key, a null ID or an empty ID. A whitespace-only ID counts as not empty
        /// here, although the ProjectID setter logs it.
        /// </summary>
        public static bool IsNullOrEmpty(this EstimateProjIDKey estKey)
        {
            return string.IsNullOrEmpty(estKey?.ProjectID);
        }
        /// <summary>
        /// Starts from an empty string, so the result holds only this key's tokens. SaveToString is
        /// virtual, so an EstimateKeyPlus also writes its name-key tokens.
        /// </summary>
        public static string SerializeEstKey(this EstimatePrimaryKey estKey)
        {
            if (null == estKey) return null;
            string tmp = "";
            return estKey.SaveToString(ref tmp);
        }

        /// <summary>
        /// Null input, or any load failure, returns null and discards the reason. T needs a
        /// parameterless constructor to start from. Only the tokens LoadFromString reads are
        /// consumed; anything left in text is ignored.
        /// </summary>
        public static T DeserializeEstKeyAs<T>(this string serializedEstKey) where T : EstimatePrimaryKey, new()
        {
            if (null == serializedEstKey) return null;
            var estKey = new T();
            string text = serializedEstKey;
            string _;
            if (false == estKey.LoadFromString(ref text, out _)) return null;
            return estKey;
        }

        /// <summary>
        /// Expects text written from an EstimateKeyPlus, because this loader reads name-key tokens
        /// after the base ones.
        /// </summary>
        public static EstimateKeyPlus DeserializeEstKeyPlus(this string serializedEstKey)
        {
            return serializedEstKey.DeserializeEstKeyAs<EstimateKeyPlus>();
        }

        public static int CompareEstKeys(this EstimateProjIDKey a, EstimateProjIDKey b)
        {
            return EstimateProjIDKey.CompareKeys(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null key or a null ID gives an empty string, so this overload never returns null.
        /// </summary>
        public static string GetProjectIDFolder(this EstimateProjIDKey estKey)
        {
            return estKey?.ProjectID ?? string.Empty;
        }

        public static string GetProjectIDFolder(this EstimateKeyPlus estKey)
        {
            // Goes through ProjIDKey, which the constructors point back at the key itself.
            var folder = estKey == null ? null : GetProjectIDFolder(estKey.ProjIDKey);
            return folder ?? string.Empty;
        }
    }

    /// <summary>
    /// Identifies an estimate by project ID with an optional instance. Equality, hashing and ToKey
    /// use only the project ID.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(EstimateKeyPlus))]
    [KnownType(typeof(EstimatePrimaryKey))]
    public class EstimateProjIDKey
    {
        private string _projectID;

        public EstimateProjIDKey() { }
        public EstimateProjIDKey(string projectID, int? instance)
        {
            // ProjectID is set before Instance, so a blank-ID log raised here reports the instance
            // as null.
            ProjectID = projectID;
            Instance = instance;
        }

        #region ProjectID
        [DataMember]
        public string ProjectID {
            get => _projectID;
            // Null, empty or whitespace values are still stored; the setter only writes a Debug
            // log with the instance and the current stack trace. The log also fires when a
            // serializer or LoadFromString assigns a blank ID.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    var nullOrEmpty = value == null ? "null" : "empty";
                    var instanceText = Instance.HasValue ? Instance.ToString() : "null";
                    var callStack = new System.Diagnostics.StackTrace().ToString();
                    Core.Data.Log.WriteLog(Core.Data.LogLevel.Debug,$"ProjectID was {nullOrEmpty}. Instance: {instanceText} {callStack}");
                }

                _projectID = value;
            }
        }
        #endregion

        #region Instance
        [DataMember]
        public int? Instance
        {
            get;
            set;
        }
        #endregion

        #region KeyItem Overrides

        /// <summary>
        /// Pushes Instance, then ProjectID, each prepended. Instance 5 and ID "P1" from "" give
        /// "5|" and then "P1|5|". A null instance is written as the &lt;null&gt; token.
        /// </summary>
        public virtual string SaveToString(ref string text)
        {
            KeyString.Push(Instance.HasValue ? Instance.ToString() : null, ref text);
            return KeyString.Push(ProjectID, ref text);
        }

        /// <summary>
        /// Dequeue takes from the end, so on "P1|5|" the first read returns "5" for the instance
        /// and the second returns "P1". A &lt;null&gt; token clears Instance. If the instance token
        /// reads but the ID token fails, Instance has already changed.
        /// </summary>
        public virtual bool LoadFromString(ref string text, out string reason)
        {
            string tmp;
            if (false == KeyString.Dequeue(ref text, out tmp, out reason)) return false;
            if (tmp == null)
            {
                Instance = null;
            }
            else
            {
                int tmpIntVal;
                if (false == Int32.TryParse(tmp, out tmpIntVal)) { reason = "Could not convert text '" + tmp + "' to an integer"; return false; }
                Instance = tmpIntVal;
            }

            if (false == KeyString.Dequeue(ref text, out tmp, out reason)) return false;
            ProjectID = tmp;
            reason = null;
            return true;
        }

        /// <summary>
        /// Returns the serialized token form, such as "P1|5|", not the display text.
        /// </summary>
        public override string ToString() { string tmp = ""; return SaveToString(ref tmp); }

        public virtual string ToDisplay() { return ProjectID; }

        public string ToKey()
        {
            return ProjectID;
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// Compares ProjectID only, exactly, so P1 with instance 3 equals P1 with instance 7. Any
        /// subclass object with the same ID also passes this check.
        /// </summary>
        public override bool Equals(Object obj)
        {
            EstimateProjIDKey tmp = obj as EstimateProjIDKey;
            if (null == tmp) return false;
            if (tmp.ProjectID != ProjectID) return false;
            return true;
        }
        #endregion

        /// <summary>
        /// Matches Equals by hashing only the project ID; a null ID hashes to 0.
        /// </summary>
        public override int GetHashCode() { return ToKey()?.GetHashCode() ?? 0; }

        /// <summary>
        /// Null sorts before non-null, and two nulls compare as 0. Case is ignored by default while
        /// Equals compares exactly, so "p1" and "P1" compare as 0 yet are not Equal.
        /// </summary>
        public static int CompareKeys(EstimateProjIDKey a, EstimateProjIDKey b, StringComparison comparisonType = StringComparison.OrdinalIgnoreCase)
        {
            if (null == a) { if (null != b) return -1; return 0; }
            if (null == b) return 1;
            return String.Compare(a.ProjectID, b.ProjectID, comparisonType);
        }
    }

    /// <summary>
    /// A named record with five filter sets, each paired with an Excludes flag, and an XML document
    /// stored as bytes. The sets move to and from comma text through the Get/Set*Text pairs.
    /// </summary>
    [DataContract]
    public class FormRecord : FormSelectionItem
    {
        /// <summary>
        /// Cache parsed from _docBytes; null means it has not been parsed yet.
        /// </summary>
        private Core.Data.LastModifiedDoc _doc;
        private byte[] _docBytes;

        private delegate T StringToT<T>(string text);
        private delegate string TToString<T>(T item);

        /// <summary>
        /// Every Excludes flag starts true and every set starts empty. The document bytes start
        /// null, which GetDoc turns into a new, unloaded document.
        /// </summary>
        public FormRecord()
        {
            ProfilesExcludes = true;
            Profiles = new Core.Sys.SysDictionary<string>();

            CompanyTypesExcludes = true;
            CompanyTypes = new Core.Sys.SysDictionary<Jalterel.Core.Project.CompanyTypeEnum>();

            RegionsExcludes = true;
            Regions = new Core.Sys.SysDictionary<Jalterel.Core.Project.ApplicationRegionEnum>();

            InstanceTypesExcludes = true;
            InstanceTypes = new Core.Sys.SysDictionary<Core.Sys.InstanceType>();

            PlatformsExcludes = true;
            Platforms = new Core.Sys.SysDictionary<Jalterel.Core.Project.Platform>();
        }

        #region Properties
        [DataMember]
        public bool ProfilesExcludes
        {
            get;
            set;
        }

        [DataMember]
        public Core.Sys.SysDictionary<string> Profiles
        {
            get;
            set;
        }

        [DataMember]
        public bool CompanyTypesExcludes
        {
            get;
            set;
        }

        [DataMember]
        public Core.Sys.SysDictionary<Jalterel.Core.Project.CompanyTypeEnum> CompanyTypes
        {
            get;
            set;
        }

        [DataMember]
        public bool RegionsExcludes
        {
            get;
            set;
        }

        [DataMember]
        public Core.Sys.SysDictionary<Jalterel.Core.Project.ApplicationRegionEnum> Regions
        {
            get;
            set;
        }

        [DataMember]
        public bool InstanceTypesExcludes
        {
            get;
            set;
        }

        [DataMember]
        public Core.Sys.SysDictionary<Core.Sys.InstanceType> InstanceTypes
        {
            get;
            set;
        }

        [DataMember]
        public bool PlatformsExcludes
        {
            get;
            set;
        }

        [DataMember]
        public Core.Sys.SysDictionary<Jalterel.Core.Project.Platform> Platforms
        {
            get;
            set;
        }


        [DataMember]
        public byte[] DocBytes
        {
            get
            {
                return _docBytes;
            }
            // Replacing the bytes drops the cached document, so the next GetDoc parses the new
            // bytes instead of returning the old content.
            set
            {
                _docBytes = value;
                _doc = null;
            }
        }
        #endregion

        #region Doc

        // Gets existing doc using current doc bytes, or makes new doc with current doc bytes if no existing.  Then returns it.
        private bool GetDoc(out Core.Data.LastModifiedDoc doc)
        {
            // Parses at most once per bytes value: it creates the document and loads the bytes
            // when there are any. On a load failure it returns false with a null doc.
            if (null == _doc)
            {
                _doc = new Core.Data.LastModifiedDoc();
                if (null != _docBytes)
                {
                    if (false == _doc.Load(_docBytes, null)) { doc = null; return false; }
                }
            }
            doc = _doc;
            return true;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Unparseable text maps to 0, so "abc" or "" becomes enum value 0.
        /// </summary>
        private static int StringToInt(string text)
        {
            int i;
            if (Int32.TryParse(text, out i)) return i;
            return 0;
        }

        /// <summary>
        /// Strips one leading and one trailing comma, splits the rest keeping empty entries, and
        /// adds each converted item only once. ",3,7," gives {3,7}. ",," becomes "," and then "",
        /// giving an empty set. ",3,,7," gives 3, 0, 7 for the enum sets. Null text gives an empty
        /// set.
        /// </summary>
        private static Core.Sys.SysDictionary<T> TextToItems<T>(string text, StringToT<T> converter) where T : IComparable
        {
            var items = new Core.Sys.SysDictionary<T>();
            if (null != text)
            {
                if (text.Length > 0 && text[0] == ',') text = text.Substring(1);
                if (text.Length > 0 && text[text.Length - 1] == ',') text = text.Substring(0, text.Length - 1);
                if (text.Length > 0)
                {
                    foreach (var item in text.Split(new[] { ',' }, StringSplitOptions.None))
                    {
                        items.AddIfNotExists(converter(item));
                    }
                }

            }
            return items;
        }

        /// <summary>
        /// Wraps the items in commas, so {3,7} gives ",3,7,". A null or empty set gives ",,", which
        /// TextToItems reads back as an empty set.
        /// </summary>
        private static string ItemsToText<T>(Core.Sys.SysDictionary<T> items, TToString<T> converter) where T : IComparable
        {
            var text = new StringBuilder();
            text.Append(',');
            if (null != items && 0 != items.Count) foreach (var item in items) text.AppendFormat("{0}{1}", converter(item), ',');
            else text.Append(',');
            return text.ToString();
        }
        #endregion

        #region Get/Set Methods
        public string GetProfilesText()
        {
            return ItemsToText(Profiles, (value) => { return value; });
        }

        public void SetProfilesText(string text)
        {
            Profiles = TextToItems(text, (value) => { return value; });
        }

        /// <summary>
        /// Enum sets are written as their integer values and read back through StringToInt.
        /// </summary>
        public string GetCompanyTypesText()
        {
            return ItemsToText(CompanyTypes, (value) => { return ((int)value).ToString(); });
        }

        public void SetCompanyTypesText(string text)
        {
            CompanyTypes = TextToItems(text, (value) => { return (Jalterel.Core.Project.CompanyTypeEnum)StringToInt(value); });
        }

        public string GetRegionsText()
        {
            return ItemsToText(Regions, (value) => { return ((int)value).ToString(); });
        }

        public void SetRegionsText(string text)
        {
            Regions = TextToItems(text, (value) => { return (Jalterel.Core.Project.ApplicationRegionEnum)StringToInt(value); });
        }

        public string GetInstanceTypesText()
        {
            return ItemsToText(InstanceTypes, (value) => { return ((int)value).ToString(); });
        }

        public void SetInstanceTypesText(string text)
        {
            InstanceTypes = TextToItems(text, (value) => { return (Core.Sys.InstanceType)StringToInt(value); });
        }

        public string GetPlatformsText()
        {
            return ItemsToText(Platforms, (value) => { return ((int)value).ToString(); });
        }

        public void SetPlatformsText(string text)
        {
            Platforms = TextToItems(text, (value) => { return (Jalterel.Core.Project.Platform)StringToInt(value); });
        }

        /// <summary>
        /// Parses the bytes on first use and returns false only when GetDoc fails.
        /// </summary>
        public bool GetXml(out string xml)
        {
            Core.Data.LastModifiedDoc doc;
            if (false == GetDoc(out doc)) { xml = null; return false; }
            xml = doc.GetDOM().ToString();
            return true;
        }

        /// <summary>
        /// Parses the XML first, so a malformed string returns false before anything on the record
        /// changes. It then replaces the document content and can stamp the record and the document
        /// with the same LastModified.
        /// </summary>
        public bool SetXml(string xml, bool updateLastModified = true)
        {
            var dom = new Core.Sys.ScaledXML.Document();
            if (false == dom.ReadFromString(xml)) return false;
            Core.Data.LastModifiedDoc doc;
            if (false == GetDoc(out doc)) return false;
            doc.Assign(new Core.Sys.XactDoc(dom));
            if (updateLastModified)
            {
                LastModified = new Core.Sys.XWDateTime(true);
                doc.LastModified = LastModified;
            }

            // Writes the field directly rather than through DocBytes, so the cached document,
            // which already holds the new content, is kept instead of being dropped and parsed
            // again.
            if (false == Core.Sys.XactDoc.Save(doc, out _docBytes)) return false;
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Holds the name, description and last-modified time shared by form records; FormRecord.SetXml
    /// updates LastModified.
    /// </summary>
    [DataContract]
    public class FormSelectionItem
    {
        #region Name
        [DataMember]
        public string Name
        {
            get;
            set;
        }
        #endregion

        #region Description
        [DataMember]
        public string Description
        {
            get;
            set;
        }
        #endregion

        #region LastModified
        [DataMember]
        public Core.Sys.XWDateTime LastModified
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Builds '|'-delimited token strings. Push and Enqueue both prepend a token and a delimiter,
    /// and Dequeue removes the last token, so tokens come back in the order written. A '|' inside a
    /// value is escaped as "\|", and null travels as "&lt;null&gt;".
    /// </summary>
    public static class KeyString
    {
        private static string DELIMITER_STRING = new string('|', 1);
        private static string ESCAPE_STRING = new string('\\', 1);
        private static string ESCAPED_DELIMITER_STRING = ESCAPE_STRING + DELIMITER_STRING;

        // returns true and pos=-1 if no delimiter was found.
        // return false if there was an error.
        private static bool IndexOfLastUnescapedDelimiter(string text, out int pos, out string reason)
        {
            // The text must be non-empty and end in an unescaped '|', so dequeuing from "" fails
            // with a reason. The scan then moves backward from the character before that
            // delimiter; a result of -1 means only one token is left.
            if ((text == null) || (text.Length == 0) || (text[text.Length - 1] != DELIMITER_STRING[0]) || text.EndsWith(ESCAPED_DELIMITER_STRING)) { pos = -1; reason = "Text '" + text + "' should end with an unescaped delimiter '" + DELIMITER_STRING + "'"; return false; }
            for (var i = text.Length - 2; i >= 0; i--)
            {
                if (text[i] == DELIMITER_STRING[0])
                {
                    // A '|' preceded by '\' belongs to a value, and the extra decrement also skips
                    // the backslash.
                    if (i > 0 && text[i - 1] == ESCAPE_STRING[0]) { i--; continue; }
                    pos = i;
                    reason = null;
                    return true;
                }
            }
            pos = -1;
            reason = null;
            return true;
        }

        private static string TextToToken(string text)
        {
            // Convert null to the token <null>
            //   This needs to be done since null may be a valid token value 
            //   and enqueueing or pushing it onto an existing structure would otherwise 
            //   produce no data.  The deqeue or pop would return an empty string which 
            //   would mean no data is available, rather than a valid null token value.
            if (text == null) return "<null>";
            return EscapeText(text);
        }

        private static bool TokenToText(string token, out string text, out string reason)
        {
            text = null;
            if (token == null) { reason = "Token may not be null"; return false; }
            if (token == "<null>") { reason = null; return true; }
            return UnescapeText(token, out text, out reason);
        }

        /// <summary>
        /// Only the delimiter is escaped, so "a|b" becomes "a\|b".
        /// </summary>
        private static string EscapeText(string text)
        {
            return text.Replace(DELIMITER_STRING, ESCAPED_DELIMITER_STRING);
        }

        private static bool UnescapeText(string text, out string result, out string reason)
        {
            result = text.Replace(ESCAPED_DELIMITER_STRING, DELIMITER_STRING);
            reason = null;
            return true;
        }

        /* In the examples below:
         * E is used whenever the text is "" indicating nothing
         * S is used whenever the text is "" indicating no data
         */
        // Stack
        // Input: Stack="E",       value="a" => Output: Returns "a|E|" and Stack="a|E|"
        public static string Push(string value, ref string stack)
        {
            // Prepends, so value "a" on "" gives "a|".
            stack = TextToToken(value) + DELIMITER_STRING + stack;
            return stack;
        }

        // Input: Stack="x|a|E|",  value ="b" => Output: Returns "b|x|a|E|" and Stack ="b|x|a|E|"
        // Input: Stack="x|E|",    value ="y" => Output: Returns "y|x|E|" and Stack ="y|x|E|" 


        // Queue
        // Input: Queue="E", value="a" => Output: Returns "a|E|" and Queue="a|E|"
        public static string Enqueue(string value, ref string queue)
        {
            queue = TextToToken(value) + DELIMITER_STRING + queue;
            return queue;
        }

        // Input: Queue="b|a|E|", value="x" => Output: Returns "x|b|a|E|" and Queue="x|b|a|E|"
        // Input: Queue="c|E|",   value="y" => Output: Returns "y|c|E|" and Queue="y|c|E|"

        // Sets value to the last token on the queue, and queue to the new queue 
        // with the last token removed.
        public static bool Dequeue(ref string queue, out string value, out string reason)
        {
            int pos;
            if (false == IndexOfLastUnescapedDelimiter(queue, out pos, out reason)) { value = null; return false; }
            // Takes the token between pos and the trailing delimiter. On "P1|5|", pos is 2, so
            // Substring(3,1) gives "5" and the queue becomes "P1|". On "P1|", pos is -1, so the
            // token is "P1" and the queue becomes "".
            if (false == TokenToText(queue.Substring(pos + 1, queue.Length - (pos + 2)), out value, out reason)) return false;
            queue = queue.Substring(0, pos + 1);
            reason = null;
            return true;
        }
    }
}
