/*
 * Extends the location controller with the names of available price lists and the synced profile
 * codes, both gathered in the background when the controller is built. The nested list holder runs
 * one task that loads the price lists and then the profile codes, and a one-slot semaphore makes
 * every reader of either list wait until that task has finished or failed.
 * GetAvailableProfilesAsync, despite its name, runs synchronously on those codes and returns
 * code/display-name pairs sorted by name, with the empty code, meaning no specific profile, placed
 * first when present.
 */
namespace Ixrerio.MP.DataTransfer.ViewModel.Pricelist
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Busi.EstimateData;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys.NoRes;
    using Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Global.Model;

    internal class RequestPLListController : LocationListController
    {
        private readonly AsyncLists _lists;
        /// <summary>
        /// Blocks the caller until the background load has finished.
        /// </summary>
        public List<string> CurrentPriceLists => _lists.CurrentPriceLists;

        public RequestPLListController(IXm8State state)
            : base(state)
        {
            _lists = new AsyncLists(state);
        }
        
        public IEnumerable<KeyValuePair<string, string>> GetAvailableProfilesAsync(IXm8State state)
        {
            var results = new List<KeyValuePair<string, string>>();

            var profileCodes = _lists.CurrentProfileCodes;
            // The empty code stands for no specific profile; the loader always adds it first.
            var hasAllEstimatorsProfile = profileCodes.Contains("");

            // Taken out so it is not sorted among named profiles, then re-inserted at the top.
            profileCodes.Remove("");

            foreach (var code in profileCodes)
            {
                results.Add(new KeyValuePair<string, string>(code, Language.GetTranslatedProfileName(state.CoreTables.ProfileMethods.GetProfileName(code))));
            }

            // Ordinal comparison of the translated display names, so ordering is by character code
            // rather than culture rules.
            results.Sort((a, b) => string.Compare(a.Value, b.Value, StringComparison.Ordinal));
            if (hasAllEstimatorsProfile)
                results.Insert(0, new KeyValuePair<string, string>("", RS.NO_SPECIFIC_PROFILE));

            return results;
        }

        private class AsyncLists
        {
            private readonly object _listLock = new object();

            private readonly List<string> _currentPriceLists = new List<string>();
            private readonly List<string> _currentProfileCodes = new List<string>();

            public List<string> CurrentPriceLists
            {
                get
                {
                    // The semaphore works as a gate: each reader takes the single slot and gives
                    // it back. Example: reader A waits, the load task releases (count 1), A takes
                    // it (0) and releases (1), so reader B then passes straight through.
                    _initialized.WaitOne();
                    _initialized.Release();
                    return _currentPriceLists;
                }
            }

            public List<string> CurrentProfileCodes
            {
                get
                {
                    _initialized.WaitOne();
                    _initialized.Release();
                    return _currentProfileCodes;
                }
            }

            /// <summary>
            /// Starts with no free slot so readers block, and a maximum of one so the gate holds at
            /// most a single permit.
            /// </summary>
            private readonly Semaphore _initialized = new Semaphore(0, 1);

            public AsyncLists(IXm8State state)
            {
                // The constructor returns at once; price lists load before profile codes, and the
                // semaphore is released only from this task.
                Task.Run(async () =>
                         {
                             try
                             {
                                 await LoadCurrentPriceListsAsync(state);
                                 await LoadCurrentProfileCodesAsync(state);
                             }
                             finally
                             {
                                 // Released after both loads, or when either throws, so readers
                                 // never block indefinitely.
                                 _initialized.Release();
                             }
                         });
            }

            [NotNull]
            private async Task LoadCurrentProfileCodesAsync(IXm8State state)
            {
                // Seeds the empty code first so it appears even when no profiles are synced.
                lock (_listLock)
                {
                    _currentProfileCodes.Clear();
                    _currentProfileCodes.Add("");
                }
                await Task.Run(() =>
                {
                    lock (_listLock)
                        _currentProfileCodes.AddRange(from profile in InstanceSettings.Instance.SyncedProfiles select profile.Code);
                });
            }

            private async Task LoadCurrentPriceListsAsync(IXm8State state)
            {
                lock (_listLock)
                    _currentPriceLists.Clear();

                // Names are added from the items callback, trimmed of surrounding whitespace,
                // under the list lock.
                await Task.Run(() =>
                    state.GetPriceListProfilesAsync(false, profileRestrictions => state.Xm8Tables.PriceList.GetSelectionItemsAsync(null, null, PLSelectionRestriction.None,
                        items =>
                        {
                            lock (_listLock)
                                _currentPriceLists.AddRange(items.Select(i => i.Name.Trim()));
                        }))
                );
            }
        }
    }
}
