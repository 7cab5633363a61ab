// Stand-in for Lucene.Net 3.x Util.Version, for this project (see Compat.cs).
#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Util
#else
namespace Lucene.Net.Util
#endif
{
    /// <summary>Match versions the callers name; both keep the 3.0 behaviour (see Compat.Map).</summary>
    public enum Version
    {
        LUCENE_29,
        LUCENE_30,
    }

    /// <summary>Base of the token attributes a stream hands out.</summary>
    public interface IAttribute
    {
    }
}
