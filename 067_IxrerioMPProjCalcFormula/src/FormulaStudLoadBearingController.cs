/*
 * Edits a load-bearing stud wall formula (FormulaSTB). Construction turns on ShowInfo, then loads
 * the formula's values through the property setters, multiplying lengths and sizes by 1524.
 * SaveFormulaValues divides them back and leaves the four counts unscaled. Stud width, stud
 * center, header width and header thickness are loaded without range bounds and offer selection
 * lists from FormulaStaticSizeCollections; the other values are bounded by FormulaSTBProperties
 * limits. ValidateFormula checks the header against the wall length, and when thickness exceeds
 * width it swaps the two before reporting the problem. OnFocusChanged picks the status text and
 * picture for each field.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;


namespace Ixrerio.MP.ProjCalcFormula {
	public class FormulaStudLoadBearingController : FormulaBusinessController<FormulaSTB> {
		private const string STUD_LOAD_BEARING = "StudLoadBearing_Default.png";
		private const string STUD_LOAD_BEARING_STUD_CENTERS = "StudLoadBearing_StudCenters.png";
		private const string STUD_LOAD_BEARING_STUD_LENGTH = "StudLoadBearing_StudLength.png";
		private const string STUD_LOAD_BEARING_WALL_LENGTH = "StudLoadBearing_WallLength.png";

		private double _wallLength;
		private double _studLength;
		private double _studWidth;
		private double _studCenter;
		private double _topPlateCount;
		private double _cornerCount;
		private double _headerLength;
		private double _headerWidth;
		private double _headerThickness;
		private double _headerCount;

		public FormulaStudLoadBearingController([NotNull] FormulaSTB formula) : base(formula) {
			// This is the only constructor among these controllers that sets ShowInfo; the step,
			// non-bearing and trapezoid controllers leave it unset.
			ShowInfo = true;
			LoadFormulaValues();
		}

		#region FormulaBusinessController Members

		[NotNull]
		public override IImageData[] ImageData {
			get {
				// Builds a new array on every read. Each entry is a text label with fixed X, Y and
				// Width values: one for the top plates and one for the header.
				return new IImageData[] {
					new StringData { Text = RS.PROJCALCFORMULA_UI_STB_TOP_PLATES, X = 165, Y = 47, Width = 90 },
					new StringData { Text = RS.PROJCALCFORMULA_UI_STB_HEADER, X = 218, Y = 122, Width = 59 }
				};
			}
		}

		[NotNull]
		public override string Title {
			get { return RS.FRMLA_STB_DESC; }
		}

		[NotNull]
		public override string InfoText {
			get { return RS.PROJCALCFORMULA_UI_STB_INFO; }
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

		public double HeaderLength {
			get { return _headerLength; }
			set {
				_headerLength = value;
				this.OnChange(() => HeaderLength);
			}
		}

		[NotNull]
		public IEnumerable<KeyValuePair<string, double>> HeaderWidthSelectionItems {
			get { return FormulaStaticSizeCollections.StandardHeaderWidths; }
		}

		public double HeaderWidth {
			get { return _headerWidth; }
			set {
				_headerWidth = value;
				this.OnChange(() => HeaderWidth);
			}
		}

		[NotNull]
		public IEnumerable<KeyValuePair<string, double>> HeaderThicknessSelectionItems {
			get { return FormulaStaticSizeCollections.StandardHeaderThicknesses; }
		}

		public double HeaderThickness {
			get { return _headerThickness; }
			set {
				_headerThickness = value;
				this.OnChange(() => HeaderThickness);
			}
		}

		public double HeaderCount {
			get { return _headerCount; }
			set {
				_headerCount = value;
				this.OnChange(() => HeaderCount);
			}
		}

		#region FormulaBusinessController Members

		/// <summary>
		/// Only wall length, stud length and stud center have their own pictures. Every other
		/// listed field falls back to the default picture, and an unlisted name changes nothing.
		/// </summary>
		public override void OnFocusChanged([NotNull] string focusedControl) {
			switch (focusedControl) {
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
				case "WallLength":
					Status = RS.PROJCALCFORMULA_UI_STB_WALL_LENGTH;
					Image = GetImageString(STUD_LOAD_BEARING_WALL_LENGTH);
					break;
				case "StudLength":
					Status = RS.PROJCALCFORMULA_UI_STB_STUD_LENGTH;
					Image = GetImageString(STUD_LOAD_BEARING_STUD_LENGTH);
					break;
				case "StudWidth":
					Status = RS.PROJCALCFORMULA_UI_STB_STUD_WIDTH;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
				case "StudCenter":
					Status = RS.PROJCALCFORMULA_UI_STB_STUD_CENTER;
					Image = GetImageString(STUD_LOAD_BEARING_STUD_CENTERS);
					break;
				case "TopPlateCount":
					Status = RS.PROJCALCFORMULA_UI_STB_PLATE_COUNT;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
				case "CornerCount":
					Status = RS.PROJCALCFORMULA_UI_STB_CORNER_COUNT;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
				case "HeaderLength":
					Status = RS.PROJCALCFORMULA_UI_STB_HEADER_LENGTH;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
				case "HeaderWidth":
					Status = RS.PROJCALCFORMULA_UI_STB_HEADER_WIDTH;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
				case "HeaderThickness":
					Status = RS.PROJCALCFORMULA_UI_STB_HEADER_THICK;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
				case "HeaderCount":
					Status = RS.PROJCALCFORMULA_UI_STB_HEADER_COUNT;
					Image = GetImageString(STUD_LOAD_BEARING);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula() {
			// For example, with WallLength 3048, any HeaderLength that CompareDoubles rates above
			// 2286 yields the header error. This check only reports and changes no value.
			if (SysMath.CompareDoubles(HeaderLength, WallLength - 762d) > 0) {
				yield return RS.PROJCALCFORMULA_UI_STB_HEAD_ERROR;
			}

			// Because this method is an iterator, nothing in it runs until the result is
			// enumerated. A caller that stops after taking the header error never resumes to this
			// check, so the swap below doesn't happen.
			if (SysMath.CompareDoubles(HeaderThickness, HeaderWidth) > 0) {
				//switch header thickness and width.
				double temp = HeaderThickness;
				// The swap goes through the setters, so both changes call OnChange. Thickness 300
				// and width 150 become thickness 150 and width 300, so enumerating again yields no
				// dimension error.
				HeaderThickness = HeaderWidth;
				HeaderWidth = temp;
				yield return RS.PROJCALCFORMULA_UI_STB_DIM_ERROR;
			}
		}

		#endregion

		private void LoadFormulaValues() {
			WallLength = SysMath.KeepInRange(_formula.WallLength * 1524d, FormulaSTBProperties.MinWallLengthProperty, FormulaSTBProperties.MaxWallLengthProperty);
			StudLength = SysMath.KeepInRange(_formula.StudLength * 1524d, FormulaSTBProperties.MinStudLengthProperty, FormulaSTBProperties.MaxStudLengthProperty);
			// Unlike the lines around it, stud width and stud center are scaled but not bounded,
			// as are header width and thickness below.
			StudWidth = _formula.StudWidth * 1524d;
			StudCenter = _formula.StudCenter * 1524d;
			TopPlateCount = SysMath.KeepInRange(_formula.TopPlateCount, FormulaSTBProperties.MinTopPlateCountProperty, FormulaSTBProperties.MaxTopPlateCountProperty);
			CornerCount = SysMath.KeepInRange(_formula.CornerCount, FormulaSTBProperties.MinCornerCountProperty, FormulaSTBProperties.MaxCornerCountProperty);
			HeaderLength = SysMath.KeepInRange(_formula.HeaderLength * 1524d, FormulaSTBProperties.MinHeaderLengthProperty, FormulaSTBProperties.MaxHeaderLengthProperty);
			HeaderWidth = _formula.HeaderWidth * 1524d;
			HeaderThickness = _formula.HeaderThick * 1524d;
			HeaderCount = SysMath.KeepInRange(_formula.HeaderCount, FormulaSTBProperties.MinHeaderCountProperty, FormulaSTBProperties.MaxHeaderCountProperty);
			Image = GetImageString(STUD_LOAD_BEARING);
		}

		protected override void SaveFormulaValues() {
			// Mirrors LoadFormulaValues: each scaled field is divided by 1524 and the four counts
			// are written unchanged. What is stored includes any bounding done on load and any
			// swap made by ValidateFormula.
			_formula.WallLength = WallLength / 1524d;
			_formula.StudLength = StudLength / 1524d;
			_formula.StudWidth = StudWidth / 1524d;
			_formula.StudCenter = StudCenter / 1524d;
			_formula.TopPlateCount = TopPlateCount;
			_formula.CornerCount = CornerCount;
			_formula.HeaderLength = HeaderLength / 1524d;
			_formula.HeaderWidth = HeaderWidth / 1524d;
			_formula.HeaderThick = HeaderThickness / 1524d;
			_formula.HeaderCount = HeaderCount;
		}
	}
}
