/*
 * Edits a step formula (FormulaSTP) through bindable properties. The constructor copies the
 * formula's values into the fields, multiplies each length by 1524 and bounds every value by the
 * FormulaSTPProperties minimum and maximum. SaveFormulaValues writes the values back divided by
 * 1524 and leaves the count unscaled. Each setter calls OnChange, so loading raises change notices
 * too. OnFocusChanged sets the status text and picture for the focused field, and ValidateFormula
 * rejects only a zero step count.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;


namespace Ixrerio.MP.ProjCalcFormula {
	public class FormulaStepController : FormulaBusinessController<FormulaSTP> {
		private const string STEP_DEFAULT = "Step_Default.png";
		private const string STEP_LANDING_LENGTH = "Step_LandingLength.png";
		private const string STEP_LANDING_WIDTH = "Step_LandingWidth.png";
		private const string STEP_RISE = "Step_Rise.png";
		private const string STEP_RUN = "Step_Run.png";
		private const string STEP_STEP_WIDTH = "Step_StepWidth.png";

		/// <summary>
		/// The length fields hold the scaled form that LoadFormulaValues produces (the formula
		/// value times 1524); the step count is held as stored.
		/// </summary>
		private double _stepCount;
		private double _rise;
		private double _run;
		private double _stepWidth;
		private double _landingLength;
		private double _landingWidth;

		public FormulaStepController([NotNull] FormulaSTP formula) : base(formula) {
			LoadFormulaValues();
		}

		#region FormulaBusinessController Members

		[NotNull]
		public override string Title {
			get { return RS.FRMLA_STP_DESC; }
		}

		#endregion

		public double StepCount {
			get { return _stepCount; }
			set {
				_stepCount = value;
				this.OnChange(() => StepCount);
			}
		}

		public double Rise {
			get { return _rise; }
			set {
				_rise = value;
				this.OnChange(() => Rise);
			}
		}

		public double Run {
			get { return _run; }
			set {
				_run = value;
				this.OnChange(() => Run);
			}
		}

		public double StepWidth {
			get { return _stepWidth; }
			set {
				_stepWidth = value;
				this.OnChange(() => StepWidth);
			}
		}

		public double LandingLength {
			get { return _landingLength; }
			set {
				_landingLength = value;
				this.OnChange(() => LandingLength);
			}
		}

		public double LandingWidth {
			get { return _landingWidth; }
			set {
				_landingWidth = value;
				this.OnChange(() => LandingWidth);
			}
		}

		#region FormulaBusinessController Members

		/// <summary>
		/// Matches the control name exactly; a name that isn't listed, including an empty one,
		/// leaves Status and Image as they were.
		/// </summary>
		public override void OnFocusChanged([NotNull] string focusedControl) {
			switch (focusedControl) {
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image = GetImageString(STEP_DEFAULT);
					break;
				case "StepCount":
					Status = RS.PROJCALCFORMULA_UI_STP_COUNT;
					Image = GetImageString(STEP_DEFAULT);
					break;
				case "Rise":
					Status = RS.PROJCALCFORMULA_UI_STP_RISE;
					Image = GetImageString(STEP_RISE);
					break;
				case "Run":
					Status = RS.PROJCALCFORMULA_UI_STP_RUN;
					Image = GetImageString(STEP_RUN);
					break;
				case "StepWidth":
					Status = RS.PROJCALCFORMULA_UI_STP_WIDTH;
					Image = GetImageString(STEP_STEP_WIDTH);
					break;
				case "LandingLength":
					Status = RS.PROJCALCFORMULA_UI_STP_LAND_LENGTH;
					Image = GetImageString(STEP_LANDING_LENGTH);
					break;
				case "LandingWidth":
					Status = RS.PROJCALCFORMULA_UI_STP_LAND_WIDTH;
					Image = GetImageString(STEP_LANDING_WIDTH);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula() {
			// A CompareDoubles result of 0 is taken as equality, so only a count equal to zero
			// yields the zero-value error; any other count, negatives included, passes.
			if (SysMath.CompareDoubles(StepCount, 0) == 0) {
				yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO;
			}
		}

		#endregion

		private void LoadFormulaValues() {
			// Assigns through the property setters, so each line also calls OnChange. Lengths are
			// multiplied before KeepInRange, so the bounds apply to the scaled figure: a stored
			// rise of 0.5 becomes 762 before bounding.
			StepCount = SysMath.KeepInRange(_formula.Count, FormulaSTPProperties.MinStepCountProperty, FormulaSTPProperties.MaxStepCountProperty);
			Rise = SysMath.KeepInRange(_formula.Rise * 1524d, FormulaSTPProperties.MinRiseProperty, FormulaSTPProperties.MaxRiseProperty);
			Run = SysMath.KeepInRange(_formula.Run * 1524d, FormulaSTPProperties.MinRunProperty, FormulaSTPProperties.MaxRunProperty);
			StepWidth = SysMath.KeepInRange(_formula.StepWidth * 1524d, FormulaSTPProperties.MinStepWidthProperty, FormulaSTPProperties.MaxStepWidthProperty);
			LandingLength = SysMath.KeepInRange(_formula.LandingLength * 1524d, FormulaSTPProperties.MinLandingLengthProperty, FormulaSTPProperties.MaxLandingLengthProperty);
			LandingWidth = SysMath.KeepInRange(_formula.LandingWidth * 1524d, FormulaSTPProperties.MinLandingWidthProperty, FormulaSTPProperties.MaxLandingWidthProperty);
			Image = GetImageString(STEP_DEFAULT);
		}

		protected override void SaveFormulaValues() {
			_formula.Count = StepCount;
			// Reverses the scaling from LoadFormulaValues, so a rise of 762 is stored as 0.5; the
			// count is written back as is.
			_formula.Rise = Rise / 1524d;
			_formula.Run = Run / 1524d;
			_formula.StepWidth = StepWidth / 1524d;
			_formula.LandingLength = LandingLength / 1524d;
			_formula.LandingWidth = LandingWidth / 1524d;
		}
	}
}
