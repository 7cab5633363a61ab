/*
 * Ensures a price list is stored locally in its key's culture, then adds what other cultures it
 * can. It finishes by pointing the key at the culture that best matches the UI. The primary
 * culture goes through retrying download and save, and a save failure makes the item return null.
 * Extra cultures are fetched only on a preferred connection, and each one's failure is logged and
 * skipped. Every step checks the database through keys that differ from PLKey only in culture.
 */
using Core.Busi;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.PriceListDownload.WorkItems
{
    public class DownloadPriceList : IPriceListDownloadWorkItem
    {
        /// <summary>
        /// Three attempts with 5-second pauses mean a primary download fails after about 10 seconds
        /// of waiting plus request time.
        /// </summary>
        private const int MaxDownloadAttemptsPerCulture = 3;
        private static readonly TimeSpan DelayBetweenAttempts = TimeSpan.FromSeconds(5);

        private readonly IPriceListOperations _priceListOperations;
        private readonly bool _checkAllCultures;

        public DownloadPriceList(IPriceListOperations priceListOperations, bool checkAllCultures)
        {
            _priceListOperations = priceListOperations;
            _checkAllCultures = checkAllCultures;
        }

        public bool ShouldPerformWorkItem(PriceListDownloadData downloadData)
        {
            // When all cultures are checked, the item runs even if the primary culture is stored,
            // so missing extra cultures can be added.
            return _checkAllCultures || !IsCultureDownloaded(downloadData, downloadData.PLKey?.Culture);
        }

        public async Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            if (!await DownloadPrimaryCultureAsync(downloadData, cancellationToken))
            {
                // Null is returned when the data cannot be loaded or saved. Download failures
                // propagate as exceptions instead.
                return null;
            }

            await TryDownloadAdditionalCulturesAsync(downloadData, cancellationToken);

            // The best match is chosen from what is available for the price list name, the current
            // UI culture name and the state. A null or empty result leaves PLKey unchanged.
            var bestMatchCulture = PLCompatibility.GetBestMatchPLCulture(downloadData.PLKey?.Name, CultureInfo.CurrentUICulture.Name, downloadData.Xm8State);

            if (!string.IsNullOrEmpty(bestMatchCulture))
            {
                downloadData.PLKey = KeyWithCulture(downloadData.PLKey, bestMatchCulture);
            }

            return downloadData;
        }

        private async Task<bool> DownloadPrimaryCultureAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            // A culture that is already stored is never downloaded again.
            if (IsCultureDownloaded(downloadData, downloadData.PLKey?.Culture))
            {
                return true;
            }

            var bytes = await DownloadPriceListAsync(downloadData, downloadData.PLKey?.Culture, cancellationToken);
            
            return await SavePriceListAsync(bytes, downloadData.Xm8State);
        }

        private async Task TryDownloadAdditionalCulturesAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            if (!IoCContainer.Instance.Resolve<INetworkState>().HasPreferredConnection)
            {
                return;
            }

            // A failed culture lookup yields an empty sequence, so the loop simply does nothing.
            foreach (var culture in await FindAvailablePriceListCulturesAsync(downloadData))
            {
                // This check is outside the try, so cancellation between cultures ends the whole
                // item rather than being logged.
                cancellationToken.ThrowIfCancellationRequested();

                if (IsCultureDownloaded(downloadData, culture))
                {
                    continue;
                }

                try
                {
                    var bytes = await DownloadPriceListAsync(downloadData, culture, cancellationToken);

                    if (bytes != null)
                    {
                        await SavePriceListAsync(bytes, downloadData.Xm8State);
                    }
                }
                catch (Exception exception)
                {
                    var logger = IoCContainer.Instance.Resolve<IMobileLogger>();

                    logger.Log(MessageLevel.Info, $"Failed to download optional culture {culture} for price list {downloadData.PLKey}");
                    logger.LogException(exception);
                }
            }
        }

        private async Task<IEnumerable<string>> FindAvailablePriceListCulturesAsync(PriceListDownloadData downloadData)
        {
            var bridge = NetworkApi.Resolve<IPriceListApi>();

            try
            {
                return await bridge.Execute<List<string>>(api => api.GetCulturesForCustomPriceList(downloadData.PLKey?.Name));
            }
            catch (Exception exception)
            {
                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();

                logger.Log(MessageLevel.Info, MessageSensitivity.FieldUser, $"Failed to determine available cultures for price list: {downloadData.PLKey}");
                logger.LogException(exception);

                return new string[0];
            }
        }

        private async Task<byte[]> DownloadPriceListAsync(PriceListDownloadData downloadData, string culture, CancellationToken cancellationToken)
        {
            var bridge = NetworkApi.Resolve<IPriceListApi>();

            // Retries happen when PLBytes is null or the error type is Unknown. Any other
            // exception leaves on the first attempt. For example, two null responses followed by
            // bytes return on the third attempt, after about 10 seconds of delays.
            for (int attempt = 0; attempt < MaxDownloadAttemptsPerCulture; attempt++)
            {
                if (attempt > 0)
                {
                    // The delay observes the token and throws if cancelled. The request itself is
                    // not cancellable.
                    await Task.Delay(DelayBetweenAttempts, cancellationToken);
                }

                try
                {
                    PLResponse response = await bridge.Execute(api => api.GetPriceList(downloadData.PLKey?.Name, culture, downloadData.Profile, downloadData.Xm8State?.CultureCode));

                    if (response.PLBytes != null)
                    {
                        return response.PLBytes;
                    }
                }
                catch (NetworkTaskException ex) when (ex.Error == NetworkTaskException.ErrorType.Unknown)
                {
                }
            }

            // After the last attempt, a cancellation is reported in preference to the
            // missing-price-list error.
            cancellationToken.ThrowIfCancellationRequested();

            throw new NetworkTaskException(NetworkTaskException.ErrorType.NetworkDidNotReturnPriceList);
        }

        private async Task<bool> SavePriceListAsync(byte[] bytes, IXm8State xm8State)
        {
            var plDoc = new PLDoc();

            if (!plDoc.Load(bytes, null))
            {
                return false;
            }

            // The data is built for the instance of the current state.
            var priceListData = plDoc.ToData(xm8State.Instance);

            if (priceListData == null)
            {
                return false;
            }

            return await _priceListOperations.AddToDatabaseAsync(xm8State, priceListData);
        }

        private bool IsCultureDownloaded(PriceListDownloadData downloadData, string culture)
        {
            // The culture may be null, for example after GetPLCodeFromZip sets a key without one,
            // and it is checked as given.
            return _priceListOperations.ExistsInDatabase(downloadData.Xm8State, KeyWithCulture(downloadData.PLKey, culture));
        }

        private static PriceListKey KeyWithCulture(PriceListKey key, string culture)
        {
            if (key == null)
            {
                return null;
            }

            // Instance and Name are copied and only the culture is replaced. A null key stays
            // null.
            return new PriceListKey(key.Instance, key.Name, culture);
        }
    }
}
