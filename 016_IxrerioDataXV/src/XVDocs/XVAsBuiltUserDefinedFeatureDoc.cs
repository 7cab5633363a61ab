/*
 * Holds one user-defined feature as a node. The feature pairs an original description and cost
 * with a replacement description and cost. Every property reads or writes a value keyed by a
 * static tag, and no field caches anything.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAsBuiltUserDefinedFeatureDoc : XactDoc
    {
        /// <summary>
        /// The element tag goes to the base in the parameterless and parent constructors; the four
        /// attribute tags key the two description and cost pairs.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_USER_DEFINED_FEATURE");
        private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag("originalDesc");
        private static readonly XMLTag ATTR_ORIG_COST = XMLTagStrings.GetTag("originalCost");
        private static readonly XMLTag ATTR_REPL_DESC = XMLTagStrings.GetTag("replacementDesc");
        private static readonly XMLTag ATTR_REPL_COST = XMLTagStrings.GetTag("replacementCost");

        public XVAsBuiltUserDefinedFeatureDoc() : base(TAG_NAME) { }
        public XVAsBuiltUserDefinedFeatureDoc(XVAsBuiltUserDefinedFeatureDoc peer) : base(peer) { }
        public XVAsBuiltUserDefinedFeatureDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Copying is left to the base, since all four values live in the node.
        /// </summary>
        public void Assign(XVAsBuiltUserDefinedFeatureDoc peer)
        {
            base.Assign(peer);
        }

        public string OriginalDesc
        {
            get => ReadString(ATTR_ORIG_DESC);
            set => Write(ATTR_ORIG_DESC, value);
        }

        /// <summary>
        /// Costs are stored and returned as double. This class only passes them through and does no
        /// arithmetic on them.
        /// </summary>
        public double OriginalCost
        {
            get => ReadDouble(ATTR_ORIG_COST);
            set => Write(ATTR_ORIG_COST, value);
        }

        public string ReplacementDesc
        {
            get => ReadString(ATTR_REPL_DESC);
            set => Write(ATTR_REPL_DESC, value);
        }

        public double ReplacementCost
        {
            get => ReadDouble(ATTR_REPL_COST);
            set => Write(ATTR_REPL_COST, value);
        }

        protected override XMLTag EleTag => TAG_NAME;
    }
}
