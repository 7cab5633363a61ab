/*
 * Interfaces for geometry held outside the sketch. An IExternalGeometry reports counts and bounds
 * and lists rendering-mode names, and GetView takes one of those names and returns a view with
 * points, per-point colors, lines, faces, a thumbnail and triangles.
 */
using Sketch.Sys;

namespace Sketch.Geometry
{

	public interface IExternalGeometry
	{
		string UniqueID { get; }
		int NumPoints { get; }
		int NumLines { get; }
		int NumFaces { get; }
		BoundingCube BoundingCube { get; }
		string[] RenderingModes();
		IExternalGeometryView GetView(string renderingMode);
	}

	public interface IExternalGeometryView
	{
		GeomD Points { get; }
		System.Collections.Generic.List<int> PointColors { get; }
		System.Collections.Generic.IList<Segment> Lines { get; }
		System.Collections.Generic.IList<Face> Faces { get; }
		BoundingCube BoundingCube { get; }


		ThumbnailData Thumbnail(bool transparent);
		System.Collections.Generic.List<Triangle> GetTriangles();
	}
}
