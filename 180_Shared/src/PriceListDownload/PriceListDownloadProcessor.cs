/*
 * Runs each download's ordered steps on a thread-pool task keyed by the download key's string
 * form. It posts progress as each step finishes and removes the key once the awaited task ends. A
 * caller that uses the same key, through GetCurrentTask or ProcessWorkItemsAsync, awaits the task
 * of the first caller. Cancel only signals the token: the steps stop at their next check, and the
 * awaiting callers get the cancellation.
 */
using Ixrerio.Interface.ITables;
using Shared.IoC;
using Shared.PriceListDownload.WorkItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TinyMessenger;

namespace Shared.PriceListDownload
{
    /// <summary>
    /// Runs work-item chains one per download key and tracks progress and cancellation per key. The
    /// dictionary is read and changed under a lock, as the chains post progress from other threads.
    /// </summary>
    public class PriceListDownloadProcessor : IPriceListDownloadProcessor
    {
        /// <summary>
        /// One entry per running download. The token source cancels it, Progress holds the last
        /// posted fraction from 0 to 1, and every caller for that key shares DownloadTask.
        /// </summary>
        private class PriceListDownloadAtom
        {
            public CancellationTokenSource Source { get; set; }
            public float Progress { get; set; }
            public Task<PriceListKey> DownloadTask { get; set; }

            public PriceListDownloadAtom()
            {
                Source = new CancellationTokenSource();
                Progress = 0;
            }
        }

        private Dictionary<string, PriceListDownloadAtom> _priceListDownloadAtomDictionary = new Dictionary<string, PriceListDownloadAtom>();
        private readonly object _priceListDownloadAtomLock = new object();

        public void Cancel(PriceListDownloadKey plDownloadKey)
        {
            string key = plDownloadKey?.ToKey();
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            PriceListDownloadAtom atom;
            bool found;
            lock (_priceListDownloadAtomLock)
            {
                // Only the lookup is locked, so callbacks registered on the token run outside the
                // lock when Cancel fires them.
                found = _priceListDownloadAtomDictionary.TryGetValue(key, out atom);
            }
            if (found)
            {
                atom.Source.Cancel();
            }
        }

        public float ProgressForPriceList(PriceListDownloadKey plDownloadKey)
        {
            string key = plDownloadKey?.ToKey();

            PriceListDownloadAtom atom;
            lock (_priceListDownloadAtomLock)
            {
                if (!string.IsNullOrEmpty(key) && _priceListDownloadAtomDictionary.TryGetValue(key, out atom))
                {
                    return atom.Progress;
                }
            }

            // -1 means no running download, including for a null or empty key.
            return -1f;
        }

        public bool GetCurrentTask(PriceListDownloadKey plDownloadKey, out Task<PriceListKey> task)
        {
            string key = plDownloadKey?.ToKey();

            PriceListDownloadAtom atom;
            lock (_priceListDownloadAtomLock)
            {
                if (!string.IsNullOrEmpty(key) && _priceListDownloadAtomDictionary.TryGetValue(key, out atom))
                {
                    task = atom.DownloadTask;
                    return true;
                }
            }

            task = null;
            return false;
        }

        public async Task<PriceListKey> ProcessWorkItemsAsync(IEnumerable<IPriceListDownloadWorkItem> workItems, PriceListDownloadData downloadData)
        {
            string key = downloadData?.Key?.ToKey();
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            PriceListDownloadAtom atom;
            lock (_priceListDownloadAtomLock)
            {
                // A run already under this key is joined, and the new workItems and downloadData
                // are ignored.
                bool workItemsAlreadyOngoing = _priceListDownloadAtomDictionary.TryGetValue(key, out atom);

                if (!workItemsAlreadyOngoing)
                {
                    atom = new PriceListDownloadAtom();

                    // The entry is added before the task starts, so the task's PostProgress calls
                    // find it. Their first lock waits until this block exits.
                    _priceListDownloadAtomDictionary.Add(key, atom);

                    // Passing the token lets Task.Run skip the chain entirely if it is cancelled
                    // before it starts.
                    atom.DownloadTask = Task.Run(async () =>
                    {
                        return (await ProcessWorkItemsInternalAsync(workItems, downloadData, atom.Source.Token))?.PLKey;
                    }, atom.Source.Token);
                }
            }

            try
            {
                // Exceptions and cancellation from the chain reach every awaiting caller.
                return (await atom.DownloadTask);
            }
            finally
            {
                lock (_priceListDownloadAtomLock)
                {
                    // The entry is removed whether the run succeeded or failed, so the next
                    // request starts a fresh run. Each joined caller also removes the key when its
                    // await ends.
                    _priceListDownloadAtomDictionary.Remove(key);
                }
            }
        }

        private async Task<PriceListDownloadData> ProcessWorkItemsInternalAsync(IEnumerable<IPriceListDownloadWorkItem> workItems, PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            PostProgress(0, downloadData);

            float currentItems = 0f;
            // The total is counted before the loop, and skipped steps still count: with 6 steps,
            // progress after the third is 3/6 = 0.5. With no steps, only 0 is posted.
            float totalItems = workItems.Count();

            cancellationToken.ThrowIfCancellationRequested();

            foreach (var item in workItems)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // This is evaluated just before each step, so it sees changes made by earlier
                // steps.
                if (item.ShouldPerformWorkItem(downloadData))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    downloadData = await item.PerformWorkItemAsync(downloadData, cancellationToken);

                    // A null result from a step ends the chain with an exception that the awaiting
                    // callers receive.
                    if (downloadData == null)
                    {
                        throw new Exception("Price List download task was unable to complete execution.");
                    }
                }

                ++currentItems;

                PostProgress(currentItems / totalItems, downloadData);
            }

            cancellationToken.ThrowIfCancellationRequested();

            return downloadData;
        }

        private void PostProgress(float progress, PriceListDownloadData downloadData)
        {
            var plDownloadKey = downloadData?.Key;
            string key = plDownloadKey?.ToKey();

            PriceListDownloadAtom atom = null;
            bool found;
            lock (_priceListDownloadAtomLock)
            {
                found = !string.IsNullOrEmpty(key) && _priceListDownloadAtomDictionary.TryGetValue(key, out atom);
            }
            if (found)
            {
                atom.Progress = progress;

                var progressMessage = new PriceListDownloadProgressMessage(this, progress, plDownloadKey);
                var messageBus = IoCContainer.Instance.Resolve<ITinyMessengerHub>();

                // When no hub resolves, only the stored progress changes.
                messageBus?.PublishAsync(progressMessage);
            }
        }
    }
}
