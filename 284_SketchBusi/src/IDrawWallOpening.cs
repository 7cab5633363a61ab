/*
 * Draws an opening into a 3D render list and collects its polygons, with the frame optional.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
	public interface IDrawWallOpening
	{
		void Display(DisplayParams dp, RenderList renderList3D);
		void Get3DPolygons(PolygonDisplaySet polySet, bool includeFrame);
	}
}
