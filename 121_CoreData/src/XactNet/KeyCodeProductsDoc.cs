/*
 * Wraps key-code product entries as XML elements. Each entry keeps its ID, latch date and assigned
 * and unassigned counts as attributes. The container holds those entries plus a last-modified date
 * and a lazily built child for allowed profile versions. Entries are keyed by their ID text, so
 * the container's Get(int) finds an entry by converting the ID to a string the same way GetKey
 * does.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data.XactNet
{
    #region KeyCodeProductDoc

    public class KeyCodeProductDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID
            = XMLTagStrings.GetTag("KEY_CODE_PRODUCT");
        private static readonly XMLTag ATTR_ID
            = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_LATCH_DATE
            = XMLTagStrings.GetTag("latchDate");
        private static readonly XMLTag ATTR_ASSIGNED
            = XMLTagStrings.GetTag("assigned");
        private static readonly XMLTag ATTR_UNASSIGNED
            = XMLTagStrings.GetTag("unassigned");

        public KeyCodeProductDoc()
            : base(TAG_ID)
        {
        }

        public KeyCodeProductDoc(KeyCodeProductDoc peer)
            : base(peer)
        {
        }
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public int ID
        {
            get { return ReadInt(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        [NotNull]
        public XWDateTime LatchDate
        {
            get { return ReadDateTime(ATTR_LATCH_DATE); }
            set { Write(ATTR_LATCH_DATE, value); }
        }

        [NotNull]
        public LicenseCount Assigned
        {
            // Each read builds a new LicenseCount from the stored integer, so changing the
            // returned object does not write back; set the property to store a value.
            get { return new LicenseCount(ReadInt(ATTR_ASSIGNED)); }
            // A null count is written as 0.
            set { Write(ATTR_ASSIGNED, value == null ? 0 : value.Value); }
        }

        [NotNull]
        public LicenseCount Unassigned
        {
            get { return new LicenseCount(ReadInt(ATTR_UNASSIGNED)); }
            set { Write(ATTR_UNASSIGNED, value == null ? 0 : value.Value); }
        }

        public void Assign(KeyCodeProductDoc peer)
        {
            Assign((XactDoc)peer);
        }

        /// <summary>
        /// The key is the ID's ToString text, so 42 gives "42". Get(int) builds its lookup key the
        /// same way, and the two must stay in step.
        /// </summary>
        public override String GetKey()
        {
            return ID.ToString();
        }
    }
    #endregion

    #region KeyCodeProductsDoc

    public class KeyCodeProductsDoc : XactDocContainer<KeyCodeProductDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("KEY_CODE_PRODUCTS");
        private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

        public KeyCodeProductsDoc()
            : base(TAG_ID)
        {
        }

        public KeyCodeProductsDoc(KeyCodeProductsDoc peer)
            : base(peer)
        {
        }

        public KeyCodeProductsDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        [NotNull]
        public XWDateTime LastModified
        {
            get { return ReadDateTime(ATTR_LAST_MODIFIED); }
            set { Write(ATTR_LAST_MODIFIED, value); }
        }

        private AllowedProfileVersionsDoc _allowedProfileVersions;

        [NotNull]
        public AllowedProfileVersionsDoc AllowedProfileVersions
        {
            // Built on first read with this container as its parent, and cached until
            // DestroySubElements clears it.
            get { return _allowedProfileVersions ?? (_allowedProfileVersions = new AllowedProfileVersionsDoc(this)); }
            // Setting copies the given document's content into the existing child through Assign
            // instead of replacing the reference.
            set { AllowedProfileVersions.Assign(value); }
        }

        public void Assign(KeyCodeProductsDoc peer)
        {
            Assign((XactDocContainer<KeyCodeProductDoc>)peer);
        }

        public bool Get(int id, [CanBeNull] out KeyCodeProductDoc doc)
        {
            // Converts the ID with ToString to match GetKey and forwards to the string lookup; doc
            // is marked as possibly null.
            return Get(id.ToString(), out doc);
        }

        protected override void DestroySubElements()
        {
            // Clearing the cached child after the base call makes the next read of
            // AllowedProfileVersions create a new one.
            base.DestroySubElements();
            _allowedProfileVersions = null;
        }
    }
    #endregion
}
