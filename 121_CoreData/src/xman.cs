/*
 * Holds the document model for department data: shared constants, a sorted container of department
 * entries carrying country, instance and verification state, an extended container that also
 * carries two size thresholds, the department entry itself, and a small version info document.
 * Values live as attributes read and written through the base XactDoc helpers, with fallbacks when
 * a stored string cannot be parsed. Synchronize methods copy fields from an updated copy into the
 * local one, and Add keeps department entries ordered through the entry's static sort setting.
 */
using System.Security.Cryptography;
using Core.Sys;
using System;

namespace Core.Data 
{
    public class XCMILConstants {
        /// <summary>
        /// Written as defaults into a new extended container by its tag constructor.
        /// </summary>
        public const int LARGE_THRESHOLD = 103809024;
        public const int VERY_LARGE_THRESHOLD = 313524224;
        public const int MIL_MAJOR_VERSION = 2;
        public const int MIL_MINOR_VERSION = 0;
        public const string DEPARTMENT_INFO_FILENAME = "Info.xml";
        public const string HIERARCHY_DEPARTMENT_NAME = "Hierarchy";
        public const string ALL_DEPARTMENTS_WILDCARD = "*";
        public const string CONTROL_FILE_NAME = "XCMILControl.xml";
        public const string DOWNLOAD_CONTROL_FILE_NAME = "XCMILDownloadControl.xml";
        public const string MIL_PATH_FILE_NAME = "MIL_Path.xml";
        public const string WEB_CONFIG_FILE_NAME = "web.config";
        public const string LUCENE_VERSION = "2.9.4";
        public const string LAST_KNOWN_PRICE = " - last known price";
        public const string XC_DOWNLOAD_SERVICE_NAME = "XCDownload";
        public const string XC_DOWNLOAD_APPLET_NAME = "XCDownloadApplet.exe";

        public const string CONTENTS_SUITE_ID = "104";
        public const string MIL_GROUP_ID_CONTENTS = "2865";
        public const string MIL_CATEGORY_CODE = "USR";
        
        public const string DEPRECIATION_INDEX_FOLDER_NAME = "MILDeprIndex";
        public const string HIERARCHY_INDEX_FOLDER_NAME = "MILHierarchyIndex";
        public const string ATTRIBUTE_INDEX_FOLDER_NAME = "MILAttributeIndex";
        public const string SEARCH_INDEX_FOLDER_NAME = "MILSearchIndex";       
        public const string TYPE_REPLACEMENTS_FILENAME = "TypeReplacements.dat";
        public const string REQUIRED_ATTRIBUTES_FILE = "RequiredAttributes.dat";
        public const string ATTRIBUTE_TRANSLATION_RESX_BASE_FILENAME = "_AttributeDescriptions.resx";
        public const string HIERARCHY_DOWNLOAD_FILE = "Hierarchy.dat";
    }

    /// <summary>
    /// Department container that also stores LargeThreshhold and VeryLargeThreshhold as integer
    /// attributes beside the base country and state data.
    /// </summary>
    public class XCMILExtendedContainer<T> : XCMILBaseContainer<T> where T : XactDocContained, new() {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_UPDATE_CONTAINER");
        static readonly XMLTag ATTR_LARGE_THRESHOLD = XMLTagStrings.GetTag("LargeThreshold");
        static readonly XMLTag ATTR_VERY_LARGE_THRESHOLD = XMLTagStrings.GetTag("VeryLargeThreshold");

        internal XCMILExtendedContainer() : this(TAG_ID) {
        }

        /// <summary>
        /// Only this constructor, and the parameterless one that calls it, writes the default
        /// thresholds; the peer and parent constructors do not.
        /// </summary>
        protected XCMILExtendedContainer(XMLTag tag) : base(tag) {
            LargeThreshhold = XCMILConstants.LARGE_THRESHOLD;
            VeryLargeThreshhold = XCMILConstants.VERY_LARGE_THRESHOLD;   
        }

