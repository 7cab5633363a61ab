/*
 * Backs the dimension form for one subroom of a grouping in an estimate. The constructor stores
 * the estimate, group ID, subroom number and insert flag, then Init fills the shape list and
 * either starts a new local subroom document (insert mode) or copies the stored subroom into a
 * local and a backup document. VerifyMissingWalls checks the subroom's missing-wall totals against
 * its wall area and perimeters and reports problems through the ShowWarningMessage callback.
 * SaveVars then either restores the backup, writes the shape type and name, or removes an unsaved
 * inserted subroom. UI bindings learn of changes through PropertyChanged.
 */
#region usings
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Data.SqlClient;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using static Core.Data.UsageCounts;
using Core.MP.Model;
using System.Collections.ObjectModel;
using Core.Data.Res;
using Core.Busi.XactNet;
using Ixrerio.Interface.ITables;
using Core.MP;
using Ixrerio.Busi.DataTransfer;
using Core.Sys.ButtonControllers;
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;

using Ixrerio.MP.Contact;
using Ixrerio.MP.Global;
using Core.MP.XactNet;
using RS = Ixrerio.Data.Res.RS;
#endregion


namespace Ixrerio.MP.Proj.Model.Dim
{
	public class BaseDimensionFormModel : IModel
	{
		/// <summary>
		/// Set by the caller; every use copies it to a local and skips the call when it is null, so
		/// warnings are silently dropped if nothing is attached.
		/// </summary>
		public System.Action<string> ShowWarningMessage;
		public System.Action GetSelctedShapeControl;
		#region Public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="estData"></param>
		/// <param name="grpID"></param>
		/// <param name="subroomNum"></param>
		/// <param name="insertMode"></param>
		public
			BaseDimensionFormModel([NotNull] EstData estData, int grpID, int subroomNum, bool insertMode)
		{
			this.Xm8State = estData.Xm8State;
			InsertMode = insertMode;
			_EstData = estData;
			GrpID = grpID;
			SubRoomNum = subroomNum;
			// Init may turn this off again for subroom 0, so it must be set before Init runs.
			IsSubroomTextEnabled = true;
			// Goes through the MissingWalls setter, so the stored text is the resource label
			// followed by " (0)", not "0".
			MissingWalls = "0";
			Init();
		}

