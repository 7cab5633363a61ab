/*
 * Static filters over all shapes on the level of a given container, each matching one ID on the
 * shape against that container: its group, its wall, its surface, or any face of a roof. Most
 * methods are lazy iterators, so the level's shapes are read only when the caller enumerates, and
 * again on every new enumeration. GetFaceShapes instead fills a caller-supplied list at once.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Busi
{
    public class ShapeIterator
    {
        public static IEnumerable<Shape> GetShapesContainedByGroup(Base containGroup)
        {
            Level level = containGroup.GetLevel();
            foreach (Shape shape in level.GetShapes())
            {
                if (shape.ContainGroupID == containGroup.ID)
                {
                    yield return shape;
                }
            }
        }
        public static IEnumerable<Shape> GetShapesContainedByWall(Base containWall)
        {
            // If containWall is neither a WallSurface nor a RoofWall, wallID keeps its default
            // value and the IsValid check below decides whether anything is scanned.
            SktID wallID = default(SktID);
            if (containWall.IsA(TypeID.WallSurface))
            {
                // A wall surface is matched through its owning wall's ID, so shapes tied to a wall
                // are found whichever of its surfaces is passed.
                WallSurface sur = (WallSurface)containWall;
                wallID = sur.GetWall().ID;
            }
            else if (containWall.IsA(TypeID.RoofWall))
            {
                wallID = containWall.ID;
            }
            if (wallID.IsValid())
            {
                Level level = containWall.GetLevel();
                foreach (Shape shape in level.GetShapes())
                {
                    if (shape.ContainWallID == wallID)
                    {
                        yield return shape;
                    }
                }
            }
        }
        /// <summary>
        /// Retrieves all the shapes on a given surface
        /// </summary>
        public static IEnumerable<Shape> GetShapesOnSurface(Base surface)
        {
            foreach (Shape shape in surface.GetLevel().GetShapes())
            {
                if (shape.SurfaceID == surface.ID)
                {
                    yield return shape;
                }
            }
        }
        /// <summary>
        /// Retrieves all the shapes on the faces of a given roof
        /// </summary>
        public static IEnumerable<Shape> GetShapesOnFaces(RoofWireFrame roof)
        {
            // With no faces the method yields nothing and never reads the level.
            RoofWireFaces faces = new RoofWireFaces(roof.GetFaces());
            if (faces.Count > 0)
            {
                Level level = roof.GetLevel();
                foreach (Shape shape in level.GetShapes())
                {
                    foreach (RoofWireFace rwf in faces)
                    {
                        if (rwf.FaceID == shape.FaceID)
                        {
                            yield return shape;
                            // Stopping at the first matching face yields each shape at most once,
                            // even if several faces carry its FaceID.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Appends to shapesonFaces without clearing it, so existing entries stay and a second call
        /// with the same list adds the matches again.
        /// </summary>
        public static void GetFaceShapes(Roof2 roof, List<Shape> shapesonFaces)
        {
            Level level = roof.GetLevel();
            foreach (Shape shape in level.GetShapes())
            {
                foreach (Roof2.Face face in roof.GetFaces())
                {
                    // Shapes are matched against each face's shared ID rather than a FaceID field
                    // as in GetShapesOnFaces.
                    if (face.GetFaceSharedID() == shape.FaceID)
                    {
                        shapesonFaces.Add(shape);
                        break;
                    }
                }
            }
        }
    }
}
