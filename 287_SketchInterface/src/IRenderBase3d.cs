namespace Sketch.Interface
{
    /// <summary>
    /// A 3D renderer that Hook loads by name at run time (Sketch.Sys's RenderBase3d implements it).
    /// Written from its callers: Hook only loads and casts, and the callers cast on to
    /// RenderBase3d, so the interface itself names no members.
    /// </summary>
    public interface IRenderBase3d
    {
    }
}
