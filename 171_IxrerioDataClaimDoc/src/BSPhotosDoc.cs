/*
 * Binds BSExpensesDoc to the PHOTOS element tag, inheriting its stored quantity, free allowance
 * and unit price and the totals computed from them.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class BSPhotosDoc : BSExpensesDoc, Jalterel.Core.Project.ClaimDoc.IBSPhotosDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PHOTOS" );
		#region constructors
		public BSPhotosDoc()
			: base( TAG_NAME )
		{
		}

		public BSPhotosDoc( [NotNull]BSPhotosDoc peer )
			: base( peer )
		{
		}

		public BSPhotosDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors
	}
}
