/*
 * Gives each item class an explicit numeric value, so declaration order does not set them.
 */
namespace Sketch.Interface
{
	public enum ItemClass
	{
		Tile = 758,
		Wood = 768,
		Vinyl = 787,
		Carpet = 489
	}
}
