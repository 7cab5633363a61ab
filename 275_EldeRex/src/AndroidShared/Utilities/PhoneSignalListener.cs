/*
 * Passes each signal-strength change from the telephony system to an optional callback once the
 * base handling has run; with no callback set, nothing is raised.
 */
using System;
using Android.Telephony;

namespace EldeRex.AndroidShared.Utilities
{
    public class PhoneSignalListener : PhoneStateListener
    {
        public Action<SignalStrength> OnStrengthChanged { get; set; }

        public override void OnSignalStrengthsChanged(SignalStrength signalStrength)
        {
            base.OnSignalStrengthsChanged(signalStrength);
            OnStrengthChanged?.Invoke(signalStrength);
        }
    }
}
