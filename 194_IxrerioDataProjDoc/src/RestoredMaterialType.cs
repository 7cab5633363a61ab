/*
 * Materials numbered implicitly from Carpet = 0 to Concrete = 4.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public enum RestoredMaterialType
	{
		Carpet,
		CeramicTile,
		Vinyl,
		Wood,
		Concrete
	}
}
