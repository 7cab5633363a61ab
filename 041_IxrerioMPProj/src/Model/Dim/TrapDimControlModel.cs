/*
 * Keeps the trapezoid room dimension dialog's four values in display units and converts them to
 * and from a DimCalculateTrap in stored units. Each property setter only stores its value and
 * raises COLPropertyChanged, so no value is derived from another while editing. ValidateValues
 * writes the values back and requires the long parallel wall to be longer than the opposite wall
 * before it recalculates, and SaveOffVars then stores the result.
 */
using System;
using Core.Busi;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.Dim
{
	public class TrapDimControlModel : BaseDimControlModel
	{
		#region Declarations
		/// <summary>
		/// Receives the name of each property that changed, including the four raised while the
		/// constructor loads values.
		/// </summary>
		public Action<string> COLPropertyChanged;
		private DimCalculateTrap _trapData;
		private double _tallWallHeight;
		private double _slopingWallLength;
		private double _nonDistanceApart;
		private double _shortWallHeight;
		#endregion

		#region Public Properties

		public double LongParallelWall
		{
			get { return _tallWallHeight; }
			set { _tallWallHeight = value;
			OnChange("LongParallelWall");
			}	
		}

		public double DistanceApart
		{
			get { return _slopingWallLength; }
			set { _slopingWallLength = value;
			OnChange("DistanceApart");
			}
		}

		public double OppositeWall
		{
			get { return _nonDistanceApart; }
			set { _nonDistanceApart = value;
			OnChange("OppositeWall");
			}
		}

		public double CeilingHeight
		{
			get { return _shortWallHeight; }
			set { _shortWallHeight = value;
			OnChange("CeilingHeight");
			}	
		}
		#endregion 

		#region Constructor Methods

		public TrapDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
			: base(estData.Info.IsMetric)
		{
			_trapData = new DimCalculateTrap(estData, grpID, subroomNum, insertMode);
			InitUI();
		}

		private void InitUI()
		{
			_trapData.CalculateVars();
			setSpinnerValue();
		}

		/// <summary>
		/// Goes through the property setters, so each loaded value raises its change event; each
		/// stored value is multiplied into display units.
		/// </summary>
		private void setSpinnerValue()
		{
			LongParallelWall = _trapData.LongestPWall * SketchUnitsInDefaultUnit;
			DistanceApart = _trapData.RoomWidth * SketchUnitsInDefaultUnit;
			OppositeWall = _trapData.OppPWall * SketchUnitsInDefaultUnit;
			CeilingHeight = _trapData.RoomHeight * SketchUnitsInDefaultUnit;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// This shape has no building-code check, so a non-null callback is always given true.
		/// </summary>
		public override void CheckForCode(Action<bool> HandleCode)
		{
			if (HandleCode != null)
				HandleCode(true);
		}

		public override void ValidateValues(Action<bool> HandleValidate)
		{
			_trapData.LongestPWall = LongParallelWall / SketchUnitsInDefaultUnit;
			_trapData.RoomWidth = DistanceApart / SketchUnitsInDefaultUnit;
			_trapData.OppPWall = OppositeWall / SketchUnitsInDefaultUnit;
			_trapData.RoomHeight = CeilingHeight / SketchUnitsInDefaultUnit;

			// Passes only when the long wall is strictly longer; equal lengths, such as 12 and 12,
			// show the message, and the reply moves focus through SetFocus without calling
			// HandleValidate.
			if (SysMath.CompareDoubles(_trapData.LongestPWall, _trapData.OppPWall) != 1)
			{
				var strMsg = RS.DIM_UI_LONGEST_PARALLEL_WALL;
				var showMessage = ShowMessage;
				if (showMessage != null)
					showMessage(false, strMsg, (result, messageBox) => SetFocus());
			}
			else
			{
				// The calculator runs only on values that passed, before the caller is told that
				// validation succeeded.
				_trapData.CalculateVars();
				if (HandleValidate != null)
					HandleValidate(true);
			}
		}

		public override void CheckForZero(Action<bool> HandleZero)
		{
			// Each zero dimension adds a line; if any were found, the user is asked whether to
			// continue and HandleZero gets true only for Yes.
			string strMsg = "";

			if(SysMath.CompareDoubles(LongParallelWall,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_LONG_PARALLEL_WALL + RS.DIM_UI_VER_ZERO_VAL;
			}
			if(SysMath.CompareDoubles(DistanceApart,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_DISTANCE_APART + RS.DIM_UI_VER_ZERO_VAL;
			}
			if(SysMath.CompareDoubles(OppositeWall,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_OPPOSITE_LONG_PARALLEL + RS.DIM_UI_VER_ZERO_VAL;
			}
			if(SysMath.CompareDoubles(CeilingHeight,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_CEILING_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
			}
			if(strMsg.Length > 0)
			{
				strMsg += "\n\n" + RS.DIM_UI_CONTINUE;
				var showMessage = ShowMessage;
				if (showMessage != null)
					showMessage(true, strMsg, (result, messageBox) => HandleZero((Result.Yes == result)));
			}
			else if (HandleZero != null)
				HandleZero(true);
		}

		public override void SaveOffVars()
		{
			_trapData.SaveVars();
		}

		public override string GetShapeInfoText()
		{
			return _trapData.FormulaInfo;
		}

		public override string GetShapeTitle()
		{
			return _trapData.InfoWindowTitle;
		}
		#endregion
		#region Private Methods

		/// <summary>
		/// The delegate is copied to a local before the null check, so the call uses one consistent
		/// value.
		/// </summary>
		private void OnChange(string propName)
		{
			var evt = COLPropertyChanged;
			if (evt != null)
				evt(propName);
		}

		#endregion Private Methods
	}
}
