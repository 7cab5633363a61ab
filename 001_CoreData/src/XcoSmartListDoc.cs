/*
 * Declares the XcoSmartListDoc contained element, whose key is the SlId attribute returned by Id.
 * Tags for the sort column index, sort direction and contents-view flag are internal and have no
 * accessors here. DestroySubElements is empty because the class keeps no cached child elements.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
#pragma warning disable 612, 618

	public class XcoSmartListDoc : XactDocContained
	{
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XcoSmartListDoc");

		internal static readonly XMLTag TAG_SL_ID = XMLTagStrings.GetTag("SlId");
		internal static readonly XMLTag TAG_SORT_COLUMN_INDEX = XMLTagStrings.GetTag("SortIndex");
		internal static readonly XMLTag TAG_SORT_ASCENDING = XMLTagStrings.GetTag("SortAsc");
		internal static readonly XMLTag TAG_IS_CONTENTS_VIEW = XMLTagStrings.GetTag("IsContentsView");

		public string Id
		{
			get { return ReadString(TAG_SL_ID); }
		}

		protected override void DestroySubElements()
		{
		}

		public override string GetKey() { return this.Id; }

		public XcoSmartListDoc() : base(TAG_ID) { }

		protected override XMLTag EleTag { get { return TAG_ID; } }
	}

#pragma warning restore 612, 618
}
