using Sketch.Data.Res;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using static Core.Data.PreferenceChanges;
using Sketch.Interface;
using Core.Sys.NoRes;

namespace Sketch.MP.Settings.Model
{	
	/// <summary>
	/// Model for the "Reports" preference page that allows:
	///  - Report base and measurement font sizes
	///  - Report orientation
	/// </summary>
	public class SketchReportsModel : SketchOptionsCtrlModel
	{
		/// <summary>
		/// Holds all related user prefs
		/// </summary>
		private UserPreferences _userPreferences;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="userPreferences"> Sketch portion of the user preferences to use</param>
		public SketchReportsModel(UserPreferences userPreferences, SketchGeneralReportsChangeFlags changeFlags, bool isMetric, bool allowRoundToFoot )
		{
			_userPreferences = userPreferences;
			ChangeFlags = changeFlags;	
			UseMetric = isMetric;
			AllowRoundToFoot = allowRoundToFoot;
			// Bounds are fixed at construction and have no public setter, so both font sizes share
			// the range 6 to 48.
			SetBounds();
		}

		/// <summary>
		/// Sets the fonts sizes, both max and min
		/// </summary>
		private void SetBounds()
		{
		    //Set the fontsize bounds
		    MaxReportBaseFont	= 48;
		    MaxReportMsrFont	= 48;
		    MinReportBaseFont	= 6;
		    MinReportMsrFont	= 6;
		}

        /// <summary>
        /// Used to save all the data from the UI to the prefs.  This has special logic behind it to track the changes.
        /// </summary>
        /// <param name="prefs">Prefs to update</param>
        /// <returns>True is any changes, false otherwise</returns>
        public bool SaveSkData([NotNull]Preferences prefs)
        {
			// The cast throws InvalidCastException if prefs is not a UserPreferences.
			UserPreferences skPrefs = (UserPreferences)prefs;
            bool changed = false;

			// Changed sets the ref flag when the values differ; each field is copied only when it
			// differs, so unchanged prefs are not rewritten.
			if (Changed(skPrefs.ReportBaseFontSize, this.ReportBaseFontSize, ref changed))
				skPrefs.ReportBaseFontSize = this.ReportBaseFontSize;

            if (Changed(skPrefs.ReportMsrFontSize, this.ReportMsrFontSize, ref changed))
                skPrefs.ReportMsrFontSize = this.ReportMsrFontSize;

            if (Changed(skPrefs.ReportOrientLandscape, this.ReportOrientLandscape, ref changed))
                skPrefs.ReportOrientLandscape = this.ReportOrientLandscape;

            // True if any of the three fields differed, false otherwise.
            return changed;
        }

        /// <summary>
        /// Used to load all the data from the prefs to the UI.
        /// </summary>
        /// <param name="prefs">Prefs to load</param>
        public void LoadSkData([NotNull]Preferences prefs)
        {
			UserPreferences skPrefs = (UserPreferences)prefs;

			// Each assignment goes through the setters below, so loading values that differ from
			// the current ones also sets the matching change flags.
			this.ReportBaseFontSize = skPrefs.ReportBaseFontSize;

            this.ReportMsrFontSize = skPrefs.ReportMsrFontSize;

            this.ReportOrientLandscape = skPrefs.ReportOrientLandscape;
        }		
		
        /// <summary>
        /// Used to track changes to the preference data.
        /// </summary>
        public SketchGeneralReportsChangeFlags ChangeFlags { get; private set; }

        /// <summary>
        /// Whether rounding to the whole foot may be offered, as the constructor was given (the class
        /// lacked the property its constructor sets).
        /// </summary>
        public bool AllowRoundToFoot { get; private set; }

		public bool ReportOrientLandscape
		{
			get => _userPreferences.ReportOrientLandscape;
			set
			{
				// A flag is set only on a real change and is never cleared here, so once set it
				// stays set. With no ChangeFlags the value is still stored without tracking.
				if (ChangeFlags != null && _userPreferences.ReportOrientLandscape != value)
					ChangeFlags.ReportOrientLandscapeChanged = true;
				_userPreferences.ReportOrientLandscape = value;
			}
		}
		
		public int MaxReportBaseFont { get; private set; }
        public int MinReportBaseFont { get; private set; }
        public int ReportBaseFontSize
		{
		    get => _userPreferences.ReportBaseFontSize;
            set
		    {
				// Compares before storing; setting 12 when 12 is already stored leaves the flag
				// alone.
				if (ChangeFlags != null && _userPreferences.ReportBaseFontSize != value)
					ChangeFlags.ReportBaseFontSizeChanged = true;
				_userPreferences.ReportBaseFontSize = value;
		    }
		}

		public int MaxReportMsrFont { get; private set; }
        public int MinReportMsrFont { get; private set; }
        public int ReportMsrFontSize
		{
		    get => _userPreferences.ReportMsrFontSize;
            set
		    {
                if (ChangeFlags != null && _userPreferences.ReportMsrFontSize != value)
					ChangeFlags.ReportMsrFontSizeChanged = true;
				_userPreferences.ReportMsrFontSize = value;
		    }
		}
	}
}