		/// <summary>
		/// Returns false at the first total that exceeds its limit, so at most one "subtract too
		/// much" warning is shown per call. A further warning may come earlier if FindExtremes
		/// changed anything.
		/// </summary>
		public bool VerifyMissingWalls()
		{
			GroupingDoc grp;
			this._EstData.Get(GrpID, out grp);

			DimDoc dims = grp.Dim;
			DimSubroomDoc subroom = grp.Dim[SubRoomNum];
			DimSubroomVarsIXVIVANDoc vars = subroom.DimVarsIXVIVAN;

			double subroomMWWall = 0;
			double subrromMWFloorPerimeter = 0;
			double subroomMWCeilingPerimeter = 0;
			double varLL;
			vars.GetLL(out varLL);
			double varHH;
			vars.GetHH(out varHH);

			// FindExtremes fills the three missing-wall totals and may adjust the LL and HH values
			// passed by ref; its return value reports whether it changed anything.
			bool madeChanges = dims.FindExtremes(SubRoomNum, out subroomMWWall, out subrromMWFloorPerimeter,
				out subroomMWCeilingPerimeter, ref varLL, ref varHH,
				this._EstData.Info.IsMetric);
			System.Action<string> ShowWarningMessage;

			// When extremes changed, the group's variables are recomputed before wall area and
			// perimeters are read below, so the comparisons run after that step.
			if (madeChanges)
			{
				this._EstData.RecomputeVariables(GrpID);
				ShowWarningMessage = this.ShowWarningMessage;
				if (ShowWarningMessage != null)
				{
					ShowWarningMessage(RS.DIM_UI_MW_CHANGE_WARNING);
				}
			}

			double wallArea;
			vars.GetW(out wallArea);
			// Example: missing walls totalling 120 against a wall area of 100 fails here and the
			// floor and ceiling checks are never reached.
			if (subroomMWWall > wallArea)
			{
				System.Action<string> showWarningMessage= this.ShowWarningMessage;
				if(showWarningMessage!= null)
				{
					showWarningMessage(RS.DIM_UI_MW_SUBTRACT_TOO_MUCH(RS.DIM_UI_WALL_AREA));
				}
				return false;
			}
			double floorPerimeterDistance;
			vars.GetPF(out floorPerimeterDistance);
			if (subrromMWFloorPerimeter > floorPerimeterDistance)
			{
				System.Action<string> showWarningMessage = this.ShowWarningMessage;
				if (showWarningMessage != null)
				{
					showWarningMessage(RS.DIM_UI_MW_SUBTRACT_TOO_MUCH(RS.DIM_UI_FLOOR_PERIMETER));
				}
				return false;
			}
			double ceilPerimeterDistance;
			vars.GetPC(out ceilPerimeterDistance);
			if (subroomMWCeilingPerimeter > ceilPerimeterDistance)
			{
				System.Action<string> showWarningMessage = this.ShowWarningMessage;
				if (showWarningMessage != null)
				{
					showWarningMessage(RS.DIM_UI_MW_SUBTRACT_TOO_MUCH(RS.DIM_UI_CEILING_PERIMETER));
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only the missing-walls label is refreshed; shape and name are left as they are.
		/// </summary>
		public void refreshForm()
		{
			CalculateTotalMissingWalls();
		}

		/// <summary>
		/// Function called from Dimension Form, when OKBttn is clicked, and will call _EstData to save 
		/// off the Doc and view values on the database...
		/// </summary>
		public void SaveVars()
		{
			GroupingDoc groupingDoc;
			_EstData.Get(GrpID, out groupingDoc);

			// May be null; both branches below check for that before touching it.
			DimSubroomDoc SubroomDoc = groupingDoc.Dim[SubRoomNum];

			if (SaveForm )
			{
				// An invalid form writes nothing new; in edit mode the subroom is reset from the
				// copy taken in Init. In insert mode there is no backup, so nothing is restored.
				if (!DataIsValid)
				{
					// Don't save anything to db
					if (BackUpSubroomDoc != null)
					{
						groupingDoc.Dim[SubRoomNum].Assign(BackUpSubroomDoc);
					}
				}
				else
				{
					if (SubroomDoc != null)
					{
						SubroomDoc.Type = LocalSubroomDoc.Type;

						string subroom = CurrentSubroom;

						// CurrentSubroom never returns null, so an empty name keeps the stored
						// name unchanged.
						if (subroom.Length > 0)
						{
							string newName;
							// Subroom 0 stands for the grouping itself, so its display text is
							// translated as a group description; other subrooms use the subroom
							// translator.
							if (SubRoomNum == 0)
								newName = this.Xm8State.Translator.GrpDescFromDisplay(subroom);
							else
								newName = this.Xm8State.Translator.SubroomDescFromDisplay(subroom);
							SubroomDoc.Name = newName;
						}
					}
					// Usage is counted only for a valid save.
					IncramentUsageCounts();
				}
				// Cleared so the next call sees the form as not saved.
				SaveForm = false;
			}
			else if (InsertMode && SubroomDoc != null)
			{
				// An inserted subroom that was not saved is taken out of the grouping's
				// dimensions.
				groupingDoc.Dim.Remove(SubroomDoc);
			}
		}

		/// <summary>
		/// Compares the selected shape text with fixed English names and increments the matching
		/// feature counter; text that matches none of them counts nothing.
		/// </summary>
		private void IncramentUsageCounts()
		{
			if (SelectedShape.Equals("Bay Window"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionBay);
			}
			else if (SelectedShape.Equals("Box"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionBox);
			}
			else if (SelectedShape.Equals("Circle"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionCircle);
			}
			else if (SelectedShape.Equals("Clerestory"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionClerestory);
			}
			else if (SelectedShape.Equals("Dormer"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionDormer);
			}
			else if (SelectedShape.Equals("Elevation"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionElevation);
			}
			else if (SelectedShape.Equals("Gable Roof & Box"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionGable);
			}
			else if (SelectedShape.Equals("Hip Roof & Box"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionHip);
			}
			else if (SelectedShape.Equals("Intersecting Cubes"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionIntersect);
			}
			else if (SelectedShape.Equals("Peaked"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionPeaked);
			}
			else if (SelectedShape.Equals("Sloped Ceiling"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionSloped);
			}
			else if (SelectedShape.Equals("Stairway"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionStairway);
			}
			else if (SelectedShape.Equals("Trapezoid"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionTrapezoid);
			}
			else if (SelectedShape.Equals("Tray"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionTray);
			}
			else if (SelectedShape.Equals("Triangle"))
			{
				Core.Data.UsageCounts.Current.IncrementUsage(Xm8Features.EstDimensionTriangle);
			}
		}

		public bool SaveForm { get; set; }
		#endregion Public methods




		#region Dependency Property

		internal string Title { get; set; }



		/// <summary>
		/// Index into the grouping's dimensions; 0 is the grouping's own entry and is treated
		/// differently for naming and titles.
		/// </summary>
		public int SubRoomNum { get; set; }

		public bool InsertMode { get; set; }

		public EstData _EstData { get; set; }

		public int GrpID { get; set; }

		internal Ixrerio.Interface.ITables.IXm8State Xm8State { get; private set; }

		/// <summary>
		/// Copy of the stored subroom taken in edit mode, used by SaveVars to undo changes when the
		/// data is invalid; stays null in insert mode.
		/// </summary>
		public DimSubroomDoc BackUpSubroomDoc { get; set; }
		public DimSubroomDoc LocalSubroomDoc { get; set; }

		string _currentSubroom;
		internal string CurrentSubroom
		{
			get
			{
				return _currentSubroom != null ? _currentSubroom : string.Empty;
			}
			set
			{
				_currentSubroom = value;
				OnChange("CurrentSubroom");
			}
		}

		bool _isSubroomTextEnabled;
		public bool IsSubroomTextEnabled
		{
			get
			{
				return _isSubroomTextEnabled;
			}
			set
			{
				_isSubroomTextEnabled = value;
				OnChange("IsSubroomTextEnabled");
			}
		}

		string _missingWalls;
		public string MissingWalls
		{
			get { return _missingWalls; }
			set
			{
				// The getter returns this wrapped text, so reading MissingWalls never gives back
				// the raw count that was set.
				_missingWalls = RS.PROJ_UI_MISSING_WALLS + " (" + value + ")";
				OnChange("MissingWalls");

			}
		}

		public ObservableCollection<string> DimensionShapes { get; private set; }

		string _selectedShape;
		public string SelectedShape
		{
			get
			{
				return _selectedShape;
			}
			set
			{
				_selectedShape = value;
			}
		}

		/// <summary>
		/// Read by SaveVars to choose between restoring the backup and writing the new values.
		/// </summary>
		public bool DataIsValid { get; set; }
		#endregion

		internal ICommand CatSLClickedCommand { get; set; }
		internal ICommand CatTextChangedCommand { get; set; }

		#region Private Methods

		/// <summary>
		/// Function to Return proper term on dim shapes
		/// </summary>
		private string SubroomDisplay(SubroomTypeEnum enumValue)
		{
			// A fresh DimSubroomDoc is created only to reach its type list and map the enum to its
			// stored value, which is then translated for display.
			string str = new DimSubroomDoc().SubroomTypeList.GetDbValue(enumValue);
			return Xm8State.Translator.DimShapeToDisplay(str);
		}

		private void Init()
		{
			// The list is built in a fixed order, one entry per shape type the form offers.
			DimensionShapes = new ObservableCollection<string>();

			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.BayWindow));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Box));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Circle));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Clerestory));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Dormer));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Elevation));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.GableRoofBox));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.HipRoofBox));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.IntersectingCubes));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Peaked));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.SlopedCeiling));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Stairway));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Trapezoid));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Tray));
			DimensionShapes.Add(SubroomDisplay(SubroomTypeEnum.Triangle));

			GroupingDoc Grp;
			_EstData.Get(GrpID, out Grp);
			string grpName = _EstData.GetSubroom0Desc(GrpID);

			if (InsertMode)
			{
				LocalSubroomDoc = new DimSubroomDoc();
				// New subrooms default to the Box shape.
				SelectedShape = SubroomDisplay(SubroomTypeEnum.Box);

				Title = RS.DIM_UI_ADD_DIMENSIONING(grpName);

				// Subroom 0 carries the grouping's own name, so the name box is filled with it and
				// locked.
				if (SubRoomNum == 0)
				{
					this.CurrentSubroom = grpName;
					this.IsSubroomTextEnabled = false;
				}
			}
			else
			{
				var grp_subroomDoc = Grp.Dim[SubRoomNum];
				// Returns before the backup, title, missing-walls label and selected shape are set
				// when no subroom exists at this index.
				if (grp_subroomDoc == null)
					return;

				// Two separate copies: the local one is edited by the form, the backup keeps the
				// stored state for SaveVars.
				LocalSubroomDoc = new DimSubroomDoc(grp_subroomDoc);
				BackUpSubroomDoc = new DimSubroomDoc(grp_subroomDoc);

				string rawSubroom = LocalSubroomDoc.Name;
				string subroom;
				if (SubRoomNum == 0)
				{
					subroom = grpName;
					this.Title = RS.DIM_UI_EDIT_DIMENSIONING(grpName);
					IsSubroomTextEnabled = false;
				}
				else
				{
					subroom = Xm8State.Translator.SubroomDescToDisplay(rawSubroom);
					// Title is still unset here, so appending leaves just the edit-subroom title.
					this.Title += RS.DIM_UI_EDIT_DIMENSIONING_SUBROOM(grpName, subroom);
				}

				CalculateTotalMissingWalls();

				this.CurrentSubroom = subroom;
				// A subroom of unknown type is shown as Box.
				if (LocalSubroomDoc.Type == SubroomTypeEnum.Unknown)
				{
					SelectedShape = SubroomDisplay(SubroomTypeEnum.Box);
				}
				else
				{
					SelectedShape = SubroomDisplay(LocalSubroomDoc.Type);
				}
			}
			if (GetSelctedShapeControl != null)
			{
				GetSelctedShapeControl();
			}
		}

		/// <summary>
		/// Reads the count from the stored subroom each time rather than from the local copy.
		/// </summary>
		private void CalculateTotalMissingWalls()
		{
			GroupingDoc Grp;
			this._EstData.Get(GrpID, out Grp);
			DimSubroomDoc subroom = Grp.Dim[SubRoomNum];
			MissingWalls = subroom.TotalMissingWallQty.ToString();
		}

		private void OnChange(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(propName);
		}

		#endregion

		#region event Handlers
		public delegate void OnChangedDelegate(string propertyName);

		internal event OnChangedDelegate PropertyChanged;

		internal delegate void EventShowGroupingSmartList();
		#endregion event Handlers

	}


}  // namespace
