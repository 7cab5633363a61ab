/*
 * Holds the enabled and visible state of the search home screen's entry points and reports changes
 * by property name through the PropertyChanged callback. Most Enabled getters combine a stored
 * flag with the read-only state, so one change to IsReadOnly alters what several properties
 * return. For that reason its setter announces every dependent name, not just its own. Visibility
 * flags other than PLVisible and ContentsLinksVisible are fixed at true and never raise
 * notifications.
 */
using System;
using Core.Busi;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Defines a model for the Search home screen control.
	/// </summary>
	public class SearchPadHomeModel : IModel
	{
		/// <summary>
		/// These strings are the names sent to PropertyChanged; each must match the public property
		/// it stands for, or listeners keyed on the name miss the update.
		/// </summary>
		private readonly string PARAM_NAME_IS_READ_ONLY = "IsReadOnly";
		private readonly string PARAM_NAME_PL_ENABLED = "PLEnabled";
		private readonly string PARAM_NAME_DIV_ENABLED = "DivEnabled";
		private readonly string PARAM_NAME_REF_ENABLED = "RefEnabled";
		private readonly string PARAM_NAME_SIM_ENABLED = "SimEnabled";
		private readonly string PARAM_NAME_REL_ENABLED = "RelEnabled";
		private readonly string PARAM_NAME_CONTENTS_ENABLED = "ContentsEnabled";
		private readonly string PARAM_NAME_MISC_ENABLED = "MiscEnabled";
		private readonly string PARAM_NAME_LANNERA_ENABLED = "LANNERAEnabled";

		/// <summary>
		/// Public field rather than an event; OnChange copies it to a local before the null check
		/// and the call.
		/// </summary>
		public Action<string> PropertyChanged;

		private bool _isReadOnly;
		private bool _plEnabled;
		private bool _simEnabled;
		private bool _relEnabled;

		/// <summary>
		/// Initializes a new instance of the <see cref="SearchPadHomeModel"/> class.
		/// </summary>
		public SearchPadHomeModel(bool contentsLinksVisible)
		{
			// PLEnabled moves _plEnabled from false to true and calls OnChange, but
			// PropertyChanged is still null during construction, so no handler runs.
			ContentsLinksVisible = contentsLinksVisible;
			PLEnabled = true;
			PLVisible = true;
		}

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			set
			{
				// Example: going from false to true makes PLEnabled, SimEnabled and RelEnabled
				// false whatever their stored flags, and the Div, Ref, Contents, Misc and LANNERA
				// getters follow directly, so all nine names are raised. Only names are sent, so
				// listeners must re-read the values.
				if (_isReadOnly != value)
				{
					_isReadOnly = value;
					OnChange(PARAM_NAME_IS_READ_ONLY);
					OnChange(PARAM_NAME_PL_ENABLED);
					OnChange(PARAM_NAME_DIV_ENABLED);
					OnChange(PARAM_NAME_REF_ENABLED);
					OnChange(PARAM_NAME_SIM_ENABLED);
					OnChange(PARAM_NAME_REL_ENABLED);
					OnChange(PARAM_NAME_CONTENTS_ENABLED);
					OnChange(PARAM_NAME_MISC_ENABLED);
					OnChange(PARAM_NAME_LANNERA_ENABLED);
				}
			}
		}

		public bool PLEnabled
		{
			// The stored flag survives read-only mode: with _plEnabled true and IsReadOnly true
			// this returns false, and clearing IsReadOnly makes it true again without touching
			// _plEnabled.
			get { return _plEnabled && !IsReadOnly; }
			set
			{
				if (_plEnabled != value)
				{
					_plEnabled = value;
					OnChange(PARAM_NAME_PL_ENABLED);
				}
			}
		}

		public bool DivEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool RefEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool SimEnabled
		{
			get { return _simEnabled && !IsReadOnly; }
			// Internal setter, so only this assembly changes it; the flag starts false, so
			// SimEnabled reads false until it is set.
			internal set
			{
				if (_simEnabled != value)
				{
					_simEnabled = value;
					OnChange(PARAM_NAME_SIM_ENABLED);
				}
			}
		}

		public bool RelEnabled
		{
			get { return _relEnabled && !IsReadOnly; }
			internal set
			{
				if (_relEnabled != value)
				{
					_relEnabled = value;
					OnChange(PARAM_NAME_REL_ENABLED);
				}
			}
		}

		public bool ContentsEnabled
		{
			get { return !IsReadOnly; }
		}

		public MILSearchManager.MILSearchMode SearchMode { get; set; }

		public string LocalMILDate { get; set; }

		public bool MiscEnabled
		{
			get { return !IsReadOnly; }
		}

		public bool PLVisible { get; set; }

		public bool DivVisible
		{
			get { return true; }
		}

		public bool RefVisible
		{
			get { return true; }
		}

		public bool SimVisible
		{
			get { return true; }
		}

		public bool RelVisible
		{
			get { return true; }
		}

		public bool ContentsLinksVisible { get; private set; }

		public bool MiscVisible
		{
			get { return true; }
		}

		public bool LANNERAEnabled
		{
			get { return !IsReadOnly; }
		}

		/// <summary>
		/// Handlers get the property name only, never the new value.
		/// </summary>
		private void OnChange(string property)
		{
			Action<string> handler = PropertyChanged;
			if (handler != null)
			{
				handler(property);
			}
		}
	}
}
