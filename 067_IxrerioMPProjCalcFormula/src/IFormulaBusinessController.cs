/*
 * Declares what a formula screen controller exposes to its view: variable calculation and saving,
 * validation messages, focus notices, image and info data for display, name, status and title
 * text, and a Warning event carrying a string.
 */
namespace Ixrerio.MP.ProjCalcFormula
{
  using System;
  using System.Collections.Generic;
  using Core.Sys;
  using Data.ProjCalcFormula;

  public interface IFormulaBusinessController
  {
    void CalculateAndSetAllVars();

    [NotNull]
    String Category { set; }

    FormulaType FormulaType { get; }

    [CanBeNull]
    String Image { get; set; }

    [NotNull]
    IImageData[] ImageData { get; }

    [CanBeNull]
    String InfoText { get; }

    [CanBeNull]
    String Name { get; set; }

    void OnFocusChanged([NotNull] String focusedControl);
    void SaveValues();

    [NotNull]
    String Selector { set; }

    bool ShowInfo { get; }

    [NotNull]
    String Status { get; set; }

    [NotNull]
    IEnumerable<String> Validate();

    [NotNull]
    String FullTitle { get; }

    event Action<String> Warning;
  }
}
