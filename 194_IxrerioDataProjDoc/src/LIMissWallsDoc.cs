using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    /// <summary>
    /// Container element MISS_WALLS. Its children are LIMissWallDoc entries, as its SchemaElement
    /// attribute declares.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.LIMissWallDoc")]
    public class LIMissWallsDoc : XactDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MISS_WALLS");

        public LIMissWallsDoc() : base(TAG_NAME) {}

        public LIMissWallsDoc(LIMissWallsDoc peer)
            : base(peer) {}

        public LIMissWallsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>
        /// This is the number of child elements. It is left out of the schema because it is not
        /// stored as an attribute.
        /// </summary>
        public int Count {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                return (GetChildCount());
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        /// <summary>
        /// Append a Missing Wall doc.  The doc must be stand alone.
        /// This doc takes ownership of the passed in doc.
        /// </summary>
        /// <param name="missWall">Missing Wall doc to append.</param>
        public void Append(LIMissWallDoc missWall) {
            // The appended doc must not already belong to another document, and after this call
            // the container owns it.
            AppendChild(missWall);
        }

        public void Assign(LIMissWallsDoc peer) {
            base.Assign(peer);
        }
    } // class
} // namespace
