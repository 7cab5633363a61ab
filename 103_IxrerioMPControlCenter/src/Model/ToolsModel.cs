/*
 * Backs a tools menu page. It keeps bindable lists of tokens, templates, synced profiles, profiles
 * not yet synced, and countries with their states. The constructor fills these in a fixed order,
 * and templates are loaded asynchronously, filtered by a key of the form profile code, name and
 * optional location joined with ':'. GetUniqueKey builds that key from a row and
 * TryGetProfileCodeAndName splits it back. Changing EstimateSearchKey or calling Refresh reloads
 * the template list. Work done off the UI thread is sent back through the WPF dispatcher or the
 * captured synchronization context.
 */
namespace Ixrerio.MP.ControlCenter.Model
{
    using Core.Interface.ITables;
    using Core.MP.ExtensionMethods;
    using Core.Sys;
    using Core.Sys.Windows;
    using Shared.Interfaces;
    using Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;
    using Ixrerio.MP.Global.Model;
    using Ixrerio.MP.Low.Menu;
    using CountryType = Jalterel.Core.Project.CountryType;
    using StateInfo = Jalterel.Core.Project.Busi.StateInfo;
    using AvailableEnum = Core.Interface.ITables.AvailableEnum;


    public class ToolsModel : MenuModelBase
    {

        #region Constructors

