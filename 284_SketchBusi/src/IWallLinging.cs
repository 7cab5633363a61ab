namespace Sketch.Busi
{
    /// <summary>
    /// Wall lining estimator (FrameWallLining); Level runs it through IFramer.
    /// </summary>
    public interface IWallLinging : IFramer, IAlgorithm
    {
    }
}
