namespace Sketch.Sys
{
    /// <summary>
    /// just a default object in case we can't create the real object
    /// </summary>
    public class DummyRenderBase2d : RenderBase2d
    {
    }
}
