/*
 * A PCA selection row extended with its PCADoc.
 */
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Interface.ITables
{
	public class PCALinkRecord : PCASelectionItem
	{
		public PCADoc Doc { get; set; }
	}
}
