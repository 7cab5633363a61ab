/*
 * Edits a trapezoid concrete wall model through five numeric up-down items laid out in a single
 * column, and keeps the items and the model in step in both directions. Item edits flow into the
 * model through FormulaVariableUpDownItemPropertyChanged. Model notifications flow back into the
 * items through OnChanged, and names it does not handle are passed to the base presenter. When an
 * item gains focus, FocusedItemChanged swaps in that item's guide lines and status-bar text. The
 * line lists and the items are built once, in the constructor, before the model subscription is
 * made.
 */
using System.ComponentModel;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjCalcFormula.Model;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.MP.ProjCalcFormula.Presenter {
  public class FormulaTrapezoidConcretePresenter : GenericFormulaPresenter {
    /// <summary>
    /// Used only as INCREMENT / INCREMENT, which is 2 / 2 = 1, so the segment count steps by one.
    /// </summary>
    private const double INCREMENT = 2d;

    #region Fields
    /// <summary>
    /// Each list holds three segments that are shown on the diagram while the matching item has
    /// focus. Segments has no list, so focusing it clears Lines.
    /// </summary>
    private List<LineDefinition> _lineDataLength;
    private List<LineDefinition> _lineDataThickness;
    private List<LineDefinition> _lineDataTallHeight;
    private List<LineDefinition> _lineDataShortHeight;

    /// <summary>
    /// These typed fields are kept alongside FormulaItems so that the handlers can tell which item
    /// raised an event by comparing references.
    /// </summary>
    private FormulaVariableUpDownItem _length;
    private FormulaVariableUpDownItem _tallEndHeight;
    private FormulaVariableUpDownItem _shortEndHeight;
    private FormulaVariableUpDownItem _segments;
    private FormulaVariableUpDownItem _thickness;

    /// <summary>
    /// Same object that is passed to the base constructor, held with its concrete type so the
    /// trapezoid properties can be reached without casts.
    /// </summary>
    private FormulaTrapezoidConcreteWallModel _myModel;
    #endregion

    #region Constructors
    public FormulaTrapezoidConcretePresenter([NotNull] FormulaTrapezoidConcreteWallModel model)
      : base(model) {
      _myModel = model;
      StatusBar = RS.PROJCALCFORMULA_UI_NAME;
      Columns = 1;
      // Must run before the subscription below, because OnChanged writes into the item fields, and
      // those stay null until InitializeItems has run.
      InitializeMembers ();

      model.OnPropertyChange += OnChanged;
    }

    #endregion

    #region Properties
    public override string Title {
      [NotNull]
      get { return RS.FRMLA_TRCNCWAL_DESC; }
    }
    #endregion
    #region Methods

    private void InitializeMembers() {
      this.InitializeLineDefinitions ();
      this.InitializeItems ();
    }

    private void InitializeLineDefinitions() {
      _lineDataLength = new List<LineDefinition>() {
          new LineDefinition(143d, 191d, 277d, 131d), 
          new LineDefinition(278d, 70, 278d, 136d), 
          new LineDefinition(142d, 174d, 142d, 196d)};

      // The third segment here is identical to the third segment in _lineDataLength, so the length
      // and thickness views share that marker.
      _lineDataThickness = new List<LineDefinition>() {
          new LineDefinition(129d, 191d, 141d, 192d), 
          new LineDefinition(128d, 173, 128d, 195d), 
          new LineDefinition(142d, 174d, 142d, 196d)};

      _lineDataTallHeight = new List<LineDefinition>() {
          new LineDefinition(109d, 58, 109d, 167d), 
          new LineDefinition(105d, 57d, 123d, 57d), 
          new LineDefinition(105d, 168, 123d, 168d)};

      _lineDataShortHeight = new List<LineDefinition>() {
          new LineDefinition(300d, 16, 300d, 63d), 
          new LineDefinition(283d, 15d, 304d, 15d), 
          new LineDefinition(283d, 64d, 304d, 64d)};
    }

    private void InitializeItems() {
      // Each initial value is read from the model once, here. Maximum and Minimum are the
      // FormulaTRCNCWAL constants multiplied by 1524; for example, a constant of 2 gives a bound
      // of 3048.
      _length = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 0,
        Label = RS.LENGTH,
        IsUnitUpDown = true,
        DoubleValue = _myModel.Length,
        Maximum = FormulaTRCNCWAL.MAX_LEN * 1524d,
        Minimum = FormulaTRCNCWAL.MIN_LEN * 1524d,
        Increment = 254
      };

      _tallEndHeight = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 1,
        Label = RS.HEIGHT_OF_TALLEST_END,
        IsUnitUpDown = true,
        DoubleValue = _myModel.TallEndHeight,
        Maximum = FormulaTRCNCWAL.MAX_TALL_HI * 1524d,
        Minimum = FormulaTRCNCWAL.MIN_TALL_HI * 1524d,
        Increment = 762d
      };

      _shortEndHeight = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 2,
        Label = RS.HEIGHT_OF_SHORTEST_END,
        IsUnitUpDown = true,
        DoubleValue = _myModel.ShortEndHeight,
        Maximum = FormulaTRCNCWAL.MAX_SHORT_HI * 1524d,
        Minimum = FormulaTRCNCWAL.MIN_SHORT_HI * 1524d,
        Increment = 762d
      };

      _thickness = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 3,
        Label = RS.THICKNESS,
        IsUnitUpDown = true,
        DoubleValue = _myModel.Thickness,
        Maximum = FormulaTRCNCWAL.MAX_THK * 1524d,
        Minimum = FormulaTRCNCWAL.MIN_THK * 1524d,
        Increment = 254
      };

      // The segment count is a plain number rather than a unit value, so its bounds use the
      // constants unscaled and it steps by 1.
      _segments = new FormulaVariableUpDownItem() {
        GridColumn = 0,
        GridRow = 4,
        Label = RS.SEGMENTS,
        IsUnitUpDown = false,
        DoubleValue = _myModel.Segments,
        Maximum = FormulaTRCNCWAL.MAX_CNT,
        Minimum = FormulaTRCNCWAL.MIN_CNT,
        Increment = INCREMENT / INCREMENT
      };

      // The list order follows the GridRow values 0 to 4.
      FormulaItems = new List<FormulaVariableItem>() { _length, _tallEndHeight, _shortEndHeight, _thickness, _segments };

      // All five items share one handler, which tells them apart by reference.
      _length.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _tallEndHeight.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _shortEndHeight.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _segments.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _thickness.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
    }

    /// <summary>
    /// Copies an edited item's DoubleValue into the matching model property. Other property names,
    /// and senders that are not up-down items, are ignored.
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
        else if (eSender == _thickness) {
          _myModel.Thickness = eSender.DoubleValue;
        }
      }
    }

    private void OnChanged([NotNull]string name) {
      switch (name) {
        // A ThicknessCBSelectedValue notification refreshes the thickness up-down from the model's
        // Thickness value. A notification named Thickness falls through to the default branch.
        case "ThicknessCBSelectedValue":
          _thickness.DoubleValue = _myModel.Thickness;
          break;
        case "Length":
          _length.DoubleValue = _myModel.Length;
          break;
        case "TallEndHeight":
          _tallEndHeight.DoubleValue = _myModel.TallEndHeight;
          break;
        case "ShortEndHeight":
          _shortEndHeight.DoubleValue = _myModel.ShortEndHeight;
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
    /// Picks the diagram lines and status text for the focused item. Items this presenter does not
    /// hold, including null, go to the base implementation.
    /// </summary>
    public override void FocusedItemChanged([CanBeNull]FormulaVariableItem item) {
      if (item == _length) {
        Lines = _lineDataLength;
        StatusBar = RS.PROJCALCFORMULA_UI_TRCNCWAL_LENGTH;
      }
      else if (item == _thickness) {
        Lines = _lineDataThickness;
        StatusBar = RS.PROJCALCFORMULA_UI_TRCNCWAL_THICK;
      }
      else if (item == _tallEndHeight) {
        Lines = _lineDataTallHeight;
        StatusBar = RS.PROJCALCFORMULA_UI_TRCNCWAL_TALL_HEIGHT;
      }
      else if (item == _shortEndHeight) {
        Lines = _lineDataShortHeight;
        StatusBar = RS.PROJCALCFORMULA_UI_TRCNCWAL_SHORT_HEIGHT;
      }
      else if (item == _segments) {
        Lines = null;
        StatusBar = RS.PROJCALCFORMULA_UI_TRCNCWAL_COUNT;
      }
      else {
        //Need to do the base class work;
        base.FocusedItemChanged(item);
      }
    }
    #endregion
  }
}
