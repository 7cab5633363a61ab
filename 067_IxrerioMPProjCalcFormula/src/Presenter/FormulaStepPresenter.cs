/*
 * Presents the stairs formula as six spinner items laid out in two columns of three rows, kept in
 * step with a FormulaStepModel in both directions. Editing an item copies its DoubleValue into the
 * matching model property. A model notification for one of those six properties writes the value
 * back into the item; any other name goes to the base handler. Focusing an item swaps in its set
 * of drawn lines and its status-bar hint. The constructor builds the items before subscribing to
 * the model, because OnChanged writes into the item fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjCalcFormula.Model;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  public class FormulaStepPresenter : GenericFormulaPresenter
  {
    #region line data

    /// <summary>
    /// Each set holds three LineDefinition entries of four numbers each. This matches the three
    /// blank entries the base class shows when no item is focused.
    /// </summary>
    List<LineDefinition> _lineDataLength;

    List<LineDefinition> _lineDataLandingWidth;

    List<LineDefinition> _lineDataStepWidth;

    List<LineDefinition> _lineDataRun;

    List<LineDefinition> _lineDataRise;

    #endregion

    #region private fields

    /// <summary>
    /// These six items also fill FormulaItems. Both handlers find out which item is involved by
    /// comparing references against these fields.
    /// </summary>
    FormulaVariableUpDownItem _length;
    FormulaVariableUpDownItem _landingWidth;
    FormulaVariableUpDownItem _stepWidth;
    FormulaVariableUpDownItem _rise;
    FormulaVariableUpDownItem _run;
    FormulaVariableUpDownItem _steps;
    /// <summary>
    /// A typed reference to the model passed to the base, so the stairs-specific properties are
    /// read without casting.
    /// </summary>
    FormulaStepModel _myModel;

    #endregion

    #region public constructors

    public FormulaStepPresenter([NotNull] FormulaStepModel model)
      : base(model)
    {
      _myModel = model;
      // The status text shown until an item gains focus. FocusedItemChanged then replaces it.
      StatusBar = RS.PROJCALCFORMULA_UI_NAME;
      Columns = 2;
      InitializeMembers();
      model.OnPropertyChange += OnChanged;
    }

    #endregion

    #region public properties

    /// <summary>
    /// Title
    /// </summary>
    [NotNull]
    public override string Title
    {
      get { return RS.FRMLA_STP_DESC; }
    }

    #endregion

    #region private methods

    #region initializer

    /// <summary>
    /// Initialize our members
    /// </summary>
    private void InitializeMembers()
    {
      InitializeLineDefinitions();
      InitializeItems();
    }

    /// <summary>
    /// Create measurement lines
    /// </summary>
    private void InitializeLineDefinitions()
    {
      _lineDataRise = new List<LineDefinition>
        {
          new LineDefinition(61, 140, 61, 159),
          new LineDefinition(57, 139, 74, 139),
          new LineDefinition(57, 160, 74, 160)
        };

      _lineDataRun = new List<LineDefinition>
        {
          new LineDefinition(80, 114, 113, 110),
          new LineDefinition(114, 106, 114, 113),
          new LineDefinition(79, 110, 79, 134)
        };

      // The third entry repeats the rise set's third entry. Likewise, the length and landing-width
      // sets share their third entry, so that mark is drawn identically for both items of each
      // pair.
      _lineDataStepWidth = new List<LineDefinition>
        {
          new LineDefinition(62, 161, 111, 177),
          new LineDefinition(106, 178, 128, 178),
          new LineDefinition(57, 160, 74, 160)
        };

      _lineDataLength = new List<LineDefinition>
        {
          new LineDefinition(181, 57, 268, 48),
          new LineDefinition(180, 53, 180, 66),
          new LineDefinition(269, 44, 269, 57)
        };

      _lineDataLandingWidth = new List<LineDefinition>
        {            
          new LineDefinition(270, 48, 324, 67),
          new LineDefinition(325, 63, 325, 76),
          new LineDefinition(269, 44, 269, 57)
        };
    }

    /// <summary>
    /// Fill form items
    /// </summary>
    private void InitializeItems()
    {
      // Steps is the only item without units: IsUnitUpDown is false, its bounds are
      // FormulaSTP.MIN_CNT and MAX_CNT unscaled, and it moves by 1.
      _steps = new FormulaVariableUpDownItem
        {
          GridColumn = 0,
          GridRow = 0,
          Label = RS.STEPS_STAIRS,
          IsUnitUpDown = false,
          DoubleValue = _myModel.Steps,
          Maximum = FormulaSTP.MAX_CNT,
          Minimum = FormulaSTP.MIN_CNT,
          Increment = 1
        };

      // Each unit item's bounds are a FormulaSTP constant multiplied by 1524, so a constant of 2
      // would give a bound of 3048. The increment of 127 applies to that scaled value.
      _rise = new FormulaVariableUpDownItem
        {
          GridColumn = 0,
          GridRow = 1,
          Label = RS.RISE,
          IsUnitUpDown = true,
          DoubleValue = _myModel.Rise,
          Maximum = FormulaSTP.MAX_RISE * 1524,
          Minimum = FormulaSTP.MIN_RISE * 1524,
          Increment = 127
        };

      _run = new FormulaVariableUpDownItem
        {
          GridColumn = 0,
          GridRow = 2,
          Label = RS.RUN_STAIRS,
          IsUnitUpDown = true,
          DoubleValue = _myModel.Run,
          Maximum = FormulaSTP.MAX_RUN * 1524,
          Minimum = FormulaSTP.MIN_RUN * 1524,
          Increment = 127
        };

      // Column 1 holds step width, length and landing width in rows 0 to 2. These step by 762
      // instead of 127.
      _stepWidth = new FormulaVariableUpDownItem
        {
          GridColumn = 1,
          GridRow = 0,
          Label = RS.STEP_WIDTH_STAIRS,
          IsUnitUpDown = true,
          DoubleValue = _myModel.StepWidth,
          Maximum = FormulaSTP.MAX_STEP_WID * 1524,
          Minimum = FormulaSTP.MIN_STEP_WID * 1524,
          Increment = 762
        };

      _length = new FormulaVariableUpDownItem
        {
          GridColumn = 1,
          GridRow = 1,
          Label = RS.LENGTH,
          IsUnitUpDown = true,
          DoubleValue = _myModel.Length,
          Maximum = FormulaSTP.MAX_LAND_LEN * 1524,
          Minimum = FormulaSTP.MIN_LAND_LEN * 1524,
          Increment = 762
        };

      _landingWidth = new FormulaVariableUpDownItem
        {
          GridColumn = 1,
          GridRow = 2,
          Label = RS.LANDING_WIDTH,
          IsUnitUpDown = true,
          DoubleValue = _myModel.LandingWidth,
          Maximum = FormulaSTP.MAX_LAND_WID * 1524,
          Minimum = FormulaSTP.MIN_LAND_WID * 1524,
          Increment = 762
        };
      // The list order puts the column-0 items first and the column-1 items second, matching their
      // GridColumn and GridRow values.
      FormulaItems = new List<FormulaVariableItem>
        {
          _steps, // --  Index 0
          _rise, // --  Index 1
          _run, // --  Index 2
          _stepWidth, // --  Index 3
          _length, // --  Index 4
          _landingWidth, // --  Index 5
        };

      // All six items share one handler, which filters on PropertyName. Changes to an item's other
      // properties therefore never reach the model.
      _steps.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _rise.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _run.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _stepWidth.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _length.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
      _landingWidth.PropertyChanged += FormulaVariableUpDownItemPropertyChanged;
    }

    #endregion

    private void FormulaVariableUpDownItemPropertyChanged([CanBeNull] object sender, [NotNull] PropertyChangedEventArgs e)
    {
      // A null sender, or one that is not one of the six fields, is ignored. Only a DoubleValue
      // change is copied, into the model property matching that item.
      var item = sender as FormulaVariableUpDownItem;
      if (item != null && e.PropertyName == "DoubleValue")
      {
        if (item == _steps)
          _myModel.Steps = item.DoubleValue;
        else if (item == _rise)
          _myModel.Rise = item.DoubleValue;
        else if (item == _run)
          _myModel.Run = item.DoubleValue;
        else if (item == _length)
          _myModel.Length = item.DoubleValue;
        else if (item == _landingWidth)
          _myModel.LandingWidth = item.DoubleValue;
        else if (item == _stepWidth)
          _myModel.StepWidth = item.DoubleValue;
      }
    }

    private void OnChanged([NotNull] string name)
    {
      // Matches the model's property names as plain strings. Renaming a model property means
      // changing its case label here too, or the change falls through to base.OnChange.
      switch (name)
      {
        case "Steps":
          _steps.DoubleValue = _myModel.Steps;
          break;

        case "Length":
          _length.DoubleValue = _myModel.Length;
          break;

        case "LandingWidth":
          _landingWidth.DoubleValue = _myModel.LandingWidth;
          break;

        case "StepWidth":
          _stepWidth.DoubleValue = _myModel.StepWidth;
          break;

        case "Run":
          _run.DoubleValue = _myModel.Run;
          break;

        case "Rise":
          _rise.DoubleValue = _myModel.Rise;
          break;

        default:
          base.OnChange(name);
          break;
      }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Event when focus changed
    /// </summary>
    /// <param name="item"></param>
    public override void FocusedItemChanged([CanBeNull] FormulaVariableItem item)
    {
      // Each known item selects its own line set and status text. Any other non-null item falls
      // through to the base, which acts only on null, so Lines and StatusBar then keep their
      // previous values.
      if (item == _length)
      {
        Lines = _lineDataLength;
        StatusBar = RS.PROJCALCFORMULA_UI_STP_LAND_LENGTH;
      }
      else if (item == _stepWidth)
      {
        Lines = _lineDataStepWidth;
        StatusBar = RS.PROJCALCFORMULA_UI_STP_WIDTH;
      }
      else if (item == _landingWidth)
      {
        Lines = _lineDataLandingWidth;
        StatusBar = RS.PROJCALCFORMULA_UI_STP_LAND_WIDTH;
      }
      else if (item == _rise)
      {
        Lines = _lineDataRise;
        StatusBar = RS.PROJCALCFORMULA_UI_STP_RISE;
      }
      else if (item == _run)
      {
        Lines = _lineDataRun;
        StatusBar = RS.PROJCALCFORMULA_UI_STP_RUN;
      }
      else if (item == _steps)
      {
        // Steps has no drawing, so Lines becomes null rather than the three blank entries the base
        // uses when nothing is focused.
        Lines = null;
        StatusBar = RS.PROJCALCFORMULA_UI_STP_COUNT;
      }
      else
        base.FocusedItemChanged(item);
    }

    #endregion
  }
}
