/*
 * Exposes only a door's bounding cube.
 */
using Sketch.Data;
using Sketch.Sys;
namespace Sketch.Busi
{
	public interface IDrawDoor
	{
        BoundingCube GetBoundingCube();
	}
}
