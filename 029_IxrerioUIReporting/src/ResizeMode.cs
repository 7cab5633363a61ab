/*
 * Internal enum giving the corner (0 to 3) or edge midpoint (4 to 7) a resize works from, with
 * None as 8.
 */
namespace Ixrerio.UI.Reporting
{
	enum ResizeMode
	{
		UpLeft = 0,
		UpRight = 1,
		DownLeft = 2,
		DownRight = 3,
		MiddleLeft = 4,
		MiddleRight = 5,
		MiddleTop = 6,
		MiddleBottom = 7,
		None = 8
	}
}
