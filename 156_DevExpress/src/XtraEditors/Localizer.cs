/*
 * Supplies the editors' user-interface text. A process-wide active localizer maps each StringId to
 * a string, in English by default, and culture-specific subclasses can be installed instead.
 * SetActive chooses one from the current thread's UI culture. Assigning Active raises
 * ActiveChanged and clears the cached unit names, so GetLocalizedSkMeasureDataUnits rebuilds them
 * on its next call.
 */
using System;
using DevExpress.XtraEditors.Controls;
using System.Threading;
namespace DevExpress.XtraEditors {
	#region Localizer
	[System.ComponentModel.ToolboxItem(false)]
	public class Localizer {
		/// <summary>
		/// Never null, because the Active setter replaces a null assignment with a fresh English
		/// instance.
		/// </summary>
		static Localizer activeCore = new Localizer();
		/// <summary>
		/// Culture name last applied by SetActive. It starts as en-US, so SetActive does nothing on
		/// an en-US thread until some other culture has been applied.
		/// </summary>
		static string _culture = CULTURE_ENGLISH;
		const string CULTURE_ENGLISH = "en-US";
		/// <summary>
		/// Translated unit names shared by every instance; null means
		/// GetLocalizedSkMeasureDataUnits must rebuild them.
		/// </summary>
		static string[] _units;
		public static event EventHandler ActiveChanged;
		[System.ComponentModel.Browsable(false)]
		public static Localizer Active { 
			get { return activeCore; } 
			set {
				if(value == null)
					activeCore = new Localizer();
				else
					activeCore = value;
				// Cleared before the event is raised, so handlers that ask for unit names get them
				// rebuilt rather than the previous localizer's cached array.
				_units = null;
				// Handlers receive the newly installed localizer as the sender.
				if(ActiveChanged != null)
					ActiveChanged(activeCore, EventArgs.Empty);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public static void SetActive() {
			string culture = Thread.CurrentThread.CurrentUICulture.Name;
			// Comparing with the last applied culture means repeated calls for the same culture
			// keep the current localizer and raise no event.
			if (culture != _culture) {
				switch (culture) {
					case "fr-CA": Active = new Localizer_frCA(); break;
					case "es-MX": Active = new Localizer_esMX(); break;
					case "en-GB": Active = new Localizer_enGB(); break;
					case "nl-NL": Active = new Localizer_nlNL(); break;
				    // A culture without its own subclass, such as de-DE, falls back to English and
				    // is recorded as en-US. A later en-US thread then counts as unchanged, but
				    // another call for de-DE differs from en-US and resets Active again.
				    default:
                        Active = null;
                        culture = CULTURE_ENGLISH;
				        break;
					}
				   _culture = culture;
			}
		}
		/// <summary>
		/// Virtual so a derived localizer can report its own language name.
		/// </summary>
		public virtual string Language { get { return "English"; } }
		/// <summary>
		/// English lookup used as the base. An id with no case returns an empty string rather than
		/// throwing.
		/// </summary>
		public virtual string GetLocalizedString(StringId id) {
			string res = "";
			switch (id) {
			case StringId.DateEditToday: res = "Today"; break;
			case StringId.DateEditClear: res = "Clear"; break;
			// Format string with placeholders {0} and {1}; the leading space is part of the
			// returned text.
			case StringId.DbNavigatorDefaultCaptionFormat: res = " Record {0} of {1}"; break;
			case StringId.OK : res = "OK"; break;
			case StringId.Cancel : res = "Cancel"; break;
			case StringId.DbNavigatorPreviousButtonCaption : res = "Previous"; break;
			case StringId.DbNavigatorNextButtonCaption : res = "Next"; break;
			case StringId.DbNavigatorLastRecordButtonCaption : res = "Last Record"; break;
			case StringId.DbNavigatorFirstRecordButtonCaption : res = "First Record"; break;
			case StringId.DbNavigatorEmptyRecord : res = "Empty ..."; break;
			case StringId.PictureEditMenuCut : res = "Cut"; break;
			case StringId.PictureEditMenuCopy : res = "Copy"; break;
			case StringId.PictureEditMenuPaste : res = "Paste"; break;
			case StringId.PictureEditMenuDelete : res = "Delete"; break;
			case StringId.PictureEditMenuLoad : res = "Load"; break;
			case StringId.PictureEditMenuSave : res = "Save"; break;
			// Pairs of description and pattern separated by pipes, in file-dialog filter syntax.
			// The open filter lists more picture types than the save filter that follows.
			case StringId.PictureEditOpenFileFilter : res = "Bitmap Files (*.bmp)|*.bmp|Graphics Interchange Format (*.gif)|*.gif|JPEG File Interchange Format (*.jpg;*.jpeg)|*.jpg;*.jpeg|Icon Files (*.ico)|*.ico|All Picture Files |*.bmp;*.gif;*.jpg;*.jpeg;*.ico;*.png;*.tif|All Files |*.*"; break;
			case StringId.PictureEditSaveFileFilter : res = "Bitmap Files (*.bmp)|*.bmp|Graphics Interchange Format (*.gif)|*.gif|JPEG File Interchange Format (*.jpg)|*.jpg"; break;
			case StringId.PictureEditOpenFileTitle : res = "Open"; break;
			case StringId.PictureEditSaveFileTitle : res = "Save As"; break;
			case StringId.PictureEditOpenFileError : res = "Wrong picture format"; break;
			case StringId.PictureEditOpenFileErrorCaption : res = "Open error"; break;
			case StringId.LookUpKeyValueIsNull : res = "<KeyValue is null>"; break;
			case StringId.LookUpInvalidKeyValueType : res = "Invalid LookUpEdit EditValue (KeyValue) type."; break;
			// Multi-line prompt whose Yes, No and Cancel lines explain the three answers to the
			// question above them.
			case StringId.MaskBoxValidateError : res = "The entered value is incomplete.  Do you want to correct it?\r\n\r\nYes - return to the editor and correct the value.\r\nNo - leave the value as is.\r\nCancel - reset to the previous value.\r\n"; break;
			case StringId.UnknownPictureFormat : res = "Unknown picture format"; break;
			case StringId.DataEmpty: res = "Data empty"; break;
			case StringId.NotValidArrayLength: res = "Not valid array length."; break;
			case StringId.ImagePopupEmpty: res = "(Empty)"; break;
			case StringId.ImagePopupPicture: res = "(Picture)"; break;
			case StringId.ColorTabCustom: res = "Custom"; break;
			case StringId.ColorTabWeb: res = "Web"; break;
			case StringId.ColorTabSystem: res = "System"; break;
			case StringId.CalcButtonMC: res = "MC"; break;
			case StringId.CalcButtonMR: res = "MR"; break;
			case StringId.CalcButtonMS: res = "MS"; break;
			case StringId.CalcButtonMx: res = "M+"; break;
			case StringId.CalcButtonSqrt: res = "sqrt"; break;
			case StringId.CalcButtonBack: res = "Back"; break;
			case StringId.CalcButtonCE: res = "CE"; break;
			case StringId.CalcButtonC: res = "C"; break;
			case StringId.CalcError: res = "Calculation Error"; break;
			case StringId.ScrollbarScrollHere: res = "Scroll Here"; break;
			case StringId.ScrollbarLeftEdge: res = "Left Edge"; break;
			case StringId.ScrollbarRightEdge: res = "Right Edge"; break;
			case StringId.ScrollbarPageLeft: res = "Page Left"; break;
			case StringId.ScrollbarPageRight: res = "Page Right"; break;
			case StringId.ScrollbarScrollLeft: res = "Scroll Left"; break;
			case StringId.ScrollbarScrollRight: res = "Scroll Right"; break;
			case StringId.ScrollbarTop: res = "Top"; break;
			case StringId.ScrollbarBottom: res = "Bottom"; break;
			case StringId.ScrollbarPageUp: res = "Page Up"; break;
			case StringId.ScrollbarPageDown: res = "Page Down"; break;
			case StringId.ScrollbarScrollUp: res = "Scroll Up"; break;
			case StringId.ScrollbarScrollDown: res = "Scroll Down"; break;
			case StringId.LblUnits: res = "Units:"; break;
			case StringId.LblDefault: res = "Default:"; break;
			case StringId.LblMinimum: res = "Minimum:"; break;
			case StringId.LblMaximum: res = "Maximum:"; break;
			case StringId.LblIncrement: res = "Increment:"; break;
			case StringId.LblDecrement: res = "Decrement:"; break;
			case StringId.OptMultiple: res = "<multiple>"; break;
			case StringId.UnitsCount: res = "Count"; break;
			case StringId.UnitsInches: res = "Inches"; break;
			case StringId.UnitsFeet: res = "Feet"; break;
			case StringId.UnitsYards: res = "Yards"; break;
			case StringId.UnitsSquares: res = "Squares"; break;
			case StringId.UnitsMeters: res = "Meters"; break;
			case StringId.UnitsCentimeters: res = "Centimeters"; break;
			case StringId.UnitsCoordinate: res = "Coordinate"; break;
			default: res = ""; break;
			}
			return res;
		}
		/// <summary>
		/// Returns an array parallel to SkMeasureData.Units: index i of the result is the localized
		/// form of Units[i]. Names without a matching case are copied unchanged. For example, Units
		/// {"Feet","Rods"} gives {GetLocalizedString(UnitsFeet), "Rods"}.
		/// </summary>
		public string[] GetLocalizedSkMeasureDataUnits() {
			// Rebuilt only when the cache is empty. The lookups go through this instance's virtual
			// GetLocalizedString, so the cache holds the strings of whichever instance rebuilt it.
			if(_units == null) { 
				string[] units = SkMeasureData.Units;
				string[] resUnits = new string[units.Length];
				for(int i = 0; i < units.Length; i++) {
					switch(units[i]) {
						case "Count": resUnits[i] = GetLocalizedString(StringId.UnitsCount); break;
						case "Inches": resUnits[i] = GetLocalizedString(StringId.UnitsInches); break;
						case "Feet": resUnits[i] = GetLocalizedString(StringId.UnitsFeet); break;
						case "Yards": resUnits[i] = GetLocalizedString(StringId.UnitsYards); break;
						case "Squares": resUnits[i] = GetLocalizedString(StringId.UnitsSquares); break;
						case "Meters": resUnits[i] = GetLocalizedString(StringId.UnitsMeters); break;
						case "Centimeters": resUnits[i] = GetLocalizedString(StringId.UnitsCentimeters); break;
						case "Coordinate": resUnits[i] = GetLocalizedString(StringId.UnitsCoordinate); break;
						default: resUnits[i] = units[i]; break;
					}
				}
				// Kept in the static cache, so every later caller gets this same array until
				// Active is assigned again.
				_units = resUnits;
			}
			return _units;
		}
	}
	#endregion
}
