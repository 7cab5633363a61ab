/*
 * Loads, edits and saves the scheduling setup: working week, holidays, Gantt chart colors and the
 * list of schedule phases. PopulateData fetches the stored SchedulableDays bytes.
 * UpdateTheSetupModel then builds an editable copy and asks the translator for the phase list, and
 * OnGetSimpleItemsComplete fills the bound collections before calling the caller's callback.
 * SaveData runs the reverse path: it writes each collection back into the working document,
 * serializes it and stores it with AddOrUpdateAsync. WorkWeekDay rejects hour or start changes
 * that run past midnight, and HolidayComparer matches holidays by content when SaveHolidays diffs
 * them.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model {

	public class SetupModel : IModel {

		public SetupModel( [NotNull]IXm8State xm8State ) {

			_xm8State = xm8State;
			_OriginalDaysDoc = new SchedulableDaysDoc();
			_WorkingDaysDoc = new SchedulableDaysDoc();
		}

		#region private data members

		/// <summary>
		/// The setup as read from storage; the collections are filled from it, and no save method
		/// writes to it.
		/// </summary>
		SchedulableDaysDoc _OriginalDaysDoc;
		/// <summary>
		/// The copy that the pass-through properties edit and that SaveData serializes.
		/// </summary>
		SchedulableDaysDoc _WorkingDaysDoc;
		/// <summary>
		/// Schedule phase list; it is null until UpdateTheSetupModel creates it, then filled by the
		/// translator and rewritten by SavePhases.
		/// </summary>
		SimpleItemsDoc _itemsDoc;
		IXm8State _xm8State;
		/// <summary>
		/// Caller's callback from PopulateData, run at the end of OnGetSimpleItemsComplete.
		/// </summary>
		Action OnPopulateDataComplete;

		#endregion private data members

		#region internal methods

		internal void PopulateData( [NotNull] Action OnComplete ) { 

			// As the model is ready, update it:
			OnPopulateDataComplete = OnComplete;

			// Missing bytes and a failed Load both fall back to a fresh default document, so the
			// rest of loading always has an original to copy.
			_xm8State.CoreTables.InstanceData.GetAsync( InstanceDataType.SchedulableDays, ( bool b, byte[] bytes ) => {
				if ( bytes == null || !_OriginalDaysDoc.Load( bytes, true ) ){
					_OriginalDaysDoc = new SchedulableDaysDoc();
				}

				UpdateTheSetupModel();
			});
		}

		#endregion internal methods

		#region Model Collections

		ObservableCollection<string> _importPhases;
		public ObservableCollection<string> ImportPhases { [NotNull] get {

				if ( _importPhases == null ) {
					_importPhases = new ObservableCollection<string>();
				}
				
				return _importPhases;
			}
		}

		ObservableCollection<WorkWeekDay> _workWeekDays;
		public ObservableCollection<WorkWeekDay> WorkWeekDays { [NotNull] get {

				if( _workWeekDays == null ) {
					_workWeekDays = new ObservableCollection<WorkWeekDay>();
				}
				
				return _workWeekDays;
			} 
			[NotNull] set { 
				_workWeekDays = value;
			} 
		}

		ObservableCollection<HolidayModel> _customHolidays;
		public ObservableCollection<HolidayModel> CustomHolidays { [NotNull] get {

				if( _customHolidays == null ) {
					_customHolidays = new ObservableCollection<HolidayModel>();
				}

				return _customHolidays;
			}
			[NotNull] set { 
				_customHolidays = value; 
			} 
		}


		ObservableCollection<HolidayModel> _systemHolidays;
		public ObservableCollection<HolidayModel> SystemHolidays { [NotNull] get {

				if( _systemHolidays == null ) {
					_systemHolidays = new ObservableCollection<HolidayModel>();
				}
				
				return _systemHolidays;
			}
			[NotNull]set { 
				_systemHolidays = value; 
			}
		}


		ObservableCollection<GanttChartColor> _ganttChartColors;
		public ObservableCollection<GanttChartColor> GanttChartColors { [NotNull] get {

				if( _ganttChartColors == null ) {
					_ganttChartColors = new ObservableCollection<GanttChartColor>();
				}
				
				return _ganttChartColors;
			}
			[NotNull] set {
				_ganttChartColors = value;
			}
		}

		#endregion Model Collections

		#region Model Components

		/// <summary>
		/// These read and write _WorkingDaysDoc directly. Values set before UpdateTheSetupModel go
		/// into the constructor's placeholder and are dropped when that method replaces the
		/// document.
		/// </summary>
		public bool AutoPercentComplete { [NotNull] get { return _WorkingDaysDoc.AutoPercentComplete; } [NotNull] set { _WorkingDaysDoc.AutoPercentComplete = value; } }
		public int NumPriorDays { [NotNull] get { return _WorkingDaysDoc.NumPriorDays; } [NotNull] set { _WorkingDaysDoc.NumPriorDays = value; } }
		public string SelectedImportPhase { [NotNull] get { return _WorkingDaysDoc.ImportPhase; } [NotNull] set {_WorkingDaysDoc.ImportPhase = value;} }
		public bool SuggestResources { [NotNull] get { return _WorkingDaysDoc.SuggestResources; } [NotNull] set {_WorkingDaysDoc.SuggestResources = value;} }
		public int BaseLineColorARGB { [NotNull] get { return _WorkingDaysDoc.BaseLineColorARGB; } [NotNull] set { _WorkingDaysDoc.BaseLineColorARGB = value; } }
		public int NonWorkTimeColorARGB { [NotNull] get { return _WorkingDaysDoc.NonWorkTimeColorARGB;} [NotNull] set { _WorkingDaysDoc.NonWorkTimeColorARGB = value;} }
		public int PercentCompleteColorARGB { [NotNull] get { return _WorkingDaysDoc.PercentCompleteColorARGB;} [NotNull] set { _WorkingDaysDoc.PercentCompleteColorARGB = value;} }
		public int TimeOffColorARGB { [NotNull] get { return _WorkingDaysDoc.TimeOffColorARGB;} [NotNull] set { _WorkingDaysDoc.TimeOffColorARGB = value;} }
		public int WorkTimeColorARGB { [NotNull] get { return _WorkingDaysDoc.WorkTimeColorARGB;} [NotNull] set { _WorkingDaysDoc.WorkTimeColorARGB = value;} }

		internal SchedulableDaysDoc OriginalDaysDoc { [NotNull]get { return _OriginalDaysDoc; } [NotNull] set { _OriginalDaysDoc = value; } }
		internal SchedulableDaysDoc WorkingDaysDoc { [NotNull] get { return _WorkingDaysDoc; } [NotNull] set { _WorkingDaysDoc = value; } }
		public IXm8State Xm8State { [NotNull] get { return _xm8State; } }
		public CompanyHeaderDoc CompanyHeaderDoc { [NotNull] get { return _WorkingDaysDoc.CompanyHeader;} [NotNull] set {_WorkingDaysDoc.CompanyHeader = value; }}
		#endregion Model Components

		#region Model Methods

		/// <summary>
		/// Runs as the translator's callback once the phase list has been read. It iterates the
		/// _itemsDoc field handed to the translator rather than its itemsDoc argument, and it ends
		/// by invoking the PopulateData callback.
		/// </summary>
		void OnGetSimpleItemsComplete( [NotNull]XactDoc itemsDoc ) {
			
			// Populate the "ImportPhase" DataGrid: (the first one is "None", which has an empty doc)
			ImportPhases.Clear();
			ImportPhases.Add( Strings.NoneString );

			// Erase old collections:
			WorkWeekDays.Clear();
			GanttChartColors.Clear();
			CustomHolidays.Clear();
			SystemHolidays.Clear();

			// Next, load 'em:
			foreach( SimpleItemDoc itemDoc in _itemsDoc ) {
				ImportPhases.Add( itemDoc.ItemName );
			}

			// A stored null or empty phase shows as the None entry, and SavePhases turns None back
			// into null, so the choice round-trips.
			if ( String.IsNullOrEmpty( _OriginalDaysDoc.ImportPhase ) ) {
				SelectedImportPhase = Strings.NoneString;
			} else {
				SelectedImportPhase = _OriginalDaysDoc.ImportPhase; 
			}
			
			// Hours and start times come from the original document; the working document was just
			// built from it, so both hold the same values here. SaveWorkingDays finds these rows
			// by name, not by position.
			ObservableCollection<WorkWeekDay> workWeekDays = WorkWeekDays;
			workWeekDays.Add( CreateWorkDayInfo( RS.SUNDAY, _OriginalDaysDoc.SundayHours, _OriginalDaysDoc.SundayStartTime ) );
			workWeekDays.Add( CreateWorkDayInfo( RS.MONDAY, _OriginalDaysDoc.MondayHours, _OriginalDaysDoc.MondayStartTime ) );
			workWeekDays.Add( CreateWorkDayInfo( RS.TUESDAY, _OriginalDaysDoc.TuesdayHours, _OriginalDaysDoc.TuesdayStartTime) );
			workWeekDays.Add( CreateWorkDayInfo( RS.WEDNESDAY, _OriginalDaysDoc.WednesdayHours, _OriginalDaysDoc.WednesdayStartTime) );
			workWeekDays.Add( CreateWorkDayInfo( RS.THURSDAY, _OriginalDaysDoc.ThursdayHours, _OriginalDaysDoc.ThursdayStartTime) );
			workWeekDays.Add( CreateWorkDayInfo( RS.FRIDAY, _OriginalDaysDoc.FridayHours, _OriginalDaysDoc.FridayStartTime) );
			workWeekDays.Add( CreateWorkDayInfo( RS.SATURDAY, _OriginalDaysDoc.SaturdayHours, _OriginalDaysDoc.SaturdayStartTime) );

			// It doesn't need to be sorted because it was written out that way...

			ObservableCollection<GanttChartColor> ganttCharColors = GanttChartColors;

			// Each row carries the current and the default ARGB value; SaveGanttChartColors finds
			// rows by their resource name.
			ganttCharColors.Add( new GanttChartColor( RS.PROJMAN_WORK_TIME, _WorkingDaysDoc.WorkTimeColorARGB, _WorkingDaysDoc.WorkTimeDefaultColorARGB ) );
			ganttCharColors.Add( new GanttChartColor( RS.PROJMAN_NON_WORK_TIME, _WorkingDaysDoc.NonWorkTimeColorARGB, _WorkingDaysDoc.NonWorkTimeDefaultColorARGB ) );
			ganttCharColors.Add( new GanttChartColor( RS.PROJMAN_TIME_OFF, _WorkingDaysDoc.TimeOffColorARGB, _WorkingDaysDoc.TimeOffDefaultColorARGB ) );
			ganttCharColors.Add( new GanttChartColor( RS.PROJMAN_PERCENT_COMPLETE, _WorkingDaysDoc.PercentCompleteColorARGB, _WorkingDaysDoc.PercentCompleteDefaultColorARGB ) );
			ganttCharColors.Add( new GanttChartColor( RS.PROJMAN_BASELINE, _WorkingDaysDoc.BaseLineColorARGB, _WorkingDaysDoc.BaseLineDefaultColorARGB ) );
			
			List<HolidayModel> matchingHolidays = new List<HolidayModel>();

			// When HolidaysCustom is not available, every stored holiday, system or not, goes to
			// CustomHolidays and SystemHolidays stays empty.
			bool hasHolidaysCustom = _xm8State.IsAvailable(  AvailableEnum.HolidaysCustom );

			foreach( HolidayDoc holidayDoc in _WorkingDaysDoc.Holidays ) {

				if ( holidayDoc.IsSystem && hasHolidaysCustom != false ) {
					matchingHolidays.Add( new HolidayModel( holidayDoc ) { IsIncluded = true } );
				} else {
					CustomHolidays.Add( new HolidayModel( holidayDoc ) );
				}
			}
			
			if ( hasHolidaysCustom ) { 
				// Merges the available system holidays by ID. A stored match keeps IsIncluded
				// true, but its HolidayDoc is replaced by the system record. A system holiday that
				// is not stored is added with IsIncluded false. Stored system holidays whose ID
				// matches no available one stay in the list as included.
				using ( var systemHolidayDocs = HolidaysDoc.AvailableSystemHolidays.GetEnumerator() ) {

					while( systemHolidayDocs.MoveNext() ) {

						HolidayDoc holiday = systemHolidayDocs.Current;

						HolidayModel holidayModel;

						holidayModel = matchingHolidays.FirstOrDefault( x => x.HolidayDoc != null && x.HolidayDoc.ID == holiday.ID );
			
						if ( holidayModel == null ) {
							// "Add" the holiday and set the HolidayDoc to system record
							matchingHolidays.Add( new HolidayModel( holiday ) { HolidayDoc = holiday, IsIncluded = false } ); 

						} else {
							holidayModel.HolidayDoc = holiday; // just set it, it obviously exists in the holidayModel
						}
					}
				}
		
				// Go through all of the systemHoliday records; use the holidayModel, if not, use systemHoliday.

				foreach( HolidayModel holiday in matchingHolidays.OrderBy( x => x.Month ) ) {
					// OrderBy is stable, so holidays in the same month keep the order built above:
					// stored ones first, then the newly added system ones.
					SystemHolidays.Add( holiday );
				}
			}

			if ( OnPopulateDataComplete != null ) { // Finish
				OnPopulateDataComplete();
			}
		}

		/// <summary>
		/// Builds the editable copy from the original and then hands the rest of loading to the
		/// translator; the collections keep their old contents until OnGetSimpleItemsComplete runs.
		/// </summary>
		void UpdateTheSetupModel() {

			_WorkingDaysDoc = new SchedulableDaysDoc( _OriginalDaysDoc );
			
			// Erase old collection:
			ImportPhases.Clear();

			// Always add a blank entry at the top:
			ImportPhases.Add( Strings.NoneString );

			// Get the simple items and continue the processing after it is done:
			_itemsDoc = new SimpleItemsDoc();

			_xm8State.Translator.SimpleItemsDescToDisplayAsync( _xm8State.CoreTables.InstanceData, InstanceDataType.SchedulePhases, _itemsDoc,  this.OnGetSimpleItemsComplete );
		}

		/// <summary>
		/// Loading must have reached UpdateTheSetupModel first, because SavePhases uses _itemsDoc.
		/// The four writers run before serialization because they fill _WorkingDaysDoc, and
		/// SavePhases also turns a None phase into null.
		/// </summary>
		public void SaveData( [NotNull]Action<bool> onComplete ){

			// DB Re-Write
			SaveWorkingDays();
			SaveHolidays();
			SaveGanttChartColors();
			SavePhases();

			#region Save statements below here
			// Whether a setup is stored yet is looked up by the table: a changed document says nothing about it.
			bool? isExisting = null;
			byte[] data;

			// When Save reports false, nothing is stored and the callback still receives true.
			if ( !XactDoc.Save( _WorkingDaysDoc, out data ) ) {
				onComplete( true ); // there are no changes, so just close!
				return;
			}

			_xm8State.CoreTables.InstanceData.AddOrUpdateAsync( isExisting,
															InstanceDataType.SchedulableDays,
															String.Empty,
															String.Empty,
															data,
															( bool b ) => {
																// The callback reports what the store
																// returned in b.
																onComplete( b );
																return;
															} );
			#endregion 
		}

		/// <summary>
		/// Rebuilds the phase list from ImportPhases and skips the None entry; AddUnique keeps a
		/// repeated name from being stored twice. The translator save runs asynchronously and its
		/// result is ignored, so SaveData does not wait for it.
		/// </summary>
		void SavePhases() {

			_itemsDoc.RemoveAll();

			foreach ( string  item in ImportPhases ) {
				
				if ( item != Strings.NoneString ) {
					_itemsDoc.AddUnique( item );
				}
			}

			// If we're none, then simply clear the daysDoc.ImportPhase:
			if ( _WorkingDaysDoc.ImportPhase == Core.Data.Strings.NoneString ) {
				_WorkingDaysDoc.ImportPhase = null;
			}

			Xm8State.Translator.SimpleItemsSaveDescFromDisplayAsync( Xm8State.CoreTables.InstanceData,
																  InstanceDataType.SchedulePhases,
																  this._itemsDoc,
																  ( bool success ) => { return; } );
		}

		/// <summary>
		/// Copies each row's hours and start time back by matching NameOfDay against the day
		/// resource strings. A row with any other name is ignored, and IsEnabled is not written.
		/// </summary>
		void SaveWorkingDays() {

			foreach( WorkWeekDay wwd in WorkWeekDays ) {

				if ( wwd.NameOfDay == RS.SUNDAY ) {
					_WorkingDaysDoc.SundayHours = wwd.WorkingHours;
					_WorkingDaysDoc.SundayStartTime = wwd.StartTime;

				} else if ( wwd.NameOfDay == RS.MONDAY ) {
					_WorkingDaysDoc.MondayHours = wwd.WorkingHours;
					_WorkingDaysDoc.MondayStartTime = wwd.StartTime;

				} else if ( wwd.NameOfDay == RS.TUESDAY ) {
					_WorkingDaysDoc.TuesdayHours = wwd.WorkingHours;
					_WorkingDaysDoc.TuesdayStartTime = wwd.StartTime;

				} else if ( wwd.NameOfDay == RS.WEDNESDAY ) {
					_WorkingDaysDoc.WednesdayHours = wwd.WorkingHours;
					_WorkingDaysDoc.WednesdayStartTime = wwd.StartTime;

				} else if ( wwd.NameOfDay == RS.THURSDAY ) {
					_WorkingDaysDoc.ThursdayHours = wwd.WorkingHours;
					_WorkingDaysDoc.ThursdayStartTime = wwd.StartTime;

				} else if ( wwd.NameOfDay == RS.FRIDAY ) {
					_WorkingDaysDoc.FridayHours = wwd.WorkingHours;
					_WorkingDaysDoc.FridayStartTime = wwd.StartTime;

				} else if ( wwd.NameOfDay == RS.SATURDAY ) {
					_WorkingDaysDoc.SaturdayHours = wwd.WorkingHours;
					_WorkingDaysDoc.SaturdayStartTime = wwd.StartTime;
				}
			}
		}

		/// <summary>
		/// Keeps included system rows plus custom rows without a validation error. Stored holidays
		/// that match none of these are removed, and kept rows that match nothing stored are
		/// appended. Because HolidayComparer ignores ID, a kept row equal in content to a stored
		/// entry leaves that entry untouched. Except also collapses duplicates, so two identical
		/// kept rows add only one entry.
		/// </summary>
		void SaveHolidays() {

			List<HolidayDoc> workingHolidaysCandidates = new List<HolidayDoc>(); 

			// Get a collection of valid entries, then determine the differences

			workingHolidaysCandidates.AddRange( SystemHolidays.Where( y => y.IsIncluded ).Select( x => x.HolidayDoc ) );  // Add System Holidays Marked as included
			workingHolidaysCandidates.AddRange( CustomHolidays.Where( y => !y.HasValidationError ).Select( x => x.HolidayDoc ) ); // Add non-error'd entries
		
			HolidayComparer comparer = new HolidayComparer();

			// Both differences are turned into lists before any Remove or Add, so Holidays is not
			// changed while Except is still enumerating it.
			List<HolidayDoc> holidaysToRemove = _WorkingDaysDoc.Holidays.Except( workingHolidaysCandidates, comparer ).ToList();
			List<HolidayDoc> holidaysNewlyAdded = workingHolidaysCandidates.Except( _WorkingDaysDoc.Holidays, comparer ).ToList();

			// Take the filtered entries that were removed...
			holidaysToRemove.ForEach( x => _WorkingDaysDoc.Holidays.Remove( x ) );
	
			// Take the filtered entries that were added...
			holidaysNewlyAdded.ForEach( x => _WorkingDaysDoc.Holidays.Add( x ) );
		}

		/// <summary>
		/// Converts each row's color back to an int with GetIntFromColor and matches rows by
		/// resource name; rows with other names are skipped.
		/// </summary>
		void SaveGanttChartColors() {

			foreach( GanttChartColor ganttChartColor in GanttChartColors ) {
				if (ganttChartColor.Name == RS.PROJMAN_WORK_TIME) {
					_WorkingDaysDoc.WorkTimeColorARGB = GanttChartColor.GetIntFromColor(ganttChartColor.Color);

				} else if ( ganttChartColor.Name == RS.PROJMAN_NON_WORK_TIME) {
					_WorkingDaysDoc.NonWorkTimeColorARGB = GanttChartColor.GetIntFromColor(ganttChartColor.Color);

				} else if ( ganttChartColor.Name == RS.PROJMAN_TIME_OFF) {
					_WorkingDaysDoc.TimeOffColorARGB = GanttChartColor.GetIntFromColor(ganttChartColor.Color);

				} else if ( ganttChartColor.Name == RS.PROJMAN_PERCENT_COMPLETE) {
					_WorkingDaysDoc.PercentCompleteColorARGB = GanttChartColor.GetIntFromColor(ganttChartColor.Color);

				} else if ( ganttChartColor.Name == RS.PROJMAN_BASELINE ) {
					_WorkingDaysDoc.BaseLineColorARGB = GanttChartColor.GetIntFromColor(ganttChartColor.Color);
				}
			}
		}

		#endregion Model Methods

		#region Other Methods
		/// <summary>
		/// A day with 0 hours is disabled. The initializer sets WorkingHours while StartTime is
		/// still null, which always validates. StartTime is set last and checked against the hours,
		/// so a stored 10:00 start with 16 hours (ending 02:00 the next day) ends up as a default
		/// XWDateTime.
		/// </summary>
		[NotNull]
		static WorkWeekDay CreateWorkDayInfo( [NotNull]string nameOfDay, [NotNull]int workingHours, [NotNull]XWDateTime startTime ) {

			return new WorkWeekDay() {
				NameOfDay = nameOfDay,
				IsEnabled = (workingHours > 0) ? true : false,
				WorkingHours = workingHours,
				StartTime = startTime
			};
		}
	
		/// <summary>
		/// Reads from the working document's Holidays, which changes only when data is loaded and
		/// in SaveHolidays.
		/// </summary>
		[NotNull]
		public int GetNextAvailalbeHolidayId() {
			return _WorkingDaysDoc.Holidays.NextAvailableID;
		}
		#endregion
	}

	/// <summary>
	/// One editable row of the working week. Setting hours or start time keeps the shift within one
	/// day, and every property except WorkWeekCommand raises PropertyChanged when set.
	/// </summary>
	public class WorkWeekDay : System.ComponentModel.INotifyPropertyChanged {

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		bool _isEnabled;
		string _nameOfDay;
		int _workingHours;
		Core.Sys.XWDateTime _startTime;
		System.Windows.Input.ICommand _workWeekCommand;

		public bool IsEnabled { [NotNull]get { return _isEnabled; } [NotNull]set {  _isEnabled = value; OnChange( "IsEnabled" ); } }
		public string NameOfDay { [NotNull]get { return _nameOfDay; } [NotNull] set { _nameOfDay = value; OnChange( "NameOfDay" ); } }

		public int WorkingHours { [NotNull] get { return _workingHours; }
										 
			[NotNull]
			set {
				// A rejected value is reverted, but the notification still fires so a bound editor
				// shows the restored value.
				int lastValue = _workingHours;
				_workingHours = value;

				// If we're not valid, restore the last value:
				if ( !ValidateWorkDayHours() ) {
					_workingHours = lastValue;
				}

				// Provide notification
				this.OnChange( "WorkingHours" );
			} 
		}

		public Core.Sys.XWDateTime StartTime { [NotNull] get { return _startTime; } 

			[NotNull] 
			set { 
				// If there was no previous value, a rejected change leaves a default XWDateTime
				// rather than null.
				Core.Sys.XWDateTime lastValue = (_startTime != null) ? new Core.Sys.XWDateTime(_startTime) : new Core.Sys.XWDateTime();
				_startTime = value; 

				// If the operation results in past/beyond midnight, revert it:
				if ( !ValidateWorkDayHours() ) {
					_startTime = new Core.Sys.XWDateTime( lastValue );
				}

				OnChange( "StartTime" ); 
			}
		}

		public System.Windows.Input.ICommand WorkWeekCommand { [NotNull]get { return _workWeekCommand; } [NotNull]set{ _workWeekCommand = value; } }
		
		void OnChange( [NotNull]string propertyName ) {

			if ( PropertyChanged != null ) {
				PropertyChanged( this, new System.ComponentModel.PropertyChangedEventArgs( propertyName ) );
			}
		}

		/// <summary>
		/// Accepts a shift that ends on the start's day or exactly at the next midnight. Example:
		/// 08:00 plus 16 hours gives 00:00:00 the next day and passes, while 08:00 plus 17 gives
		/// 01:00 and fails. With no start time, any hours are accepted.
		/// </summary>
		bool ValidateWorkDayHours() {

			// Determine if the total hour add works:

			// Make a "deep" copy:
			if ( StartTime == null ) {
				return true;
			}

			Core.Sys.XWDateTime tmpTime = new Core.Sys.XWDateTime( StartTime );
			tmpTime = tmpTime.AddHours( WorkingHours );

			if ( tmpTime.Date.DayOfYear == StartTime.Date.DayOfYear
				|| ( tmpTime.Date.DayOfYear == StartTime.Date.DayOfYear + 1
					  && tmpTime.Hour == 0
					  && tmpTime.Minute == 0
					  && tmpTime.Second == 0 ) ) {

				return true;
			}
            return false;
		}
	}

	/// <summary>
	/// Holidays are equal when Description, Day, Month, DayType, DayPosition and IsSystem all
	/// match; ID is not compared, which lets SaveHolidays match entries by content.
	/// </summary>
	public class HolidayComparer : IEqualityComparer<HolidayDoc> {

		public bool Equals( [NotNull] HolidayDoc x, [NotNull] HolidayDoc y ) {

			if ( Object.ReferenceEquals( x, y ) ) return true;
			if ( Object.ReferenceEquals( x, null ) || Object.ReferenceEquals( y, null ) ) return false;

			if ( x.Description == y.Description &&
				x.Day == y.Day &&
				x.Month == y.Month &&
				x.DayType == y.DayType &&
				x.DayPosition == y.DayPosition &&
				x.IsSystem == y.IsSystem ) {

				return true;
			}

			return false;
		}

		/// <summary>
		/// Hashes only Description and Month, which both take part in Equals, so equal holidays
		/// always hash alike; a null description counts as 0.
		/// </summary>
		public int GetHashCode( [NotNull] HolidayDoc obj ) {
			
			if ( Object.ReferenceEquals( obj, null ) ) return 0;

			int hashDesc = ( obj.Description == null ) ? 0 : obj.Description.GetHashCode();
			int hashMonth = obj.Month.GetHashCode();

			return hashDesc ^ hashMonth;
		}
	}
}
