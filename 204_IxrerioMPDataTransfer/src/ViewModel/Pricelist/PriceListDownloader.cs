/*
 * Downloads a price list through the networking price-list API by name, by region or by zip, loads
 * the returned bytes into a PLDoc on a worker thread and passes it to the caller's loader. Each
 * public method wraps its API call in a lambda and funnels it through DownloadPl, which runs it
 * and maps network failures to resource messages. The returned string is null on success and
 * otherwise a message suitable for showing to the user.
 */
namespace Ixrerio.MP.DataTransfer.ViewModel.Pricelist
{
    using System;
    using System.Threading.Tasks;
    using Busi.DataTransfer;
    using Data.NetworkingModels;
    using Data.PLDoc;
    using Data.ProjDoc;
    using Shared.Networking.Api;
    using Shared.Networking.Errors;
    using Data.Res;

    internal static class PriceListDownloader
    {
        public static async Task<string> DownloadPlByNameAsync(Func<PLDoc, bool> plLoader, string name, string profile, string language)
        {
            return await DownloadPl(plLoader, api => api.GetPriceList(name, language, profile, language));
        }

        public static async Task<string> DownloadPlByCityStateAsync(Func<PLDoc, bool> plLoader, string country, string state, string city, string profile, string language)
        {
            // The region key is state and city joined with no separator, so state "ON" and city
            // "Ottawa" become "ONOttawa"; the date is today's local date as yyyy-MM-dd.
            return await DownloadPl(plLoader, api => api.GetPriceListByRegion(state + city, country, profile, DateTime.Today.ToString("yyyy-MM-dd"), language));
        }

        public static async Task<string> DownloadPlByZipAsync(Func<PLDoc, bool> plLoader, string country, string zip, string profile, string language)
        {
            return await DownloadPl(plLoader, api => api.GetPriceListByZip(zip, country, DateTime.Today.ToString("yyyy-MM-dd"), profile, language));
        }

        private static async Task<string> DownloadPl(Func<PLDoc, bool> plLoader, Func<IPriceListApi, Task<PLResponse>> executionCommand)
        {
            // A null command is reported as a NotFound error rather than thrown.
            if (executionCommand == null)
                return GetErrorText(NetworkTaskException.ErrorType.NotFound);

            try
            {
                // Only NetworkTaskException is turned into text; any other exception propagates to
                // the caller.
                var response = await NetworkApi.Resolve<IPriceListApi>().Execute(executionCommand);
                return await AddPriceListToEstimateAsync(plLoader, response);
            }
            catch (NetworkTaskException ex)
            {
                return GetErrorText(ex.Error);
            }
        }

        private static string GetErrorText(NetworkTaskException.ErrorType error)
        {
            switch (error)
            {
                case NetworkTaskException.ErrorType.LostInternet:
                    return RS.INTERNET_CONNECTION_LOST;
                case NetworkTaskException.ErrorType.NotFound:
                    return RS.EWD2_PL_NOT_FOUND;
                case NetworkTaskException.ErrorType.PriceListRequested:
                    return RS.EW2_PL_REQUESTED;
                default:
                    return RS.ADMDL_DOWNLOAD_FAILED(error);
            }
        }

        private static async Task<string> AddPriceListToEstimateAsync(Func<PLDoc, bool> plLoader, PLResponse response)
        {
            // An unsuccessful response is reported before its bytes are looked at.
            if (!response.Success)
                return RS.PLS_NOT_DOWNLOADED;
            return await AddPriceListBytes(plLoader, response);
        }

        private static async Task<string> AddPriceListBytes(Func<PLDoc, bool> plLoader, PLResponse pl)
        {
            var bytes = pl.PLBytes;
            if (bytes == null)
                return RS.PL_UI_EXT_CANT_SAVE_PL(pl.Code);

            var plDoc = new PLDoc();
            string error = null;
            // Load and the loader run on the thread pool, so the loader is called off the caller's
            // thread; error stays null unless a step fails.
            await Task.Run(() =>
            {
                // Short-circuits, so the loader is never called with a document that failed to
                // load.
                if (!plDoc.Load(bytes, true) || !plLoader(plDoc))
                    error = RS.PL_UI_EXT_CANT_SAVE_PL(pl.Code);
            });
            return error;
        }
    }    
}
