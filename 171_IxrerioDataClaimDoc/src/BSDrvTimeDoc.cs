/*
 * Binds BSServicesDoc to the DRIVING_TIME element tag; the constructors build a standalone
 * element, a copy of a peer, or a child attached to a parent document.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class BSDrvTimeDoc : BSServicesDoc, Jalterel.Core.Project.ClaimDoc.IBSDrvTimeDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "DRIVING_TIME" );
		#region constructors
		public BSDrvTimeDoc()
			: base( TAG_NAME )
		{
		}

		public BSDrvTimeDoc( [NotNull]BSDrvTimeDoc peer )
			: base( peer )
		{
		}

		public BSDrvTimeDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors
	}
}
