/*
 * Edits project defaults and system settings for a preferences page, and tracks which values
 * differ from what was last loaded or saved. Each setter writes into the live document and
 * compares it with a snapshot copy to set a change flag, so an edit that is undone clears its flag
 * again. PerformSave persists only the flagged documents and then takes new snapshots. Refresh
 * discards edits by reloading from Xm8State. Cause-of-loss choices depend on the selected type of
 * loss: they are fetched asynchronously per type code and cached, then merged with the current
 * selection before being shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Core.Data;
using Core.Data.Res;
using Core.MP.ExtensionMethods;
using Core.Sys;
using Core.Sys.NoRes;
using static Core.Sys.RegionLanguage;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Low.Menu;
using TagCollection = Core.Data.TagCollection;

namespace Ixrerio.MP.ControlCenter.Model.Preferences
{
    public class ProjectPreferencesModel : PreferencesModelBase<ProjectPreferencesChanged>
    {
        #region Fields
        /// <summary>
        /// Cache of cause lists keyed by type-of-loss code. The lookup callback in
        /// SetLossCausesAsync fills it under a lock on this dictionary, and nothing here removes
        /// entries, so each code is fetched at most once per model.
        /// </summary>
        private readonly Dictionary<string, List<CauseOfLoss>> _allLossCauses = new Dictionary<string, List<CauseOfLoss>>();
        private readonly string _other = Jalterel.Core.ResourceStrings.Data.RS.OTHER;
        private readonly string _unspecified = Jalterel.Core.ResourceStrings.Data.RS.UNSPECIFIED;
        /// <summary>
        /// The snapshot copies below are retaken at construction, refresh and save. Setters compare
        /// against them, not against the previous value, so typing a new ClaimRep and then
        /// restoring the old one turns ClaimRepChanged back off.
        /// </summary>
        private ProjDefaultsDoc _origDefaultsDoc;
        private SystemSettingsDoc _origSystemSettingsDoc;
        /// <summary>
        /// Lazily resolved from the stored cause text by the CauseOfLoss getter, and reset whenever
        /// SelectedTypeOfLoss re-resolves the type.
        /// </summary>
        private CauseOfLoss _causeOfLoss;
        /// <summary>
        /// A null value makes SelectedTypeOfLoss look the stored code up again; Refresh clears it
        /// for that reason.
        /// </summary>
        private TypeOfLossInfo _typeOfLoss;
        private readonly Dictionary<CountryType, string> _countryToNameMap;
        private readonly Dictionary<CountryType, ObservableCollection<StateInfo>> _countryToStatesMap;
        /// <summary>
        /// Captured at construction so RefreshTags can raise TagsRefreshed on the creating thread.
        /// </summary>
        private readonly SynchronizationContext _uiContext;
        /// <summary>
        /// The document every setter edits; PerformSave assigns it back to Xm8State.ProjDefaults.
        /// </summary>
        private ProjDefaultsDoc _defaultsDoc;
        #endregion

        #region Properties

        /// <summary>
        /// Read from Xm8State on each access, so the resequence setters edit that settings object
        /// directly and PerformSave persists it through SaveSystemSettingsDoc.
        /// </summary>
        private SystemSettingsDoc SystemDefaultsDoc => Xm8State.SystemSettings;

        #region Project Defaults
        public string ClaimRep
        {
            get => _defaultsDoc.ClaimRep;
            set
            {
                _defaultsDoc.ClaimRep = value;
                ChangeFlags.ProjDefaults.ClaimRepChanged = _origDefaultsDoc.ClaimRep != value;
            }
        }
        public string Contractor
        {
            get => _defaultsDoc.Contractor;
            set
            {
                _defaultsDoc.Contractor = value;
                ChangeFlags.ProjDefaults.ContractorChanged = _origDefaultsDoc.Contractor != value;
            }
        }
        public string Reference
        {
            get => _defaultsDoc.Reference;
            set
            {
                _defaultsDoc.Reference = value;
                ChangeFlags.ProjDefaults.ReferenceChanged = _origDefaultsDoc.Reference != value;
            }
        }
        public string ClosingStatement
        {
            get => _defaultsDoc.ClosingStatement;
            set
            {
                _defaultsDoc.ClosingStatement = value;
                ChangeFlags.ProjDefaults.ClosingStatementChanged = _origDefaultsDoc.ClosingStatement != value;
            }
        }
        public string CompanyHeader
        {
            get => _defaultsDoc.CompanyHeader;
            set
            {
                _defaultsDoc.CompanyHeader = value;
                ChangeFlags.ProjDefaults.CompanyHeaderChanged = _origDefaultsDoc.CompanyHeader != value;
            }
        }
        public string OpeningStatement
        {
            get => _defaultsDoc.ModelOpeningStatement;
            set
            {
                _defaultsDoc.ModelOpeningStatement = value;
                ChangeFlags.ProjDefaults.OpeningStatementChanged = _origDefaultsDoc.ModelOpeningStatement != value;
            }
        }
        public bool CatastropheCodeRequired
        {
            get => _defaultsDoc.CatastropheRequired;
            set
            {
                _defaultsDoc.CatastropheRequired = value;
                ChangeFlags.ProjDefaults.CatastropheCodeRequiredChanged = !(_origDefaultsDoc.CatastropheRequired == value);
            }
        }
        public bool InspectionNotPerformed
        {
            get => _defaultsDoc.InspectionNotPerformed;
            set
            {
                _defaultsDoc.InspectionNotPerformed = value;
                ChangeFlags.ProjDefaults.InspectionNotPerformedChanged = !(_origDefaultsDoc.InspectionNotPerformed == value);
            }
        }
        public bool PreserveItemDescription
        {
            // The document stores the negated flag, so true here is stored as false; the change
            // check compares the two stored values rather than the incoming one.
            get => !_defaultsDoc.DoNotPreserveOrigItemDesc;
            set
            {
                _defaultsDoc.DoNotPreserveOrigItemDesc = !value;
                ChangeFlags.ProjDefaults.PreserveItemDescChanged = !(_origDefaultsDoc.DoNotPreserveOrigItemDesc == _defaultsDoc.DoNotPreserveOrigItemDesc);
            }
        }
        #endregion

        #region Data

        public IAddressDoc AddressDoc => _defaultsDoc.LossDefaults.LossAddress;
        /// <summary>
        /// Built by RefreshAddress around AddressDoc; its AddressChanged event is what recomputes
        /// the LossAddressChanged flag.
        /// </summary>
        public AddressItem Address { get; set; }

        #endregion

        #region Model Properties

        public string CatastropheCode
        {
            get => _defaultsDoc.LossDefaults.CatastropheCode;
            set
            {
                _defaultsDoc.LossDefaults.CatastropheCode = value;
                ChangeFlags.ProjDefaults.CatCodeChanged = value != _origDefaultsDoc.LossDefaults.CatastropheCode;
            }
        }

        public CauseOfLoss CauseOfLoss
        {
            get
            {
                string causeOfLossCode = _defaultsDoc.LossDefaults.CauseOfLoss;

                // Resolved only while nothing is cached, by a current-culture, case-insensitive
                // match on Desc, so a stored "hail" finds an item "Hail". If no item matches, the
                // field stays null and the search runs again on the next read.
                if (_causeOfLoss == null && !string.IsNullOrEmpty(causeOfLossCode))
                {
                    _causeOfLoss = CausesOfLoss.FirstOrDefault(item => string.Compare(item.Desc, causeOfLossCode, StringComparison.CurrentCultureIgnoreCase) == 0);
                }

                return _causeOfLoss;
            }
            set
            {
                _causeOfLoss = value;
                // CauseOfLossChanged writes the new Desc into the document and raises the
                // notification; assigning null only clears the cached item and notifies, leaving
                // the stored text untouched.
                CauseOfLossChanged(value);
            }
        }

        public ObservableCollection<CauseOfLoss> CausesOfLoss { get; set; }

        public Core.Sys.XWDateTime DateOfLoss
        {
            get => _defaultsDoc.LossDefaults.DateOfLoss;
            set
            {
                _defaultsDoc.LossDefaults.DateOfLoss = value;
                ChangeFlags.ProjDefaults.DateOfLossChanged = !Equals(_origDefaultsDoc.LossDefaults.DateOfLoss, value);
            }
        }

        public bool IsGlobal => Xm8State.IsAvailable(AvailableEnum.Global);

        public ObservableCollection<TypeOfLossInfo> LossTypes { get; }

        public string OtherCauseText
        {
            get => _defaultsDoc.LossDefaults.CauseOfLossTxt;
            set
            {
                _defaultsDoc.LossDefaults.CauseOfLossTxt = value;
                // Combined with the existing flag because CauseOfLossChanged sets the same flag;
                // restoring only the free text must not hide an earlier change of cause.
                ChangeFlags.ProjDefaults.CauseOfLossChanged = ChangeFlags.ProjDefaults.CauseOfLossChanged || (value != _origDefaultsDoc.LossDefaults.CauseOfLossTxt);
                OnChange(nameof(OtherCauseText));
            }
        }

        public string SelectedTypeOfLossCode
        {
            get => _defaultsDoc.LossDefaults.TypeOfLoss;
            set
            {
                _defaultsDoc.LossDefaults.TypeOfLoss = value;

                // A new type makes the old cause and its free text meaningless, so both are
                // cleared through their setters. The stored cause text in the document is cleared
                // only by the SelectedTypeOfLoss setter.
                OtherCauseText = null;
                CauseOfLoss = null;

                ChangeFlags.ProjDefaults.TypeOfLossChanged = value != _origDefaultsDoc.LossDefaults.TypeOfLoss;
            }
        }

        public TypeOfLossInfo SelectedTypeOfLoss
        {
            get
            {
                if (_typeOfLoss == null)
                {
                    string typeOfLoss = _defaultsDoc.LossDefaults.TypeOfLoss;
                    // Looked up by exact code. The field is assigned before SetLossCausesAsync
                    // runs, so that method's own read of SelectedTypeOfLoss returns the cached
                    // value instead of starting another load.
                    _typeOfLoss = string.IsNullOrEmpty(typeOfLoss) ? null : LossTypes.FirstOrDefault(lossType => lossType.Code == typeOfLoss);
                    _causeOfLoss = null;

                    if (_typeOfLoss != null)
                    {
                        SetLossCausesAsync();
                    }
                }
                return _typeOfLoss;
            }
            set
            {
                // Compared by code, so selecting a different instance with the same code keeps the
                // current cause. A real change clears the stored cause text and the cached cause,
                // but does not write the code; SelectedTypeOfLossCode does that.
                if (_typeOfLoss?.Code != value?.Code)
                {
                    _typeOfLoss = value;
                    _defaultsDoc.LossDefaults.CauseOfLoss = null;
                    CauseOfLoss = null;
                }
            }
        }

        public bool ResequenceOnComplete
        {
            get => SystemDefaultsDoc.ResequenceLineNumbersPrompt;
            set
            {
                SystemDefaultsDoc.ResequenceLineNumbersPrompt = value;
                ChangeFlags.SysDefaults.ResequenceOnCompleteChanged = !(SystemDefaultsDoc.ResequenceLineNumbersPrompt == _origSystemSettingsDoc.ResequenceLineNumbersPrompt);
            }
        }

        public bool ResequenceOnPrint
        {
            get => SystemDefaultsDoc.ResequenceLineNumbersOnPrintPrompt;
            set
            {
                SystemDefaultsDoc.ResequenceLineNumbersOnPrintPrompt = value;
                ChangeFlags.SysDefaults.ResequenceOnPrintChanged = !(SystemDefaultsDoc.ResequenceLineNumbersOnPrintPrompt == _origSystemSettingsDoc.ResequenceLineNumbersOnPrintPrompt);
            }
        }

        public bool ShowTags
        {
            // Inverted like PreserveItemDescription: the document keeps a "turned off" flag.
            get => !_defaultsDoc.TagsTurnedOff;
            set
            {
                _defaultsDoc.TagsTurnedOff = !value;
                ChangeFlags.ProjDefaults.ShowTagsChanged = !(_defaultsDoc.TagsTurnedOff == _origDefaultsDoc.TagsTurnedOff);
            }
        }

        /// <summary>
        /// Replaced by RefreshTags; PerformSave reads the edited tags from whichever instance is
        /// current.
        /// </summary>
        internal TagMaterialPanePresenter TagPresenter { get; set; }

        /// <summary>
        /// Raised by RefreshTags after TagPresenter is replaced, so listeners can rebind to the new
        /// presenter.
        /// </summary>
        internal event Action TagsRefreshed;
        #endregion

        #endregion

        #region Construction and closing

        public ProjectPreferencesModel(MenuItem menuItem)
            : base(menuItem)
        {
            LossTypes = new ObservableCollection<TypeOfLossInfo>();
            CausesOfLoss = new ObservableCollection<CauseOfLoss>();
            _defaultsDoc = Xm8State.ProjDefaults;
            // Copy-constructed snapshots; the tag presenter is built from the snapshot's tags
            // together with the tag change flags.
            _origDefaultsDoc = new ProjDefaultsDoc(_defaultsDoc);
            _origSystemSettingsDoc = new SystemSettingsDoc(Xm8State.SystemSettings);
            TagPresenter = new TagMaterialPanePresenter(new TagMaterialPaneModel(Xm8State, _origDefaultsDoc.Tags, ChangeFlags.ProjDefaults.TagFlags));

            // The states per country are turned into observable collections for the address item.
            // Both maps must exist before RefreshAddress runs, because it passes them to
            // AddressItem.
            Core.Data.Countries.GetCountryInfo(IsGlobal, out var statesMap, out _countryToNameMap);
            _countryToStatesMap = new Dictionary<CountryType, ObservableCollection<StateInfo>>();

            foreach (CountryType countryType in statesMap.Keys)
            {
                var collection = new ObservableCollection<StateInfo>();
                collection.AddRange(statesMap[countryType]);
                _countryToStatesMap.Add(countryType, collection);
            }
            
            RefreshAddress();
            // Taken after RefreshAddress. On a thread without a synchronization context this is
            // null, and RefreshTags then does not raise TagsRefreshed.
            _uiContext = SynchronizationContext.Current;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Detaches the handler RefreshAddress attached, so the wrapper no longer calls back
            // into this model.
            if (Address != null)
            {
                Address.AddressChanged -= OnAddressChanged;
            }
        }
        #endregion

        #region Model
        protected override void PerformSave()
        {
            // System flags are reset only when the save reports success; otherwise they stay set
            // and a later save tries again.
            if (ChangeFlags.SysDefsChanged && Xm8State.SaveSystemSettingsDoc(out var _))
            {
                ChangeFlags.SysDefaults.ResetFlags();
            }

            if (ChangeFlags.ProjDefsChanged)
            {
                // Tags are copied from the presenter into a new TagCollection only when the tag
                // flags report a change; other edits are already in _defaultsDoc.
                if (ChangeFlags.ProjDefaults.TagsChanged)
                {
                    _defaultsDoc.Tags = TagPresenter.GetTagCollection().Aggregate(new TagCollection(), (tags, tag) => { tags.Add(tag); return tags; });
                }
                Xm8State.ProjDefaults = _defaultsDoc;
                ChangeFlags.ProjDefaults.ResetFlags();
            }

            // New snapshots are taken whatever the outcome above, so later comparisons are made
            // against the values just saved.
            _origDefaultsDoc = new ProjDefaultsDoc(_defaultsDoc);
            _origSystemSettingsDoc = new SystemSettingsDoc(Xm8State.SystemSettings);
        }
        
        public override void Refresh()
        {
            // Discards edits by rereading both documents. The snapshot must exist before
            // RefreshTags, because the new presenter is built from _origDefaultsDoc.Tags. Clearing
            // _typeOfLoss makes the next read resolve the type from the reloaded code.
            _defaultsDoc = Xm8State.ProjDefaults;
            _origDefaultsDoc = new ProjDefaultsDoc(_defaultsDoc);
            _origSystemSettingsDoc = new SystemSettingsDoc(Xm8State.SystemSettings);
            RefreshAddress();
            RefreshTags();

            _typeOfLoss = null;
        }

        public void RefreshAddress()
        {
            // The old wrapper is unsubscribed before it is replaced, so a discarded wrapper cannot
            // still raise flag updates.
            if (Address != null)
            {
                Address.AddressChanged -= OnAddressChanged;
            }
            Address = new AddressItem((Ixrerio.Data.Contact.AddressDoc)AddressDoc, Xm8State.Translator.AddressTypeDescToDisplay(AddressDoc.Type), _countryToNameMap, _countryToStatesMap, false);
            // A loss address with no country gets one derived from the current culture's regional
            // format.
            if (AddressDoc.Country == Jalterel.Core.Project.CountryType.Unknown)
            {
                Address.Country = RegionLanguage.GetFormat(Cultures.Current, IsGlobal).Map(languageFormat => RegionLanguage.GetCountryType(languageFormat, IsGlobal));
            }
            Address.AddressChanged += OnAddressChanged;
        }

        private void RefreshTags()
        {
            TagPresenter.Cleanup();
            TagPresenter = new TagMaterialPanePresenter(new TagMaterialPaneModel(Xm8State, _origDefaultsDoc.Tags, ChangeFlags.ProjDefaults.TagFlags));
            TagPresenter.Refresh();
            // Send runs synchronously on the captured context, so TagsRefreshed handlers have
            // finished before RefreshTags returns.
            _uiContext?.Send(x => TagsRefreshed.RunAction(), null);
        }
        #endregion

        #region Event handling
        private void OnAddressChanged(IAddressItem address)
        {
            AddressChanged();
        }

        /// <summary>
        /// Applies a chosen cause to the document. A null cause leaves the document as it is but
        /// still notifies. The flag is combined with |=, so it stays set once any cause differed.
        /// Choosing "Fire" stores "Fire" and, because it is not the Other entry, clears the free
        /// text through OtherCauseText, which raises that property's notification too.
        /// </summary>
        public void CauseOfLossChanged([CanBeNull]CauseOfLoss newCauseOfLoss)
        {
            if (newCauseOfLoss != null)
            {
                string causeOfLossStr = newCauseOfLoss.Desc;
                ChangeFlags.ProjDefaults.CauseOfLossChanged |= causeOfLossStr != _origDefaultsDoc.LossDefaults.CauseOfLoss;

                _defaultsDoc.LossDefaults.CauseOfLoss = causeOfLossStr;

                if (causeOfLossStr != _other)
                {
                    OtherCauseText = string.Empty;
                }
            }

            OnChange(nameof(CauseOfLoss));
        }

        public void AddressChanged()
        {
            // Any non-zero result from Compare counts as a change.
            ChangeFlags.ProjDefaults.LossAddressChanged = _origDefaultsDoc.LossDefaults.LossAddress.Compare(AddressDoc, true, true) != 0;
        }

        /// <summary>
        /// Fills CausesOfLoss for the selected type and calls onComplete once, either immediately
        /// or from the lookup callback. With no type, or no code, the list is simply emptied.
        /// </summary>
        public void SetLossCausesAsync(Action onComplete = null)
        {
            if (SelectedTypeOfLoss == null || string.IsNullOrEmpty(SelectedTypeOfLossCode))
            {
                CausesOfLoss = new ObservableCollection<CauseOfLoss>();
                onComplete?.Invoke();
            }
            else
            {
                if (_allLossCauses.Count == 0 || !_allLossCauses.ContainsKey(SelectedTypeOfLossCode))
                {
                    // The code is captured before the asynchronous lookup, so the cache entry is
                    // keyed by the type that was requested even if the selection changes before
                    // the callback runs.
                    string typeOfLossCode = SelectedTypeOfLossCode;
                    Xm8State.Xm8Tables.ProfileData.GetByCodeAsync(ProfileDataTypes.TypeOfLoss, typeOfLossCode, (result, desc, docBytes) =>
                    {
                        CauseOfLossesDoc lossCausesDoc = new CauseOfLossesDoc();

                        // Missing bytes or a failed load skip caching and fall through to the
                        // empty list at the end of the callback.
                        if (docBytes != null && lossCausesDoc.Load(docBytes, true))
                        {
                            Ixrerio.Data.ProjDoc.CauseOfLossDoc doc;
                            if (lossCausesDoc.GetFirst(out doc))
                            {
                                // Each fetched list begins with Unspecified and Other entries;
                                // every entry from the document follows, with display text from
                                // the translator.
                                var tmp = new CauseOfLoss { Desc = _unspecified, DescToDisplay = _unspecified };
                                var causesOfLoss = new List<CauseOfLoss> { tmp, new CauseOfLoss { Desc = _other, DescToDisplay = _other } };
                                var translator = Xm8State.Translator;

                                // Another lookup for the same code may already have filled the
                                // entry; the first stored list is kept.
                                lock (_allLossCauses)
                                {
                                    // The code captured before the lookup is used here, so the
                                    // list is stored under the code it was loaded for.
                                    if (!_allLossCauses.ContainsKey(typeOfLossCode))
                                    {
                                        var temp = new List<CauseOfLoss>(causesOfLoss);

                                        do
                                        {
                                            string desCode = doc.Desc;
                                            temp.Add(new CauseOfLoss { Desc = desCode, DescToDisplay = translator.TOLCodeToDisplay(desCode, string.Empty) });
                                        } while (lossCausesDoc.GetNext(ref doc));

                                        _allLossCauses[typeOfLossCode] = temp;
                                    }
                                }
                            }

                            // Reads the current selection, not the captured code. If the user
                            // picked another type whose list is not cached yet, this finds nothing
                            // and the empty list below is shown.
                            if (_allLossCauses.TryGetValue(SelectedTypeOfLossCode, out var causeOfLossList))
                            {
                                SetCauseOfLossList(causeOfLossList, CauseOfLoss);
                                onComplete?.Invoke();
                                return;
                            }
                        }

                        SetCauseOfLossList(new List<CauseOfLoss>(), CauseOfLoss);
                        onComplete?.Invoke();
                    });
                }
                else if (_allLossCauses.TryGetValue(SelectedTypeOfLossCode, out var causeOfLossList))
                {
                    SetCauseOfLossList(causeOfLossList, CauseOfLoss);
                    onComplete?.Invoke();
                }
                else
                {
                    SetCauseOfLossList(new List<CauseOfLoss>(), CauseOfLoss);
                    onComplete?.Invoke();
                }
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Copies the causes and makes sure the current choice appears in them. A null current
        /// cause stands for Unspecified. When the choice is missing, it is appended together with
        /// an Other entry. For example, an empty list with no current cause becomes Unspecified
        /// plus Other, and a list lacking "Hail" while "Hail" is selected gains "Hail" and Other.
        /// </summary>
        private void SetCauseOfLossList([NotNull]IEnumerable<CauseOfLoss> causes, [CanBeNull]CauseOfLoss currentCause)
        {
            var lstCauseOfLoss = new List<CauseOfLoss>(causes);
            string unspecified = Jalterel.Core.ResourceStrings.Data.RS.UNSPECIFIED;
            string curCauseDesc = currentCause == null ? unspecified : currentCause.Desc;
            CauseOfLoss cause = lstCauseOfLoss.FirstOrDefault(causeOfLoss => curCauseDesc == causeOfLoss.Desc);

            if (cause == null && curCauseDesc.Length > 0)
            {
                string descToDisplay = currentCause == null ? unspecified : currentCause.DescToDisplay ?? unspecified;
                var causeOfLoss = new CauseOfLoss { Desc = curCauseDesc, DescToDisplay = descToDisplay };
                lstCauseOfLoss.Add(causeOfLoss);
                descToDisplay = Jalterel.Core.ResourceStrings.Data.RS.OTHER;
                causeOfLoss = new CauseOfLoss { Desc = descToDisplay, DescToDisplay = descToDisplay };
                lstCauseOfLoss.Add(causeOfLoss);
            }

            // Ordinal comparison of the display text, so the order is by character code and not
            // culture-aware.
            lstCauseOfLoss.Sort((c1, c2) => string.CompareOrdinal(c1.DescToDisplay, c2.DescToDisplay));

            CausesOfLoss = new ObservableCollection<CauseOfLoss>(lstCauseOfLoss);

            string causeOfLossCode = _defaultsDoc.LossDefaults.CauseOfLoss;

            // The selection is re-resolved from the stored text through the CauseOfLoss setter,
            // which writes the matched Desc back. A stored "hail" matching "Hail" is therefore
            // rewritten as "Hail", and the cause flag is set if that differs from the snapshot.
            CauseOfLoss = string.IsNullOrEmpty(causeOfLossCode) ? null : CausesOfLoss.FirstOrDefault(item => string.Compare(item.Desc, causeOfLossCode, StringComparison.CurrentCultureIgnoreCase) == 0);

            OnChange(nameof(CausesOfLoss));
        }
        #endregion
    }
}
