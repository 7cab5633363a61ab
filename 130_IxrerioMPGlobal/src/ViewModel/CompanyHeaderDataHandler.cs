/*
 * Feeds a paged smart list with company header rows, choosing between a plain selection query and
 * a search by profile name. The constructor starts an asynchronous load of a lookup from profile
 * keys to profile names. Until its callback sets the ready flag, every page request falls back to
 * the plain query, even when search text is present. GetPagedQueryParams builds the query that
 * OnGetPagedData later reads back through MostRecentQuery. Both service calls return to
 * GetPagedDataComplete, which turns items into rows and hands them to the base class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP;

namespace Ixrerio.MP.Global.ViewModel {
    public class CompanyHeaderDataHandler : PagedSmartListDataHandler {
        const string PROFILE = "Profile";
        const string CODE = "Code";
        const string COMPANY = "Name";

        readonly IXm8State _state;
        /// <summary>
        /// Maps each valid profile, as the service returns it, to its name; it is filled once by
        /// the constructor callback, and profiles with no case-insensitive match in the full
        /// profile table are left out.
        /// </summary>
        readonly Dictionary<string, string> _profileLookup;
        bool _profileLookupInitialized;

        internal List<string> _selectedProfiles;

        public ObservableCollection<IPagedSmartListRow> ListData;

        public CompanyHeaderDataHandler(IXm8State state, List<string> selectedProfiles = null) {
            _state = state;
            _selectedProfiles = selectedProfiles;

            _profileLookup = new Dictionary<string, string>();
            var coreTables = _state.CoreTables as ICoreTables;
            coreTables.GetValidProfilesAsync(result => {
                var profiles = _state.CoreTables.ProfileMethods.GetAllProfiles();

                foreach (var profile in result) {
                    var lowered = profile.ToLower();
                    // The full table is keyed by lower-case profile, so the match ignores case
                    // while the lookup key keeps its original casing.
                    if (profiles.ContainsKey(lowered)) {
                        _profileLookup.Add(profile, profiles[lowered]);
                    }
                }

                // Set only after the loop finishes, so OnGetPagedData never searches a half-filled
                // lookup.
                _profileLookupInitialized = true;
            });

            ListData = new ObservableCollection<IPagedSmartListRow>();
        }

        public override PagedQueryParams GetPagedQueryParams() {
            var queryParams = new CompanyHeaderPagedQueryParams();
            // A sort column that matches none of the three constants leaves OrderBy at the new
            // params object's default.
            switch (SortColumn) {
                case PROFILE:
                    queryParams.OrderBy = CompanyHeaderOrderByEnum.Profile;
                    break;
                case CODE:
                    queryParams.OrderBy = CompanyHeaderOrderByEnum.Code;
                    break;
                case COMPANY:
                    queryParams.OrderBy = CompanyHeaderOrderByEnum.Name;
                    break;
            }

            return queryParams;
        }

        public override void OnGetPagedData() {
            if (string.IsNullOrEmpty(MostRecentQuery.SearchString) || !_profileLookupInitialized) {
                _state.Xm8Tables.CompanyHeader.GetSelectionItemsAsync(_selectedProfiles, true,
                        MostRecentQuery as CompanyHeaderPagedQueryParams,
                        GetPagedDataComplete);
            }
            else {
                var query = MostRecentQuery as CompanyHeaderPagedQueryParams;
                if (query != null) {
                    // The search matches profile names, not keys: with the lookup {P1: Acme West,
                    // P2: Beta} and the search "acme", the lower-cased comparison matches only
                    // Acme West, so ProfilesToSearch becomes [P1].
                    query.ProfilesToSearch = _profileLookup.Where(entry =>
                                                                  entry.Value.ToLower().Contains(
                                                                          MostRecentQuery.SearchString.ToLower())).
                                Select(entry => entry.Key).ToArray();
                }

                _state.Xm8Tables.CompanyHeader.GetSearchSelectionItemsAsync(_selectedProfiles, query, GetPagedDataComplete);
            }
        }

        void GetPagedDataComplete(ObservableCollection<CompanyHeaderSelectionItem> items,
            CompanyHeaderPagedQueryParams returnedParams) {
            ListData.Clear();

            foreach (var item in items) {
                ListData.Add(CompanyHeaderToRow(item));
            }

            // A copy is handed over, so the next page's Clear on ListData does not empty the
            // collection the base class received.
            OnGetPagedDataCompleted(new ObservableCollection<IPagedSmartListRow>(ListData), returnedParams);
        }

        public CompanyHeaderPagedSlRow CompanyHeaderToRow(CompanyHeaderSelectionItem item) {
            var profile = item.Profile;
            if (profile != null) {
                var profileName = _state.CoreTables.ProfileMethods.GetProfileName(profile);
                if (profileName != null) {
                    return new CompanyHeaderPagedSlRow(item.Name, item.Code, profileName, profile);
                }
            }

            // Items with no profile, or whose profile has no name, come back as null, and
            // GetPagedDataComplete adds that null to ListData as is.
            return null;
        }
    }
}
