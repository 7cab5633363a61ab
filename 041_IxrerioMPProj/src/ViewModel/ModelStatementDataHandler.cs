using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.ViewModel {
	public class ModelStatementDataHandler : PagedSmartListDataHandler {

		#region Constants

		private const string
			NAME = "Name",
			PROFILE = "Profile";

		#endregion

		#region Properties

        public ObservableCollection<ModelStatementRow> ListData;

        /// <summary>
        /// Collection containing Profile Guid and Profile Name in a KeyValuePair.
        /// These are the profiles that user selected in the selection criteria and the
        /// MOS's with these profiles will be searched for.
        /// </summary>
        internal Dictionary<string, string> ProfileFilterAndLookup { get; private set; }

        /// <summary>
        /// Obtaining profiles that correspond only to those in ProfileFilterAndLookup.
        /// Without a filter, the profile of the model opening statement table is used.
        /// </summary>
        [CanBeNull]
        internal Dictionary<string, string> FilterProfiles {
			get {
                // A copy is returned so callers can change the result without altering
                // ProfileFilterAndLookup.
                if (ProfileFilterAndLookup != null) {
                    var profiles = new Dictionary<string, string>();
                    foreach (var item in ProfileFilterAndLookup) {
                        profiles.Add(item.Key, item.Value);
                    }
                    return profiles;
				}
				else {
                    var mosProfile = State.Xm8Tables.ModelOpeningStatement.Profile;
                    // With no filter and no table profile the result is empty, so the search sends
                    // no profiles and no rows can match.
                    if (mosProfile == null) return new Dictionary<string, string>();
                    var mosProfileName = ProfileUtils.GetProfileName(mosProfile, State.CoreTables);
                    return new Dictionary<string, string> {
						{ mosProfile, mosProfileName }
					};
				}
			}
		}

        private IXm8State State { get; set; }

		#endregion

		#region Constructor

        public ModelStatementDataHandler(Dictionary<string, string> profileFilterAndLookup, IXm8State state) {
            this.ProfileFilterAndLookup = profileFilterAndLookup;
            this.State = state;

            ListData = new ObservableCollection<ModelStatementRow>();
        }
		
		#endregion

		#region Public Methods

        /// <summary>
        /// Reseting all data.
        /// </summary>
        public void CleanUp() {
            ListData = new ObservableCollection<ModelStatementRow>();
        }

		/// <summary>
		/// Gets the query parameters for the mos data.
		/// </summary>
		/// <returns></returns>
		public override PagedQueryParams GetPagedQueryParams() {
			var query = new ModelOpeningStatementPagedQueryParams();
			switch (SortColumn) {
				case PROFILE:
					query.OrderBy = ModelOpeningStatementOrderByEnum.Profile;
					break;
				case NAME:
					query.OrderBy = ModelOpeningStatementOrderByEnum.Name;
					break;
			}
			// Sorting is always ascending from the first row; a sort column other than Name or
			// Profile leaves OrderBy at its default.
			query.Descending = false;
			query.FirstRow = 0;
			return query;
		}

		/// <summary>
		/// Gets the mos data from the project database for use by the GUI.
		/// </summary>
		public override void OnGetPagedData() {
			// Profiles are matched by display name, case-insensitive, against the search text; a
			// null search string matches every profile.
			var query =
				new ModelOpeningStatementPagedQueryParams(
					(ModelOpeningStatementPagedQueryParams)this.MostRecentQuery) {
					ProfilesToSearch = FilterProfiles                                .Where(entry => entry.Value.ToLower().Contains((MostRecentQuery.SearchString ?? "").ToLower()))
									   .Select(entry => entry.Key)
									   .ToArray(),
			};
			//Need to use MOS from the Project database
			ChangeBusy(true);
			// The full profile list goes to the lookup while the query carries only the profiles
			// whose names matched the search.
			State.Xm8Tables.ModelOpeningStatement.GetSelectionItemsAsync(FilterProfiles.Keys.ToList(),
				query,
				delegate(ObservableCollection<ModelOpeningStatementSelectionItem> mosSelectionItems,
					ModelOpeningStatementPagedQueryParams returnedParams) {
                        // The callback replaces the list, so rows from an earlier page or search
                        // do not pile up.
                        ListData.Clear();
                        foreach (var item in mosSelectionItems) {
                            this.ListData.Add(ModelStatementToRow(item));
					}
                        // Rows for which ModelStatementToRow returned null are added as null
                        // entries and passed on as they are.
                        this.OnGetPagedDataCompleted(new ObservableCollection<IPagedSmartListRow>(ListData), returnedParams);
					ChangeBusy(false);
				});
		}

		/// <summary>
		/// Returns null when the item has no profile, or when a filter is set and the profile is
		/// not in it; without a filter the row gets an empty profile name.
		/// </summary>
		[CanBeNull]
		public ModelStatementRow ModelStatementToRow(ModelOpeningStatementSelectionItem item) {
			var id = item.Profile;
			if (id != null) {
				var profileName =
					ProfileFilterAndLookup == null
						? string.Empty
						: ProfileFilterAndLookup.ContainsKey(id)
							  ? ProfileFilterAndLookup[id]
							  : null;
				if (profileName != null) {
                    return new ModelStatementRow(item.Name, profileName, id);
				}
			}
			return null;
		}

		#endregion
	}
}
