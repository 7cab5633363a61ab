/*
 * Binds BSServicesDoc to the ADDL_SERVICES element tag; the constructors build a standalone
 * element, a copy of a peer, or a child attached to a parent document.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class BSAddlServicesDoc : BSServicesDoc, Jalterel.Core.Project.ClaimDoc.IBSAddlServicesDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ADDL_SERVICES" );
		#region constructors
		public BSAddlServicesDoc()
			: base( TAG_NAME )
		{
		}

		public BSAddlServicesDoc( [NotNull]BSAddlServicesDoc peer )
			: base( peer )
		{
		}

		public BSAddlServicesDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors
	}
}
