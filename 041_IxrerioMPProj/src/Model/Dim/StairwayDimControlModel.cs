/*
 * Keeps the stairway dimension dialog's editable values in display units and turns them into and
 * out of a DimCalculateStair in stored units, dividing or multiplying by SketchUnitsInDefaultUnit.
 * Setting risers, riser height, base height, top height or total rise recomputes the other heights
 * and the tread width by writing their fields directly, so only the property that was set raises
 * PropertyChanged. The host is expected to call CheckForZero, ValidateValues and CheckForCode,
 * each of which answers through its callback, often only after a ShowMessage reply, and then
 * SaveOffVars to store the result.
 */
using System;
using Core.Data.Enums;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Presenter.Dim;

namespace Ixrerio.MP.Proj.Model.Dim
{
	public class StairwayDimControlModel : BaseDimControlModel
	{
		#region Declarations
		/// <summary>
		/// Used in place of a stored tread overhang of zero when values are loaded, before unit
		/// scaling.
		/// </summary>
		private const double _MIN_TREAD_DEPTH = .0625D;
		/// <summary>
		/// Receives the name of each property that changed; the constructor raises it once with an
		/// empty name.
		/// </summary>
		public Action<string> PropertyChanged;
		public Action SetFocusNumRisers;
		public Action SetFocusRiserHeight;
		private DimCalculateStair _stairData;
		private double _length;
		private double _width;
		private double _heightBase;
		private double _treadOverhang;
		private double _riserHeight;
		private double _heightTop;
		private double _totalRise;
		private int _numberOfRisers;
		private double _stepLength;
		private bool _stepLengthEnabled;
		private int _ceilingTypeIndex;
		#endregion
		/// <summary>
		/// Set only by the RiserHeight setter, so CheckForCode warns only after the user has edited
		/// the riser height.
		/// </summary>
		private bool riserHeightHasChanged;
		private double _treadWidth;

		#region Public Properties

		public int CeilingTypeIndex
		{
			get { return _ceilingTypeIndex; }
			// The index is cast to CeilingTypeEnum, and step length can be edited only when that
			// value is STEPPED; index 0 (flat) also turns on the height rebalancing in
			// ReCalculateHeight.
			set {
				_ceilingTypeIndex = value;
				var ceilingType=(CeilingTypeEnum)_ceilingTypeIndex;
				if (ceilingType == CeilingTypeEnum.STEPPED)
				{
					StepLengthEnabled = true;
				}
				else
				{
					StepLengthEnabled = false;
				}
				OnChange("CeilingTypeIndex");
			}
		}
		public bool StepLengthEnabled
		{
			get { return _stepLengthEnabled; }
			set {
				_stepLengthEnabled = value;
				OnChange("StepLengthEnabled");
			}
		}

		public double Length
		{
			get { return _length; }
			// Tread width is recomputed only when there are risers.
			set {
				_length = value;
				LengthValueChanged();
				OnChange("Length");
			}
		}

		public double Width
		{
			get { return _width; }
			set {
				_width = value;
				OnChange("Width");
			}
		}

		public double HeightBase
		{
			get { return _heightBase; }
			set {
				_heightBase = value;
				HeightBaseOrTotalRiseValueChanged();
				OnChange("HeightBase");
			}
		}

		public double StepLength
		{
			get { return _stepLength; }
			set {
				_stepLength = value;
				OnChange("StepLength");
			}
		}

		public int NumberOfRisers
		{
			get { return _numberOfRisers; }
			// Order matters: tread width uses the new count, riser height becomes TotalRise /
			// count, and total rise becomes count × riser height before the heights are
			// rebalanced; for example TotalRise 96 with 12 risers gives riser 8 and total rise 96
			// again.
			set {
				_numberOfRisers = value;

				CalculateTreadWidth();
				CalculateRiserHeight();
				CalculateRiserHeightHelper();

				OnChange("NumberOfRisers");
			}
		}

		public double TreadOverhang
		{
			get {
				return _treadOverhang;
			}
			set {
				_treadOverhang = value;
				TreadOhngHelperFunction();
				OnChange("TreadOverhang");
			}
		}

