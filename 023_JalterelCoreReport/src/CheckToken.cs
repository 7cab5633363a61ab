/*
 * A checkbox token: a bordered square, 0.25 by 0.25 by default, with a mark style, a mark color, a
 * checked flag and a reverse flag. Copy duplicates the color, mark type and reverse flag but not
 * CheckIt. PopulateFromLookup takes all four from a related token, including its CheckIt state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Calculations;
namespace Jalterel.Core.Report
{
    public class CheckToken : Token
    {
        #region Contants
        private const float CHECKBOX_DEFAULT_WIDTH_AND_HEIGHT = 0.25F;
        #endregion

        #region Member Variables
        private CheckType _markType = CheckType.Checkmark;
        private bool _checkIt;
        private Color _checkColor = Color.Black;
        private bool _reverseValue = false;
        #endregion

        #region Constructors
        public CheckToken(OrientationData orientationData) : base(orientationData) 
        {
            Type = TokenType.Check;

            // Save the default width of the Check token
            _lWidth = CHECKBOX_DEFAULT_WIDTH_AND_HEIGHT;
            _pWidth = CHECKBOX_DEFAULT_WIDTH_AND_HEIGHT;

            _height = CHECKBOX_DEFAULT_WIDTH_AND_HEIGHT;

            DrawBorder = true;
        }

        /// <summary>
        /// A user-created checkbox starts with no mark and a CurrentValue of "true". Other
        /// checkboxes keep the Checkmark default.
        /// </summary>
        public CheckToken(bool userCreated, OrientationData orientationData) : this(orientationData) 
        {
            UserCreated = userCreated;
            if (userCreated)
            {
                _markType = CheckType.None;
                CurrentValue = "true";
            }
        }
        #endregion

        #region Commands
        public CheckType MarkType
        {
            get { return _markType; }

            set { _markType = value; }
        }

        public Color CheckColor
        {
            get { return _checkColor; }

            set { _checkColor = value; }
        }

        [ Browsable(false)]
        public bool CheckIt
        {
            get { return _checkIt; }
            set { _checkIt = value; }
        }

        protected void CopyValues(CheckToken t)
        {
            base.CopyValues(t);
            t._checkColor = _checkColor;
            t._markType = _markType;
            t._reverseValue = _reverseValue;
        }

        public override TokenBase Copy()
        {
            // The one-argument constructor is used, so the user-created defaults are not
            // reapplied; field values come only from CopyValues.
            CheckToken t = new CheckToken(OrientationData);
            CopyValues(t);
            return t;
        }

        public bool ReverseValue
        {
            get { return _reverseValue; }
            set { _reverseValue = value; }
        }
        #endregion

        #region Events
        public void PopulateFromLookup(CheckToken relatedToken)
        {
            base.PopulateFromLookup(relatedToken);

            _checkColor = relatedToken._checkColor;
            _checkIt = relatedToken.CheckIt;
            _markType = relatedToken._markType;
            _reverseValue = relatedToken.ReverseValue;
        }
		#endregion
    }
}
