namespace Ixrerio.UI.Low
{
    using Core.Interface.ITables;
    using Ixrerio.Interface.ITables;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    /// <summary>
    /// TabControl class that uses the IXRERIO state.
    /// </summary>
    public class Xm8TabControl : TabControl, IXm8StateControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Clearing the state only happens on an explicit dispose outside the designer, since
            // designer instances never received a real state.
            if ((disposing) && (! DesignMode) && (! Core.UI.Design.DesignTime))
            {
                Xm8State = null;  // Remove event handlers
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Value for <see cref="IXm8StateControl.Xm8State" /> property.
        /// </summary>
        public IXm8State Xm8State { get; private set; }

        /// <summary>
        /// This method initializes the control.
        /// </summary>
        /// <param name="xm8State">Xm8State to add to the control hierarchy.</param>
        public virtual void Initialize(IXm8State xm8State)
        {
            Xm8State = xm8State;
            // Tab pages inside this control are reached here and pass the state on to their own
            // children through Initialize.
            Xm8Form.SetXm8StateOnChildren(this, xm8State);
        }

        /// <summary>
        /// Gets a value that tells if feature is true.
        /// </summary>
        /// <param name="feature">The feature to get.</param>
        /// <returns>True if feature is available.</returns>
        protected bool IsAvailable(AvailableEnum feature)
        {
            // Throws if called before Initialize or after Dispose, because the state is null then.
            return Xm8State.IsAvailable(feature);
        }
    }
}
