/*
 * Saves cause-of-loss data into a field state when its CauseOfLoss or OtherCause differs from the
 * stored value, and reports whether it did.
 */
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders.Savers
{
    public class CauseOfLossSaver : IFieldStateSaver<CauseOfLossData>
    {
        public bool UpdateVal(IFieldState<CauseOfLossData> fieldState, CauseOfLossData val)
        {
            // When both members match, the stored object is kept even if val is a different
            // instance.
            if (fieldState.Val.CauseOfLoss != val.CauseOfLoss ||
                fieldState.Val.OtherCause != val.OtherCause)
            {

                fieldState.Val = val;
                return true;
            }

            return false;
        }

        public bool UpdateVal(IFieldState fieldState, object val)
        {
            return UpdateVal((IFieldState<CauseOfLossData>)fieldState, (CauseOfLossData)val);
        }
    }
}
