/*
 * Edits whether sketch construction defaults come from the profile, using the given
 * project-defaults doc. Several visibility flags are derived from the selected user set and that
 * setting, and a shared change flag is raised when the setting is toggled.
 */
using static Core.Data.PreferenceChanges;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences.Sketch
{
	public class SketchConstructionModel : IPreferenceModel
	{
		private readonly ProjDefaultsDoc _profileDefaults;

		public SketchConstructionModel(IXm8State state, bool readOnly, ProjDefaultsDoc profileDefaults, SettingsUserSet selectedUser, ProjectDefaultsChangeFlags changeFlags)
		{
			ChangeFlags = changeFlags;
			_profileDefaults = profileDefaults;
			ReadOnly = readOnly;
			Xm8State = state;
			// Writes the doc's own value back, so no flag is raised. The setter reads the doc, so
			// a null profileDefaults throws here.
			ProfileDefined = null == _profileDefaults || _profileDefaults.IsProfileDefinedConstructionDefaults;

			SelectedUser = selectedUser;
		}

		public bool ReadOnly { get; private set; }

		public ProjectDefaultsChangeFlags ChangeFlags { get; private set; }

		internal IXm8State Xm8State { get; private set; }

		public bool ProfileDefined
		{
			get { return _profileDefaults.IsProfileDefinedConstructionDefaults; }
			set
			{
				// Only ever sets the flag true; toggling back to the original value leaves it set.
				if (null != ChangeFlags && _profileDefaults.IsProfileDefinedConstructionDefaults != value)
					ChangeFlags.SketchConstructionUseProfileDefinedChanged = true;
				_profileDefaults.IsProfileDefinedConstructionDefaults = value;
			}
		}

		public SettingsUserSet SelectedUser { get; private set; }

		/// <summary>
		/// True for new users or company defaults when profile-defined, or for all defaults when
		/// not profile-defined.
		/// </summary>
		public bool RegionDocVisible
		{
			get
			{
				return ((SelectedUser == SettingsUserSet.NewUsers || SelectedUser == SettingsUserSet.CompanyDefaults) 
							&& ProfileDefined) || 
						((SelectedUser == SettingsUserSet.AllDefaults) 
							&& !ProfileDefined);
			}
		}

		public bool NewUsers
		{
			get { return (SelectedUser == SettingsUserSet.NewUsers); }
		}

		/// <summary>
		/// True for every user set except AllDefaults.
		/// </summary>
		public bool IsSystem
		{
			get { return (SettingsUserSet.AllDefaults != SelectedUser); }
		}

		public bool RadioButtonVisible
		{
			get { return !(SelectedUser == SettingsUserSet.AllDefaults); }
		}
		
		public bool DefinedByProfile
		{
			get { return (SelectedUser == SettingsUserSet.AllDefaults) && ProfileDefined; }
		}
	}
}
