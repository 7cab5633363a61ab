/*
 * Declares the XcoColumnInfo contained element, with internal tags for a column's id, header,
 * width and hidden flag. The class adds no accessors for these attributes; the tags are internal
 * so code in the same assembly can read and write them.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
#pragma warning disable 612, 618

	public class XcoColumnInfoDoc : XactDocContained
	{
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XcoColumnInfo");
		internal static readonly XMLTag ATTR_COL_ID = XMLTagStrings.GetTag("colId");
		internal static readonly XMLTag ATTR_COL_HEADER = XMLTagStrings.GetTag("colHeader");
		internal static readonly XMLTag ATTR_COL_WIDTH = XMLTagStrings.GetTag("colWidth");
		internal static readonly XMLTag ATTR_COL_HIDDEN = XMLTagStrings.GetTag("colHidden");


		public XcoColumnInfoDoc()
			: base(TAG_ID)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
	}

#pragma warning restore 612, 618
}
