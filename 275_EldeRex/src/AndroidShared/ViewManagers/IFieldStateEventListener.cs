/*
 * Receives field clicks along with an extra Bundle, and focus changes along with the new focus
 * flag.
 */
using Android.OS;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewManagers
{
    public interface IFieldStateEventListener
    {
        void OnFieldClicked(IFieldState fieldState, Bundle data);
        void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus);
    }
}
