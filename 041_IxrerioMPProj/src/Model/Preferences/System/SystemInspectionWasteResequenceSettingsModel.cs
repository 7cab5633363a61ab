using static Core.Data.PreferenceChanges;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Model.Preferences.System
{
	/// <summary>
	/// Model (ViewModel) for Inspection page in System Administration node. To be used to bind to the Inspection page along with
	/// its respecitve UC.
	/// </summary>
	public class SystemInspectionWasteResequenceSettingsModel : IPreferenceModel
	{
		/// <summary>
		/// Live settings edited by the page; the copy below holds the original values used for
		/// change detection.
		/// </summary>
		private SystemSettingsDoc _systemSettings;
		private SystemSettingsDoc _origSystemSettings;
		private WasteResequenceSettingsChangeFlags _changeFlags;

		/// <summary>
		/// Ctor for SystemInspectionWasteResequenceSettingsModel.
		/// </summary>
		/// <param name="readOnly"> Indicates whether the model and its properties will be read-only. </param>
		/// <param name="systemSettings"> System settings document </param>
		/// <param name="changeFlags"> Change flags.</param>
		public SystemInspectionWasteResequenceSettingsModel(bool readOnly, SystemSettingsDoc systemSettings, WasteResequenceSettingsChangeFlags changeFlags)
		{
			ReadOnly = readOnly;
			_systemSettings = systemSettings;
			_origSystemSettings = new SystemSettingsDoc(systemSettings);
			_changeFlags = changeFlags;
		}

		/// <summary>
		/// Returns the WasteResequenceSettingsChangeFlags as ChangeFlags object for the IPreferenceModel interface
		/// </summary>
		public object ChangeFlags { get { return _changeFlags; } }

		/// <summary>
		/// Indicates whether the SystemInspectionWasteResequenceSettingsModel and its properties will be read-only
		/// </summary>
		public bool ReadOnly { get; private set; }

		/// <summary>
		/// Gets and sets resequence on estimate complete flag
		/// </summary>
		public bool ResequenceOnComplete
		{
			get
			{
				return _systemSettings.ResequenceLineNumbersPrompt;
			}
			set
			{
				_systemSettings.ResequenceLineNumbersPrompt = value;
				// The flag is true only while the value differs from the original, so toggling the
				// setting back clears it.
				_changeFlags.ResequenceOnCompleteChanged = (value != _origSystemSettings.ResequenceLineNumbersPrompt);
			}
		}

		/// <summary>
		/// Indicates the desired behavior when user wants to renumber card waste estimate before printing
		/// </summary>
		public bool ResequenceOnPrint
		{
			get
			{
				return _systemSettings.ResequenceLineNumbersOnPrintPrompt;
			}
			set
			{
				_systemSettings.ResequenceLineNumbersOnPrintPrompt = value;
				// Same rule as ResequenceOnComplete, tracked with its own flag.
				_changeFlags.ResequenceOnPrintChanged = (value != _origSystemSettings.ResequenceLineNumbersOnPrintPrompt);
			}
		}
	}
}
