/*
 * Defines a two-value enum whose default, zero-valued member is Residential.
 */
namespace XV.UI.Residential
{
	public enum HomeStyle
	{
		Residential,
		Condo
	}
}
