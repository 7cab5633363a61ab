using System;
using System.ComponentModel;
using System.Windows.Forms;

using Core.Interface.ITables;
using Core.UI.WinForms;
using Ixrerio.UI.Low;
using Core.Data;
using Core.UI;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.WinForms
{
    /// <summary>
    /// Ixrerio implementation of SmartListDialog.
    /// It passes the Xm8State on to its child controls,
    /// so it can be used directly in other applications by just deriving it.
    /// </summary>
    public class Xm8SmartListDialog : SmartListDialog
    {
        /// <summary>
        /// No-arg constructor for use with Designer
        /// The designer will use reflection to find this constructor
        /// </summary>
        public Xm8SmartListDialog()
            : base()
        {
        }

        /// <summary> 
        /// Constructor with arguments (DialogID)
        /// </summary>
        /// <param name="smartListDialogID"></param>
        public Xm8SmartListDialog(DialogIDEnum smartListDialogID)
            : base(smartListDialogID)
        {
        }

        #region Dispose
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && !DesignMode)
            {
                object designTime = Design.DesignTime;
            }
            base.Dispose(disposing);
        }
        #endregion

        public IXm8State Xm8State
        {
            // The direct cast throws InvalidCastException if CoreState holds a state that is not
            // an IXm8State, and it yields null while CoreState is null.
            get { return (IXm8State)CoreState; }
        }
        public virtual void Initialize(IXm8State xm8State)
        {
            // The Ixrerio state goes to the base as its core state, which the Xm8State property
            // later casts back.
            base.Initialize(xm8State);
            // Child controls receive the state only after base initialization has run, so the base
            // setup comes first.
            Xm8Form.SetXm8StateOnChildren(this, xm8State);
        }
    }
}
