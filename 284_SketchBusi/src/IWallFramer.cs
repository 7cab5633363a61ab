using Sketch.CoreInterface;

namespace Sketch.Busi
{
    /// <summary>
    /// Wall framer exposing each framing part.
    /// </summary>
    public interface IWallFramer : IFramer, IAlgorithm 
    {
        FramingItems GetHeaders();
        FramingItems GetSillPlates();
        FramingItems GetBottomPlates();
        FramingItems GetTopPlates();
        FramingItems GetStuds();
        FramingItems GetKingStuds();
        FramingItems GetTrimmers();
        FramingItems GetCripples();
    }
}
