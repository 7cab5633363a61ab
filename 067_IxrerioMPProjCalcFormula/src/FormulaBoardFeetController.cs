/*
 * Edits a FormulaBF through four bindable numbers: Length, Width, Thickness and Quantity. The
 * constructor copies the formula's values into these properties. The UI then edits them and calls
 * OnFocusChanged to swap the hint text and picture. Later, the base class's Validate and
 * SaveValues call ValidateFormula and SaveFormulaValues. Until SaveValues runs, edits live only in
 * this controller's fields and not in the formula.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
	public class FormulaBoardFeetController : FormulaBusinessController<FormulaBF>
	{
		[NotNull]	private const string BOARD_FEET_IMAGE				= "BoardFeet_Default.png";
		[NotNull]	private const string BOARD_FEET_IMAGE_LENGTH		= "BoardFeet_Length.png";
		[NotNull]	private const string BOARD_FEET_IMAGE_THICKNESS		= "BoardFeet_Thickness.png";
		[NotNull]	private const string BOARD_FEET_IMAGE_WIDTH			= "BoardFeet_Width.png";

		/// <summary>
		/// Length, width and thickness are held at 1524 times the formula's stored value; quantity
		/// is held unscaled.
		/// </summary>
		private double _length;
		private double _width;
		private double _thickness;
		private double _quantity;

		public FormulaBoardFeetController([NotNull] FormulaBF formula)
			: base(formula)
		{
			LoadFormulaValues();
		}

		[NotNull]
		public override string Title { get { return RS.FRMLA_BF_DESC; } }

		public double Length
		{
			get { return _length; }
			set { _length = value; this.OnChange(() => Length); }
		}

		public double Width
		{
			get { return _width; }
			set { _width = value; this.OnChange(() => Width); }}

		public double Thickness
		{
			get { return _thickness; }
			set { _thickness = value; this.OnChange(() => Thickness); }}

		public double Quantity
		{
			get { return _quantity; }
			set { _quantity = value; this.OnChange(() => Quantity); }}

		/// <summary>
		/// Control names not listed leave Status and Image as they were; Name and Quantity both
		/// show the default picture.
		/// </summary>
		public override void OnFocusChanged([NotNull] string focusedControl)
		{
			switch (focusedControl)
			{
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image  = GetImageString(BOARD_FEET_IMAGE);
					break;

				case "Length":
					Status = RS.PROJCALCFORMULA_UI_BF_LENGTH;
					Image  = GetImageString(BOARD_FEET_IMAGE_LENGTH);
					break;

				case "Width":
					Status = RS.PROJCALCFORMULA_UI_BF_WIDTH;
					Image  = GetImageString(BOARD_FEET_IMAGE_WIDTH);
					break;

				case "Thickness":
					Status = RS.PROJCALCFORMULA_UI_BF_THICK;
					Image  = GetImageString(BOARD_FEET_IMAGE_THICKNESS);
					break;

				case "Quantity":
					Status = RS.PROJCALCFORMULA_UI_BF_COUNT;
					Image  = GetImageString(BOARD_FEET_IMAGE);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula()
		{
			// This runs only when the caller enumerates the result. A thickness larger than the
			// width is swapped through the setters, so bound fields update, and an error is still
			// reported; Width 100 and Thickness 300 become Width 300 and Thickness 100.
			if (SysMath.CompareDoubles(Width, Thickness) < 0)
			{
				double temp = Width; Width = Thickness; Thickness = temp;
				yield return RS.PROJCALCFORMULA_UI_BF_ERROR;
			}

			if (SysMath.CompareDoubles(Quantity, 0) == 0)
				yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
		}

		private void LoadFormulaValues()
		{
			Image		= GetImageString(BOARD_FEET_IMAGE);

			// Each stored value is scaled by 1524.0 and then passed to SysMath.KeepInRange with
			// its Min and Max property, so a stored Length of 2.0 reaches that call as 3048.0.
			Length		= SysMath.KeepInRange(_formula.Length * 1524.0, FormulaBFProperties.MinLengthProperty,		FormulaBFProperties.MaxLengthProperty);
			Width		= SysMath.KeepInRange(_formula.Width  * 1524.0, FormulaBFProperties.MinWidthProperty,		FormulaBFProperties.MaxWidthProperty);
			Thickness	= SysMath.KeepInRange(_formula.Thick  * 1524.0, FormulaBFProperties.MinThicknessProperty,	FormulaBFProperties.MaxThicknessProperty);
			Quantity	= SysMath.KeepInRange(_formula.Count,			 FormulaBFProperties.MinQuantityProperty,	FormulaBFProperties.MaxQuantityProperty);
		}

		protected override void SaveFormulaValues()
		{
			// Divides by the same 1524.0 used on load, so an unedited 3048.0 goes back as 2.0.
			_formula.Length		= Length   / 1524.0;
			_formula.Width		= Width    / 1524.0;
			_formula.Thick		= Thickness / 1524.0;
			_formula.Count		= Quantity;
		}
	}
}
