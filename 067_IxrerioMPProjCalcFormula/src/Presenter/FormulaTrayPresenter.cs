/*
 * Presents the tray formula as seven numeric up-down inputs in one column and keeps them in step
 * with a FormulaTrayModel in both directions. The constructor builds the fixed line lists first,
 * then the items, and only then subscribes to the model, because OnChanged reads the item fields.
 * An edit in an item reaches FormulaVariableUpDownItemPropertyChanged, which writes the matching
 * model property. A model change reaches OnChanged, which writes the value back into its item.
 * Moving focus picks one line list and one status text per item, and anything not handled here
 * falls through to the base presenter.
 */
using System.Collections.Generic;
using Core.MP;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
	public class FormulaTrayPresenter : GenericFormulaPresenter
	{
		/// <summary>
		/// The model must not be null; it is kept in _myModel as well as passed to the base so the
		/// tray-specific properties can be reached through their own type.
		/// </summary>
		public FormulaTrayPresenter([NotNull] FormulaTrayModel model) : base(model)
		{
			_myModel = model;
			StatusBar = RS.PROJCALCFORMULA_UI_NAME;
			Columns   = 1;

			InitializeMembers();
			// Subscribing after InitializeMembers means OnChanged can never run while the item
			// fields are still unset.
			model.OnPropertyChange += OnChanged;
		}

		[NotNull] 
		public override string Title { get { return RS.FRMLA_TRAY_DESC; } }

		private void InitializeMembers()
		{
			// InitializeItems does not read the line lists, so this order is not a dependency
			// between the two steps.
			InitializeLineDefinitions();
			InitializeItems();
		}

		private void InitializeLineDefinitions()
		{
			// Each focusable input except opening height gets a list of three LineDefinition
			// entries, each built from four integers; the two ceiling lists fill only the first
			// entry and leave the other two default-constructed.
			_lineCeilingLength = new List<LineDefinition>
				{
					new LineDefinition(56, 129, 197, 199),
					new LineDefinition(),
					new LineDefinition()
				};

			_lineCeilingWidth = new List<LineDefinition>
				{
					new LineDefinition(198, 199, 339, 129),
					new LineDefinition(),
					new LineDefinition()
				};

			_lineOpeningLength = new List<LineDefinition>
				{
					new LineDefinition(105, 60, 197, 13),
					new LineDefinition(197, 9, 197, 56),
					new LineDefinition(104, 54, 104, 112)
				};

			_lineOpeningWidth = new List<LineDefinition>
				{
					new LineDefinition(197, 13, 291, 60),
					new LineDefinition(197, 9, 197, 56),
					new LineDefinition(291, 53, 291, 112)
				};

			_lineRecessedLength = new List<LineDefinition>
				{
					new LineDefinition(111, 75, 197, 30),
					new LineDefinition(197, 25, 197, 57),
					new LineDefinition(110, 69, 110, 102)
				};

			_lineRecessedWidth = new List<LineDefinition>
				{
					new LineDefinition(197, 30, 287, 75),
					new LineDefinition(197, 25, 197, 57),
					new LineDefinition(286, 69, 286, 102)
				};

		}

		private void InitializeItems()
		{
			// All seven items share one range and step: Minimum and Maximum are the FormulaTRAY
			// limits multiplied by 1524, and Increment is 762, exactly half that factor.
			// DoubleValue is seeded here before any handler is attached, so the seeding never
			// writes back to the model.
			_ceilLength = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 0,
					Label = RS.DIM_UI_CEILING_LENGTH,
					IsUnitUpDown = true,
					DoubleValue = _myModel.CeilLength,
					Maximum = FormulaTRAY.MAX_LEN * 1524d,
					Minimum = FormulaTRAY.MIN_LEN * 1524d,
					Increment = 762d
				};

			_ceilWidth = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 1,
					Label = RS.DIM_UI_CEILING_WIDTH,
					IsUnitUpDown = true,
					DoubleValue = _myModel.CeilWidth,
					Maximum = FormulaTRAY.MAX_LEN * 1524d,
					Minimum = FormulaTRAY.MIN_LEN * 1524d,
					Increment = 762d
				};

			_openingLength = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 2,
					Label = RS.DIM_UI_OPENING_LENGTH,
					IsUnitUpDown = true,
					DoubleValue = _myModel.OpeningLength,
					Maximum = FormulaTRAY.MAX_LEN * 1524d,
					Minimum = FormulaTRAY.MIN_LEN * 1524d,
					Increment = 762d
				};

			_openingWidth = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 3,
					Label = RS.DIM_UI_OPENING_WIDTH,
					IsUnitUpDown = true,
					DoubleValue = _myModel.OpeningWidth,
					Maximum = FormulaTRAY.MAX_LEN * 1524d,
					Minimum = FormulaTRAY.MIN_LEN * 1524d,
					Increment = 762d
				};

			_openingHeight = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 4,
					Label = RS.DIM_UI_OPENING_HEIGHT,
					IsUnitUpDown = true,
					DoubleValue = _myModel.OpeningHeight,
					Maximum = FormulaTRAY.MAX_LEN * 1524d,
					Minimum = FormulaTRAY.MIN_LEN * 1524d,
					Increment = 762d
				};

			_recessedCeilLength = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 5,
					Label = RS.DIM_UI_REC_CEIL_LEN,
					IsUnitUpDown = true,
					DoubleValue = _myModel.RecessedCeilLength,
					Maximum = FormulaTRAY.MAX_LEN * 1524d,
					Minimum = FormulaTRAY.MIN_LEN * 1524d,
					Increment = 762d
				};

			_recessedCeilWidth = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 6,
					Label = RS.DIM_UI_REC_CEIL_WIDTH,
					IsUnitUpDown = true,
					DoubleValue = _myModel.RecessedCeilWidth,
					Maximum = FormulaTRAY.MAX_LEN * 1524d,
					Minimum = FormulaTRAY.MIN_LEN * 1524d,
					Increment = 762d
				};

			// Each item's GridRow matches its position in this list, 0 to 6, and all sit in column
			// 0, which fits the single column set in the constructor.
			FormulaItems = new List<FormulaVariableItem>{
					_ceilLength,
					_ceilWidth,
					_openingLength,
					_openingWidth,
					_openingHeight,
					_recessedCeilLength,
					_recessedCeilWidth
				};

		    // hook up upDown ones
			foreach (var i in FormulaItems)
			{
				// As the list stands, all seven entries are up-down items, so each one gets the
				// handler; the type test only matters if other item kinds are added.
				var upDown = i as FormulaVariableUpDownItem;
				if (upDown != null)
				{
					upDown.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
				}
			}
		}

		/// <summary>
		/// Ignores events for other properties such as Minimum or Label, then matches the sender by
		/// reference against the seven fields and copies its value into the matching model
		/// property; a sender that matches none is ignored.
		/// </summary>
		private void FormulaVariableUpDownItemPropertyChanged([CanBeNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs e)
		{
			var item = sender as FormulaVariableUpDownItem;
			if (item != null && e.PropertyName == FormulaVariableUpDownItem.DOUBLE_VALUE_PROPERTY)
			{
				if (item == _ceilLength)
				{
					_myModel.CeilLength = item.DoubleValue;
				}
				else if (item == _ceilWidth)
				{
					_myModel.CeilWidth = item.DoubleValue;
				}
				else if (item == _openingLength)
				{
					_myModel.OpeningLength = item.DoubleValue;
				}
				else if (item == _openingWidth)
				{
					_myModel.OpeningWidth = item.DoubleValue;
				}
				else if (item == _openingHeight)
				{
					_myModel.OpeningHeight = item.DoubleValue;
				}
				else if (item == _recessedCeilLength)
				{
					_myModel.RecessedCeilLength = item.DoubleValue;
				}
				else if (item == _recessedCeilWidth)
				{
					_myModel.RecessedCeilWidth = item.DoubleValue;
				}
			}
		}

		/// <summary>
		/// Dispatches model notifications by name; these strings must match the model's property
		/// names exactly, and any unlisted name goes to base.OnChange. When the model reports back
		/// the value an item has just written, the DoubleValue setter sees no change and raises
		/// nothing, which ends the round trip.
		/// </summary>
		private void OnChanged([NotNull] string name)
		{
			switch (name)
			{
				case "CeilLength":
					_ceilLength.DoubleValue			= _myModel.CeilLength;
					break;
				case "CeilWidth":
					_ceilWidth.DoubleValue			= _myModel.CeilWidth;
					break;
				case "OpeningHeight":
					_openingHeight.DoubleValue		= _myModel.OpeningHeight;
					break;
				case "OpeningLength":
					_openingLength.DoubleValue		= _myModel.OpeningLength;
					break;
				case "OpeningWidth":
					_openingWidth.DoubleValue		= _myModel.OpeningWidth;
					break;
				case "RecessedCeilLength":
					_recessedCeilLength.DoubleValue = _myModel.RecessedCeilLength;
					break;
				case "RecessedCeilWidth":
					_recessedCeilWidth.DoubleValue	= _myModel.RecessedCeilWidth;
					break;

				default:
					base.OnChange(name);
					break;
			}
		}

		/// <summary>
		/// Chooses the guide lines and status text for the focused input by reference comparison;
		/// the same list instances are handed over on every focus, not copies.
		/// </summary>
		public override void FocusedItemChanged([CanBeNull] FormulaVariableItem item)
		{
			if (item == _openingLength)
			{
				Lines		 = _lineOpeningLength;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TRAY_REC_LENGTH;
			}
			else if (item == _openingWidth)
			{
				Lines		 = _lineOpeningWidth;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TRAY_REC_WIDTH;
			}
			else if (item == _recessedCeilLength)
			{
				Lines		 = _lineRecessedLength;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TRAY_C_LENGTH;
			}
			else if (item == _recessedCeilWidth)
			{
				Lines		 = _lineRecessedWidth;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TRAY_C_WIDTH;
			}
			else if (item == _openingHeight)
			{
				// Opening height has no line list, so Lines is cleared rather than left showing
				// the previous item's lines.
				Lines		 = null;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TRAY_REC_HEIGHT;
			}
			else if (item == _ceilLength)
			{
				Lines		 = _lineCeilingLength;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TRAY_LENGTH;
			}
			else if (item == _ceilWidth)
			{
				Lines		 = _lineCeilingWidth;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TRAY_WIDTH;
			}
			else
			{
				// Null and any item not owned by this presenter are left to the base presenter.
				base.FocusedItemChanged(item);
			}
		}

		// Private Fields (14) 

		private FormulaVariableUpDownItem _ceilLength;
		private FormulaVariableUpDownItem _openingLength;
		private FormulaVariableUpDownItem _recessedCeilLength;
		private FormulaVariableUpDownItem _ceilWidth;
		private FormulaVariableUpDownItem _openingWidth;
		private FormulaVariableUpDownItem _recessedCeilWidth;
		private FormulaVariableUpDownItem _openingHeight;
		/// <summary>
		/// The line lists are built once in InitializeLineDefinitions and are not replaced
		/// afterwards.
		/// </summary>
		private List<LineDefinition> _lineCeilingLength;
		private List<LineDefinition> _lineCeilingWidth;

		private List<LineDefinition> _lineOpeningLength;
		private List<LineDefinition> _lineOpeningWidth;
		private List<LineDefinition> _lineRecessedLength;
		private List<LineDefinition> _lineRecessedWidth;
		/// <summary>
		/// This is the same object the base presenter received, kept with its tray type.
		/// </summary>
		private FormulaTrayModel _myModel;
	}
}
