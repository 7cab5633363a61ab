/*
 * Holds ImageDoc children under one IMAGES element; an instance can be built on its own, attached
 * to a parent document, or copied from a peer, and every instance reports the same tag.
 */
using Core.Sys;
using Core.Data;


namespace Core.Data.SollaTro
{
	public partial class ImagesDoc : XactDocContainer<ImageDoc>
	{

		//====================================================================================

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGES");

		//====================================================================================

		public ImagesDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public ImagesDoc( XactDoc parent )
		: base( parent, TAG_NAME )
		{
		}

		//====================================================================================

		public ImagesDoc( ImagesDoc peer )
		: base( peer )
		{
		}

		//====================================================================================

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		//====================================================================================

		public void Assign( ImagesDoc peer )
		{
			// Typed copy entry point for another image list; the base container does the copying.
			base.Assign( peer );
		}

	}
}
