/*
 * Declares the document type for the ITEMDEFS element; beyond LastModifiedDoc it adds only the tag
 * it reports through EleTag.
 */
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Summary description for SketchDefDoc.
	/// </summary>
	public class SketchDefDoc : LastModifiedDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEMDEFS");

		public SketchDefDoc() : base(TAG_ID) {}
		public SketchDefDoc([NotNull] SketchDefDoc peer) : base(peer) {}
		public SketchDefDoc([NotNull] XactDoc parent) : base (parent, TAG_ID) {}

		protected override XMLTag EleTag
		{
			get {return TAG_ID;}
		}
	}
}
