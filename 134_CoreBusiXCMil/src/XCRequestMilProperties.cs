/*
 * Keeps the stored per-country search cultures and download availability in the core state in step
 * with a country list fetched asynchronously from the service. UpdateAsync checks the update type
 * against stored timestamps to decide whether either part is stale. If neither is, it runs the
 * callback at once; if one is, it queues the callback, and only the first caller starts a fetch.
 * When the reply arrives, SyncSearchCultures and SyncDownloadableState rewrite the options, the
 * state is saved if anything changed, and every queued callback then runs. The culture merge keeps
 * the user's search choices for cultures the server still offers and marks one preferred culture
 * per country.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;


namespace Core.Busi.XCMil
{
    public class XCRequestMilProperties
    {
        /// <summary>
        /// Now forces both refreshes. Short compares against the in-memory timestamps plus 15
        /// minutes, and Long compares against the persisted timestamps plus one day.
        /// </summary>
        public enum UpdateType { Now = 0, Long, Short }

        /// <summary>
        /// Static, so the Short check is shared by every caller in the process and is not
        /// persisted.
        /// </summary>
        private static XWDateTime _lastCultureUpdate = new XWDateTime();
        private static XWDateTime _lastDownloadUpdate = new XWDateTime();

        private static readonly object _lockObj = new object();
        /// <summary>
        /// Callbacks waiting on the fetch in progress. This list and _updateInProgress are read and
        /// changed only under _lockObj.
        /// </summary>
        private static List<Action> _updateOnCompleteList = new List<Action>();
        private static bool _updateInProgress = false;

        /// <summary>
        /// Keeps only today's local year, month and day, so timestamps written from it carry no
        /// time of day.
        /// </summary>
        private static XWDateTime CurrentDate
        {
            get
            {
                var currentDate = DateTime.Now;
                return new XWDateTime(currentDate.Year, currentDate.Month, currentDate.Day);
            }
        }


        public static void UpdateAsync(ICoreState coreState, Action onComplete, UpdateType updateType, string preferredCulture = null)
        {
            var currentDate = CurrentDate;

            // NeedsUpdate forces a culture refresh under any update type when the stored cultures
            // are missing or not allowed in the product.
            var cultureUpdateNeeded = updateType == UpdateType.Now ||
                                      (updateType == UpdateType.Short && currentDate.Ticks > _lastCultureUpdate.AddMinutes(15).Ticks) ||
                                      (updateType == UpdateType.Long && currentDate.Ticks > coreState.XCSearchOptions.SearchCulturesLastUpdate.AddDays(1).Ticks) ||
                                      NeedsUpdate(coreState.XCSearchOptions);

            var downloadableStateUpdateNeeded = updateType == UpdateType.Now ||
                                                (updateType == UpdateType.Short && currentDate.Ticks > _lastDownloadUpdate.AddMinutes(15).Ticks) ||
                                                (updateType == UpdateType.Long && currentDate.Ticks > coreState.XCOptions.DownloadableCountriesLastUpdate.AddDays(1).Ticks);

            // Nothing is stale: the callback runs directly, without taking the lock and without a
            // fetch.
            if (!cultureUpdateNeeded && !downloadableStateUpdateNeeded)
            {
                SysAction.RunAction(onComplete);
                return;
            }

            // The callback is queued before the flag is checked, so a caller arriving mid-fetch is
            // served when that fetch finishes. Its own stale flags are not used; the fetch uses
            // those of the caller that started it.
            lock (_lockObj)
            {
                _updateOnCompleteList.Add(onComplete);
                if (_updateInProgress)
                {
                    return;
                }
                _updateInProgress = true;
            }

            // Captured here and reapplied inside the callback, so the sync work runs under the
            // caller's culture.
            var parentThreadCulture = Cultures.CurrentInfo;

            var milService = new XCRequestWebClient();
            milService.GetMilCountriesAsync(coreState, (hasValidCountries, availableMilCountries) =>
            {
                Cultures.CurrentInfo = parentThreadCulture;

                var isOnCompleteRequired = false;

                if (cultureUpdateNeeded)
                {
                    isOnCompleteRequired = SyncSearchCultures(coreState, availableMilCountries, hasValidCountries, preferredCulture);
                }

                // Download state is replaced only when the server list is valid; otherwise the
                // stored list stays as it was.
                if (downloadableStateUpdateNeeded && hasValidCountries)
                {
                    SyncDownloadableState(coreState, availableMilCountries);
                    isOnCompleteRequired = true;
                }

                if (isOnCompleteRequired)
                {
                    // Callbacks run after the save finishes, whatever its result.
                    coreState.SaveAsync((result, reason) => RunUpdateOnCompleteList());
                }
                else
                {
                    RunUpdateOnCompleteList();
                }
            });
        }

        /// <summary>
        /// Returns true when no cultures are stored, or when the selected country's entry (the
        /// first entry if none matches) has no cultures. It also returns true when that entry's
        /// default culture (or its first culture), upper-cased, is not among the specific cultures
        /// allowed for BuildType.Product.
        /// </summary>
        private static bool NeedsUpdate(XCSearchOptionsDoc searchOptionsDoc)
        {
            if (searchOptionsDoc.MILSearchCultures.Count > 0)
            {
                var searchCultures = searchOptionsDoc.MILSearchCultures.FirstOrDefault(milCulture => milCulture.Country == searchOptionsDoc.XCMILSearchCountry) ?? searchOptionsDoc.MILSearchCultures.First();
                if (searchCultures.Cultures.Count > 0)
                {
                    var cultureName = (searchCultures.Cultures.FirstOrDefault(milCulture => milCulture.IsDefault) ?? searchCultures.Cultures.First()).CultureName.ToUpper();
                    return !Language.GetSpecificCulturesAllowedInProduct(BuildType.Product).ContainsKey(cultureName);
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Swaps in a fresh list and clears the flag under the lock, then runs the callbacks
        /// outside it. A callback that calls UpdateAsync again therefore starts a new fetch instead
        /// of joining the list already drained.
        /// </summary>
        private static void RunUpdateOnCompleteList()
        {
            List<Action> onCompleteList;
            lock (_lockObj)
            {
                onCompleteList = _updateOnCompleteList;
                _updateOnCompleteList = new List<Action>();
                _updateInProgress = false;
            }

            foreach (var onComplete in onCompleteList)
            {
                SysAction.RunAction(onComplete);
            }
        }

        /// <summary>
        /// Returns true when the stored cultures were changed. With a valid reply it rebuilds them;
        /// with an invalid reply and cultures already stored, it keeps them and returns false; with
        /// neither, it stores a fallback.
        /// </summary>
        private static bool SyncSearchCultures(ICoreState coreState, AvailableMilCountries availableMilCountries, bool hasValidCountries, string preferredCulture)
        {
            if (hasValidCountries)
            {
                // An empty but valid server list clears all stored cultures.
                var milCultures = availableMilCountries.Countries.Count == 0 ? new List<MilSearchCultures>() : SynchronizeCultures(coreState, availableMilCountries.Countries, preferredCulture);
                _lastCultureUpdate = coreState.XCSearchOptions.SearchCulturesLastUpdate = CurrentDate;
                coreState.XCSearchOptions.MILSearchCultures = milCultures;

                return true;
            }

            if (coreState.XCSearchOptions.MILSearchCultures.Count > 0)
            {
                return false;
            }

            // The fallback is USA, with the current culture as its only culture, which is
            // searched, preferred and default.
            coreState.XCSearchOptions.XCMILSearchCountry = CountryType.USA;
            coreState.XCSearchOptions.MILSearchCultures = new List<MilSearchCultures> { new MilSearchCultures { Country = CountryType.USA, Cultures = new List<MilCulture> { new MilCulture { CultureName = Cultures.Current, DoSearch = true, IsPreferred = true, IsDefault = true } } } };
            return true;
        }

        /// <summary>
        /// The list is replaced wholesale, so countries missing from the server's reply drop out of
        /// MILDownloadables.
        /// </summary>
        private static void SyncDownloadableState(ICoreState coreState, AvailableMilCountries availableMilCountries)
        {
            var milDownloadables = new List<MilDownloadable>();
            milDownloadables.AddRange(availableMilCountries.Countries.Select(country => new MilDownloadable
            {
                Country = country.Country,
                DownloadAvailable = country.DownloadAvailable
            }));

            _lastDownloadUpdate = coreState.XCOptions.DownloadableCountriesLastUpdate = CurrentDate;
            coreState.XCOptions.MILDownloadables = milDownloadables;
        }

        /// <summary>
        /// The result follows the server's country list, so stored countries the server no longer
        /// returns are dropped. Stored state is merged, and a preferred culture chosen, only for
        /// countries that have a stored entry; new countries keep the server's cultures as created.
        /// </summary>
        private static List<MilSearchCultures> SynchronizeCultures(ICoreState coreState, List<MilCountry> availableCountries, string preferredCulture)
        {
            var currentMilSearchCulturesList = coreState.XCSearchOptions.MILSearchCultures;
            var milSearchCulturesList = new List<MilSearchCultures>();

            // Currently downloadable system does not suppot specific culture.
            var preferredLanguage = preferredCulture != null && preferredCulture.Length >= 2 ? preferredCulture.Substring(0, 2) : Cultures.Current.Substring(0, 2);

            foreach (var availableCountry in availableCountries)
            {
                var milCultures = availableCountry.Cultures.Select(culture => new MilCulture
                {
                    CultureName = culture.CultureName,
                    IsDefault = culture.IsDefault
                }).ToList();

                // These are the new defaults from the server.
                var newMilSearchCultures = new MilSearchCultures
                {
                    Country = availableCountry.Country,
                    Cultures = milCultures
                };

                milSearchCulturesList.Add(newMilSearchCultures);

                foreach (var currentMilSearchCultures in currentMilSearchCulturesList)
                {
                    if (newMilSearchCultures.Country != currentMilSearchCultures.Country)
                    {
                        continue;
                    }

                    // SYNCHRONIZE CURRENT STATE WITH NEW
                    SynchronizeSearchCultureState(newMilSearchCultures, currentMilSearchCultures);
                    ConditionallySetPreferredCulture(newMilSearchCultures, preferredLanguage, coreState.IsGlobalVersion);
                    break;
                }
            }

            return milSearchCulturesList;
        }

        /// <summary>
        /// If the stored entry has no cultures, the server's default cultures are marked for
        /// search. Otherwise DoSearch is copied across by exact culture name, and cultures new from
        /// the server keep DoSearch as created.
        /// </summary>
        private static void SynchronizeSearchCultureState(MilSearchCultures newCultures, MilSearchCultures currentCultures)
        {
            if (currentCultures.Cultures.Count == 0)
            {
                foreach (var newCulture in newCultures.Cultures)
                {
                    if (newCulture.IsDefault)
                    {
                        newCulture.DoSearch = true;
                    }
                }
                return;
            }

            // Synchronize which cultures are selected
            foreach (var oldCulture in currentCultures.Cultures)
            {
                foreach (var newCulture in newCultures.Cultures)
                {
                    if (oldCulture.CultureName != newCulture.CultureName)
                    {
                        continue;
                    }

                    newCulture.DoSearch = oldCulture.DoSearch;
                }
            }
        }

        /// <summary>
        /// Clears every preferred flag, then marks the first culture whose two-letter prefix equals
        /// preferredLanguage as preferred and searched. For example, with "fr" and cultures fr-CA
        /// then fr-FR, fr-CA is picked by list order. If nothing matches, the default rule is
        /// applied.
        /// </summary>
        public static void ConditionallySetPreferredCulture(MilSearchCultures searchCultures, string preferredLanguage, bool isGlobalVersion)
        {
            if (searchCultures.Cultures.Count == 0)
            {
                return;
            }

            foreach (var culture in searchCultures.Cultures)
            {
                culture.IsPreferred = false;
            }

            foreach (var culture in searchCultures.Cultures)
            {
                if (culture.CultureName.Length < 2 || culture.CultureName.Substring(0, 2) != preferredLanguage)
                {
                    continue;
                }

                culture.IsPreferred = true;
                culture.DoSearch = true;
                return;
            }

            SetDefaultPreferredCulture(searchCultures, isGlobalVersion);
        }

        /// <summary>
        /// Marks the first default culture as preferred. Failing that, it marks the culture named
        /// nl-BE (global version) or en-US (otherwise), and if neither is present none is
        /// preferred. DoSearch is left unchanged on this path.
        /// </summary>
        public static void SetDefaultPreferredCulture(MilSearchCultures searchCultures, bool isGlobalVersion)
        {
            foreach (var culture in searchCultures.Cultures.Where(culture => culture.IsDefault))
            {
                culture.IsPreferred = true;
                return;
            }

            var prodDefaultCulture = isGlobalVersion ? "nl-BE" : "en-US";
            foreach (var culture in searchCultures.Cultures.Where(culture => culture.CultureName == prodDefaultCulture))
            {
                culture.IsPreferred = true;
                return;
            }
        }
    }
}
