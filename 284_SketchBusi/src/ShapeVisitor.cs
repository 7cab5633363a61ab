/*
 * Shifts the heights of shapes resting on a surface by delta. The matching shapes are chosen by
 * the surface's kind, and each one's polygon is moved and then stored back with its render list
 * cleared.
 */
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public class ShapeVisitor
    {
        /// <summary>
        /// Adjust the heights of shapes placed on the top of a surface
        /// </summary>
        public static void UpdateHeights(Sketch.Busi.Base surface, double delta)
        {
            IEnumerable<Sketch.Busi.Shape> shapes = null;
            // RoofWireFrame is tested before Roof2, and any other type falls back to matching on
            // the shapes' surface ID.
            if (surface is RoofWireFrame roof)
            {
                shapes = ShapeIterator.GetShapesOnFaces(roof);
            }
            else if (surface is Roof2 roof2)
            {
                shapes = new List<Shape>();
                // This call fills the list before the loop, unlike the lazy iterators of the other
                // two branches.
                ShapeIterator.GetFaceShapes(roof2, shapes as List<Shape>);
            }
            else
            {
                shapes = Busi.ShapeIterator.GetShapesOnSurface(surface);
            }
            foreach (Shape shape in shapes)
            {
                Polygon polygon = shape.Poly;
                polygon.AddZToPoints(delta);

                // Interior polygon does not project
                shape.SetInteriorPolygonNoProjection(polygon);
                // Clears the render list after each shape's geometry has changed.
                shape.ClearRenderList();
            }
        }
    }
}
