/*
 * Declares formula operations that report their zero and validation checks through callbacks.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  using System;

  public interface IBaseFormula
  {
    void CheckForZero(Action<bool> HandleZero);
    void ValidateValues(Action<bool> HandleValidate);
    void SaveOffVars();
    String GetInfoTitle();
    String GetInfoText();
    double Answer();
  }
}
