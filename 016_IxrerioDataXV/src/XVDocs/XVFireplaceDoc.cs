/*
 * Stores fireplace settings as one XML element named FIREPLACE. It is built directly on XactDoc
 * rather than on the contained variant used by the balcony docs. Each property maps one attribute
 * to a string, bool or int through the base read and write calls, so the element itself is the
 * only state.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using System;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVFireplaceDoc ------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVFireplaceDoc : XactDoc
    {
        public XVFireplaceDoc()
            : base(TAG_NAME)
        { }

        public XVFireplaceDoc(XVFireplaceDoc peer)
            : base(peer)
        { }
        /// <summary>
        /// Attaches the new element under the given parent document.
        /// </summary>
        public XVFireplaceDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Copies only from another XVFireplaceDoc, using the base Assign.
        /// </summary>
        public void Assign(XVFireplaceDoc peer)
        { base.Assign(peer); }

        /// <summary>
        /// Each of these plural-named values is kept as a single string attribute, and this class
        /// does no splitting or joining of its contents. String here is the same type as the
        /// lowercase string used below.
        /// </summary>
        public String FireplaceTypes { get { return ReadString(ATTR_FIREPLACE_TYPES); } set { Write(ATTR_FIREPLACE_TYPES, value); } }
        public String OptionGroups { get { return ReadString(ATTR_OPTION_GROUPS); } set { Write(ATTR_OPTION_GROUPS, value); } }
        public String OptionDescs { get { return ReadString(ATTR_OPTION_DESCS); } set { Write(ATTR_OPTION_DESCS, value); } }
        public String OptionTags { get { return ReadString(ATTR_OPTION_TAGS); } set { Write(ATTR_OPTION_TAGS, value); } }
        public String OptionValues { get { return ReadString(ATTR_OPTION_VALUES); } set { Write(ATTR_OPTION_VALUES, value); } }
        public string FireplaceType { get => ReadString(ATTR_FIREPLACE_TYPE); set => Write(ATTR_FIREPLACE_TYPE, value); }
        /// <summary>
        /// Read with ReadBool, so the attribute holds a true or false flag.
        /// </summary>
        public bool MoreDetailShowing { get => ReadBool(ATTR_MORE_DETAIL_SHOWING); set => Write(ATTR_MORE_DETAIL_SHOWING, value); }
        /// <summary>
        /// Stored as an int through ReadInt, and this class places no range on it.
        /// </summary>
        public int FireplaceIndex { get => ReadInt(ATTR_FIREPLACE_INDEX); set => Write(ATTR_FIREPLACE_INDEX, value); }

        /// <summary>
        /// Static initializers run before any instance is built, so the constructors can pass
        /// TAG_NAME to the base even though it is declared further down.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FIREPLACE");
        private static readonly XMLTag ATTR_FIREPLACE_TYPES = XMLTagStrings.GetTag("fireplaceTypes");
        private static readonly XMLTag ATTR_OPTION_GROUPS = XMLTagStrings.GetTag("optionGroups");
        private static readonly XMLTag ATTR_OPTION_DESCS = XMLTagStrings.GetTag("optionDescs");
        private static readonly XMLTag ATTR_OPTION_TAGS = XMLTagStrings.GetTag("optionTags");
        private static readonly XMLTag ATTR_OPTION_VALUES = XMLTagStrings.GetTag("optionValues");
        private static readonly XMLTag ATTR_FIREPLACE_TYPE = XMLTagStrings.GetTag("fireplaceType");
        private static readonly XMLTag ATTR_MORE_DETAIL_SHOWING = XMLTagStrings.GetTag("moreDetailShowing");
        private static readonly XMLTag ATTR_FIREPLACE_INDEX = XMLTagStrings.GetTag("fireplaceIndex");
    }

}
