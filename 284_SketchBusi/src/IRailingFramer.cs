namespace Sketch.Busi
{
    /// <summary>
    /// Railing framer (FrameRailing); Level runs it and reads its take-off items through IFramer.
    /// </summary>
    public interface IRailingFramer : IFramer, IAlgorithm
    {
    }
}
