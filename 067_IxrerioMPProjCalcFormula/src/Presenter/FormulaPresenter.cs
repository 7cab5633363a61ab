/*
 * Drives a formula dialog. The constructor turns the model's formula into a calculator controller
 * for its type, then builds the button row from that controller. Image data, validation, saving
 * and calculation all go through the one controller held in Formula. OK validates first; only when
 * no warnings come back does it save, recalculate, mark the model as accepted and close. Cancel
 * just closes. When the formula's type has no matching controller, Formula stays null, the images
 * are empty, no Info button is added and OK does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.MP.ProjCalcFormula.Model;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using ButtonController = Core.Sys.ButtonControllers.ButtonController;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  public class FormulaPresenter : PresenterDialog<FormulaModel>
  {
    #region public events

    /// <summary>
    /// SetFocusOnName
    /// </summary>
    public event Action SetFocusOnName = () => { };
    /// <summary>
    /// Raised by Info with three strings: the controller's full title, its info text and the OK
    /// caption. Both events start with an empty handler, so raising them before any view subscribes
    /// does nothing instead of failing on null.
    /// </summary>
    public event Action<string, string, string> ShowInfoWindow = (a, b, c) => { };

    #endregion

    #region public properties

    /// <summary>
    ///   Button List for the Formula
    /// </summary>
    [NotNull]
    public ButtonListModel ButtonList
    {
      get { return _model.ButtonList; }
    }

    /// <summary>
    ///   Image data of the formula
    /// </summary>
    [NotNull]
    public IImageData[] ImageTexts
    {
      // Never returns null. With no controller it hands back an empty array, so callers need no
      // null check.
      get { return Formula == null ? new IImageData[0] : Formula.ImageData; }
    }

    /// <summary>
    ///   Business controller of the Formula
    /// </summary>
    [CanBeNull]
    public IFormulaBusinessController Formula { get; private set; }

    #endregion

    #region ctor

    /// <summary>
    ///   Picks the calculator for the model's formula, then sets up OK, Cancel and (if asked) Info.
    /// </summary>
    public FormulaPresenter([NotNull] FormulaModel model)
      : base(model)
    {
      // Must run before SetupButtons, which reads Formula to decide whether to add the Info
      // button.
      Formula = GetFormula(model.Formula);
      SetupButtons();
    }

    #endregion

    #region public methods

    public override void Initialized()
    {
      //nothing to do here.
    }

    #endregion

    #region private methods

    /// <summary>
    /// Maps the formula's FormulaType to its controller, casting the formula to the concrete class
    /// paired with that type. For example, a FormulaType.Step formula must be a FormulaSTP and
    /// yields a FormulaStepController. A formula whose object does not match its declared type
    /// fails the cast with InvalidCastException.
    /// </summary>
    [CanBeNull]
    private static IFormulaBusinessController GetFormula([NotNull] BaseFormula formula)
    {
      switch (formula.FormulaType)
      {
        case FormulaType.BoardFeet:
          return new FormulaBoardFeetController((FormulaBF)formula);

        case FormulaType.Column:
          return new FormulaColumnController((FormulaCOL)formula);

        case FormulaType.ConcreteBeam:
          return new FormulaConcreteBeamController((FormulaCB)formula);

        case FormulaType.Deck:
          return new FormulaDeckController((FormulaDK)formula);

        case FormulaType.Dormer:
          return new FormulaDormerController((FormulaDRM)formula);

        case FormulaType.Footing:
          return new FormulaFootingController((FormulaFTG)formula);

        case FormulaType.FoundationWall:
          return new FormulaFoundationWallController((FormulaFW)formula);

        case FormulaType.Gable:
          return new FormulaGableController((FormulaGRF2)formula);

        case FormulaType.GableSlope:
          return new FormulaGableSlopeController((FormulaGRF)formula);

        case FormulaType.GableWithWaste:
          return new FormulaGableWithWasteController((FormulaGRFW)formula);

        case FormulaType.Gambrel:
          return new FormulaGamrelController((FormulaGAMB)formula);

        case FormulaType.HandFramedRoof:
          return new FormulaHandFramedRoofController((FormulaHFR) formula);

        case FormulaType.HandFramedRoofTieIn:
          return new FormulaHandFramedRoofTieInController((FormulaHFRT)formula);

        case FormulaType.HandFramedTieInRoof:
          return new FormulaHandFramedTieInRoofController((FormulaHFTR)formula);

        case FormulaType.HipRoof:
          return new FormulaHipRoofController((FormulaHRF2)formula);

        case FormulaType.HipRoofSlope:
          return new FormulaHipRoofSlopeController((FormulaHRF)formula);

        case FormulaType.HipRoofSlopeWithWaste:
          return new FormulaHipRoofSlopeWithWasteController((FormulaHRFW)formula);

        case FormulaType.JoistBoardFeet:
          return new FormulaJoistBoardFeetController((FormulaJSTBF)formula);

        case FormulaType.JoistLinealFeet:
          return new FormulaJoistLinealFeetController((FormulaJSTLF)formula);

        case FormulaType.MansardRoof:
          return new FormulaMansardRoofController((FormulaMANS)formula);

        case FormulaType.MasonryWall:
          return new FormulaMasonryWallController((FormulaMASWALL)formula);

        case FormulaType.MonolithicSlab:
          return new FormulaMonolithicSlabController((FormulaMONO)formula);

        case FormulaType.RoofCircular:
          return new FormulaRoofCircularController((FormulaRCIR)formula);

        case FormulaType.RoofConical:
          return new FormulaRoofConicalController((FormulaRCON)formula);

        case FormulaType.SlabConcrete:
          return new FormulaSlabConcreteController((FormulaSL)formula);

        case FormulaType.Step:
          return new FormulaStepController((FormulaSTP)formula);

        case FormulaType.StudLoadBearing:
          return new FormulaStudLoadBearingController((FormulaSTB)formula);

        case FormulaType.StudNonBearing:
          return new FormulaStudNonBearingController((FormulaSTN)formula);

        case FormulaType.TrapezoidConcrete:
          return new FormulaTrapezoidConcreteController((FormulaTRCNCWAL)formula);

        case FormulaType.TrapezoidMasonry:
          return new FormulaTrapezoidMasonryController((FormulaTRMASWAL)formula);

        case FormulaType.Tray:
          return new FormulaTrayController((FormulaTRAY)formula);

        case FormulaType.Truss:
          return new FormulaTrussController((FormulaTR)formula);

        case FormulaType.VaultedCeiling:
          return new FormulaVaultedCeilingController((FormulaVRF)formula);

        case FormulaType.VaultedCeilingTieIn:
          return new FormulaVaultedCeilingTieInController((FormulaVRFT)formula);
      }

      // Reached only for a FormulaType with no case above. A null Formula then turns off images,
      // Info and OK for the whole dialog.
      return null;
    }

    private void OnInfoClicked()
    {
      // The Info button exists only when a controller is present, but the check still guards any
      // other caller.
      if (Formula != null)
      {
        SysAction.RunAction(ShowInfoWindow, Formula.FullTitle, Formula.InfoText, RS.OK);
      }
    }

    private void OnOkClicked()
    {
      if (Formula != null)
      {
        // ToArray runs Validate once, so the count check and the joined message see the same set
        // of warnings.
        var warnings = Formula.Validate().ToArray();
        if (warnings.Length > 0)
        {
          // Two warnings, say, become one message with a line break between them. The dialog stays
          // open, SetFocusOnName is raised, and nothing is saved.
          SendWarning(string.Join(Environment.NewLine, warnings));
          SysAction.RunAction(SetFocusOnName);
          return;
        }
        // Runs in a fixed order: save, calculate, flag, close. OkClicked is set only on this path,
        // so Cancel never changes it.
        Formula.SaveValues();
        Formula.CalculateAndSetAllVars();
        _model.OkClicked = true;
        CloseWindow();
      }
    }

    private void SetupButtons()
    {
      // Buttons are added in the order OK, Cancel, Info. Cancel is wired straight to CloseWindow,
      // so it neither validates nor saves.
      _model.ButtonList.CreateButton(new ButtonController(true, RS.OK, OnOkClicked));
      _model.ButtonList.CreateButton(new ButtonController(true, RS.CANCEL, CloseWindow));
      // Info is added only when a controller exists and its ShowInfo is true.
      if (Formula != null && Formula.ShowInfo)
        _model.ButtonList.CreateButton(new ButtonController(true, RS.INFO, OnInfoClicked));
    }

    #endregion
  }
}
