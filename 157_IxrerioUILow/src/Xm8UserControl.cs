namespace Ixrerio.UI.Low
{
    using Core.Interface.ITables;
    using Core.UI;
    using Ixrerio.Interface.ITables;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// IXRERIO control class that uses the IXRERIO state.
    /// </summary>
    [ToolboxItem(false)]
    public class Xm8UserControl : XactUserControl, IXm8StateControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Clearing the state only happens on an explicit dispose outside the designer, since
            // designer instances never received a real state.
            if ((disposing) && (! DesignMode) && (! Design.DesignTime))
            {
                Xm8State = null;  // Remove event handlers
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Value for <see cref="IXm8StateControl.Xm8State" /> property.
        /// </summary>
        public IXm8State Xm8State { [DebuggerStepThrough] get; [DebuggerStepThrough] private set; }

        /// <summary>
        /// This method initializes the control.
        /// </summary>
        /// <param name="xm8State">Xm8State to add to the control hierarchy.</param>
        public virtual void Initialize(IXm8State xm8State)
        {
            // The state is stored before the child walk, so nested controls that look up to this
            // control during setup see it already set.
            Xm8State = xm8State;
            Xm8Form.SetXm8StateOnChildren(this, xm8State);
        }

        /// <summary>
        /// Gets a value that tells if a feature is true.
        /// </summary>
        /// <param name="feature">The feature to retrieve.</param>
        /// <returns>True if feature is available.</returns>
        protected bool IsAvailable(AvailableEnum feature)
        {
            // Throws if called before Initialize or after Dispose, because the state is null then;
            // derived controls should only call it once initialized.
            return Xm8State.IsAvailable(feature);
        }
    }
}
