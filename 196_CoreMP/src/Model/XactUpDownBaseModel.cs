/*
 * Shared state for up/down spinner models: each gets its own SpinnerTimer and starts with up/down
 * key control allowed and DoUp false.
 */
using Core.Sys;

namespace Core.MP.Model {
  public abstract class XactUpDownBaseModel : IModel {

    #region Properties

    internal bool AllowUpDownKeyControl { get; set; }
    internal bool DoUp { get; set; }
    internal string Mask { get; set; }
    /// <summary>
    /// One timer per model, so starting it affects only this control's spinning.
    /// </summary>
    internal SpinnerTimer SpinnerTimer { get; set; }
    internal string UnMaskedText { get; set; }
    internal bool UpDownReadOnly { get; set; }

    #endregion Properties

    #region .ctor

    protected XactUpDownBaseModel() {
      DoUp = false;
      SpinnerTimer = new SpinnerTimer();
      AllowUpDownKeyControl = true;
    }

    #endregion .ctor

    #region Events
    #endregion Events
  }
}
