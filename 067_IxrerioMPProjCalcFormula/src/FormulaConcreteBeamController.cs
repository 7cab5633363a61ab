/*
 * Edits a FormulaCB through length, width, height and quantity properties bound to the UI. The
 * constructor loads values from the formula, and they are edited here with change notification.
 * ValidateFormula checks them when the base Validate is enumerated, and SaveFormulaValues copies
 * them back during the base SaveValues.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
	public class FormulaConcreteBeamController: FormulaBusinessController<FormulaCB>
	{
		[NotNull]	private const string CONCRETE_BEAM_IMAGE			= "ConcreteBeam_Default.png";
		[NotNull]	private const string CONCRETE_BEAM_IMAGE_HEIGHT		= "ConcreteBeam_Height.png";
		[NotNull]	private const string CONCRETE_BEAM_IMAGE_LENGTH		= "ConcreteBeam_Length.png";
		[NotNull]	private const string CONCRETE_BEAM_IMAGE_WIDTH		= "ConcreteBeam_Width.png";

		/// <summary>
		/// Length, width and height are held at 1524 times the formula's stored values; quantity is
		/// not scaled.
		/// </summary>
		private double _length;
		private double _width;
		private double _height;
		private double _quantity;

		public FormulaConcreteBeamController([NotNull] FormulaCB formula)
			: base(formula)
		{
			LoadFormulaValues();
		}

		[NotNull]
		public override string Title { get { return RS.FRMLA_CB_DESC; } }

		/// <summary>
		/// Every setter raises a change notification even when the value is unchanged, so loading
		/// through the setters notifies once per property.
		/// </summary>
		public double Length
		{
			get { return _length; }
			set { _length = value; this.OnChange(() => Length); }
		}

		public double Width
		{
			get { return _width; }
			set { _width = value; this.OnChange(() => Width); }}

		public double Height
		{
			get { return _height; }
			set { _height = value; this.OnChange(() => Height); }}

		public double Quantity
		{
			get { return _quantity; }
			set { _quantity = value; this.OnChange(() => Quantity); }
		}

		/// <summary>
		/// Control names other than these five leave Status and Image untouched.
		/// </summary>
		public override void OnFocusChanged([NotNull] string focusedControl)
		{
			switch (focusedControl)
			{
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image  = GetImageString(CONCRETE_BEAM_IMAGE);
					break;

				case "Length":
					Status = RS.PROJCALCFORMULA_UI_CB_LENGTH;
					Image  = GetImageString(CONCRETE_BEAM_IMAGE_LENGTH);
					break;

				case "Width":
					Status = RS.PROJCALCFORMULA_UI_CB_WIDTH;
					Image  = GetImageString(CONCRETE_BEAM_IMAGE_WIDTH);
					break;

				case "Height":
					Status = RS.PROJCALCFORMULA_UI_CB_HEIGHT;
					Image  = GetImageString(CONCRETE_BEAM_IMAGE_HEIGHT);
					break;

				case "Quantity":
					Status = RS.PROJCALCFORMULA_UI_CB_COUNT;
					Image  = GetImageString(CONCRETE_BEAM_IMAGE);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula()
		{
			// Quantity is the only rule here and the dimensions get no cross-check, so Validate
			// can report at most the name error and this one.
			if (SysMath.CompareDoubles(Quantity, 0) == 0)
				yield return RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
		}

		private void LoadFormulaValues()
		{
			// A stored Width of 0.5 becomes 762.0 before SysMath.KeepInRange applies the
			// FormulaCBProperties bounds.
			Length		= SysMath.KeepInRange(_formula.Length * 1524.0, FormulaCBProperties.MinLengthProperty,		FormulaCBProperties.MaxLengthProperty);
			Width		= SysMath.KeepInRange(_formula.Width  * 1524.0, FormulaCBProperties.MinWidthProperty,		FormulaCBProperties.MaxWidthProperty);
			Height		= SysMath.KeepInRange(_formula.Height * 1524.0, FormulaCBProperties.MinHeightProperty,		FormulaCBProperties.MaxHeightProperty);
			Quantity	= SysMath.KeepInRange(_formula.Count,			 FormulaCBProperties.MinQuantityProperty,	FormulaCBProperties.MaxQuantityProperty);

			Image		= GetImageString(CONCRETE_BEAM_IMAGE);
		}

		protected override void SaveFormulaValues()
		{
			// Reverses the 1524.0 load scaling; Quantity is written as is.
			_formula.Length = Length   / 1524.0;
			_formula.Width	= Width    / 1524.0;
			_formula.Height = Height   / 1524.0;
			_formula.Count	= Quantity;
		}
	}
}
