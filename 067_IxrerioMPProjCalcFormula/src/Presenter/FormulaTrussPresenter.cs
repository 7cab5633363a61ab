/*
 * Presents the truss formula as two numeric up-down inputs and one combo box in a single column,
 * mirroring values between those items and a FormulaTrussModel. The constructor builds the line
 * lists and the items before subscribing to model changes, so OnChanged always finds its items in
 * place. Up-down edits write Length or Width into the model, and a combo selection writes
 * TrussCenterCBSelectedValue. Model notifications flow back the other way by property name. Focus
 * changes pick a line list and status text, and items not known here go to the base presenter.
 */
using System.Collections.Generic;
using Core.MP;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
	public class FormulaTrussPresenter : GenericFormulaPresenter
	{
		/// <summary>
		/// Both up-down items use this as their step: 2 × 127 gives an Increment of 254.
		/// </summary>
		private const double   INCREMENT = 2;

		public FormulaTrussPresenter([NotNull] FormulaTrussModel model) : base(model)
		{
			_myModel = model;
			StatusBar = RS.PROJCALCFORMULA_UI_NAME;
			Columns   = 1;

			InitializeMembers();
			model.OnPropertyChange += OnChanged;
		}

		[NotNull] 
		public override string Title { get { return RS.FRMLA_TR_DESC; } }

		private void InitializeMembers()
		{
			InitializeLineDefinitions();
			InitializeItems();
		}

		private void InitializeLineDefinitions()
		{
			// Each input gets three LineDefinition entries, each built from four integers;
			// FocusedItemChanged hands one list to Lines.
			_lineDataWidth = new List<LineDefinition>
				{
					new LineDefinition(336, 191, 390, 172),
					new LineDefinition(335, 185, 335, 195),
					new LineDefinition(0, 0, 0, 0)
				};

			_lineDataLength = new List<LineDefinition>
				{
					new LineDefinition(29, 151, 312, 182),
					new LineDefinition(313, 173, 313, 186),
					new LineDefinition(28, 142, 28, 155)
				};

			_lineDataTrussCenter = new List<LineDefinition>
				{
					new LineDefinition(171, 52, 224, 34),
					new LineDefinition(225, 30, 225, 44),
					new LineDefinition(170, 48, 170, 62)
				};
		}

		private void InitializeItems()
		{
			// Length and Width take separate FormulaTR limits, both multiplied by 1524.
			// DoubleValue is seeded before the handlers are attached, so seeding does not write
			// back to the model.
			_length = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 0,
					Label = RS.LENGTH,
					IsUnitUpDown = true,
					DoubleValue = _myModel.Length,
					Maximum = FormulaTR.MAX_LEN * 1524d,
					Minimum = FormulaTR.MIN_LEN * 1524d,
					Increment = INCREMENT * 127d
				};

			_width = new FormulaVariableUpDownItem
				{
					GridColumn = 0,
					GridRow = 1,
					Label = RS.WIDTH,
					IsUnitUpDown = true,
					DoubleValue = _myModel.Width,
					Maximum = FormulaTR.MAX_WID * 1524d,
					Minimum = FormulaTR.MIN_WID * 1524d,
					Increment = INCREMENT * 127d
				};

			// The combo's choices and its current selection both come from the model; SelectedItem
			// holds the model value boxed as an object.
			_trussCenters = new FormulaVariableComboBoxItem
				{
					GridColumn = 0,
					GridRow = 2,
					Label = RS.TRUSS_CENTERS,
					ItemsSource = _myModel.TrussCenterCBSource,
					SelectedItem = _myModel.TrussCenterCBSelectedValue
				};

			FormulaItems = new List<FormulaVariableItem>{_length, _width, _trussCenters};
		    // The handlers are attached only after every item is seeded, so the initial values
		    // raise no write-back.
		    _length.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
		    _width.PropertyChanged  += FormulaVariableUpDownItemPropertyChanged;
		    _trussCenters.PropertyChanged += FormulaVariableComboBoxItemPropertyChanged;
		}

		private void FormulaVariableUpDownItemPropertyChanged([CanBeNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs e)
		{
			var item = sender as FormulaVariableUpDownItem;
			if (item != null && e.PropertyName == FormulaVariableUpDownItem.DOUBLE_VALUE_PROPERTY)
			{
				if (item == _width)
				{
					_myModel.Width = item.DoubleValue;
				}
				else if (item == _length)
				{
					_myModel.Length = item.DoubleValue;
				}
			}
		}

		private void FormulaVariableComboBoxItemPropertyChanged([CanBeNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs e)
		{
			var item = sender as FormulaVariableComboBoxItem;
			if (item != null && e.PropertyName == FormulaVariableComboBoxItem.SELECTED_ITEM_PROPERTY && item == _trussCenters)
			{
				// The unboxing cast requires SelectedItem to be a boxed double; null throws
				// NullReferenceException and any other type throws InvalidCastException.
				_myModel.TrussCenterCBSelectedValue = (double)item.SelectedItem;
			}
		}

		private void OnChanged([NotNull] string name)
		{
			switch(name)
			{
				case "TrussCenterCBSelectedValue":
					// This assignment boxes a fresh double, and SelectedItem compares references,
					// so it raises a change event even when the number is unchanged.
					_trussCenters.SelectedItem = _myModel.TrussCenterCBSelectedValue;
					break;

				case "Length":
					_length.DoubleValue = _myModel.Length;
					break;

				case "Width":
					_width.DoubleValue = _myModel.Width;
					break;

				default:	
					base.OnChange(name);
					break;
			}
		}

		/// <summary>
		/// Null and unknown items fall through to base.FocusedItemChanged.
		/// </summary>
		public override void FocusedItemChanged([CanBeNull] FormulaVariableItem item)
		{
			if (item == _length)
			{
				Lines		 = _lineDataLength;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TR_LENGTH;
			}
			else if (item == _width)
			{
				Lines		 = _lineDataWidth;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TR_WIDTH;
			}
			else if (item == _trussCenters)
			{
				Lines		 = _lineDataTrussCenter;
				StatusBar	 = RS.PROJCALCFORMULA_UI_TR_CENTER;
			}
			else
			{
				base.FocusedItemChanged(item);
			}
		}

		// Private Fields (7) 

		private FormulaVariableUpDownItem _length;
		private FormulaVariableUpDownItem _width;
		private FormulaVariableComboBoxItem _trussCenters;

		private List<LineDefinition> _lineDataWidth;
		private List<LineDefinition> _lineDataLength;
		private List<LineDefinition> _lineDataTrussCenter;
		private FormulaTrussModel    _myModel;
	}
}
