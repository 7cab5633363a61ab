/*
 * Edits a trapezoid concrete wall formula (FormulaTRCNCWAL). The constructor loads the length, the
 * two end heights and the thickness multiplied by 1524, plus an unscaled segment count. Each value
 * is bounded by FormulaTRCNCWALProperties limits and set through a setter that calls OnChange.
 * SaveFormulaValues divides the lengths back by 1524. ValidateFormula keeps the tallest end at
 * least as high as the shortest by swapping them, and rejects a zero segment count.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;


namespace Ixrerio.MP.ProjCalcFormula {
	public class FormulaTrapezoidConcreteController : FormulaBusinessController<FormulaTRCNCWAL> {
		private const string TRAPEZOID_CONCRETE = "TrapezoidConcrete_Default.png";
		private const string TRAPEZOID_CONCRETE_LENGTH = "TrapezoidConcrete_Length.png";
		private const string TRAPEZOID_CONCRETE_SHOREST_END_HEIGHT = "TrapezoidConcrete_ShortestEndHeight.png";
		private const string TRAPEZOID_CONCRETE_TALLEST_END_HEIGHT = "TrapezoidConcrete_TallestEndHeight.png";
		private const string TRAPEZOID_CONCRETE_THICKNESS = "TrapezoidConcrete_Thickness.png";

		private double _length;
		private double _tallestEndHeight;
		private double _shortestEndHeight;
		private double _thickness;
		private double _segmentCount;

		public FormulaTrapezoidConcreteController([NotNull] FormulaTRCNCWAL formula) : base(formula) {
			LoadFormulaValues();
		}

		#region FormulaBusinessController Members

		[NotNull]
		public override string Title {
			get { return RS.FRMLA_TRCNCWAL_DESC; }
		}

		#endregion

		public double Length {
			get { return _length; }
			set {
				_length = value;
				this.OnChange(() => Length);
			}
		}

		public double TallestEndHeight {
			get { return _tallestEndHeight; }
			set {
				_tallestEndHeight = value;
				this.OnChange(() => TallestEndHeight);
			}
		}

		public double ShortestEndHeight {
			get { return _shortestEndHeight; }
			set {
				_shortestEndHeight = value;
				this.OnChange(() => ShortestEndHeight);
			}
		}

		public double Thickness {
			get { return _thickness; }
			set {
				_thickness = value;
				this.OnChange(() => Thickness);
			}
		}

		public double SegmentCount {
			get { return _segmentCount; }
			set {
				_segmentCount = value;
				this.OnChange(() => SegmentCount);
			}
		}

		#region FormulaBusinessController Members

		/// <summary>
		/// Segment count shares the default picture with Name; an unmatched name changes nothing.
		/// </summary>
		public override void OnFocusChanged([NotNull] string focusedControl) {
			switch (focusedControl) {
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image = GetImageString(TRAPEZOID_CONCRETE);
					break;
				case "Length":
					Status = RS.PROJCALCFORMULA_UI_TRCNCWAL_LENGTH;
					Image = GetImageString(TRAPEZOID_CONCRETE_LENGTH);
					break;
				case "TallestEndHeight":
					Status = RS.PROJCALCFORMULA_UI_TRCNCWAL_TALL_HEIGHT;
					Image = GetImageString(TRAPEZOID_CONCRETE_TALLEST_END_HEIGHT);
					break;
				case "ShortestEndHeight":
					Status = RS.PROJCALCFORMULA_UI_TRCNCWAL_SHORT_HEIGHT;
					Image = GetImageString(TRAPEZOID_CONCRETE_SHOREST_END_HEIGHT);
					break;
				case "Thickness":
					Status = RS.PROJCALCFORMULA_UI_TRCNCWAL_THICK;
					Image = GetImageString(TRAPEZOID_CONCRETE_THICKNESS);
					break;
				case "SegmentCount":
					Status = RS.PROJCALCFORMULA_UI_TRCNCWAL_COUNT;
					Image = GetImageString(TRAPEZOID_CONCRETE);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula() {
			// For example, shortest 900 and tallest 600 are swapped through the setters to 600 and
			// 900, and the dimension error is yielded. As this method is an iterator, the swap
			// happens only when the caller enumerates the result.
			if (SysMath.CompareDoubles(ShortestEndHeight, TallestEndHeight) > 0) {
				//switch ends' height.
				double temp = ShortestEndHeight;
				ShortestEndHeight = TallestEndHeight;
				TallestEndHeight = temp;
				yield return RS.PROJCALCFORMULA_UI_TRMASWAL_DIM_ERROR;
			}
			// Checked after any swap, so one enumeration can yield both errors; a nonzero count
			// passes whatever its sign.
			if (SysMath.CompareDoubles(SegmentCount, 0) == 0) {
				yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO;
			}
		}

		#endregion

		private void LoadFormulaValues() {
			// Formula fields are read under different names (TallHeight, ShortHeight, Thick,
			// Count). The bounds apply to the scaled value; for example, a stored length of 3
			// becomes 4572 before KeepInRange.
			Length = SysMath.KeepInRange(_formula.Length * 1524d, FormulaTRCNCWALProperties.MinLengthProperty, FormulaTRCNCWALProperties.MaxLengthProperty);
			TallestEndHeight = SysMath.KeepInRange(_formula.TallHeight * 1524d, FormulaTRCNCWALProperties.MinTallestEndHeightProperty, FormulaTRCNCWALProperties.MaxTallestEndHeightProperty);
			ShortestEndHeight = SysMath.KeepInRange(_formula.ShortHeight * 1524d, FormulaTRCNCWALProperties.MinShortestEndHeightProperty, FormulaTRCNCWALProperties.MaxShortestEndHeightProperty);
			Thickness = SysMath.KeepInRange(_formula.Thick * 1524d, FormulaTRCNCWALProperties.MinThicknessProperty, FormulaTRCNCWALProperties.MaxThicknessProperty);
			SegmentCount = SysMath.KeepInRange(_formula.Count, FormulaTRCNCWALProperties.MinSegmentCountProperty, FormulaTRCNCWALProperties.MaxSegmentCountProperty);
			Image = GetImageString(TRAPEZOID_CONCRETE);
		}

		protected override void SaveFormulaValues() {
			// Writes back under the formula's own names, so TallestEndHeight goes to TallHeight; a
			// length of 4572 is stored as 3.
			_formula.Length = Length / 1524d;
			_formula.TallHeight = TallestEndHeight / 1524d;
			_formula.ShortHeight = ShortestEndHeight / 1524d;
			_formula.Thick = Thickness / 1524d;
			_formula.Count = SegmentCount;
		}
	}
}
