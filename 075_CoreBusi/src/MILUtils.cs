/*
 * Small static helpers: a display form of a model name, plus callback-style access to a search
 * timeout and two service hosts.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.Busi;

namespace Core.Busi
{
    public class MILUtils
    {
        /// <summary>
        /// Case-insensitive prefix test: "Unavailable (x)" becomes "N/A", and other values pass
        /// through unchanged.
        /// </summary>
        public static string ModelDisplayText([NotNull] string model)
        {
            if (model.ToLower().StartsWith("unavailable"))
            {
                return "N/A";
            }
            else
            {
                return model;
            }
        }

        /// <summary>
        /// Returns XactContents Description Search Timeout for Unified Text Search filtering mechanism. 
        /// </summary>
        public static void GetXactContentsSearchTimeoutAsync([NotNull] Action<int> onComplete)
        {
            // Invokes the callback synchronously on the caller's thread despite the Async name.
            onComplete.Invoke(DataIni.GetXactContentsSearchTimeout());
        }

        public static void GetXactContentsQueryHostAsync(ICoreState coreState, [NotNull] Action<string> onComplete)
        {
            // The host lookup is handed to Urls.GetUrlAsync, which receives the callback.
            Urls.GetUrlAsync(UrlEnum.XactContents, UrlPrefixEnum.None, coreState, onComplete);
        }

        public static void GetXssQueryHostAsync(ICoreState coreState, [NotNull] Action<string> onComplete)
        {
            Urls.GetUrlAsync(UrlEnum.XactStorageServer, UrlPrefixEnum.None, coreState, onComplete);
        }
    }
}
