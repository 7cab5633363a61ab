/*
 * Saves a double into a field state unless RelativelyEquals, with tolerance 0.001, finds it equal
 * to the stored value, and returns whether it saved.
 */
using EldeRex.AndroidShared.Extensions;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers {
  public class DoubleSaver : IFieldStateSaver<double> {
    public bool UpdateVal (IFieldState<double> fieldState, double val) {
      if (!fieldState.Val.RelativelyEquals (val, 0.001)) {
        fieldState.Val = val;
        return true;
      }

      return false;
    }

    public bool UpdateVal (IFieldState fieldState, object val) {
      return UpdateVal ((IFieldState<double>) fieldState, (double) val);
    }
  }
}
