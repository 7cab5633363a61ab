/*
 * Backs the general preferences page. It covers the ECS download URL selection and list, which
 * apply only to SolveLio companies, as well as the project-list name column, the autosave
 * interval, image compression and a signature capture presenter. Each setter raises a flag in
 * ChangeFlags only when the value actually changes. PerformSave, which the base class calls when
 * any flag is set, writes only the flagged groups and clears a flag once its write goes through.
 * ECS data is loaded asynchronously on the dispatcher, and the loaded values are kept as originals
 * so edits can be compared against them. The _noEcsUrl entry can be selected but is never stored
 * in the saved list.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Core.Data.Res;
using Core.MP.ExtensionMethods;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Data.Preferences.General;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Menu.Preferences.Sketch;
using System.Diagnostics;
using System.Linq;
using CompanyTypeEnum = Core.Data.CompanyTypeEnum;

namespace Ixrerio.MP.ControlCenter.Model.Preferences
{
    public class GeneralPreferencesModel: PreferencesModelBase<GeneralPreferencesChanged>
    {
        // record these values at the time when the model is constructed (or refreshed) so that we
        // can see if they change while editing.
        private List<string> _origEcsUrls;
        /// <summary>
        /// This holds the selected URL as loaded or as last saved successfully. The EcsUrl setter
        /// compares against it.
        /// </summary>
        private string _origEcsUrl = "";
        private string _currEcsUrl = "";
        /// <summary>
        /// ValidateNewEcsUrl sets this, and AddNewEcsUrl refuses while it is set, so validation
        /// must run before each add.
        /// </summary>
        private bool _hasEcsError;

        private const string PROJECT_RECYCLE = "ProjRecycle";
        private readonly string _noEcsUrl = RS.GTNONELT;
        /// <summary>
        /// This captures the dispatcher of the thread that constructs the model. RefreshEcsSettings
        /// queues its work there.
        /// </summary>
        private readonly Dispatcher _uiThread = Dispatcher.CurrentDispatcher;

        private UserOptionsDoc _userOptions;

        internal ICoreTables CoreTables    => ((ICoreState)Xm8State).CoreTables;
        internal IGlobalData GlobalData    => ((ICoreState)Xm8State).CoreTables.GlobalData;
        internal IInstanceData InstanceData => ((ICoreState)Xm8State).CoreTables.InstanceData;

        internal SignatureCaptureMaterialPresenter SignaturePresenter { get; }

        internal bool EcsIsEditable { get; }
        public string EcsUrl
        {
            get => _currEcsUrl;
            set
            {

                // can only select from existing urls
                if (!EcsUrls.Contains(value) && !_noEcsUrl.Equals(value))
                    return;
                
                _currEcsUrl = value;
                ChangeFlags.EcsSettings.EcsUrlChanged = !_origEcsUrl.Equals(value);
            }
        }

        public ObservableCollection<string> EcsUrls { get; }
        public string NewEcsUrl { get; set; }

        internal bool IsSolveLio { get; }

        internal ProjectListNameColumn NameColumn
        {
            get => (ProjectListNameColumn)Xm8State.UserLastUsed.ProjectListNameColumn;
            set
            {
                // The old value is read before the write. The new value is always written, but the
                // flag is raised only when it differs.
                var currentColumnDisplay = (ProjectListNameColumn)Xm8State.UserLastUsed.ProjectListNameColumn;
                Xm8State.UserLastUsed.ProjectListNameColumn = (int)value;
                if (value == currentColumnDisplay) return;
                
                ChangeFlags.UserPrefs.ProjectColumnSelectionChanged = true;
                
            }
        }

        public int AutosaveInterval
        {
            get => _userOptions.AutosaveInterval;
            set
            {
                // Any int is accepted here; no range is enforced in this setter.
                if (value == _userOptions.AutosaveInterval) return;
                _userOptions.AutosaveInterval = value;
                ChangeFlags.UserPrefs.UserOptionsChanged = true;
            }
        }
        
        internal bool DoubleImageCompression
        {
            // Any ImageQuality other than "doubleCompression" reads as false, and setting false
            // writes "singleCompression".
            get => _userOptions.ImageQuality == "doubleCompression";
            set
            {
                if (value == DoubleImageCompression)
                    return;

                _userOptions.ImageQuality = value ? "doubleCompression" : "singleCompression";

                ChangeFlags.UserPrefs.UserOptionsChanged = true;
            }
        }

        public GeneralPreferencesModel(MenuItem menuItem) : base(menuItem)
        {
            _userOptions = UserOptions.GetFromXm8State(Xm8State);
            
            EcsIsEditable = IsAvail(AvailableEnum.SupervisorJustCreated 
                                  | AvailableEnum.ClaimsRep 
                                  | AvailableEnum.Supervisor);
            EcsUrls = new ObservableCollection<string>();
            
            IsSolveLio = Xm8State.CompanyType == CompanyTypeEnum.SolveLio;
            // Does nothing unless the company type is SolveLio, so EcsUrls stays empty otherwise.
            RefreshEcsSettings();

            SignaturePresenter = new SignatureCaptureMaterialPresenter(new SignatureCaptureMaterialModel(Xm8State));
        }
        
        private void RefreshEcsSettings()
        {
            if (!IsSolveLio)
                return;

            // BeginInvoke only queues the work, so EcsUrls and _origEcsUrls are not yet filled
            // when the constructor or Refresh returns. _origEcsUrls stays null until the queued
            // action runs.
            _uiThread.BeginInvoke(new System.Action(() =>
            {
                // The current selection is kept so it can be reapplied through the setter after
                // the list is reloaded.
                var curr = EcsUrl;

                EcsUrls.Clear();
                System.String desc = null;
                XactDoc doc = null;
                
                if (InstanceData.Get(InstanceDataType.EcsDownload, "", out desc, out doc) && desc != null)
                    _currEcsUrl = _origEcsUrl = desc;

                if (InstanceData.Get(InstanceDataType.EcsDownloadList, "", out desc, out doc) && doc != null)
                {
                    var validList = new List<string>();
                    var d = new SimpleItemsDoc();
                    d.CloneReferenceFrom(doc);
                    foreach (SimpleItemDoc item in d)
                    {
                        // IsValidUrl accepts empty names, so blank entries survive the load.
                        if (IsValidUrl(item.ItemName))
                            validList.Add(item.ItemName);
                    }

                    validList.Sort();
                    EcsUrls.AddRange(validList);
                }

                _origEcsUrls = new List<string>(EcsUrls);
                EcsUrl = curr;
            }));
        }

        public void AddNewEcsUrl()
        {
            if (_hasEcsError)
                return;

            // There is no duplicate check here; the only guard is the result of the last
            // ValidateNewEcsUrl call.
            EcsUrls.Add(NewEcsUrl);
            ChangeFlags.EcsSettings.EcsUrlListAddedTo = true;
        }

        private byte[] GetBytesFromEcsUrls()
        {
            var doc = new SimpleItemsDoc();
            // The none entry is dropped, each entry is trimmed, and entries that fail IsValidUrl
            // are skipped. Empty strings pass IsValidUrl and are kept.
            foreach (var item in EcsUrls.Where(item => !_noEcsUrl.Equals(item)).Select(item => item.Trim()))
            {
                if (IsValidUrl(item))
                    doc.Add(new SimpleItemDoc{ItemName = item});
            }

            byte[] newBuffer;
            doc.Save(out newBuffer, true);
            return newBuffer;
        }

        private bool IsAvail(AvailableEnum avail)
        {
            return Xm8State.IsAvailable(avail);
        }

        private static bool IsValidUrl(string trimmed)
        {
            // Null or empty counts as valid. Anything else must parse with UrlHelper.TryParse.
            return Xm8StringExtensions.IsNullOrEmpty(trimmed) || UrlHelper.TryParse(trimmed, out var _);
        }

        private bool ListIsDifferentFromOrig()
        {
            // This sorts _origEcsUrls in place. For example, originals [b, a] and current [a, b]
            // have equal counts, both sort to [a, b], and the result is false.
            if (_origEcsUrls.Count != EcsUrls.Count) return true;

            _origEcsUrls.Sort();
            var currUrls = new List<string>(EcsUrls);
            currUrls.Sort();

            return _origEcsUrls.Where((t, i) => t != currUrls[i]).Any();
        }

        public void RemoveEcsUrl()
        {
            // The none entry can never be removed, and text not in the list does nothing.
            if (!EcsUrls.Contains(NewEcsUrl) || _noEcsUrl.Equals(NewEcsUrl))
                return;

            EcsUrls.Remove(NewEcsUrl);
            ChangeFlags.EcsSettings.EcsUrlListRemovedFrom = true;
        }

        public void OpenProjRecycleFolder()
        {
            var projRecyleFolder = System.IO.Path.Combine(Paths.DataXM8Path, PROJECT_RECYCLE);
            if (System.IO.Directory.Exists(projRecyleFolder))
                Process.Start(projRecyleFolder);
        }

        private void SaveEcsSettings()
        {
            if (!ChangeFlags.EcsSettingsChanged)
                return;
            
            var ecsSettings = ChangeFlags.EcsSettings;

            // The flag is cleared and the original updated only when AddOrUpdate returns true;
            // otherwise the change stays pending for the next save.
            if (ecsSettings.EcsUrlChanged && InstanceData.AddOrUpdate(null, InstanceDataType.EcsDownload, "", EcsUrl, null))
            {
                ecsSettings.EcsUrlChanged = false;
                _origEcsUrl = _currEcsUrl;
            }

            if (!ecsSettings.EcsUrlListChanged) return;

            // When adds and removes both happened, or neither did, the contents are compared so
            // that adding x and then removing x skips the write. When only one kind of edit
            // happened, the save always proceeds.
            if (ecsSettings.EcsUrlListAddedTo == ecsSettings.EcsUrlListRemovedFrom && !ListIsDifferentFromOrig()) 
                return;
            
            var doc = new SimpleItemsDoc();
            // Loading from GetBytesFromEcsUrls applies its filtering, so the stored list omits the
            // none entry and untrimmed or invalid text.
            doc.Load(GetBytesFromEcsUrls(), true);

            if (!InstanceData.AddOrUpdate(null, InstanceDataType.EcsDownloadList, "", null, doc)) return;
            
            ecsSettings.EcsUrlListChanged = false;
            _origEcsUrls = new List<string>(EcsUrls);
        }

        public string ValidateNewEcsUrl()
        {
            // The none entry is accepted as is. Any other text must be non-empty and valid; an
            // empty string returns RS.URL_IS_INVALID and blocks AddNewEcsUrl.
            var s = _noEcsUrl.Equals(NewEcsUrl) ? "" : 
                !NewEcsUrl.IsNullOrEmpty() && IsValidUrl(NewEcsUrl) ? "" : RS.URL_IS_INVALID;
            _hasEcsError = !s.IsNullOrEmpty();
            return s;
        }

        public override void Refresh()
        {
            SignaturePresenter.Refresh();
            // This reloads EcsUrls from stored data, replacing unsaved list edits. The base class
            // registers SaveChanges as the menu item's save-before-refresh action.
            RefreshEcsSettings();
        }

        protected override void PerformSave()
        {
            SaveEcsSettings();

            // User-preference changes are written only when Xm8State is this concrete Xm8State
            // type; otherwise their flags stay set.
            if (Xm8State is Ixrerio.Interface.ITables.Xm8State xm8State)
            {
                if (ChangeFlags.UserPrefs.ProjectColumnSelectionChanged)
                {
                    string fileName;
                    // The column flag is cleared only when the last-used document saves
                    // successfully. The returned file name is not used.
                    if (xm8State.SaveUserLastUsedDoc(out fileName))
                        ChangeFlags.UserPrefs.ProjectColumnSelectionChanged = false;
                }

                if (ChangeFlags.UserPrefs.UserOptionsChanged)
                {
                    // The flag is cleared right after this call, and the call's outcome is not
                    // checked.
                    UserOptions.SaveUserOptions(Xm8State, _userOptions);
                    ChangeFlags.UserPrefs.UserOptionsChanged = false;
                }
                
            }
        }
    }
}