        internal XCMILExtendedContainer([NotNull] XCMILExtendedContainer<T> peer) : base(peer){
        }

        internal XCMILExtendedContainer([NotNull] XactDoc parent) : base(parent, TAG_ID) {
        }

        internal XCMILExtendedContainer([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) {
        }

        [NotNull]
        public int LargeThreshhold {
            get {
                return ReadInt(ATTR_LARGE_THRESHOLD); 
            }
            set {
                Write(ATTR_LARGE_THRESHOLD, value);
            }
        }

        [NotNull]
        public int VeryLargeThreshhold {
            get {
                return ReadInt(ATTR_VERY_LARGE_THRESHOLD); 
            }
            set {
                Write(ATTR_VERY_LARGE_THRESHOLD, value);
            }
        }

        internal bool Synchronize([NotNull] XCMILBaseContainer<T> updatedDepartments){
            return Synchronize(updatedDepartments, true);
        }

        /// <summary>
        /// Hides rather than overrides the base method, so which one runs depends on the static
        /// type of the reference. Thresholds are copied only when the base sync succeeds and
        /// updatedDepartments is itself an extended container; for a plain base container the base
        /// changes are still applied but false is returned.
        /// </summary>
        internal bool Synchronize([NotNull] XCMILBaseContainer<T> updatedDepartments, bool compareCountry) {
            var updatedContainer = (updatedDepartments as XCMILExtendedContainer<T>);
            if(base.Synchronize(updatedDepartments, compareCountry) && (updatedContainer != null)) {

                LargeThreshhold = updatedContainer.LargeThreshhold;
                VeryLargeThreshhold = updatedContainer.VeryLargeThreshhold;

                return true;
            }
            return false;
        }
    }
    public class XCMILBaseContainer<T> : XactDocContainer<T> where T : XactDocContained, new() {

        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_DEPARTMENT_CONTAINER");
        static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("Country");
        static readonly XMLTag ATTR_INSTANCE_ID = XMLTagStrings.GetTag("InstanceID");
        static readonly XMLTag ATTR_LAST_VERIFY_DATE = XMLTagStrings.GetTag("LastVerifyDate");
        static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("State");

        internal XCMILBaseContainer() : this(TAG_ID) {
        }

        /// <summary>
        /// A new container starts as USA with an empty instance ID and Epoch as last verify date,
        /// so IsUpToDate is false until a sync.
        /// </summary>
        protected XCMILBaseContainer(XMLTag tag) : base(tag) {
            Country = CountryType.USA;
            InstanceID = String.Empty;
            LastVerifyDate = Epoch;
        }

        internal XCMILBaseContainer([NotNull] XCMILBaseContainer<T> peer) : base(peer) {
        }

        internal XCMILBaseContainer([NotNull]XactDoc parent) : base(parent, TAG_ID) {
        }

        internal XCMILBaseContainer([NotNull]XactDoc parent, XMLTag tag) : base(parent, tag) {
        }


        /// <summary>
        /// Inserts itemDoc in sorted position when T is a department doc; any other T is appended.
        /// doc is a scratch T that GetFirstChild and GetNextChild move across the existing
        /// children, and dept is that same object seen as a department. The sort is reset to Name
        /// first, so order is Name then ID and any SetSortField choice is discarded for all
        /// callers. Example: children A and C, adding B: A compares below B and the walk moves on;
        /// C compares above B, so B goes before C.
        /// </summary>
        public void Add([NotNull] T itemDoc) {
            T doc = new T();
            if (doc is XCMILDepartmentDoc && GetFirstChild(doc)) {
                XCMILDepartmentDoc.SetDefaultSort();
                var dept = doc as XCMILDepartmentDoc;
                do {
                    int cmp = dept.CompareTo(itemDoc);
                    if (cmp == 0) { // The new item already exists
                        // The equal entry is replaced in place: the new doc goes in front of it
                        // and the old one is then removed.
                        AddChildBefore(doc, itemDoc);
                        RemoveChild(doc);                       
                        return;
                    }
                    else if (cmp > 0) { // The new item belongs before the one currently pointed at
                        AddChildBefore(doc, itemDoc);
                        return;
                    }
                } while (GetNextChild(doc, doc));
            }
            // Either this item is higher than any prior ones or the container is currently empty, in both cases we just append the new doc
            AppendChild(itemDoc);
        }

