/*
 * Defines XML-backed documents for version data: a VERSION_DATA root holding a list of version
 * lookups (stored version to display text and a type code) and a list of version types (code to
 * description). Each property reads or writes one attribute through the base document, and each
 * entry reports its key through GetKey. GetDisplayText chains the two lists: it finds a lookup by
 * stored version, then the type named by that lookup's Code, and builds the text shown from both.
 */
using Core.Sys;

namespace Core.Data {
    internal class VersionTypeDoc : XactDocContained {
        public VersionTypeDoc() : base(TAG_ID) {}

        protected override XMLTag EleTag {
            get {
                return TAG_ID;
            }
        }

        public string Code { 
            get {
                return ReadString(ATTR_CODE);
            }
            set {
                Write(ATTR_CODE, value);
            }
        }

        public string Description { 
            get {
                return ReadString(ATTR_DESCRIPTION);
            }
            set {
                Write(ATTR_DESCRIPTION, value);
            }
        }

        /// <summary>
        /// GetDisplayText passes a lookup's Code to VersionTypes.Get, matching this key.
        /// </summary>
        public override string GetKey() {
            return Code;
        }

        /// <summary>
        /// Uses ordinal string equality, so a null on both sides counts as equal.
        /// </summary>
        public bool SameAs(VersionTypeDoc peer) {
            if (Description != peer.Description) {
                return false;
            }

            if (Code != peer.Code) {
                return false;
            }

            return true;
        } 

        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("VERSION_TYPE");
        static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");
        static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
    }

    internal class VersionTypesDoc : XactDocContainer<VersionTypeDoc> {
        public VersionTypesDoc() : base(TAG_ID) {
        }

        public VersionTypesDoc(XactDoc parent) : base(parent, TAG_ID) {
        }

        protected override XMLTag EleTag {
            get {
                return TAG_ID;
            }
        }
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("VERSION_TYPES");
    }

    internal class VersionLookupDoc : XactDocContained {
        public VersionLookupDoc() : base(TAG_ID) {}

        protected override XMLTag EleTag {
            get {
                return TAG_ID;
            }
        }

        public string StoredVersion { 
            get {
                return ReadString(ATTR_VERSION);
            }
            set {
                Write(ATTR_VERSION, value);
            }
        }

        public string DisplayText { 
            get {
                return ReadString(ATTR_DISPLAY);
            }
            set {
                Write(ATTR_DISPLAY, value);
            }
        }

        public string Code { 
            get {
                return ReadString(ATTR_CODE);
            }
            set {
                Write(ATTR_CODE, value);
            }
        }

        /// <summary>
        /// StoredVersion is the key that GetDisplayText passes to VersionsLookup.Get.
        /// </summary>
        public override string GetKey() {
            return StoredVersion;
        }

        /// <summary>
        /// All three attributes must match for two lookups to count as the same.
        /// </summary>
        public bool SameAs(VersionLookupDoc peer) {
            if (StoredVersion != peer.StoredVersion) {
                return false;
            }

            if (DisplayText != peer.DisplayText) {
                return false;
            }

            if (Code != peer.Code) {
                return false;
            }

            return true;
        } 

        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("VERSION_LOOKUP");
        static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("storedVersion");
        static readonly XMLTag ATTR_DISPLAY = XMLTagStrings.GetTag("display");
        static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
    }

    internal class VersionsLookupDoc : XactDocContainer<VersionLookupDoc> {
        public VersionsLookupDoc() : base(TAG_ID) {
        }

        public VersionsLookupDoc(XactDoc parent) : base(parent, TAG_ID) {
        }

        protected override XMLTag EleTag {
            get {
                return TAG_ID;
            }
        }

        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("VERSIONS_LOOKUP");
    }

    public class VersionDataDoc : XactDoc {
        /// <summary>
        /// Both child containers are created on first access with this document as parent and
        /// cached in these fields.
        /// </summary>
        VersionsLookupDoc _versionsLookup;

        VersionTypesDoc _versionTypes;

        public VersionDataDoc() : base(TAG_ID) {
        }

        protected override XMLTag EleTag {
            get {
                return TAG_ID;
            }
        }

        public XWDateTime LastModified { 
            get {
                return ReadDateTime(ATTR_LAST_MODIFIED);
            }
            set {
                Write(ATTR_LAST_MODIFIED, value);
            }
        }

        internal VersionsLookupDoc VersionsLookup { 
            get {
                return (_versionsLookup ?? (_versionsLookup = new VersionsLookupDoc(this)));
            }
            // Copies value in through Assign on the cached container, creating it first if needed;
            // the field is never replaced by value itself.
            set {
                VersionsLookup.Assign(value);
            }
        }
        
        internal VersionTypesDoc VersionTypes { 
            get {
                return (_versionTypes ?? (_versionTypes = new VersionTypesDoc(this)));
            }
            set {
                VersionTypes.Assign(value);
            }
        }

        /// <summary>
        /// Clearing the cached references makes the next VersionsLookup or VersionTypes access
        /// build new containers.
        /// </summary>
        protected override void DestroySubElements() {
            _versionsLookup = null;
            _versionTypes = null;
        }

        /// <summary>
        /// Returns null when storedVersion has no lookup. With a lookup whose DisplayText is "D"
        /// and Code is "C", and a type C described as "Desc", it returns "D Desc" and sets
        /// historicalString to "Desc"; if type C is missing or its description is empty, it returns
        /// "D" and historicalString stays empty.
        /// </summary>
        public string GetDisplayText(string storedVersion, out string historicalString) 
        {
            historicalString = string.Empty;
            VersionLookupDoc versionLookup;
            if (VersionsLookup.Get(storedVersion, out versionLookup)) {
                VersionTypeDoc versionType;
                if (VersionTypes.Get(versionLookup.Code, out versionType) && versionType.Description.Length > 0) {
                    historicalString = versionType.Description;
                    return string.Format("{0} {1}", versionLookup.DisplayText, versionType.Description);
                }
                return versionLookup.DisplayText;
            }
            return null;
        }            

        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("VERSION_DATA");
        static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("last_modified");
    }
}
