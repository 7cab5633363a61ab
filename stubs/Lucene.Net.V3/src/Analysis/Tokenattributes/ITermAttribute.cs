// Stand-in for Lucene.Net 3.x Analysis.Tokenattributes.ITermAttribute, for this project (see Compat.cs).
#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Analysis.Tokenattributes
#else
namespace Lucene.Net.Analysis.Tokenattributes
#endif
{
    using Lucene.Net.Util;

    /// <summary>Text of the current token; read after each IncrementToken.</summary>
    public interface ITermAttribute : IAttribute
    {
        string Term { get; }
    }
}
