/*
 * Presents the vaulted ceiling formula as a two-column grid of six inputs, each bound both ways to
 * a FormulaVaultedCeilingModel. The constructor builds the overlay line lists, then the input
 * items seeded from the model, and only then subscribes to model changes. An edit in an item
 * raises PropertyChanged, and the two handlers copy the new value into the matching model
 * property. Model OnPropertyChange notifications reach OnChanged, which pushes values back into
 * the items. When focus moves, FocusedItemChanged picks the overlay lines and status text for that
 * field.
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

  public class FormulaVaultedCeilingPresenter : GenericFormulaPresenter
  {
    /// <summary>
    /// Step size for the doubled-rafters count, so the up-down moves two at a time, for example
    /// from 4 to 6.
    /// </summary>
    private const double INCREMENT = 2.0;
    private List<LineDefinition> _lineDataRoofWidth;
    private List<LineDefinition> _lineDataRoofLength;
    private List<LineDefinition> _lineDataRafterWidth;
    private List<LineDefinition> _lineDataRafterCenter;
    private List<LineDefinition> _lineDataRise;

    private FormulaVariableUpDownItem  _roofLength;
    private FormulaVariableUpDownItem _roofWidth;
    private FormulaVariableUpDownItem _rise;
    private FormulaVariableComboBoxItem _rafterWidth;
    private FormulaVariableComboBoxItem _rafterCenters;
    private FormulaVariableUpDownItem _doubledRafters;

    /// <summary>
    /// The same instance passed to the base constructor, kept under its concrete type to reach the
    /// vaulted-ceiling properties.
    /// </summary>
    private FormulaVaultedCeilingModel _myModel;

    public override string Title
    {
      [NotNull]
      get { return RS.FRMLA_VRF_DESC; }
    }

    public FormulaVaultedCeilingPresenter([NotNull] FormulaVaultedCeilingModel model)
      : base(model)
    {
      _myModel = model;
      StatusBar = RS.PROJCALCFORMULA_UI_NAME;
      Columns = 2;
      InitializeMembers();
      // The subscription comes after InitializeMembers because OnChanged writes into the items,
      // which are null until InitializeItems has run.
      model.OnPropertyChange += OnChanged;
    }

    private void InitializeMembers()
    {
      InitializeLineDefinitions();
      InitializeItems();
    }

    /// <summary>
    /// Builds the overlay segments for each field; these are assigned to Lines when that field
    /// gains focus, and each list holds three segments.
    /// </summary>
    private void InitializeLineDefinitions()
    {
      // Initializer-built and constructor-built entries are the same type, but constructor
      // arguments run x1, y1, x2, y2.
      _lineDataRoofLength = new List<LineDefinition>
                            {
                              new LineDefinition { X1 = 77, Y1 = 48, X2 = 222, Y2 = 29 }, 
                              new LineDefinition { X1 = 76, Y1 = 44, X2 = 76, Y2 = 77 }, 
                              new LineDefinition { X1 = 223, Y1 = 25, X2 = 223, Y2 = 56 }
                            };

      _lineDataRoofWidth = new List<LineDefinition>
                           {
                             new LineDefinition { X1 = 256, Y1 = 202, X2 = 27, Y2 = 161 }, 
                             new LineDefinition(257, 190, 257, 206), 
                             new LineDefinition(0,0,0,0)
                           };

      _lineDataRise = new List<LineDefinition>
                      {
                        new LineDefinition(15, 73, 15, 131), 
                        new LineDefinition(11, 72, 68, 82), 
                        new LineDefinition(11, 131, 253, 175)
                      };
      
      _lineDataRafterWidth = new List<LineDefinition>
                             { 
                                                             new LineDefinition(284, 189, 281, 195), 
                               new LineDefinition(289, 189, 262, 176), 
                               new LineDefinition(285, 198, 262, 187)
                             };

      _lineDataRafterCenter = new List<LineDefinition>
                              {
                                new LineDefinition(77, 64, 125, 57), 
                                new LineDefinition(126, 53, 126, 70), 
                                new LineDefinition(76, 59, 76, 77)
                              };
    }

    /// <summary>
    /// Creates the six inputs, places them in a two-column by three-row grid, seeds each from the
    /// model's current values, and wires the change handlers.
    /// </summary>
    private void InitializeItems()
    {
      // Unit up-downs take the model's MIN and MAX constants multiplied by 1524 as their range and
      // step by 254; roof width and rise below use the same scaling.
      _roofLength = new FormulaVariableUpDownItem
                        {
                          GridColumn = 0,
                          GridRow = 0,
                          Label = RS.ROOF_LENGTH,
                          IsUnitUpDown = true,
                          DoubleValue = _myModel.Length,
                          Maximum = FormulaVRF.MAX_LEN*1524d,
                          Minimum = FormulaVRF.MIN_LEN*1524d,
                          Increment = 254d
                        };
      _roofWidth = new FormulaVariableUpDownItem
                       {
                         GridColumn = 1,
                         GridRow = 0,
                         Label = RS.ROOF_WIDTH,
                         IsUnitUpDown = true,
                         DoubleValue = _myModel.Width,
                         Maximum = FormulaVRF.MAX_WID*1524d,
                         Minimum = FormulaVRF.MIN_WID*1524d,
                         Increment = 254d
                       };
      _rise = new FormulaVariableUpDownItem
                  {
                    GridColumn = 0,
                    GridRow = 1,
                    Label = RS.RISE,
                    IsUnitUpDown = true,
                    DoubleValue = _myModel.Rise,
                    Minimum = FormulaVRF.MIN_RISE*1524d,
                    Maximum = FormulaVRF.MAX_RISE*1524d,
                    Increment = 254d
                  };
      _rafterWidth = new FormulaVariableComboBoxItem
                         {
                           GridColumn = 1,
                           GridRow = 1,
                           Label = RS.RAFTER_WIDTH,
                           ItemsSource = _myModel.RafterWidthCBSource,
                           SelectedItem = _myModel.RafterWidthCBSelectedValue
                         };
      _rafterCenters = new FormulaVariableComboBoxItem
                           {
                             GridColumn = 0,
                             GridRow = 2,
                             Label = RS.RAFTER_CENTERS,
                             ItemsSource = _myModel.RafterCenterCBSource,
                             SelectedItem = _myModel.RafterCenterCBSelectedValue
                           };
      // The count is not a unit field, so its range uses the constants unscaled and it steps by
      // INCREMENT.
      _doubledRafters = new FormulaVariableUpDownItem
                            {
                              GridColumn = 1,
                              GridRow = 2,
                              Label = RS.DOUBLED_RAFTERS,
                              IsUnitUpDown = false,
                              DoubleValue = _myModel.Quantity,
                              Maximum = FormulaVRF.MAX_CNT,
                              Minimum = FormulaVRF.MIN_CNT,
                              Increment = INCREMENT
                            };

      // List order sets the sequence of items the base presenter receives, independent of the
      // GridColumn and GridRow placement above; for example, roof width comes first even though
      // its cell is column 1, row 0.
      FormulaItems = new List<FormulaVariableItem>
                     {
                       _roofWidth, 
                       _rafterWidth, 
                       _roofLength, 
                       _rafterCenters, 
                       _rise, 
                       _doubledRafters
                     };

      // Up-down items and combo items report different property names, so each kind has its own
      // handler.
      _roofWidth.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _roofLength.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _rise.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _doubledRafters.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _rafterWidth.PropertyChanged += FormulaVariableComboBoxItemPropertyChanged;
      _rafterCenters.PropertyChanged += FormulaVariableComboBoxItemPropertyChanged;
    }

    /// <summary>
    /// Copies an up-down edit into the model. Only DoubleValue changes are handled; other property
    /// names and senders that are not up-down items are ignored, and the item is matched by
    /// reference.
    /// </summary>
    private void FormulaVariableUpDownItemPropertyChanged([CanBeNull] Object sender, [NotNull] PropertyChangedEventArgs e)
    {
      var item = sender as FormulaVariableUpDownItem;
      if (item != null && e.PropertyName == FormulaVariableUpDownItem.DOUBLE_VALUE_PROPERTY)
      {
        if (item == _doubledRafters)
        {
          // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4; any other
          // fraction rounds to the nearest whole number.
          _myModel.Quantity = Convert.ToInt32(item.DoubleValue);
        }
        else if (item == _roofLength)
        {
          _myModel.Length = item.DoubleValue;
        }
        else if (item == _roofWidth)
        {
          _myModel.Width = item.DoubleValue;
        }
        else if (item == _rise)
        {
          _myModel.Rise = item.DoubleValue;
        }
      }
    }

    /// <summary>
    /// Copies a combo selection into the model; only SelectedItem notifications are handled.
    /// </summary>
    private void FormulaVariableComboBoxItemPropertyChanged([CanBeNull] Object sender, [NotNull] PropertyChangedEventArgs e)
    {
      var item = sender as FormulaVariableComboBoxItem;
      if (item != null && e.PropertyName == FormulaVariableComboBoxItem.SELECTED_ITEM_PROPERTY)
      {
        if (item == _rafterCenters)
        {
          // The unboxing cast requires SelectedItem to hold a boxed double; a null or a boxed int
          // throws instead.
          _myModel.RafterCenterCBSelectedValue = (double)item.SelectedItem;
        }
        else if (item == _rafterWidth)
        {
          _myModel.RafterWidthCBSelectedValue = (double)item.SelectedItem;
        }
      }
    }

    /// <summary>
    /// Pushes a model property change into the matching item, keyed by the name the model raised.
    /// Setting the item raises its PropertyChanged, so the value then passes through the handlers
    /// above back into the model.
    /// </summary>
    private void OnChanged([NotNull] String name)
    {
      switch (name)
      {
        case BaseFormulaControlModel.QUANTITY_PROPERTY:
          _doubledRafters.DoubleValue = _myModel.Quantity;
          break;
        // Matched as literal strings, so these must stay equal to the names the model raises for
        // its combo selections.
        case "RafterCenterCBSelectedValue":
          _rafterCenters.SelectedItem = _myModel.RafterCenterCBSelectedValue;
          break;
        case "RafterWidthCBSelectedValue":
          _rafterWidth.SelectedItem = _myModel.RafterWidthCBSelectedValue;
          break;
        case FormulaVaultedCeilingModel.RISE_PROPERTY:
          _rise.DoubleValue = _myModel.Rise;
          break;
        case FormulaVaultedCeilingModel.LENGTH_PROPERTY:
          _roofLength.DoubleValue = _myModel.Length;
          break;
        case FormulaVaultedCeilingModel.WIDTH_PROPERTY:
          _roofWidth.DoubleValue = _myModel.Width;
          break;
        // Any other name is handled by the base presenter's OnChange.
        default:
          base.OnChange(name);
          break;
      }
    }

    /// <summary>
    /// Chooses the diagram overlay and status text for the focused field. The doubled-rafters count
    /// has no overlay, so Lines is cleared; a null or unrecognized item falls through to the base
    /// implementation.
    /// </summary>
    public override void FocusedItemChanged([CanBeNull] FormulaVariableItem item)
    {
      if (item == _doubledRafters)
      {
        StatusBar = RS.PROJCALCFORMULA_UI_VRF_COUNT;
        Lines = null;
      }
      else if (item == _roofLength)
      {
        Lines = _lineDataRoofLength;
        StatusBar = RS.PROJCALCFORMULA_UI_VRF_LENGTH;
      }
      else if (item == _roofWidth)
      {
        Lines = _lineDataRoofWidth;
        StatusBar = RS.PROJCALCFORMULA_UI_VRF_WIDTH;
      }
      else if (item == _rise)
      {
        Lines = _lineDataRise;
        StatusBar = RS.PROJCALCFORMULA_UI_VRF_RISE;
      }
      else if (item == _rafterCenters)
      {
        Lines = _lineDataRafterCenter;
        StatusBar = RS.PROJCALCFORMULA_UI_VRF_RAFTER_CENTER;
      }
      else if (item == _rafterWidth)
      {
        Lines = _lineDataRafterWidth;
        StatusBar = RS.PROJCALCFORMULA_UI_VRF_RAFTER_WIDTH;
      }
      else
      {
        base.FocusedItemChanged(item);
      }
    }
  }
}
