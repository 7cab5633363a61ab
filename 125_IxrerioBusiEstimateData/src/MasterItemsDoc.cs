/*
 * Keeps MasterItemDoc children under the ITEMS tag, ordered by Code and found by an ID made of
 * "ITM" plus the code.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{

	internal class MasterItemsDoc : XactDocContainer<MasterItemDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

		public MasterItemsDoc() : base( TAG_NAME ) { }
		public MasterItemsDoc( MasterItemsDoc peer ) : base( peer ) {}
		public MasterItemsDoc( XactDoc parent ) : base( parent, TAG_NAME ) {}

		protected override XMLTag EleTag
		{ get { return TAG_NAME; } }

		public void Assign( MasterItemsDoc peer )
		{
			base.Assign( peer );
		}


		/// <summary>
		/// Walks children in ordinal Code order: an equal code is replaced in place, otherwise the
		/// item goes before the first larger code or at the end; with codes A and C, adding B lands
		/// between them.
		/// </summary>
		public void Add( MasterItemDoc itemDoc )
		{
			MasterItemDoc itemDoc2 = new MasterItemDoc();
			if( GetFirstChild( itemDoc2 ) )
			{
				do 
				{
					int code = string.CompareOrdinal( itemDoc2.Code, itemDoc.Code );
					if( code==0 ) 
					{
						AddChildBefore( itemDoc2, itemDoc );
						RemoveChild( itemDoc2 );
						return;
					}
					else if( code > 0 )
					{
						AddChildBefore( itemDoc2, itemDoc );
						return;
					}
				} while( GetNextChild( itemDoc2, itemDoc2 ) );
			}
			AppendChild( itemDoc );
		}


		public void Remove( string code )
		{
			MasterItemDoc doc;
			if( GetFromCode(code, out doc ) )
				Remove( doc );
		}


		public bool GetFromCode( string code, out MasterItemDoc doc )
		{
			string id = "ITM" + code;
			doc = new MasterItemDoc();
			return GetDocFromID( id, doc );
		}


		public void SlideAllCounts( int slides )
		{
			MasterItemDoc masterItemDoc;
			if( GetFirst( out masterItemDoc ) )
			{
				bool there2;
				do
				{
					MasterItemDoc tempDoc;
					// The next item is fetched before the current one's counts slide, then the
					// same object is pointed at it to advance the loop.
					there2 = GetNext( masterItemDoc, out tempDoc );
					masterItemDoc.SlideCounts( slides );
					if( there2 )
					{
						masterItemDoc.CloneReferenceFrom( tempDoc );
					}
				} while( there2 );
			}
		}
	}
}
