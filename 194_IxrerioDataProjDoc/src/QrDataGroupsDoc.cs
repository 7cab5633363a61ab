/*
 * Represents the GROUPS element, a container of group documents, and finds a group by the number
 * parsed from its group reference.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class QrDataGroupsDoc : XactDocContainer<QrDataGroupDoc>
	{
		#region Construction

		public QrDataGroupsDoc() : base(TAG_NAME) {}
		public QrDataGroupsDoc( QrDataGroupsDoc peer ) : base( peer ) {}
		public QrDataGroupsDoc( XactDoc parent ) : base( parent, TAG_NAME ) {}

		#region Schema

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "GROUPS" );
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		#endregion
		#region Public Method(s)

		public void Assign( QrDataGroupsDoc peer )
		{
			base.Assign( peer );
		}
		/// <summary>
		/// Scans the children in order and returns the first group whose GroupReferenceID equals
		/// id; groupDoc is null when no group matches.
		/// </summary>
		public bool GetGroupByID( int id, out QrDataGroupDoc groupDoc )
		{
			QrDataGroupDoc doc;

			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.GroupReferenceID == id )
					{
						groupDoc = doc;
						return true;
					}
				}
				while( GetNext( ref doc ) );
			}

			groupDoc = null;
			return false;
		}
		#endregion
	}
}
