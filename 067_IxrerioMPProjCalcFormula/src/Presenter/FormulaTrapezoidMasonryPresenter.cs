/*
 * Edits a trapezoid masonry wall model through one column of items: four numeric up-downs and a
 * thickness combo box whose choices come from the model. Edits to the up-downs and to the combo
 * box each go through their own handler into the model. Model notifications return through
 * OnChanged, which refreshes the matching item, and any other names are passed to the base
 * presenter. FocusedItemChanged sets the guide lines and status text for whichever item has focus.
 * All items and line lists exist before the model subscription, because OnChanged dereferences
 * them.
 */
using System.ComponentModel;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjCalcFormula.Model;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.MP.ProjCalcFormula.Presenter {
  public class FormulaTrapezoidMasonryPresenter : GenericFormulaPresenter {
    /// <summary>
    /// Used only as INCREMENT / INCREMENT, which is 2 / 2 = 1, so the segment count moves one step
    /// at a time.
    /// </summary>
    private const double INCREMENT = 2d;

    #region Fields
    /// <summary>
    /// Three-segment guide-line sets, one for each dimension item. Segments has no set, so Lines is
    /// cleared when it takes focus.
    /// </summary>
    private List<LineDefinition> _lineDataLength;
    private List<LineDefinition> _lineDataThickness;
    private List<LineDefinition> _lineDataTallHeight;
    private List<LineDefinition> _lineDataShortHeight;

    private FormulaVariableUpDownItem _length;
    private FormulaVariableUpDownItem _tallEndHeight;
    private FormulaVariableUpDownItem _shortEndHeight;
    private FormulaVariableUpDownItem _segments;
    /// <summary>
    /// Unlike the other items, thickness is a combo box, so it is chosen from the model's list
    /// instead of being typed.
    /// </summary>
    private FormulaVariableComboBoxItem _thickness;

    /// <summary>
    /// Same object that is handed to the base constructor, kept with its concrete type so the
    /// masonry-specific properties need no casts.
    /// </summary>
    private FormulaTrapezoidMasonryWallModel _myModel;
    #endregion

    #region Constructors
    public FormulaTrapezoidMasonryPresenter([NotNull] FormulaTrapezoidMasonryWallModel model)
      : base(model) {
      _myModel = model;
      StatusBar = RS.PROJCALCFORMULA_UI_NAME;
      Columns = 1;
      // Must precede the subscription below, since OnChanged writes into item fields that are null
      // until InitializeItems creates them.
      InitializeMembers();

      model.OnPropertyChange += OnChanged;
    }

    #endregion

    #region Properties
    public override string Title {
      [NotNull]
      get { return RS.FRMLA_TRMASWAL_DESC; }
    }
    #endregion
    #region Methods

    private void InitializeMembers() {
      this.InitializeLineDefinitions ();
      this.InitializeItems ();
    }

    private void InitializeLineDefinitions() {
      _lineDataLength = new List<LineDefinition>() {
          new LineDefinition(152d, 189d, 285d, 135d), 
          new LineDefinition(286d, 75d, 286d, 139d), 
          new LineDefinition(151d, 171d, 151d, 193d)};

      // The third segment is identical to the third in _lineDataLength, so the length and
      // thickness views share that marker.
      _lineDataThickness = new List<LineDefinition>() {
          new LineDefinition(138d, 188d, 150d, 189d), 
          new LineDefinition(137d, 170d, 137d, 193d), 
          new LineDefinition(151d, 171d, 151d, 193d)};

      _lineDataTallHeight = new List<LineDefinition>() {
          new LineDefinition(118d, 58d, 118d, 163d), 
          new LineDefinition(111d, 56d, 132d, 58d), 
          new LineDefinition(111d, 163d, 132d, 165d)};

      _lineDataShortHeight = new List<LineDefinition>() {
          new LineDefinition(308, 16, 308, 70d), 
          new LineDefinition(291, 15, 312, 15d), 
          new LineDefinition(291, 71, 312, 71)};
    }

    private void InitializeItems() {
      // Initial values are read from the model once, here. Bounds are the FormulaTRMASWAL
      // constants times 1524; for example, a constant of 3 gives 4572.
      _length = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 0,
        Label = RS.LENGTH,
        IsUnitUpDown = true,
        DoubleValue = _myModel.Length,
        Maximum = FormulaTRMASWAL.MAX_LEN * 1524d,
        Minimum = FormulaTRMASWAL.MIN_LEN * 1524d,
        Increment = 254
      };

      // The tall and short end heights share the same MAX_HI and MIN_HI limits, so their up-downs
      // offer an identical range.
      _tallEndHeight = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 1,
        Label = RS.HEIGHT_OF_TALLEST_END,
        IsUnitUpDown = true,
        DoubleValue = _myModel.TallEndHeight,
        Maximum = FormulaTRMASWAL.MAX_HI * 1524d,
        Minimum = FormulaTRMASWAL.MIN_HI * 1524d,
        Increment = 762d
      };

      _shortEndHeight = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 2,
        Label = RS.HEIGHT_OF_SHORTEST_END,
        IsUnitUpDown = true,
        DoubleValue = _myModel.ShortEndHeight,
        Maximum = FormulaTRMASWAL.MAX_HI * 1524d,
        Minimum = FormulaTRMASWAL.MIN_HI * 1524d,
        Increment = 762d
      };

      // ItemsSource and SelectedItem are taken from the model at construction. Later changes to
      // the selection arrive through OnChanged, but ItemsSource is not refreshed there.
      _thickness = new FormulaVariableComboBoxItem() {
        GridColumn = 0,
        GridRow = 3,
        Label = RS.THICKNESS,
        ItemsSource = _myModel.ThicknessCBSource,
        SelectedItem = _myModel.ThicknessCBSelectedValue
      };

      // A plain count rather than a unit value, so the constants are used unscaled and the step is
      // 1.
      _segments = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 4,
        Label = RS.SEGMENTS,
        IsUnitUpDown = false,
        DoubleValue = _myModel.Segments,
        Maximum = FormulaTRMASWAL.MAX_CNT,
        Minimum = FormulaTRMASWAL.MIN_CNT,
        Increment = INCREMENT / INCREMENT
      };

      FormulaItems = new List<FormulaVariableItem>() { _length, _tallEndHeight, _shortEndHeight, _thickness, _segments };

      // The four up-downs share one handler; thickness raises a different event shape, so it gets
      // its own handler.
      _length.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _tallEndHeight.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _shortEndHeight.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _segments.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _thickness.PropertyChanged += FormulaVariableComboBoxItemPropertyChanged;
    }

    /// <summary>
    /// Pushes an edited up-down value into the matching model property. There is no thickness
    /// branch, because thickness never reaches this handler.
    /// </summary>
    private void FormulaVariableUpDownItemPropertyChanged([CanBeNull]object sender, [NotNull] PropertyChangedEventArgs e) {
      FormulaVariableUpDownItem eSender = sender as FormulaVariableUpDownItem;

      if (eSender != null && e.PropertyName == "DoubleValue") {
        if (eSender == _tallEndHeight) {
          _myModel.TallEndHeight = eSender.DoubleValue;
        }
        else if (eSender == _shortEndHeight) {
          _myModel.ShortEndHeight = eSender.DoubleValue;
        }
        else if (eSender == _segments) {
          _myModel.Segments = eSender.DoubleValue;
        }
        else if (eSender == _length) {
          _myModel.Length = eSender.DoubleValue;
        }
      }
    }

    /// <summary>
    /// Reacts only to SelectedItem changes on the thickness combo box and writes the choice into
    /// the model.
    /// </summary>
    private void FormulaVariableComboBoxItemPropertyChanged([CanBeNull]object sender, [NotNull] PropertyChangedEventArgs e) {
      FormulaVariableComboBoxItem eSender = sender as FormulaVariableComboBoxItem;

      if (eSender != null && e.PropertyName == "SelectedItem") {
        if (eSender == _thickness) {
          // The unboxing cast requires the selected item to be a boxed double; a null or
          // differently typed selection throws.
          _myModel.ThicknessCBSelectedValue = (double)eSender.SelectedItem;
        }
      }
    }

    private void OnChanged([NotNull]string name) {
      switch (name) {
        case "TallEndHeight":
          _tallEndHeight.DoubleValue = _myModel.TallEndHeight;
          break;
        case "ShortEndHeight":
          _shortEndHeight.DoubleValue = _myModel.ShortEndHeight;
          break;
        // Pushes the model's thickness choice back into the combo box, so a selection made in the
        // model appears in the view.
        case "ThicknessCBSelectedValue":
          _thickness.SelectedItem = _myModel.ThicknessCBSelectedValue;
          break;
        case "Length":
          _length.DoubleValue = _myModel.Length;
          break;
        case "Segments":
          _segments.DoubleValue = _myModel.Segments;
          break;
        default:
          //Need to do the base class work;
          base.OnChange(name);
          return;
      }
    }

    /// <summary>
    /// Chooses the guide lines and status text for the focused item. Items this presenter does not
    /// hold, including null, fall to the base implementation.
    /// </summary>
    public override void FocusedItemChanged([CanBeNull]FormulaVariableItem item) {
      if (item == _length) {
        Lines = _lineDataLength;
        StatusBar = RS.PROJCALCFORMULA_UI_TRMASWAL_LENGTH;
      }
      else if (item == _shortEndHeight) {
        Lines = _lineDataShortHeight;
        StatusBar = RS.PROJCALCFORMULA_UI_TRMASWAL_SHORT_HEIGHT;
      }
      else if (item == _tallEndHeight) {
        Lines = _lineDataTallHeight;
        StatusBar = RS.PROJCALCFORMULA_UI_TRMASWAL_TALL_HEIGHT;
      }
      else if (item == _thickness) {
        Lines = _lineDataThickness;
        StatusBar = RS.PROJCALCFORMULA_UI_TRMASWAL_THICK;
      }
      else if (item == _segments) {
        Lines = null;
        StatusBar = RS.PROJCALCFORMULA_UI_TRMASWAL_COUNT;
      }
      else {
        //Need to do the base class work;
        base.FocusedItemChanged(item);
      }
    }
    #endregion
  }
}