        /// <summary>
        /// Stored as a country code string and mapped back through CountryCode.
        /// </summary>
        public CountryType Country {
            get {
                return CountryCode.GetFromCode(ReadString(ATTR_COUNTRY));
            }
            set {
                Write(ATTR_COUNTRY, CountryCode.GetCode(value));
            }
        }

        [NotNull]
        public string InstanceID {
            get {
                return ReadString(ATTR_INSTANCE_ID);
            }
            set {
                Write(ATTR_INSTANCE_ID, value);
            }
        }

        /// <summary>
        /// Stored as a short date string, which follows the current culture; a missing or
        /// unparsable value reads back as Epoch.
        /// </summary>
        [NotNull]
        protected DateTime LastVerifyDate {
            get {
                string tempDate = ReadString(ATTR_LAST_VERIFY_DATE);
                DateTime date;
                if (!DateTime.TryParse(tempDate, out date)) {
                    date = Epoch;
                }
                return date;
            }
            set {
                Write(ATTR_LAST_VERIFY_DATE, value.ToShortDateString());
            }
        }

        public DepartmentsUpdateState State {
            get {
                string state = ReadString(ATTR_STATE);
                DepartmentsUpdateState value;
                // Parsing ignores case; anything unparsable, including an empty attribute, yields
                // Uninitialized.
                if (Enum.TryParse<DepartmentsUpdateState>(state, true, out value)) {
                    return value;
                }
                return DepartmentsUpdateState.Uninitialized;
            }
            set {
                Write(ATTR_STATE, value.ToString());
            }
        }

        /// <summary>
        /// True only when the stored date is today; setting false writes Epoch rather than clearing
        /// the attribute.
        /// </summary>
        public bool IsUpToDate {
            get {
                return LastVerifyDate == DateTime.Today;
            }
            set {
                LastVerifyDate = value ? DateTime.Today : Epoch;
            }
        }

        internal bool Synchronize([NotNull] XCMILBaseContainer<T> updatedDepartments) {
            return Synchronize(updatedDepartments, true);
        }

