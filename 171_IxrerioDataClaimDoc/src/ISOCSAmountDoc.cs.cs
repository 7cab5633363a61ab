/*
 * Wraps a claim element whose tag the caller chooses, so one class can stand for several elements.
 * Those elements share the building, contents, other, stock and use attribute tags, which are
 * resolved once in the static constructor.
 */
using Jalterel.Core.Project;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
	public class ISOCSAmountDoc : XactDoc
	{
        public ISOCSAmountDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
		{
            // Keeps the caller's tag so that EleTag can report it. The same tag is also handed to
            // the base constructor.
            _tag = tag;
		}
        protected override XMLTag EleTag
        {
            get { return _tag; }
        }

        private XMLTag _tag;

        private static XMLTag ATTR_BLDG;
        private static XMLTag ATTR_CNTS;
        private static XMLTag ATTR_OTHER;
        private static XMLTag ATTR_STOCK;
        private static XMLTag ATTR_USE;

        static ISOCSAmountDoc()
        {
            ATTR_BLDG = XMLTagStrings.GetTag("building");
            ATTR_CNTS = XMLTagStrings.GetTag("contents");
            ATTR_OTHER = XMLTagStrings.GetTag("other");
            ATTR_STOCK = XMLTagStrings.GetTag("stock");
            ATTR_USE = XMLTagStrings.GetTag("use");
        }
	}
}
