/*
 * Wraps the SUBROOMS element of a group: Append adds LISubroomDoc children, and Count reports the
 * child count from the base.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement(AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.LIGenSubroomDoc|SF:Ixrerio.Data.ProjDoc.LISubroomDoc")]
    public class LISubroomsDoc : XactDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUBROOMS");

        public LISubroomsDoc() : base(TAG_NAME) {}

        public LISubroomsDoc(LISubroomsDoc peer)
            : base(peer) {}

        public LISubroomsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        public int Count {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                // Computed from GetChildCount on each read; no count attribute is stored.
                return (GetChildCount());
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        public void Assign(LISubroomsDoc peer) {
            base.Assign(peer);
        }

        public void Append(LISubroomDoc subroomDoc) {
            AppendChild(subroomDoc);
        }
    } // class
} // namespace
