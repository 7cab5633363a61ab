/*
 * Edits a FormulaDK through square-foot area, thickness and waste properties, plus a fixed text
 * label drawn over the picture. It follows the same cycle as the other formula controllers: load
 * with scaling in the constructor, edit with notification, validate through the base class and
 * save back on SaveValues.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula
{
	public class FormulaDeckController : FormulaBusinessController<FormulaDK>
	{
		[NotNull]	private const string DECK_IMAGE				= "Deck_Default.png";
		[NotNull]	private const string DECK_IMAGE_THICKNESS	= "Deck_Thickness.png";

		/// <summary>
		/// SquareFeet is kept as stored, while thickness and waste are held at 1524 times the
		/// formula's values.
		/// </summary>
		private double  _squareFeet;
		private double  _thickness;
		private double  _waste;

		public FormulaDeckController([NotNull] FormulaDK formula)
			: base(formula)
		{
			LoadFormulaValues();
		}

		[NotNull]
		public override IImageData[] ImageData
		{
			get
			{
				// A new array is built on each read, holding one label at X 140, Y 40 and Width
				// 66.
				return new IImageData[]
					{
						new StringData
						{
							Text = RS.PROJCALCFORMULA_UI_DK_SF_DECK, X = 140, Y = 40, Width = 66
						}
					};
			}
		}

		[NotNull]
		public override string Title { get { return RS.FRMLA_DK_DESC; } }

		public double SquareFeet
		{
			get { return _squareFeet; }
			set { _squareFeet = value; this.OnChange(() => SquareFeet); }
		}

		public double Thickness
		{
			get { return _thickness; }
			set { _thickness = value; this.OnChange(() => Thickness); }
		}

		public double Waste
		{
			get { return _waste; }
			set { _waste = value; this.OnChange(() => Waste); }
		}

		public override void OnFocusChanged([NotNull] string focusedControl)
		{
			switch (focusedControl)
			{
				case "Name":
					Status = RS.PROJCALCFORMULA_UI_NAME;
					Image  = GetImageString(DECK_IMAGE);
					break;

				// SquareFeet and Waste reuse the default picture; only Thickness has its own.
				case "SquareFeet":
					Status = RS.PROJCALCFORMULA_UI_DK_AREA;
					Image  = GetImageString(DECK_IMAGE);
					break;

				case "Thickness":
					Status = RS.PROJCALCFORMULA_UI_DK_THICK;
					Image  = GetImageString(DECK_IMAGE_THICKNESS);
					break;

				case "Waste":
					Status = RS.PROJCALCFORMULA_UI_DK_WASTE;
					Image  = GetImageString(DECK_IMAGE);
					break;
			}
		}

		[NotNull]
		protected override IEnumerable<string> ValidateFormula()
		{
			// There are no deck-specific rules, so the base Validate reports only the name check.
			yield break;
		}

		private void LoadFormulaValues()
		{
			SquareFeet	= SysMath.KeepInRange(_formula.SQFeet,			FormulaDKProperties.MinSquareFeetProperty,	FormulaDKProperties.MaxSquareFeetProperty);
			Thickness	= SysMath.KeepInRange(_formula.Thick * 1524.0, FormulaDKProperties.MinThicknessProperty,	FormulaDKProperties.MaxThicknessProperty);
			// Waste goes through the same 1524.0 scaling as Thickness, so a stored 0.1 is held as
			// 152.4 before its range bounds apply.
			Waste		= SysMath.KeepInRange(_formula.Waste * 1524.0, FormulaDKProperties.MinWasteProperty,		FormulaDKProperties.MaxWasteProperty);

			Image		= GetImageString(DECK_IMAGE);
		}

		protected override void SaveFormulaValues()
		{
			_formula.SQFeet		= SquareFeet;
			_formula.Thick		= Thickness / 1524.0;
			_formula.Waste		= Waste     / 1524.0;
		}
	}
}
