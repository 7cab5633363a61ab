/*
 * Edits a FormulaCOL through six bindable numbers: length, width, thickness, height, diameter and
 * quantity. The constructor loads them from the formula with scaling and range limits.
 * OnFocusChanged picks the hint text and picture for the focused field. ValidateFormula, reached
 * through the base Validate, may swap length and width before it checks the diameter.
 * SaveFormulaValues, called from the base SaveValues, writes the edited values back.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
	public class FormulaColumnController: FormulaBusinessController<FormulaCOL>
	{
		[NotNull]	private const string COLUMN_IMAGE					= "Column_Default.png";
		[NotNull]	private const string COLUMN_IMAGE_DIAMETER			= "Column_Diameter.png";
		[NotNull]	private const string COLUMN_IMAGE_HEIGHT			= "Column_Height.png";
		[NotNull]	private const string COLUMN_IMAGE_LENGTH			= "Column_Length.png";
		[NotNull]	private const string COLUMN_IMAGE_THICKNESS			= "Column_Thickness.png";
		[NotNull]	private const string COLUMN_IMAGE_WIDTH				= "Column_Width.png";

		/// <summary>
		/// All five dimensions are kept at 1524 times the formula's stored value; quantity is
		/// unscaled.
		/// </summary>
		private double _length;
		private double _width;
		private double _thickness;
		private double _height;
		private double _diameter;
		private double _quantity;

		public FormulaColumnController([NotNull] FormulaCOL formula)
			: base(formula)
		{
			LoadFormulaValues();
		}

		[NotNull]
		public override string Title { get { return RS.FRMLA_COL_DESC; } }

		public double Length
		{
			get { return _length; }
			set { _length = value; this.OnChange(() => Length); }}

		public double Width
		{
			get { return _width; }
			set { _width = value; this.OnChange(() => Width); }}

		public double Thickness
		{
			get { return _thickness; }
			set { _thickness = value; this.OnChange(() => Thickness); }}

		public double Height
		{
			get { return _height; }
			set { _height = value; this.OnChange(() => Height); }}

		public double Diameter
		{
			get { return _diameter; }
			set { _diameter = value; this.OnChange(() => Diameter); }}

		public double Quantity
		{
			get { return _quantity; }
			set { _quantity = value; this.OnChange(() => Quantity); }
		}

		/// <summary>
		/// Unrecognised control names change nothing; Name and Quantity share the default picture.
		/// </summary>
		public override void OnFocusChanged([NotNull] string focusedControl)
		{
			switch (focusedControl)
			{
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image  = GetImageString(COLUMN_IMAGE);
					break;

				case "Length":
					Status = RS.PROJCALCFORMULA_UI_COL_LENGTH;
					Image  = GetImageString(COLUMN_IMAGE_LENGTH);
					break;

				case "Width":
					Status = RS.PROJCALCFORMULA_UI_COL_WIDTH;
					Image = GetImageString(COLUMN_IMAGE_WIDTH);
					break;

				case "Thickness":
					Status = RS.PROJCALCFORMULA_UI_COL_THICK;
					Image  = GetImageString(COLUMN_IMAGE_THICKNESS);
					break;

				case "Height":
					Status = RS.PROJCALCFORMULA_UI_COL_HEIGHT;
					Image  = GetImageString(COLUMN_IMAGE_HEIGHT);
					break;

				case "Diameter":
					Status = RS.PROJCALCFORMULA_UI_COL_DIAMETER;
					Image  = GetImageString(COLUMN_IMAGE_DIAMETER);
					break;

				case "Quantity":
					Status = RS.PROJCALCFORMULA_UI_COL_COUNT;
					Image  = GetImageString(COLUMN_IMAGE);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula()
		{
			// A width larger than the length is swapped into Length through the setters before any
			// other check, and an error is still yielded. This happens only when the result is
			// enumerated.
			if (SysMath.CompareDoubles(Length, Width) < 0)
			{
				double temp = Width; Width = Length; Length = temp;
				yield return RS.PROJCALCFORMULA_UI_COL_TOO_WIDE;
			}

			// Uses Width after any swap, and scales ConvertToFeet(0, 3) by the same 1524 so both
			// sides of the comparison share one scale. For example, with Length 1000 and Width
			// 2000 the swap makes Width 1000, and the diameter is then tested against 1000 minus
			// that scaled amount.
			double baseLess3Inches = Width - BaseFormula.ConvertToFeet(0, 3) * 1524;
			if (SysMath.CompareDoubles(Diameter, baseLess3Inches) > 0)
			{
				yield return RS.PROJCALCFORMULA_UI_COL_BAD_DIAMETER;
			}

			// Quantity is checked whatever the checks above found, so several errors can come back
			// together.
			if (SysMath.CompareDoubles(Quantity, 0.0) == 0)
				yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
		}

		private void LoadFormulaValues()
		{
			Image		= GetImageString(COLUMN_IMAGE);

			// Each dimension is multiplied by 1524.0 before SysMath.KeepInRange is applied with
			// the matching FormulaCOLProperties bounds.
			Length		= SysMath.KeepInRange(_formula.Length   * 1524.0, FormulaCOLProperties.MinLengthProperty,		FormulaCOLProperties.MaxLengthProperty);
			Width		= SysMath.KeepInRange(_formula.Width    * 1524.0, FormulaCOLProperties.MinWidthProperty,		FormulaCOLProperties.MaxWidthProperty);
			Thickness	= SysMath.KeepInRange(_formula.Thick	 * 1524.0, FormulaCOLProperties.MinThicknessProperty,	FormulaCOLProperties.MaxThicknessProperty);
			Height		= SysMath.KeepInRange(_formula.Height	 * 1524.0, FormulaCOLProperties.MinHeightProperty,		FormulaCOLProperties.MaxHeightProperty);
			Diameter	= SysMath.KeepInRange(_formula.Diameter * 1524.0, FormulaCOLProperties.MinDiameterProperty,	FormulaCOLProperties.MaxDiameterProperty);
			Quantity	= SysMath.KeepInRange(_formula.Count,			 FormulaCOLProperties.MinQuantityProperty,	FormulaCOLProperties.MaxQuantityProperty);
		}

		protected override void SaveFormulaValues()
		{
			// Dividing by 1524.0 reverses the load scaling; Quantity goes back as it is.
			_formula.Length   = Length    / 1524.0;
			_formula.Width    = Width     / 1524.0;
			_formula.Thick    = Thickness / 1524.0;
			_formula.Height   = Height    / 1524.0;
			_formula.Diameter = Diameter  / 1524.0;
			_formula.Count    = Quantity;
		}
	}
}
