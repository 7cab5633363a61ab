/*
 * Represents the TOTALS element, a container of subtotal documents that are looked up by their
 * result type.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class QrDataTotalsDoc : XactDocContainer<QrDataTotalDoc>
	{
		#region Construction	

		public QrDataTotalsDoc() : base(TAG_NAME) {}
		public QrDataTotalsDoc( QrDataTotalsDoc peer ) : base( peer ) {}
		public QrDataTotalsDoc( XactDoc parent ) : base( parent, TAG_NAME ) {}
		#endregion
		#region Public Method(s)

		public bool GetTotalData( QRDataResultType type, out QrDataTotalDoc doc )
		{
			// Set first so that every false return, including the empty case, leaves doc null.
			doc = null;

			QrDataTotalDoc subDoc;

			if( base.GetFirst( out subDoc ) == false )
				return false;

			do
			{
				if( subDoc.ID == type )
				{
					doc = subDoc;
					return true;
				}

			}
			while( base.GetNext( ref subDoc ) );

			return false;
		}

		/// <summary>
		/// Updates ONLY the reason in the total
		/// </summary>
		public bool UpdateTotalData( QRDataResultType type, int reason )
		{
			QrDataTotalDoc subDoc;

			if( base.GetFirst( out subDoc ) == false )
				return false;

			do
			{
				// Changes only the first total of the given type whose reason differs. True means
				// a write happened, so false covers both a missing type and a reason that was
				// already equal.
				if( subDoc.ID == type && subDoc.Reason != reason )
				{
					subDoc.Reason = reason;
					return true;
				}

			}
			while( base.GetNext( ref subDoc ) );

			return false;

		}
		#endregion

		#region Schema

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "TOTALS" );
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion
	}
}