        public ToolsModel(Low.Menu.MenuItem item) : base(item)
        {
            // OfficeTemplate must be initialized before PrepareTemplateList runs, because that
            // method calls its GetTemplateListAsync.
            OfficeTemplate.Initialize(Shared.Data.GlobalXm8StateWrapper.Xm8State);
            // Fills _statesInCountries, which the SelectedCountryRestriction setter indexes, so it
            // has to run before any country is selected.
            InitializeCountryInfo();
            PrepareTokenList();
            PrepareTemplateList();
            PopulateAdditionalProfilesToSync();
            // Runs on the thread pool; PopulateTemplateProfiles moves its change to Profiles onto
            // the dispatcher thread itself.
            Task.Run(PopulateTemplateProfiles);
            // Captured from the constructing thread. Refresh sends work through it, so the model
            // has to be built on a thread that has a synchronization context.
            _uiContext = SynchronizationContext.Current;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Used both to join keys in GetUniqueKey and to split them in TryGetProfileCodeAndName, so
        /// both sides must agree on it.
        /// </summary>
        public const char Delimeter = ':';

        public string DataTransferFileLocation { get; set; }

        public ObservableCollection<ProfileCollectionItem> AdditionalProfileList
        {
            get => _additionalProfileList ?? (_additionalProfileList = new ObservableCollection<ProfileCollectionItem>());
            set
            {
                _additionalProfileList = value;
                OnChange(nameof(AdditionalProfileList));
            }
        }


        public BatchObservableCollection<global::Ixrerio.MP.Global.Model.TemplateItem> TemplateList { get; } =
            new BatchObservableCollection<global::Ixrerio.MP.Global.Model.TemplateItem>();

        public BatchObservableCollection<SortedTokenItem> TokenItemList => _tokenItemList ??
                                        (_tokenItemList = new BatchObservableCollection<SortedTokenItem>());

        public Dictionary<string, string> PossibleSearchResults { get; set; } = new Dictionary<string,string>();

        public string EstimateSearchKey
        {
            get => _estimateSearchKey;
            // Only a changed value reloads the template list; this setter raises no property
            // change notification.
            set
            {
                if (_estimateSearchKey != value)
                {
                    _estimateSearchKey = value;
                    PrepareTemplateList();
                }
            }
        }

        public global::Ixrerio.MP.Global.Model.OfficeTemplate OfficeTemplate { get; } = new global::Ixrerio.MP.Global.Model.OfficeTemplate();

        public BatchObservableCollection<ProfileCollectionItem> Profiles { get; } = new BatchObservableCollection<ProfileCollectionItem>();

        public ObservableCollection<KeyValuePair<CountryType, string>> Countries { get; } =
            new ObservableCollection<KeyValuePair<CountryType, string>>();

        public KeyValuePair<CountryType, string> SelectedCountryRestriction
        {
            // When nothing has been chosen yet (key Unknown), the first country is selected
            // through the setter, which also loads its states.
            get
            {
                if (_selectedCountryRestriction.Key == CountryType.Unknown)
                {
                    SelectedCountryRestriction = Countries.FirstOrDefault();
                }

                return _selectedCountryRestriction;
            }
            set
            {
                _selectedCountryRestriction = value;
                // The Dictionary indexer throws KeyNotFoundException when the key is missing, so
                // every selectable country needs an entry in _statesInCountries.
                States = new ObservableCollection<StateInfo>(_statesInCountries[_selectedCountryRestriction.Key]);
            }
        }

        public ProfileCollectionItem SelectedProfileRestriction { get; set; }

        public ObservableCollection<StateInfo> States
        {
            get => _states;
            set
            {
                _states = value;
                OnChange(nameof(States));
            }
        }

        public bool RestrictToProfile { get; set; }

        public bool RestrictToLocation { get; set; }



        public StateInfo SelectedStateRestriction { get; set; }

        #endregion

        #region Private Members

        private BatchObservableCollection<SortedTokenItem> _tokenItemList;
        private Dictionary<CountryType, List<StateInfo>> _statesInCountries;
        private ObservableCollection<StateInfo> _states;
        private ObservableCollection<ProfileCollectionItem> _additionalProfileList;
        private KeyValuePair<CountryType, string> _selectedCountryRestriction;
        private readonly SynchronizationContext _uiContext;
        private string _estimateSearchKey;

        private void GetXpertAliasSelectionItemsAsync(Action<IEnumerable<XpertAliasSelectionItem>> onComplete)
        {
            // Without Xm8State, onComplete still runs with an empty array, so AddTokenList clears
            // the token list either way.
            if (Xm8State == null)
            {
                SysAction.RunAction(onComplete, new XpertAliasSelectionItem[0]);
            }
            else
            {
                Xm8State.Xm8Tables.Core.XpertAlias.GetSelectionItemsAsync(onComplete);
            }
        }

        private void PrepareTokenList()
        {
            GetXpertAliasSelectionItemsAsync(AddTokenList);
        }

        /// <summary>
        /// Example: ProfileCode "P1" and Name "Roof" give "P1:Roof". When the primary address has a
        /// non-default Country and a State, ':' plus the country name and the state is added to the
        /// end. Returns an empty string for a null row or a missing code or name.
        /// </summary>
        public string GetUniqueKey(ProjectSLRow row)
        {
            if (row == null || string.IsNullOrEmpty(row.ProfileCode) || string.IsNullOrEmpty(row.Name))
            {
                return string.Empty;
            }

            var address = row.Item.PrimaryAddress;

            var location = "";
            if (address.Country != default && !string.IsNullOrEmpty(address.State))
            {
                location = Delimeter + address.Country.ToString() + address.State;
            }
            return row.ProfileCode + Delimeter + row.Name +location;
        }

        public static bool TryGetProfileCodeAndName(string key, out string profileCode, out string estName, out string location)
        {
            estName = profileCode = location = "";
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            // A name that contains ':' splits into more parts. With four or more parts, estName is
            // only the second part and location stays empty, because location is taken only when
            // there are exactly three parts.
            var items = key.Split(Delimeter);

            if (items.Length < 2)
            {
                return false;
            }

            profileCode = items[0];
            estName = items[1];

            if (items.Length == 3)
            {
                location = items[2];
            }
            return true;
        }

        private void AddTokenList(IEnumerable<XpertAliasSelectionItem> itemsToAdd)
        {
            // A null result clears the list without suppressing notifications.
            if (itemsToAdd == null)
            {
                TokenItemList.Clear();
                return;
            }

            // Notifications are paused during the clear and bulk add, so bindings see one refresh
            // instead of one per token.
            TokenItemList.SuppressNotifications();
            TokenItemList.Clear();
            TokenItemList.AddRange(itemsToAdd
                .Select(item =>
                    new SortedTokenItem
                    {
                        DisplayText = Xm8State.Translator.TokenDescToDisplay(item?.Name, item?.Desc),
                        TokenName = Xm8State.Translator.TokenCodeToDisplay(item?.Name)
                    })
                .OrderBy(token => token.DisplayText));
            TokenItemList.StopSuppressingNotifications();
        }

        public void Refresh()
        {
            PrepareTemplateList();
            // Send is synchronous, so Refresh does not return until the additional profiles have
            // been rebuilt on the UI context.
            _uiContext.Send(x =>
            {
                PopulateAdditionalProfilesToSync();
            }, null);
        }

        public void PrepareTemplateList()
        {
            string profileCode = "";
            string location = null;
            // An empty key loads all templates with a null location. A key that does not parse
            // skips the reload completely, so TemplateList keeps its previous contents.
            if (string.IsNullOrEmpty(EstimateSearchKey) || TryGetProfileCodeAndName(EstimateSearchKey, out profileCode, out var estName, out location))
            {
                OfficeTemplate.GetTemplateListAsync(location, templates =>
                {
                    TemplateList.SuppressNotifications();
                    TemplateList.Clear();

                    // This filter reads EstimateSearchKey when the callback runs. Templates whose
                    // profile is "--" pass for any key.
                    var items = templates.Where(item => string.IsNullOrEmpty(EstimateSearchKey) || item.Profile == "--" || item.Profile == profileCode);
                    TemplateList.AddRange(items);

                    // Notifications resume on the dispatcher, so the single bulk refresh is raised
                    // on the UI thread.
                    Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
                    {
                        TemplateList.StopSuppressingNotifications();
                    }));
                });
            }

        }