		public double RiserHeight
		{
			get {
				return _riserHeight;
			}
			// Total rise becomes risers × new riser height, and on a flat ceiling the base and top
			// heights follow it.
			set {
				_riserHeight = value;
				riserHeightHasChanged = true;
				CalculateRiserHeightHelper();
				OnChange("RiserHeight");
			}
		}

		public double HeightTop
		{
			get {
				return _heightTop;
			}
			set {
				_heightTop = value;
				ReCalculateHeight();
				OnChange("HeightTop");
			}
		}

		public double TotalRise
		{
			get {
				return _totalRise;
			}
			set {
				_totalRise = value;
				HeightBaseOrTotalRiseValueChanged();
				OnChange("TotalRise");
			}
		}

		public double TreadWidth
		{
			get { return _treadWidth; }
			set { _treadWidth = value;
				OnChange("TreadWidth");
			}
		}
		#endregion

		#region Contruction Methods

		/// <summary>
		/// Builds the stair calculator for the given group and subroom, loads its values, then
		/// tells listeners once that the model is ready.
		/// </summary>
		public StairwayDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
			: base(estData.Info.IsMetric)
		{
			_stairData = new DimCalculateStair(estData, grpID, subroomNum, insertMode);
			InitUI();
			OnChange("");
		}

		private void InitUI()
		{
			riserHeightHasChanged = false;

			// Unknown ceiling type strings fall back to index 0, the same as FLAT.
			switch (_stairData.CeilingType)
			{
				case "FLAT":
					CeilingTypeIndex = 0;
					break;
				case "SLOPED":
					CeilingTypeIndex = 1;
					break;
				case "STEPPED":
					CeilingTypeIndex = 2;
					break;
				default:
					CeilingTypeIndex = 0;
					break;
			}


			// Runs after the ceiling type is set so that the loaded values are already calculated
			// when they are copied out.
			_stairData.CalculateVars();
			
			setSpinnerValue();
		}

		/// <summary>
		/// Writes the backing fields directly, so loading neither raises change events nor runs any
		/// recalculation.
		/// </summary>
		private void setSpinnerValue()
		{
			_length = _stairData.StairLength * SketchUnitsInDefaultUnit;
			_width = _stairData.StairWidth * SketchUnitsInDefaultUnit;
			_heightBase = _stairData.BaseHeight * SketchUnitsInDefaultUnit;
			_stepLength = _stairData.StepLength * SketchUnitsInDefaultUnit;
			_numberOfRisers = (int)_stairData.NumOfRisers;
			_treadOverhang = (_stairData.TreadOverhang == 0 ? _MIN_TREAD_DEPTH : _stairData.TreadOverhang) * SketchUnitsInDefaultUnit;


			_riserHeight = _stairData.RiserHeight * SketchUnitsInDefaultUnit;
			_heightTop = _stairData.TopHeight * SketchUnitsInDefaultUnit;
			_totalRise = _stairData.TotalRise * SketchUnitsInDefaultUnit;

		}
		public override void CheckForCode(Action<bool> HandleCode)
		{
			// The threshold is compared against the stored riser height, which ValidateValues has
			// just updated, so this is meant to run after validation.
			if (_stairData.RiserHeight > (8D / 12D) && riserHeightHasChanged)
			{
				var unitConvert = new UnitConvert(false) {Rounding = UnitConvert.InchRoundingEnum.Sixteenth, Format = UnitConvert.ConvertFormat.DecFt};
				var val=unitConvert.MakeEnglishString(984.25D);
				var xmsg=RS.DIM_UI_BUILDING_CODE(val);
				var showMessage = ShowMessage;
				if (showMessage != null)
				{
					// The caller's callback gets true only if the user answers Yes; no result is
					// passed when ShowMessage is unset.
					showMessage(true, xmsg, (result, messageBox) => {
						HandleCode(Result.Yes == result);
					});
					SetFocusRiserHeight();
				}
				return;
			}

			if (HandleCode != null)
				HandleCode(true);
		}

