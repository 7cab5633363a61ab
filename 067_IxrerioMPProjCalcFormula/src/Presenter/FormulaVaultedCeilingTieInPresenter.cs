/*
 * Presents the vaulted ceiling tie-in formula as a two-column grid of seven inputs, kept in step
 * with a FormulaVaultedCeilingTieInModel. Construction fills the overlay lists, then builds the
 * items seeded from the model, and only then subscribes OnChanged to the model. Two
 * PropertyChanged handlers copy item edits into the model, and OnChanged copies model
 * notifications back into the items, so each field is bound in both directions. FocusedItemChanged
 * swaps the overlay lines and status text as the user moves between fields.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using Core.Sys;
  using Data.ProjCalcFormula;
  using Data.Res;
  using Model;

  public class FormulaVaultedCeilingTieInPresenter : GenericFormulaPresenter
  {
    /// <summary>
    /// Step for the doubled-rafters count, which moves two per click, for example from 2 to 4.
    /// </summary>
    private const double INCREMENT = 2.0;
    private List<LineDefinition> _lineDataRoofWidth;
    private List<LineDefinition> _lineDataFasciaLength;
    private List<LineDefinition> _lineDataRise;
    private List<LineDefinition> _lineDataRafterWidth;
    private List<LineDefinition> _lineDataRafterCenter;

    private FormulaVariableUpDownItem _roofWidth;
    private FormulaVariableUpDownItem _fasciaLength;
    private FormulaVariableComboBoxItem _rafterWidth;
    private FormulaVariableUpDownItem _rise;
    private FormulaVariableComboBoxItem _rafterCenters;
    private FormulaVariableUpDownItem _slope;
    private FormulaVariableUpDownItem _doubledRafters;

    /// <summary>
    /// The model given to the base constructor, referenced here by its concrete type so the tie-in
    /// properties such as FasciaLength and Slope are reachable.
    /// </summary>
    private FormulaVaultedCeilingTieInModel _myModel;

    public override string Title
    {
      [NotNull]
      get { return RS.FRMLA_VRFT_DESC; }
    }

    public FormulaVaultedCeilingTieInPresenter([NotNull] FormulaVaultedCeilingTieInModel model)
      : base(model)
    {
      _myModel = model;
      StatusBar = RS.PROJCALCFORMULA_UI_NAME;
      Columns = 2;
      InitializeMembers();
      // Subscribed last because OnChanged writes into the items that InitializeMembers creates;
      // before that point those fields are null.
      model.OnPropertyChange += OnChanged;
    }

    private void InitializeMembers()
    {
      InitializeLineDefinitions();
      InitializeItems();
    }

    /// <summary>
    /// Each field that has a diagram gets three segments; slope and doubled rafters have no list
    /// and clear Lines when focused.
    /// </summary>
    private void InitializeLineDefinitions()
    {
      _lineDataRoofWidth = new List<LineDefinition>
                           {
                             new LineDefinition(252, 192, 23, 151),
                             new LineDefinition { X1 = 253, Y1 = 180, X2 = 253, Y2 = 196 },
                             new LineDefinition(0, 0, 0, 0)
                           };

      // Fascia length repeats the vertical tick at x 253 from the roof-width list, so both
      // overlays show the same end mark.
      _lineDataFasciaLength = new List<LineDefinition>
                              {
                                new LineDefinition { X1 = 345, Y1 = 173, X2 = 254, Y2 = 192 }, 
                                new LineDefinition { X1 = 253, Y1 = 180, X2 = 253, Y2 = 196 }, 
                                new LineDefinition { X1 = 346, Y1 = 161, X2 = 346, Y2 = 177 }
                              };

      _lineDataRise = new List<LineDefinition>
                      {
                        new LineDefinition(12, 64, 12, 121), 
                        new LineDefinition(8, 62, 64, 72), 
                        new LineDefinition(8, 122, 250, 165)
                      };

      _lineDataRafterWidth = new List<LineDefinition>
                             {
                               new LineDefinition(247, 35, 243, 42), 
                               new LineDefinition(243, 32, 266, 43), 
                               new LineDefinition(239, 41, 267, 55)
                             };

      _lineDataRafterCenter = new List<LineDefinition>
                              {
                                new LineDefinition(73, 54, 121, 47), 
                                new LineDefinition (122, 43, 122, 60), 
                                new LineDefinition(72, 50, 72, 67)
                              };
    }

    /// <summary>
    /// Seven inputs fill a two-column grid: rows 0 to 2 hold two items each, and row 3 holds only
    /// the doubled-rafters count in column 0.
    /// </summary>
    private void InitializeItems()
    {
      // Unit up-downs use the model's MIN and MAX constants multiplied by 1524 as their range and
      // step by 254.
      _roofWidth = new FormulaVariableUpDownItem
                       {
                         GridColumn = 0,
                         GridRow = 0,
                         Label = RS.ROOF_WIDTH,
                         IsUnitUpDown = true,
                         DoubleValue = _myModel.Width,
                         Maximum = FormulaVRFT.MAX_ROOF_WID * 1524d,
                         Minimum = FormulaVRFT.MIN_ROOF_WID * 1524d,
                         Increment = 254d
                       };
      _fasciaLength = new FormulaVariableUpDownItem
                          {
                            GridColumn = 1,
                            GridRow = 0,
                            Label = RS.DIM_UI_FASCIA_LENGTH,
                         IsUnitUpDown = true,
                         DoubleValue = _myModel.FasciaLength,
                         Maximum = FormulaVRFT.MAX_FASCIA_LEN * 1524d,
                         Minimum = FormulaVRFT.MIN_FASCIA_LEN * 1524d,
                         Increment = 254d
                          };

      _rafterWidth = new FormulaVariableComboBoxItem
                         {
                           GridColumn = 0,
                           GridRow = 1,
                           Label = RS.RAFTER_WIDTH,
                           ItemsSource = _myModel.RafterWidthCBSource,
                           SelectedItem = _myModel.RafterWidthCBSelectedValue
                         };
      _rise = new FormulaVariableUpDownItem
                {
                  GridColumn = 1,
                  GridRow = 1,
                  Label = RS.RISE,
                  IsUnitUpDown = true,
                  DoubleValue = _myModel.Rise,
                  Minimum = FormulaVRFT.MIN_RISE * 1524d,
                  Maximum = FormulaVRFT.MAX_RISE * 1524d,
                  Increment = 254d
                };
      _rafterCenters = new FormulaVariableComboBoxItem
                           {
                             GridColumn = 0,
                             GridRow = 2,
                             Label = RS.RAFTER_CENTERS,
                             ItemsSource = _myModel.RafterCenterCBSource,
                             SelectedItem = _myModel.RafterCenterCBSelectedValue
                           };
      // Slope is not a unit up-down; its range is MIN_CNT and MAX_CNT times 1524 with a step of
      // 254, whereas doubled rafters below uses the same constants unscaled.
      _slope = new FormulaVariableUpDownItem
                   {
                     GridColumn = 1,
                     GridRow = 2,
                     Label = RS.SLOPE,
                     DoubleValue = _myModel.Slope,
                     IsUnitUpDown = false,
                     Maximum = FormulaVRFT.MAX_CNT*1524d,
                     Minimum = FormulaVRFT.MIN_CNT*1524d,
                     Increment = 254d
                   };
      // Count field with the raw constants as its range, stepping by INCREMENT.
      _doubledRafters = new FormulaVariableUpDownItem
                            {
                              GridColumn = 0,
                              GridRow = 3,
                              Label = RS.DOUBLED_RAFTERS,
                              IsUnitUpDown = false,
                              DoubleValue = _myModel.Quantity,
                              Maximum = FormulaVRFT.MAX_CNT,
                              Minimum = FormulaVRFT.MIN_CNT,
                              Increment = INCREMENT
                            };

      // This order sets the item sequence the base presenter receives; here it follows the grid
      // row by row, left column first.
      FormulaItems = new List<FormulaVariableItem>
                     {
                       _roofWidth,
                       _fasciaLength,
                       _rafterWidth,
                       _rise,
                       _rafterCenters,
                       _slope,
                       _doubledRafters
                     };

      // Five up-downs, slope among them, share one handler, and the two combos share the other.
      _roofWidth.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _fasciaLength.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _rise.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _doubledRafters.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _slope.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _rafterWidth.PropertyChanged += FormulaVariableComboBoxItemPropertyChanged;
      _rafterCenters.PropertyChanged += FormulaVariableComboBoxItemPropertyChanged;
    }

    /// <summary>
    /// Writes an up-down's new DoubleValue into the model property for that item, matched by
    /// reference; other property names and senders that are not up-down items are ignored.
    /// </summary>
    private void FormulaVariableUpDownItemPropertyChanged([CanBeNull] Object sender, [NotNull] PropertyChangedEventArgs e)
    {
      var item = sender as FormulaVariableUpDownItem;
      if (item != null && e.PropertyName == FormulaVariableUpDownItem.DOUBLE_VALUE_PROPERTY)
      {
        if (item == _doubledRafters)
        {
          // Convert.ToInt32 rounds to the nearest integer with ties to even, so 4.5 becomes 4 and
          // 5.5 becomes 6.
          _myModel.Quantity = Convert.ToInt32(item.DoubleValue);
        }
        else if (item == _fasciaLength)
        {
          _myModel.FasciaLength = item.DoubleValue;
        }
        else if (item == _roofWidth)
        {
          _myModel.Width = item.DoubleValue;
        }
        else if (item == _rise)
        {
          _myModel.Rise = item.DoubleValue;
        }
        else if (item == _slope)
        {
          // Slope is passed through as a double with no rounding, unlike the count above.
          _myModel.Slope = item.DoubleValue;
        }
      }
    }

    /// <summary>
    /// Writes a combo's new SelectedItem into the model; other notifications are ignored.
    /// </summary>
    private void FormulaVariableComboBoxItemPropertyChanged([CanBeNull] Object sender, [NotNull] PropertyChangedEventArgs e)
    {
      var item = sender as FormulaVariableComboBoxItem;
      if (item != null && e.PropertyName == FormulaVariableComboBoxItem.SELECTED_ITEM_PROPERTY)
      {
        if (item == _rafterCenters)
        {
          // Unboxing to double needs SelectedItem to be a boxed double from the items source; a
          // null or a boxed int throws.
          _myModel.RafterCenterCBSelectedValue = (double)item.SelectedItem;
        }
        else if (item == _rafterWidth)
        {
          _myModel.RafterWidthCBSelectedValue = (double)item.SelectedItem;
        }
      }
    }

    /// <summary>
    /// Mirrors a model property change into the item bound to it, keyed by the raised name. The
    /// item then raises PropertyChanged, so the value also passes back through the handlers above
    /// into the model.
    /// </summary>
    private void OnChanged([NotNull] String name)
    {
      switch (name)
      {
        case BaseFormulaControlModel.QUANTITY_PROPERTY:
          _doubledRafters.DoubleValue = _myModel.Quantity;
          break;
        // Literal names must match exactly what the model raises for its combo selections, because
        // no constants are used for them.
        case "RafterCenterCBSelectedValue":
          _rafterCenters.SelectedItem = _myModel.RafterCenterCBSelectedValue;
          break;
        case "RafterWidthCBSelectedValue":
          _rafterWidth.SelectedItem = _myModel.RafterWidthCBSelectedValue;
          break;
        case FormulaVaultedCeilingTieInModel.RISE_PROPERTY:
          _rise.DoubleValue = _myModel.Rise;
          break;
        case FormulaVaultedCeilingTieInModel.FASCIA_LENGTH_PROPERTY:
          _fasciaLength.DoubleValue = _myModel.FasciaLength;
          break;
        case FormulaVaultedCeilingTieInModel.WIDTH_PROPERTY:
          _roofWidth.DoubleValue = _myModel.Width;
          break;
        case FormulaVaultedCeilingTieInModel.SLOPE_PROPERTY:
          _slope.DoubleValue = _myModel.Slope;
          break;
        // Names not listed here go to the base presenter's OnChange.
        default:
          base.OnChange(name);
          break;
      }
    }

    /// <summary>
    /// Sets the overlay and status text for the newly focused item. Doubled rafters and slope both
    /// clear Lines because neither has an overlay list; a null or unknown item goes to the base
    /// implementation.
    /// </summary>
    public override void FocusedItemChanged([CanBeNull] FormulaVariableItem item)
    {
      if (item == _doubledRafters)
      {
        StatusBar = RS.PROJCALCFORMULA_UI_VRFT_COUNT;
        Lines = null;
      }
      else if (item == _fasciaLength)
      {
        Lines = _lineDataFasciaLength;
        StatusBar = RS.PROJCALCFORMULA_UI_VRFT_LENGTH;
      }
      else if (item == _roofWidth)
      {
        Lines = _lineDataRoofWidth;
        StatusBar = RS.PROJCALCFORMULA_UI_VRFT_WIDTH;
      }
      else if (item == _rise)
      {
        Lines = _lineDataRise;
        StatusBar = RS.PROJCALCFORMULA_UI_VRFT_RISE;
      }
      else if (item == _rafterCenters)
      {
        Lines = _lineDataRafterCenter;
        StatusBar = RS.PROJCALCFORMULA_UI_VRFT_RAFTER_CENTER;
      }
      else if (item == _rafterWidth)
      {
        Lines = _lineDataRafterWidth;
        StatusBar = RS.PROJCALCFORMULA_UI_VRFT_RAFTER_WIDTH;
      }
      else if (item == _slope)
      {
        Lines = null;
        StatusBar = RS.PROJCALCFORMULA_UI_VRFT_SLOPE;
      }
      else
      {
        base.FocusedItemChanged(item);
      }
    }
  }
}