        private void InitializeCountryInfo()
        {
            // The first argument decides, from the Xm8State availability flag, whether the country
            // restriction applies; the states lookup is written straight into _statesInCountries.
            global::Jalterel.Core.Project.Busi.Countries.GetCountryInfo(
                Xm8State.IsAvailable(AvailableEnum.AU_CountryRestriction),
                out _statesInCountries,
                out var countries);

            foreach (var country in countries)
            {
                Countries.Add(country);
            }
        }

        public void PopulateTemplateProfiles()
        {
            // Takes a copy of the synced profiles on the calling thread, so the later dispatcher
            // action uses this snapshot.
            var syncedProfiles = new List<ProfileCollectionItem>(InstanceSettings.Instance.SyncedProfiles);

            // Profiles is bound on the UI thread, so it is changed there.
            Action apply = () =>
            {
                // Clear runs before notifications are suppressed, so it raises its own change
                // event; the add that follows raises one bulk refresh.
                Profiles.Clear();
                Profiles.SuppressNotifications();

                Profiles.AddRange(syncedProfiles);

                Profiles.StopSuppressingNotifications();
            };

            var dispatcher = Application.Current?.Dispatcher;
            // Runs inline when there is no WPF application or when this is already the dispatcher
            // thread; otherwise it is queued with BeginInvoke.
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                apply();
            }
            else
            {
                dispatcher.BeginInvoke(apply);
            }
        }

        private void PopulateAdditionalProfilesToSync()
        {
            var profileHelper = new ProfileHelper(DeviceSettings.Instance, Xm8State);

            // Keeps the valid profile codes that have not been synced yet and sorts them by
            // translated name for display.
            var collectionItems = profileHelper.ValidProfileCodes
                .Where(profileCode => !profileHelper.HasProfileBeenSynced(profileCode))
                .Select(profileCode =>
                    new ProfileCollectionItem(profileCode, profileHelper.GetTranslatedProfileName(profileCode), false, true))
                .OrderBy(profileListItem => profileListItem.Name)
                .ToList();

            AdditionalProfileList.Clear();
            AdditionalProfileList.AddRange(collectionItems);
        }

        #endregion
    }
}
