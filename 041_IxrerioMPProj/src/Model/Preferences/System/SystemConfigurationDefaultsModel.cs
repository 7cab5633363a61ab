/*
 * Presents profile features, application features and two desktop settings, the recycle bin and
 * the alternate help path, for a system preferences page. The longer constructor chains to the
 * shorter one, which sorts the profiles, picks the current one and builds both feature lists. The
 * longer one then replaces the desktop data and records the recycle-bin and help-path baselines
 * used for change flags. ResetEditability enables feature editing only when
 * DebugMode.EditFeatureFlags was set at construction. ProfileFeaturesChanged saves edited features
 * after making sure a FeatureSwitches instance-data entry exists for the profile, and
 * RestoreFeatures reads that entry back, saves it and deletes it. After a successful save the
 * profile list is rebuilt, and PropertyChanged informs bindings of selection and editability
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Data;
using Core.Data.Enums;
using static Core.Data.PreferenceChanges;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences.System {
	public class SystemConfigurationDefaultsModel : IPreferenceModel, IModel, INotifyPropertyChanged {
		public Dictionary<string, int> _profileNameID;
		private SystemConfigDefaultsChangeFlags _changeFlags;

		private JoinedProfileSelectionItem _selectedProfileRecord;

		private IXm8State _xm8State;
		private bool _debugEditFeatureFlags;
		private DesktopPreferenceData _desktopData;

		private RecycleBinDoc _recycleBinDoc;
		private RecycleBinDoc _origRecycleBinDoc;

		private string _origAltHelpPath;

		public SystemConfigurationDefaultsModel(
			bool readOnly,
			[NotNull] IList<JoinedProfileSelectionItem> joinedProfileRecords,
			[NotNull] JoinedProfileSelectionItem currentProfile,
			[NotNull] IXm8State xm8State,
			SystemConfigDefaultsChangeFlags changeFlags,
			[NotNull] DesktopPreferenceData desktopPreferenceData
			)
			: this(readOnly, joinedProfileRecords, currentProfile, xm8State, changeFlags) {
			// Runs after the chained constructor, so InitializeData has already run with the
			// placeholder desktop data created there; this replaces it.
			this._desktopData = desktopPreferenceData;
			_origAltHelpPath = desktopPreferenceData.AlternateHelpPath;
			_recycleBinDoc = desktopPreferenceData.RecycleBinDoc;
			// Baseline for the recycle-bin change flags; it stays null when there is no recycle
			// bin document, and then those flags are never set.
			_origRecycleBinDoc = _recycleBinDoc == null ? null : new RecycleBinDoc(_recycleBinDoc);
		}

		//need to use string empty if record is null, otherwise xaml bindings think they need to pull from
		//the view model and throw an error
		internal string RecycleBinPath {
			get { return _recycleBinDoc != null ? _recycleBinDoc.Path : string.Empty; }
			set {
				// With no recycle bin document, writes are silently ignored.
				if (_recycleBinDoc != null) {
					_recycleBinDoc.Path = value;
					if (_origRecycleBinDoc != null) {
						_changeFlags.RecycleBinPathChanged = value != _origRecycleBinDoc.Path;
					}
				}
			}
		}

		internal bool ShowRecycleSettings {
			get { return null != _recycleBinDoc; }
		}

		internal int RecycleBinNumDays {
			get { return _recycleBinDoc != null ? _recycleBinDoc.NumDays : 0; }
			set {
				if (_recycleBinDoc != null) {
					_recycleBinDoc.NumDays = value;
					if (_origRecycleBinDoc != null) {
						_changeFlags.RecycleBinNumDaysChanged = value != _origRecycleBinDoc.NumDays;
					}
				}
			}
		}

		internal string AlternateHelpPath {
			get { return _desktopData.AlternateHelpPath; }
			set {
				_desktopData.AlternateHelpPath = value;
				// Compares against the path captured by the longer constructor. Through the
				// shorter constructor the baseline is null, so any non-null value sets the flag.
				_changeFlags.AltHelpPathChanged = value != _origAltHelpPath;
			}
		}

		internal IXm8State Xm8State { get { return _xm8State; } }

		/// <summary>
		/// Restores features of this profile record to the features that were originally set when the profile was created.
		/// </summary>
		///<returns>
		/// True if the features were restored, false otherwise
		///</returns>
		/// <remarks>Caller must give warning to user about restoring features to defaults</remarks>
		internal bool RestoreFeatures() {
			// AllowRestoreFeatures is true only when editing is allowed and a FeatureSwitches
			// entry exists for the selected profile's code.
			if (AllowRestoreFeatures)
			{
				string value;
				IInstanceData instanceData = _xm8State.CoreTables.InstanceData;

				XactDoc doc;
				// The stored document is cloned into a fresh ProfileDoc, and its Features are what
				// get saved back to the profile.
				if (instanceData.Get(InstanceDataType.FeatureSwitches, SelectedProfile.Record.Profile.Code, out value, out doc)) {
					var profile = new ProfileDoc();
					profile.CloneReferenceFrom(doc);
					bool featuresChanged;
					if (SaveFeatures(profile.Features, out featuresChanged)) {
						// The entry is deleted only after the save succeeds, so a failed save
						// leaves it available for another attempt. Once it is gone,
						// ResetEditability turns AllowRestoreFeatures off.
						_xm8State.CoreTables.InstanceData.Delete(InstanceDataType.FeatureSwitches, SelectedProfile.Record.Profile.Code);
						BuildProfileFeatures();
						ResetEditability();
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// On success the profile row is updated and cached features are cleared. When editing is
		/// not allowed or the update fails, the record's original Features object is put back, so
		/// the in-memory profile is left as before.
		/// </summary>
		private bool SaveFeatures(FeaturesDoc doc, out bool featuresChanged) {
			ProfileRecord rec = SelectedProfile.Record.Profile;
			FeaturesDoc orig = rec.ProfileDoc.Features;
			if (AllowEditFeatures) {
				rec.ProfileDoc.Features = doc;
				if (_xm8State.CoreTables.Profile.Update(rec.ID, rec)) {
					featuresChanged = true;
					_xm8State.ClearFeatures();
					return true;
				}
			}
			rec.ProfileDoc.Features = orig;
			featuresChanged = false;
			return false;
		}

		private static HashSet<Feature> FeaturesToHashSet(FeaturesDoc doc) {
			return new HashSet<Feature>(doc.GetAllFeatures());
		}

		/// <summary>
		/// Returns true with featuresChanged false when nothing differs. The comparison is between
		/// sets, so order and duplicates are ignored. When editing is not allowed the check is
		/// skipped, and SaveFeatures then returns false.
		/// </summary>
		internal bool ProfileFeaturesChanged(FeaturesDoc features, out bool featuresChanged) {
			ProfileRecord rec = SelectedProfile.Record.Profile;
			IInstanceData instanceData = _xm8State.CoreTables.InstanceData;

			if (AllowEditFeatures) {
				if (FeaturesToHashSet(features).SetEquals(FeaturesToHashSet(rec.ProfileDoc.Features))) {
					//No changes, pass back feature changed as false, return true
					featuresChanged = false;
					return true;
				}
			}

			//check if exists
			bool hasInst = instanceData.Exists(InstanceDataType.FeatureSwitches, rec.Code);
			//if not exists, set flag of default features
			if (!hasInst) {
				// The entry is added while rec.ProfileDoc still holds the pre-edit features,
				// before SaveFeatures replaces them. An existing entry is never overwritten, so
				// repeated edits keep the first recorded state for RestoreFeatures.
				string nowAsDb = XWDateTime.ToDb(new XWDateTime(true));
				hasInst = instanceData.Add(InstanceDataType.FeatureSwitches, rec.Code, nowAsDb, rec.ProfileDoc);
			}


			bool ret = false;
			featuresChanged = false;
			//save features to the profile
			if (hasInst) {
				ret = SaveFeatures(features, out featuresChanged);
			}

			// Runs even when saving fails, so AllowRestoreFeatures reflects an entry that may have
			// just been added.
			ResetEditability();

			//set current features
			if (ret) {
				BuildProfileFeatures();
				return true;
			}
			return false;
		}

		public SystemConfigurationDefaultsModel(
			bool readOnly,
			[NotNull] IList<JoinedProfileSelectionItem> joinedProfileRecords,
			[NotNull] JoinedProfileSelectionItem currentProfile,
			[NotNull] IXm8State xm8State,
			SystemConfigDefaultsChangeFlags changeFlags
			) {
			ReadOnly = readOnly;
			_changeFlags = changeFlags;

			var temp = new List<JoinedProfileSelectionItem>(joinedProfileRecords);
			// Orders the profiles by DisplayName with string.CompareTo, which is
			// culture-sensitive.
			temp.Sort(
				delegate(JoinedProfileSelectionItem rec1, JoinedProfileSelectionItem rec2) {
					return rec1.DisplayName.CompareTo(rec2.DisplayName);
				});
			AvailableProfileRecords = new ObservableCollection<JoinedProfileSelectionItem>(temp);
			// With no current profile, the first sorted entry is used; an empty list then throws
			// ArgumentOutOfRangeException.
			_selectedProfileRecord = currentProfile ?? AvailableProfileRecords[0];
			_debugEditFeatureFlags = DebugMode.EditFeatureFlags;
			// Nothing before this point sets _desktopData, so a new instance is always created
			// here; the longer constructor overwrites it afterwards.
			if (_desktopData == null) {
				_desktopData = new DesktopPreferenceData();
			}


			//do this last
			_xm8State = xm8State;
			// Must follow the _xm8State assignment, because building the feature lists uses its
			// Translator, CoreTables and availability checks.
			InitializeData();
		}

		/// <summary>
		/// Initialize the view state from the view model
		/// </summary>
		private void InitializeData() {
			ProfileFeatures = new ObservableCollection<string>();

			ApplicationFeatures = new ObservableCollection<string>();

			BuildProfileFeatures();
			BuildApplicationFeatures();
		}

		/// <summary>
		/// Builds the current profile features from the given profile record
		/// </summary>
		private void BuildProfileFeatures() {
			// Any missing link from selection down to Features just leaves the profile list empty.
			JoinedProfileRecord rec = _selectedProfileRecord == null ? null : _selectedProfileRecord.Record;

			ProfileFeatures.Clear();

			if (rec != null && rec.Profile != null && rec.Profile.ProfileDoc != null && rec.Profile.ProfileDoc.Features != null)
			{
				var translator = _xm8State.Translator;

				Feature[] features = rec.Profile.ProfileDoc.Features.GetAllFeatures();
				var featuresSorted = new List<string>(features.Length);
				// Several features that map to the same translated short description appear only
				// once, and the result is sorted with the default string comparer.
				foreach (Feature feature in rec.Profile.ProfileDoc.Features.GetAllFeatures()) {
					string shortFeatureDesc = Features.FeatureToShortDesc(feature);
					shortFeatureDesc = translator.MiscStrToDisplay(shortFeatureDesc);
					if (!featuresSorted.Contains(shortFeatureDesc)) {
						featuresSorted.Add(shortFeatureDesc);
					}
				}
				featuresSorted.Sort();
				foreach (string s in featuresSorted) {
					ProfileFeatures.Add(s);
				}
			}
			// Editability depends on the selected profile's FeatureSwitches entry, so it is
			// recomputed after every rebuild.
			ResetEditability();
		}

		/// <summary>
		/// Builds the application features
		/// </summary>
		private void BuildApplicationFeatures() {
			ApplicationFeatures.Clear();
			// Captured before the asynchronous call and used inside the callback.
			bool valsAvailable = _xm8State.IsAvailable(AvailableEnum.ValuationModules);

			// The callback may run after this method returns, so it clears the list again and
			// fills it only with its own result. Names ending in "Valuation" are skipped unless
			// valuation modules are available.
			_xm8State.CoreTables.GetCDKeyFeaturesAsync(delegate(IList<string> appFeatures) {
				{
					ApplicationFeatures.Clear();
					var translator = _xm8State.Translator;
					int count = appFeatures.Count;
					for (int i = 0; i < count; ++i) {
						string application = appFeatures[i];
						if (valsAvailable || !application.EndsWith("Valuation")) {
							application = translator.MiscStrToDisplay(application);
							ApplicationFeatures.Add(application);
						}
					}
				};
			}
				);
		}

		/// <summary>
		/// Resets the control enabled/disabled properties
		/// </summary>
		internal void ResetEditability() {
			// To enable editing/restoring by client side for debug purpose
			bool debugEditingAllowed = false;
			bool debugRestoringAllowed = false;

			if ( _debugEditFeatureFlags )
			{
				JoinedProfileRecord rec = _selectedProfileRecord.Record;
				debugEditingAllowed = true;
				// A profile record without a Profile is checked under the empty code.
				if (_xm8State.CoreTables.InstanceData.Exists(InstanceDataType.FeatureSwitches, rec.Profile == null ? string.Empty : rec.Profile.Code))
				{
					debugRestoringAllowed = true;
				}
			}
			AllowEditFeatures = debugEditingAllowed;
			// Restoring requires editing to be allowed as well, e.g. debug on with no stored entry
			// gives edit true and restore false.
			AllowRestoreFeatures = debugEditingAllowed && debugRestoringAllowed;
		}

		public object ChangeFlags { get { return _changeFlags; } }

		public bool ReadOnly { get; private set; }

		/// <summary>
		/// Gets the collection of features belonging to the current profile record.  Does not include the application
		/// features.
		/// </summary>
		public ObservableCollection<string> ProfileFeatures { get; private set; }

		/// <summary>
		/// Gets the collection of application features that are available.
		/// </summary>
		public ObservableCollection<string> ApplicationFeatures { get; private set; }

		private bool _allowEdit;

		internal bool AllowEditFeatures {
			get { return _allowEdit; }
			set {
				if (_allowEdit != value) {
					_allowEdit = value;
					OnChange("AllowEditFeatures");
				}
			}
		}

		private bool _allowRestore;

		internal bool AllowRestoreFeatures {
			get { return _allowRestore; }
			set {
				if (_allowRestore != value) {
					_allowRestore = value;
					OnChange("AllowEditFeatures");
				}
			}
		}

		/// <summary>
		/// Gets the list of available profile records.
		/// </summary>
		public ObservableCollection<JoinedProfileSelectionItem> AvailableProfileRecords { get; private set; }

		/// <summary>
		/// Gets or sets the currently selected profile record.
		/// </summary>
		public JoinedProfileSelectionItem SelectedProfile {
			get { return _selectedProfileRecord; }
			// No equality check: every assignment rebuilds the feature list and notifies bindings.
			// ProfileCode and ProfileExpirationDate are raised because both are derived from the
			// selection.
			set {
				_selectedProfileRecord = value;
				BuildProfileFeatures();
				OnChange("SelectedProfile");
				OnChange("ProfileCode");
				OnChange("ProfileExpirationDate");
			}
		}

		public string ProfileExpirationDate {
			get {
				// Returns an empty string when any link is missing or there is no expiration date.
				if (_selectedProfileRecord != null && _selectedProfileRecord.Record != null && _selectedProfileRecord.Record.InstalledProfile != null) {
					XWDateTime expDate = _selectedProfileRecord.Record.InstalledProfile.ExpirationDate;
					if (null != expDate) {
						return expDate.ToShortDateString();
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Application name
		/// </summary>
		public string ProfileApplication {
			get { return ApplicationData.GetApplicationForDisplay(); }
		}

		/// <summary>
		/// Profile code
		/// </summary>
		public string ProfileCode {
			// Unlike ProfileExpirationDate, this has no null checks, so it requires a selected
			// profile whose Record and Profile are set.
			get { return _selectedProfileRecord.Record.Profile.Code; }
		}

		#region Implementation of INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		private void OnChange(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
