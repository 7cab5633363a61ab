#region Includes

using System;
using System.Drawing;
using Core.Rpt.Data;
using Ixrerio.Interface.ITables;

#endregion
namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Class used as a GUI tool tip 
    /// </summary>
    internal class TokenToolTip : GUIToken, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Text of the tool tip member variable
        /// </summary>
        private string _text = "";

        /// <summary>
        /// Font color of the text
        /// </summary>
        private Color _fontColor = SystemColors.ControlText;

        /// <summary>
        /// Font to use to draw tool tip
        /// </summary>
        private Font _font = new Font("Times", 12.0f);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenToolTip"/> class.
        /// </summary>
        /// <param name="xm8State">Ixrerio state</param>
        public TokenToolTip(IXm8State xm8State)
            : base(xm8State)
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="TokenToolTip"/> class.
        /// </summary>
        ~TokenToolTip()
        {
            // The finalizer passes false, so the Font is left alone. It is a managed object and
            // may already be finalized.
            Dispose(false);
        }

        #endregion

        #region Methods - IDisposable

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once resources are released, the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //Font
                if (_font != null)
                {
                    _font.Dispose();
                    // Clearing the reference makes a repeated Dispose call do nothing.
                    _font = null;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Show the tool tip
        /// </summary>
        /// <param name="g">Graphics to use</param>
        public void Show(Graphics g)
        {
            //Clear rect
            this.Clear(g);

            //There is text to draw
            if (this.Text.Length > 0)
            {
                // This runs only for non-empty text. With empty text, Show just clears the area,
                // which hides the tip.
                this.BackGroundColor = SystemColors.Info;
                this.DrawBorder = true;

                // The box is drawn first so the text lands on top of it.
                this.Draw(g);

                //Draw text
                using (SolidBrush brush = new SolidBrush(this._fontColor))
                {
                    g.DrawString(this._text, this._font, brush, this.X, this.Y);
                }
            }
        }

        /// <summary>
        /// Fixes the size.
        /// </summary>
        /// <param name="g">Graphics.</param>
        public void FixSize(Graphics g)
        {
            // Height is the measured height rounded to a whole pixel, e.g. 18.4 becomes 18. Width
            // comes from GraphicsHelp instead.
            SizeF size = g.MeasureString(this._text, this._font);
            this.Width = GraphicsHelp.MeasureDisplayStringWidth(g, this._text, this._font);
            this.Height = (int)Math.Round(size.Height, 0);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the tool tip text
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Setting the text does not resize the tip. FixSize must be called afterwards to
                // update Width and Height.
                _text = value;
            }
        }

        #endregion
    }
}
