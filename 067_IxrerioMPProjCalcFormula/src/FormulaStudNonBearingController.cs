/*
 * Edits a non-bearing stud wall formula (FormulaSTN) in the same pattern as the load-bearing
 * controller, but with only wall, stud, plate and corner values and no header fields. The
 * constructor loads the formula through the property setters, each of which calls OnChange.
 * Lengths and sizes are multiplied by 1524 on load and divided by 1524 in SaveFormulaValues, while
 * the counts pass through unscaled. ValidateFormula reports nothing, so no value is rejected or
 * reordered here.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;


namespace Ixrerio.MP.ProjCalcFormula {
	public class FormulaStudNonBearingController : FormulaBusinessController<FormulaSTN> {
		private const string STUD_NON_LOAD_BEARING = "StudNonBearing_Default.png";
		private const string STUD_NON_LOAD_BEARING_STUD_CENTERS = "StudNonBearing_StudCenters.png";
		private const string STUD_NON_LOAD_BEARING_STUD_LENGTH = "StudNonBearing_StudLength.png";
		private const string STUD_NON_LOAD_BEARING_WALL_LENGTH = "StudNonBearing_WallLength.png";

		private double _wallLength;
		private double _studLength;
		private double _studWidth;
		private double _studCenter;
		private double _topPlateCount;
		private double _cornerCount;

		public FormulaStudNonBearingController([NotNull] FormulaSTN formula) : base(formula) {
			LoadFormulaValues();
		}

		#region FormulaBusinessController Members

		[NotNull]
		public override IImageData[] ImageData {
			// Builds a fresh one-element array on each read, holding only the top plates label;
			// its Y and Width differ from the load-bearing controller's label.
			get {
				return new IImageData[] { new StringData { Text = RS.PROJCALCFORMULA_UI_STB_TOP_PLATES, X = 165, Y = 50, Width = 86 } };
			}
		}

		[NotNull]
		public override string Title {
			get { return RS.FRMLA_STN_DESC; }
		}

		#endregion

		public double WallLength {
			get { return _wallLength; }
			set {
				_wallLength = value;
				this.OnChange(() => WallLength);
			}
		}

		public double StudLength {
			get { return _studLength; }
			set {
				_studLength = value;
				this.OnChange(() => StudLength);
			}
		}

		[NotNull]
		public IEnumerable<KeyValuePair<string, double>> StudWidthSelectionItems {
			get { return FormulaStaticSizeCollections.StandardStudWidths; }
		}

		public double StudWidth {
			get { return _studWidth; }
			set {
				_studWidth = value;
				this.OnChange(() => StudWidth);
			}
		}

		[NotNull]
		public IEnumerable<KeyValuePair<string, double>> StudCenterSelectionItems {
			get { return FormulaStaticSizeCollections.StandardStudCenters; }
		}

		public double StudCenter {
			get { return _studCenter; }
			set {
				_studCenter = value;
				this.OnChange(() => StudCenter);
			}
		}

		public double TopPlateCount {
			get { return _topPlateCount; }
			set {
				_topPlateCount = value;
				this.OnChange(() => TopPlateCount);
			}
		}

		public double CornerCount {
			get { return _cornerCount; }
			set {
				_cornerCount = value;
				this.OnChange(() => CornerCount);
			}
		}

		#region FormulaBusinessController Members

		/// <summary>
		/// Wall length, stud length and stud center get their own pictures, and the other listed
		/// fields use the default. A name that isn't listed leaves Status and Image unchanged.
		/// </summary>
		public override void OnFocusChanged([NotNull] string focusedControl) {
			switch (focusedControl) {
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image = GetImageString(STUD_NON_LOAD_BEARING);
					break;
				case "WallLength":
					Status = RS.PROJCALCFORMULA_UI_STN_WALL_LENGTH;
					Image = GetImageString(STUD_NON_LOAD_BEARING_WALL_LENGTH);
					break;
				case "StudLength":
					Status = RS.PROJCALCFORMULA_UI_STN_STUD_LENGTH;
					Image = GetImageString(STUD_NON_LOAD_BEARING_STUD_LENGTH);
					break;
				case "StudWidth":
					Status = RS.PROJCALCFORMULA_UI_STN_STUD_WIDTH;
					Image = GetImageString(STUD_NON_LOAD_BEARING);
					break;
				case "StudCenter":
					Status = RS.PROJCALCFORMULA_UI_STN_STUD_CENTER_WIDTH;
					Image = GetImageString(STUD_NON_LOAD_BEARING_STUD_CENTERS);
					break;
				case "TopPlateCount":
					Status = RS.PROJCALCFORMULA_UI_STN_PLATE_COUNT;
					Image = GetImageString(STUD_NON_LOAD_BEARING);
					break;
				case "CornerCount":
					Status = RS.PROJCALCFORMULA_UI_STN_CORNER_COUNT;
					Image = GetImageString(STUD_NON_LOAD_BEARING);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula() {
			// Yields an empty sequence, so every set of values passes validation.
			yield break;
		}

		#endregion

		private void LoadFormulaValues() {
			// Wall length, stud length and both counts are bounded by FormulaSTNProperties limits
			// after scaling; for example, a stored wall length of 2 becomes 3048 before
			// KeepInRange. Stud width and stud center are only scaled.
			WallLength = SysMath.KeepInRange(_formula.WallLength * 1524d, FormulaSTNProperties.MinWallLengthProperty, FormulaSTNProperties.MaxWallLengthProperty);
			StudLength = SysMath.KeepInRange(_formula.StudLength * 1524d, FormulaSTNProperties.MinStudLengthProperty, FormulaSTNProperties.MaxStudLengthProperty);
			StudWidth = _formula.StudWidth * 1524d;
			StudCenter = _formula.StudCenter * 1524d;
			TopPlateCount = SysMath.KeepInRange(_formula.TopPlateCount, FormulaSTNProperties.MinTopPlateCountProperty, FormulaSTNProperties.MaxTopPlateCountProperty);
			CornerCount = SysMath.KeepInRange(_formula.CornerCount, FormulaSTNProperties.MinCornerCountProperty, FormulaSTNProperties.MaxCornerCountProperty);
			Image = GetImageString(STUD_NON_LOAD_BEARING);
		}

		protected override void SaveFormulaValues() {
			// Divides each scaled value by 1524, so 3048 is stored as 2, and writes the counts
			// back unchanged.
			_formula.WallLength = WallLength / 1524d;
			_formula.StudLength = StudLength / 1524d;
			_formula.StudWidth = StudWidth / 1524d;
			_formula.StudCenter = StudCenter / 1524d;
			_formula.TopPlateCount = TopPlateCount;
			_formula.CornerCount = CornerCount;
		}
	}
}
