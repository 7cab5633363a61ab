namespace Sketch.Sys
{
    /// <summary>
    /// Marks the geometry and sketch objects whose state the debugging dumps may list. The tree
    /// lacks the declaration; the classes that implement it (PointD, Rect, Mat4, BoundingCube and
    /// Sketch.Busi's walls, rooms and roofs) add no members for it, so it names none.
    /// </summary>
    public interface IDumpableObject
    {
    }
}
