/*
 * Callback-style lookups. The search timeout is read from DataIni and passed to the callback right
 * away. The two host lookups delegate to Urls.GetUrlAsync with a NULL prefix and the given core
 * state.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Busi
{
    public class MILUtils
    {
        public static void GetXactContentsSearchTimeoutAsync([NotNull]System.Action<int> onComplete)
        {
            onComplete(DataIni.GetXactContentsSearchTimeout());
        }

        public static void GetXactContentsQueryHostAsync(ICoreState coreState, [NotNull]System.Action<string> onComplete)
        {
            Urls.GetUrlAsync(UrlEnum.XACTCONTENTS_QUERY_HOST, UrlPrefixEnum.NULL, coreState, onComplete);
        }

        public static void GetXssQueryHostAsync(ICoreState coreState, [NotNull]System.Action<string> onComplete)
        {
            Urls.GetUrlAsync(UrlEnum.XSS_QUERY_HOST, UrlPrefixEnum.NULL, coreState, onComplete);
        }

    }
}
