/*
 * Binds BSExpensesDoc to the MILES element tag, inheriting its stored quantity, free allowance and
 * unit price and the totals computed from them.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class BSMilesDoc : BSExpensesDoc, Jalterel.Core.Project.ClaimDoc.IBSMilesDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MILES" );
		#region constructors
		public BSMilesDoc()
			: base( TAG_NAME )
		{
		}

		public BSMilesDoc( [NotNull]BSMilesDoc peer )
			: base( peer )
		{
		}

		public BSMilesDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors
	}
}