		public override void ValidateValues(Action<bool> HandleValidate)
		{
			// Each display value goes back to stored units by dividing by the same factor that
			// setSpinnerValue multiplied by.
			_stairData.StairLength = Length / SketchUnitsInDefaultUnit;
			_stairData.StairWidth = Width / SketchUnitsInDefaultUnit;
			_stairData.BaseHeight = HeightBase / SketchUnitsInDefaultUnit;
			_stairData.StepLength = StepLength / SketchUnitsInDefaultUnit;
			_stairData.NumOfRisers = ((double)NumberOfRisers);
			_stairData.TreadOverhang = TreadOverhang / SketchUnitsInDefaultUnit;
			_stairData.RiserHeight = RiserHeight / SketchUnitsInDefaultUnit;
			_stairData.TopHeight = HeightTop / SketchUnitsInDefaultUnit;
			_stairData.TotalRise = TotalRise / SketchUnitsInDefaultUnit;
			switch (CeilingTypeIndex)
			{
				case 0:
					_stairData.CeilingType = "FLAT";
					break;
				case 1:
					_stairData.CeilingType = "SLOPED";
					break;
				case 2:
					_stairData.CeilingType = "STEPPED";
					break;
				default:
					_stairData.CeilingType = "FLAT";
					break;
			}

			// For a stepped ceiling the step length is clamped to the geometric maximum; both the
			// stored value and the spinner's sketch-unit value are updated.
			if (CeilingTypeIndex == 2)
			{
				var maxStepLength = GetStepLthMax();
				if (_stairData.StepLength > maxStepLength)
				{
					_stairData.StepLength = maxStepLength;
					StepLength = maxStepLength * SketchUnitsInDefaultUnit;
				}
			}

			// The limit is checked on display-unit values; when it is exceeded, HandleValidate is
			// never called and the reply returns focus to the riser count.
			if (NumberOfRisers * RiserHeight > 50.0D)
			{
				var errMsg = RS.DIM_UI_RISER_HEIGHT_ERR(50.0D);
				var showMessage = ShowMessage;
				if (showMessage != null)
					showMessage(false, errMsg, (result, messageBox) => SetFocusNumRisers());
			}
			else
			{
				// The calculator runs again only on values that passed, before the caller is told
				// that validation succeeded.
				_stairData.CalculateVars();
				if (HandleValidate != null)
					HandleValidate(true);
			}
		}