        /// <summary>
        /// Returns false and changes nothing for null or a country mismatch. With compareCountry
        /// false the incoming country is copied first, so the equality check passes for any
        /// non-null argument. On success the instance ID is copied and the verify date set to
        /// today, which makes IsUpToDate true.
        /// </summary>
        internal bool Synchronize([CanBeNull] XCMILBaseContainer<T> updatedDepartments, bool compareCountry) {
            if (updatedDepartments != null) {
                if (!compareCountry) {
                    Country = updatedDepartments.Country;
                }
                if (Country == updatedDepartments.Country) {
                    // In all these cases we are synching to the server which means we are up to date...
                    InstanceID = updatedDepartments.InstanceID;
                    LastVerifyDate = DateTime.Today;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares IDs after lowercasing both sides, so "Abc" finds "aBC"; each child is cast to
        /// XCMILDepartmentDoc during the walk.
        /// </summary>
        public bool Contains([NotNull] string searchDocID) {
            bool found = false;

            foreach (XCMILDepartmentDoc doc in this) {
                if (doc.ID.ToLower() == searchDocID.ToLower()) {
                    found = true;
                    break;
                }
            }
            return found;
        }

        DateTime Epoch {
            get {
                return new DateTime(2000,1,1); // JANUARY 1ST, 2000
            }
        }
    }

    public class XCMILDepartmentDoc : XactDocContained, IComparable {
        /// <summary>
        /// Default has the same value as Name, so the two sort identically.
        /// </summary>
        public enum SortableFields { ID = 0, Name = 1, UpdateOrder = 2, Default = Name };

        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_DEPARTMENT");

        static readonly XMLTag ATTR_DEPARTMENT_ID = XMLTagStrings.GetTag("ID");
        static readonly XMLTag ATTR_DEPARTMENT_NAME = XMLTagStrings.GetTag("Name");
        static readonly XMLTag ATTR_IS_XC_DEFAULT = XMLTagStrings.GetTag("IsXCDefault");
        static readonly XMLTag ATTR_DEPARTMENT_DO_ACTION = XMLTagStrings.GetTag("DoAction");
        static readonly XMLTag ATTR_IS_HIERARCHY = XMLTagStrings.GetTag("IsHierarchy");
        static readonly XMLTag ATTR_DEPARTMENT_FILE_LENGTH = XMLTagStrings.GetTag("FileLength");

        /// <summary>
        /// Static, so one setting governs CompareTo for every department doc at once;
        /// XCMILBaseContainer.Add resets it to Name.
        /// </summary>
        protected static SortableFields _sortField = SortableFields.Name;

        public XCMILDepartmentDoc() : this(TAG_ID) {
        }

        /// <summary>
        /// Writes empty, false or zero defaults for each attribute of a newly made entry; the peer
        /// constructor does not run this.
        /// </summary>
        protected XCMILDepartmentDoc(XMLTag tagID) : base(tagID) {
            ID = String.Empty;
            Name = String.Empty;
            IsXCDefault = false;
            DoAction = false;
            IsHierarchy = false;
            FileLength = 0;
        }

        public XCMILDepartmentDoc([NotNull] XCMILDepartmentDoc peer) : base(peer) {
        }

        public XCMILDepartmentDoc([NotNull] string id, [NotNull] string name, bool isXCDefault, bool doAction, bool isHierarchy, long fileLength) : this(TAG_ID, id, name, isXCDefault, doAction, isHierarchy, fileLength) {
        }

        public XCMILDepartmentDoc(XMLTag tagID, [NotNull] string id, [NotNull] string name, bool isXCDefault, bool doAction, bool isHierarchy, long fileLength) : this(tagID) {
            ID = id;
            Name = name;
            IsXCDefault = isXCDefault;
            DoAction = doAction;
            IsHierarchy = isHierarchy;
            FileLength = fileLength;
        }

        public static void SetSortField(SortableFields sortField) {
            _sortField = sortField;
        }

        public static void SetDefaultSort() {
            _sortField = SortableFields.Name;
        }

        protected override XMLTag EleTag {
            get {
                return TAG_ID;
            }
        }

        public override string GetKey() {
            return ID;
        }

        /// <summary>
        /// A null argument gives -1, ordering this entry first; a non-department argument throws on
        /// the cast. ID mode compares IDs only, while Name and UpdateOrder compare Name then ID, so
        /// two entries tie only when both match. string.CompareTo is culture-sensitive.
        /// </summary>
        public virtual int CompareTo(object obj) {
            int result = -1;
            if (obj != null) {
                XCMILDepartmentDoc doc = (XCMILDepartmentDoc)obj;
                switch (_sortField) {
                    case SortableFields.ID:
                        result = ID.CompareTo(doc.ID);
                        break;
                    case SortableFields.UpdateOrder:
                    case SortableFields.Name:
                        result = Name.CompareTo(doc.Name);
                        if (result == 0) {
                            result = ID.CompareTo(doc.ID);
                        }
                        break;
                }
            }
            return result;
        }

        [NotNull]
        public string ID {
            get {
                return ReadString(ATTR_DEPARTMENT_ID);
            }
            set {
                Write(ATTR_DEPARTMENT_ID, value);
            }
        }

        [NotNull]
        public string Name {
            get {
                return ReadString(ATTR_DEPARTMENT_NAME);
            }
            set {
                Write(ATTR_DEPARTMENT_NAME, value);
            }
        }

        public bool IsXCDefault {
            get {
                return ReadBool(ATTR_IS_XC_DEFAULT);
            }
            set {
                Write(ATTR_IS_XC_DEFAULT, value);
            }
        }

        public bool DoAction {
            get {
                return ReadBool(ATTR_DEPARTMENT_DO_ACTION);
            }
            set {
                Write(ATTR_DEPARTMENT_DO_ACTION, value);
            }
        }

        public bool IsHierarchy {
            get {
                return ReadBool(ATTR_IS_HIERARCHY);
            }
            set {
                Write(ATTR_IS_HIERARCHY, value);
            }
        }

        public long FileLength {
            get {
                return ReadLong(ATTR_DEPARTMENT_FILE_LENGTH);
            }
            set {
                Write(ATTR_DEPARTMENT_FILE_LENGTH, value);
            }
        }

        /// <summary>
        /// Updates only when IDs match exactly, case-sensitively unlike Contains. ID and DoAction
        /// are not copied, so the local DoAction flag survives a sync.
        /// </summary>
        internal virtual bool Synchronize([NotNull] XCMILDepartmentDoc updatedDepartment) {
            if(ID == updatedDepartment.ID) {
                // Name and ID must act together since they are both unique department identifiers
                Name = updatedDepartment.Name;
                IsXCDefault = updatedDepartment.IsXCDefault;
                IsHierarchy = updatedDepartment.IsHierarchy;
                FileLength = updatedDepartment.FileLength; // used to (re)download that department

                return true;
            }
            return false;
        }
    }
    public class XCMILInfoDoc : XactDoc {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_VERSION");
        static readonly XMLTag ATTR_MAJOR_VERSION = XMLTagStrings.GetTag("MajorVersion");
        static readonly XMLTag ATTR_MINOR_VERSION = XMLTagStrings.GetTag("MinorVersion");
        static readonly XMLTag ATTR_DEPARTMENT_NAME = XMLTagStrings.GetTag("DepartmentName");

        public XCMILInfoDoc() : this(TAG_ID) {
        }

        /// <summary>
        /// A new document starts at the constants' major and minor version.
        /// </summary>
        protected XCMILInfoDoc(XMLTag tagID) : base(tagID) {
            MajorVersion = XCMILConstants.MIL_MAJOR_VERSION;
            MinorVersion = XCMILConstants.MIL_MINOR_VERSION;
        }

        public XCMILInfoDoc([NotNull] XCMILInfoDoc peer) : base(peer) {
        }

        /// <summary>
        /// Chaining to this() writes the default versions first, then these values overwrite them.
        /// </summary>
        public XCMILInfoDoc(int majorVersion, int minorVersion) : this() {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
        }

        protected override XMLTag EleTag {
            get {
                return TAG_ID;
            }
        }

        /// <summary>
        /// Kept as a string attribute; an unparsable value falls back to the constant major
        /// version, and MinorVersion does the same with the minor constant.
        /// </summary>
        public int MajorVersion {
            get {
                int major;
                string temp = ReadString(ATTR_MAJOR_VERSION);
                if (!int.TryParse(temp, out major)) {
                    major = XCMILConstants.MIL_MAJOR_VERSION;
                }
                return major;
            }
            set {
                Write(ATTR_MAJOR_VERSION, value.ToString());
            }
        }

        public int MinorVersion {
            get {
                int minor;
                string temp = ReadString(ATTR_MINOR_VERSION);
                if (!int.TryParse(temp, out minor)) {
                    minor = XCMILConstants.MIL_MINOR_VERSION;
                }
                return minor;
            }
            set {
                Write(ATTR_MINOR_VERSION, value.ToString());
            }
        }

        [NotNull]
        public string DepartmentName {
            get {
                return ReadString(ATTR_DEPARTMENT_NAME);
            }
            set {
                Write(ATTR_DEPARTMENT_NAME, value);
            }
        }
    }
}
