namespace Ixrerio.UI.Low
{
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.UI;
    using Ixrerio.Interface.ITables;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// Form that uses the IXRERIO state.
    /// </summary>
    public class Xm8Form : CoreForm, IXm8StateControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The body only runs for an explicit dispose outside the designer, and it does nothing
            // but give a place to stop in the debugger.
            if ((disposing) && (! DesignMode))
            {
                if (Design.DesignTime) { }  // Just here for breakpointing
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the IXRERIO state being managed.
        /// </summary>
        /// <value>A IXm8state object containing the Ixrerio state for this form.</value>
        public IXm8State Xm8State
        {
            // Keeps the debugger from stepping into this getter, which only casts the base class
            // state.
            [DebuggerStepThrough]
            get { return (IXm8State)CoreState; }
        }

        /// <summary>
        /// Initialize a form with the IXRERIO state.
        /// </summary>
        /// <param name="xm8State">Xm8state for the form.</param>
        public virtual void Initialize(IXm8State xm8State)
        {
            // The base must take the state before the children are walked, so CoreState is set by
            // the time any child reads the form's state.
            base.Initialize((ICoreState)xm8State);
            SetXm8StateOnChildren(this, xm8State);
        }

        /// <summary>
        /// Set the IXRERIO state for all child controls.
        /// </summary>
        /// <param name="parent">Parent to iterate through.</param>
        /// <param name="xm8State">Ixrerio state to set on controls.</param>
        public static void SetXm8StateOnChildren([NotNull] Control parent, IXm8State xm8State)
        {
            // Only direct children are visited here; a state-aware child is trusted to pass the
            // state further down through its own Initialize.
            foreach (Control control in parent.Controls)
            {
                if (control is IXm8StateControl)
                {
                    // A child that already has a state keeps it, so calling this again never
                    // replaces or re-initializes an earlier state.
                    if (((IXm8StateControl) control).Xm8State == null)
                        ((IXm8StateControl) control).Initialize(xm8State);
                }
                else if (control is ICoreStateControl)
                {
                    // A control that only knows the core state gets the same object, handed to it
                    // as its core state.
                    if (((ICoreStateControl) control).CoreState == null)
                        ((ICoreStateControl) control).Initialize(xm8State);
                }
                else if (control != null)
                    SetXm8StateOnChildren(control, xm8State);
            }
        }
    }
}