		public override void CheckForZero(Action<bool> HandleZero)
		{
			// Every zero field adds its own line, so the user sees all of them in one question;
			// step length counts only for a stepped ceiling.
			string strMsg = "";
			if(SysMath.CompareDoubles(Length,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_LENGTH_0;
			}
			if(SysMath.CompareDoubles(Width,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_WIDTH_0;
			}
			if(SysMath.CompareDoubles(HeightBase,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_BASE_HEIGHT_0;
			}
			if(SysMath.CompareDoubles(StepLength,0)==0 && CeilingTypeIndex==2)
			{
				strMsg += "\n" + RS.DIM_UI_STEP_LENGTH_0;
			}
			if(NumberOfRisers==0)
			{
				strMsg += "\n" + RS.DIM_UI_RISER_COUNT_0;
			}
			if(SysMath.CompareDoubles(HeightTop,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_TOP_HEIGHT_0;
			}
			if(SysMath.CompareDoubles(TotalRise,0)==0)
			{
				strMsg += "\n" + RS.DIM_UI_TOTAL_RISE_0;
			}
			if(strMsg.Length > 0)
			{
				strMsg += "\n\n" + RS.DIM_UI_CONTINUE;
				var showMessage = ShowMessage;
				if (showMessage != null)
					showMessage(true, strMsg, (result, messageBox) => HandleZero((Result.Yes==result)));
			}
			else if (HandleZero != null)
				HandleZero(true);
		}

		public override void SaveOffVars()
		{
			_stairData.SaveVars();
		}

		public override string GetShapeInfoText()
		{
			return _stairData.FormulaInfo;
		}

		public override string GetShapeTitle()
		{
			return _stairData.InfoWindowTitle;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// The delegate is copied to a local before the null check, so the call uses one consistent
		/// value.
		/// </summary>
		private void OnChange(string propName)
		{
			var evt = PropertyChanged;
			if (evt != null)
				evt(propName);
		}

		/// <summary>
		/// Only on a flat ceiling with all three heights positive: top = base − total rise, and
		/// only if that is not negative; base 10 and total 8 give top 2.
		/// </summary>
		private void HeightBaseOrTotalRiseValueChanged()
		{
			if (SysMath.CompareDoubles(HeightBase, 0) == 1 && SysMath.CompareDoubles(HeightTop, 0) == 1 && SysMath.CompareDoubles(TotalRise, 0) == 1 && CeilingTypeIndex == 0)
			{
				if (SysMath.CompareDoubles(HeightBase - TotalRise, 0) >= 0)
				{
					_heightTop = HeightBase - TotalRise;
				}
			}
		}

		/// <summary>
		/// Tread width = Length / risers + TreadOverhang; for example Length 120, 12 risers and
		/// overhang 1 give 11. Setting TreadWidth raises its own change event.
		/// </summary>
		private void CalculateTreadWidth()
		{
			_stairData.NumOfRisers = NumberOfRisers;
			if (NumberOfRisers > 0)
			{
				var val = NumberOfRisers == 0 ? 1 : NumberOfRisers;
				TreadWidth = (Length / val) + TreadOverhang;
			}
		}

		private void CalculateRiserHeight()
		{
			if (NumberOfRisers != 0) 
				_riserHeight = TotalRise / NumberOfRisers;
		}

		private void CalculateRiserHeightHelper()
		{
			if (NumberOfRisers != 0)
			{
				_totalRise = NumberOfRisers * RiserHeight;
				ReCalculateHeight();
			}
		}

		/// <summary>
		/// On a flat ceiling: base becomes the larger of base and top, total rise becomes base −
		/// top, base is rebuilt as top + total, and top as base − total. For example base 10 and
		/// top 2 give total 8 and keep 10 and 2. Base 3 and top 5 give base 5 and total 0, and the
		/// later steps are skipped because total is zero.
		/// </summary>
		private void ReCalculateHeight()
		{
			if (CeilingTypeIndex == 0)
			{
				if (SysMath.CompareDoubles(HeightBase, 0) != 0 && SysMath.CompareDoubles(HeightTop, 0) != 0)
				{
					_heightBase = System.Math.Max(HeightBase, HeightTop);

					if (SysMath.CompareDoubles(HeightBase - HeightTop, 0) >= 0)
					{
						_totalRise = HeightBase - HeightTop;
					}
				}
				if (SysMath.CompareDoubles(HeightBase, 0) == 1 && SysMath.CompareDoubles(HeightTop, 0) == 1 && SysMath.CompareDoubles(TotalRise, 0) == 1)
				{
					_heightBase = HeightTop + TotalRise;
				}
			}
			if (SysMath.CompareDoubles(HeightBase, 0) != 0 && SysMath.CompareDoubles(HeightTop, 0) != 0 && SysMath.CompareDoubles(TotalRise, 0) != 0 && CeilingTypeIndex == 0)
			{
				if (SysMath.CompareDoubles(HeightBase - TotalRise, 0) >= 0)
				{
					_heightTop = HeightBase - TotalRise;
				}
			}
		}

		private void TreadOhngHelperFunction()
		{
			CalculateTreadWidth();
		}

		private void LengthValueChanged()
		{
			if (NumberOfRisers != 0) CalculateTreadWidth();
		}

		/// <summary>
		/// Works in stored units: because tan(atan(rise/length)) is rise/length, the result is
		/// (base − constant) × length / rise. Base 10, length 12 and rise 9 give 3.33 × 12 / 9 ≈
		/// 4.44. A zero length or zero rise gives 0.
		/// </summary>
		private double GetStepLthMax()
		{// max step length = (base height - 80") / tan(A), where A = arctan( total rise / stair length )
			var a = _stairData.BaseHeight - 6.66666666666666667D;// converted to 80" measured to second-story floor, which is 6.666666 ft.
			var angle = 0D;
			if (_stairData.StairLength != 0)
			{
				angle = System.Math.Atan(_stairData.TotalRise / _stairData.StairLength);
			}
			var denominator = System.Math.Tan(angle);
			if (SysMath.CompareDoubles(denominator, 0) == 0) return 0D;

			var maxStepLength = a / denominator;
			return maxStepLength;
		}

		#endregion
	}
}
