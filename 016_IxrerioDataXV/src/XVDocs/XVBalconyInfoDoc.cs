/*
 * Holds one balcony entry as a contained XML element. Material, railing and size each come as a
 * description and tag string pair, and there is one numeric value. Every property reads or writes
 * a single attribute through the base ReadString, ReadDouble and Write calls, so the object keeps
 * no state of its own beyond the element.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBalconyInfoDoc -----------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyInfoDoc : XactDocContained
    {
        public XVBalconyInfoDoc()
            : base(TAG_NAME)
        { }
        public XVBalconyInfoDoc(XVBalconyInfoDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// This overload accepts only another XVBalconyInfoDoc and leaves the copying to the base
        /// Assign.
        /// </summary>
        public void Assign(XVBalconyInfoDoc peer)
        { base.Assign(peer); }

        /// <summary>
        /// The string passed to GetTag for each key below is the attribute name in the XML, so
        /// renaming one changes which attribute this property reads and writes.
        /// </summary>
        public string MaterialDesc
        {
            get => ReadString(ATTR_MATERIAL_DESC);
            set => Write(ATTR_MATERIAL_DESC, value);
        }

        public string MaterialTag
        {
            get => ReadString(ATTR_MATERIAL_TAG);
            set => Write(ATTR_MATERIAL_TAG, value);
        }

        public string RailingDesc
        {
            get => ReadString(ATTR_RAILING_DESC);
            set => Write(ATTR_RAILING_DESC, value);
        }

        public string RailingTag
        {
            get => ReadString(ATTR_RAILING_TAG);
            set => Write(ATTR_RAILING_TAG, value);
        }

        public string SizeDesc
        {
            get => ReadString(ATTR_SIZE_DESC);
            set => Write(ATTR_SIZE_DESC, value);
        }

        public string SizeTag
        {
            get => ReadString(ATTR_SIZE_TAG);
            set => Write(ATTR_SIZE_TAG, value);
        }

        /// <summary>
        /// Unlike the string pairs above, this is stored as a double and read back with ReadDouble.
        /// </summary>
        public double Value
        {
            get => ReadDouble(ATTR_VALUE);
            set => Write(ATTR_VALUE, value);
        }

        protected override XMLTag EleTag =>  TAG_NAME;

        /// <summary>
        /// Static fields are initialized before any instance constructor runs, so TAG_NAME is
        /// already set when the constructors pass it to the base.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_INFO");
        private static readonly XMLTag ATTR_MATERIAL_DESC = XMLTagStrings.GetTag("materialDesc");
        private static readonly XMLTag ATTR_MATERIAL_TAG = XMLTagStrings.GetTag("materialTag");
        private static readonly XMLTag ATTR_RAILING_DESC = XMLTagStrings.GetTag("railingDesc");
        private static readonly XMLTag ATTR_RAILING_TAG = XMLTagStrings.GetTag("railingTag");
        private static readonly XMLTag ATTR_SIZE_DESC = XMLTagStrings.GetTag("sizeDesc");
        private static readonly XMLTag ATTR_SIZE_TAG = XMLTagStrings.GetTag("sizeTag");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
    }
}
