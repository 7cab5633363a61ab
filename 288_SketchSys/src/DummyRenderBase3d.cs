/*
 * A concrete RenderBase3d that adds no members of its own.
 */
namespace Sketch.Sys
{
	public class DummyRenderBase3d : RenderBase3d
	{
		public DummyRenderBase3d ()
		{
		}
	}
}
