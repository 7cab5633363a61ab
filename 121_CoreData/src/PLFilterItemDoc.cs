/*
 * Wraps a single PITEM element whose id, catcode and desc attributes are read and written as
 * strings through the base ReadString and Write. It has no child lists and no code of its own
 * beyond those accessors.
 */
using Core.Sys;

namespace Core.Data
{
    ////////////////////////////////////////////////////////////////////////////////
    // PLFilterItemDoc
    public class PLFilterItemDoc: XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PITEM");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_CATCODE = XMLTagStrings.GetTag("catcode");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        public PLFilterItemDoc()                        : base(TAG_ID)          { }
        public PLFilterItemDoc(PLFilterItemDoc peer)    : base(peer)            { }
        public PLFilterItemDoc(XactDoc parent)          : base(parent, TAG_ID)  { }
        protected override XMLTag EleTag                      { get { return TAG_ID; } }

        #region Assign
        public void Assign(PLFilterItemDoc peer) { base.Assign(peer); }
        #endregion

        /// <summary>
        /// Unlike the catalog entries, these properties carry no NotNull attribute.
        /// </summary>
        public string CatCode
        {
            get { return ReadString(ATTR_CATCODE); }
            set { Write(ATTR_CATCODE, value); }
        }

        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// Stored under the id attribute; nothing in this class checks that it is unique.
        /// </summary>
        public string ID
        {
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

    } // PLFilterItemDoc
}
