namespace Sketch.Busi
{
    /// <summary>
    /// Cavity wall framer (FrameCavityWall); Level runs it and reads its take-off items through IFramer.
    /// </summary>
    public interface ICavityWallFramer : IFramer, IAlgorithm
    {
    }
}
