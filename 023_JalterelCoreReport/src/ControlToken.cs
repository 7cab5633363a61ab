/*
 * A text token tagged as the Control token type that also carries a ControlType. Copy builds a new
 * instance and runs CopyValues, so the copy gets every text-token value plus the control type.
 */
using System;
using Jalterel.Core.Project.Report;
using System.ComponentModel;
namespace Jalterel.Core.Report
{
    public class ControlToken : TextToken
    {
        #region Member Variables
        private ControlType _controlType;
        #endregion

        #region Constructors
        public ControlToken(OrientationData orientationData) : base(orientationData)
        {
            Type = TokenType.Control;
        }
        /// <summary>
        /// Sets the type here directly instead of chaining to the other constructor, then records
        /// whether the user created the token.
        /// </summary>
        public ControlToken(bool userCreated, OrientationData orientationData) : base(orientationData)
        {
            Type = TokenType.Control;
            UserCreated = userCreated;
        }
        #endregion

        #region Commands

        protected void CopyValues(ControlToken t)
        {
            base.CopyValues(t);

            t._controlType = _controlType;


        }

        public override TokenBase Copy()
        {
            ControlToken t = new ControlToken(OrientationData);
            CopyValues(t);
            return t;
        }

        [Browsable(false)]
        public ControlType TypeOfControl
        {
            get { return _controlType; }

            set { _controlType = value; }
        }
        #endregion

        #region Immutable Member Variables
        #endregion

        #region This[x] accessors
        #endregion

        #region Overridables
        #endregion

        #region Events
        #endregion
    }
}
