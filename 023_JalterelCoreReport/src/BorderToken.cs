using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Report;
namespace Jalterel.Core.Report
{
    #region BorderToken
    /// <summary>
    /// A framed group of sub-tokens; FixSubTokens moves and grows the border and its children so
    /// the group fits inside the frame.
    /// </summary>
    public class BorderToken : Token
    {
        public const float BORDER_SPACE = 0.05f;

        #region Member Variables
        private List<TokenBase> _subTokens = new List<TokenBase>(0);
        #endregion

        #region Constructors
        public BorderToken(OrientationData orientationData) : base(orientationData)
        {
            Type = TokenType.Border;
            DrawBorder = true;
        }
        #endregion

        #region Immutable Member Variables
        #endregion

        #region Commands
        /// <summary>
        /// Sub-tokens are copied one by one, so the copy does not share child instances with the
        /// original.
        /// </summary>
        protected void CopyValues(BorderToken t)
        {
            base.CopyValues(t);

            foreach (TokenBase tok in _subTokens)
            {
                t.SubTokens.Add(tok.Copy());
            }
        }
        public override TokenBase Copy()
        {
            var tok = new BorderToken(OrientationData);
            CopyValues(tok);
            return tok;
        }
        #endregion

        #region Properties
        public List<TokenBase> SubTokens
        {
            //Sets are implied in the usage of SubTokens
            get { return _subTokens; }
        }
        #endregion

        #region This[x] accessors
        #endregion

        #region Events
        /// <summary>
        /// Must run after the border and its sub-tokens have their final positions, because it
        /// offsets children relative to the border's Top and Left.
        /// </summary>
        public void FixSubTokens()
        {
            //Adjust the position of all sub-tokens to display correctly
            if (_subTokens.Count > 0)
            {
                //Determine if a single subtoken directly overlays the border
                //There is a single subtoken and it's a text token.
                if (_subTokens.Count == 1 && _subTokens[0] is TextToken)
                {
                    TextToken tok = (TextToken)_subTokens[0];
                    // With a single text child, the text is centred vertically on the border
                    // instead of being stacked inside it. For example, Top 1.0, Height 0.5 and
                    // text Height 0.2 give text Top 1.15.
                    float borderCenter = this.Top + (this.Height / 2.0f);
                    float tokHalfHeight = (tok.Height / 2.0f);
                    tok.Top = (float)SysMath.Round((borderCenter - tokHalfHeight), 4);
                    if (tok.Top > 0)
                    {
                        tok.Top = tok.Top;
                    }
                }
                else
                {
                    //Determine how much height extends past the top of the border and increase the height to encompass it
                    float subHeight = SubTokenTotalHeight();

                    if (subHeight > this.Height)
                    {
                        // The border grows to the lowest child bottom measured from its own top,
                        // plus BORDER_SPACE as padding.
                        this.Height = subHeight + BORDER_SPACE;
                    }

                    //Determine how much the entire subtoken group must shift down to align with the border
                    float shiftDown = this.Top - _subTokens[0].Top;

                    //If the new height is less that it'd be from the border top, increase it
                    if (_subTokens[0].Top + shiftDown < this.Top)
                    {
                        shiftDown = this.Top - _subTokens[0].Top;
                    }

                    //Adjust all the border sub-tokens
                    foreach (Token subTok in _subTokens)
                    {
                        // If the sub-token extends past the right edge of the border token, expand the width of the border token
                        if (SysMath.CompareFloats(subTok.Left + subTok.Width, this.Left + this.Width) > 0)
                        {
                            // Widening uses the child's width plus four border widths and does not
                            // take the child's left offset into account.
                            this.Width = subTok.Width + 4.0f * (subTok.BorderWidth);
                        }

                        // Children shift together so the first child lines up with the border top,
                        // then move down by BORDER_SPACE.
                        subTok.Top += shiftDown + BorderToken.BORDER_SPACE;
                        subTok.Height += (subTok.BorderWidth);
                    }
                }

                //Determine how much the entire subtoken group must shift right to align with the border
                float shiftRight = this.Left - _subTokens[0].Left;
                foreach (Token subTok in _subTokens)
                {
                    subTok.Left += shiftRight + BorderToken.BORDER_SPACE;
                }
            }
        }
        /// <summary>
        /// Returns the distance from the border top to the lowest child bottom, which can be
        /// negative when every child ends above the border top.
        /// </summary>
        private float SubTokenTotalHeight()
        {
            float height = 0.0f;
            foreach (Token tok in _subTokens)
            {
                float tokBottom = tok.Top + tok.Height;

                if (tokBottom > height)
                {
                    height = tokBottom;
                }
            }

            return height - this.Top;
        }
        #endregion
    }
    #endregion
}
