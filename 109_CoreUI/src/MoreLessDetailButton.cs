/*
 * A toggle button that alternates between a "more" state and a "less" state, each with its own
 * image and text. A click calls AlternateState, which sets MoreDetail; that setter passes through
 * SetButtonState, which updates the image, text and state flag together. The constructor sets the
 * defaults: the "more" state, a 56 by 24 size, the image on the right and the text on the left.
 */
using System.ComponentModel;
using System.Drawing;
using System;
using Core.Data.Res;

namespace Core.UI
{
    public class MoreLessDetailButton : ThemableButton
    {
        #region Contants
        const int DEFAULT_WIDTH = 56;
        const int DEFAULT_HEIGHT = 24;
        public const int IMAGE_SPACING = 27;
        #endregion
        //This custom control mimics the behaviors of the standard blue, More/Less (or colapse/expand) button,
        //including the images, size, position, and text.

        #region Variables
        private bool        _moreDetail;
        /// <summary>
        /// Text shown while MoreDetail is true.
        /// </summary>
        private string      _moreText;
        /// <summary>
        /// Text shown while MoreDetail is false.
        /// </summary>
        private string      _lessText;
        #endregion

        //Gets the Bitmaps.
        private Bitmap      moreDetail      = new Bitmap(typeof(MoreLessDetailButton), "moreDetail.gif");
        /// <summary>
        /// Both images are loaded from resources embedded next to this type, once per button
        /// instance.
        /// </summary>
        private Bitmap      lessDetail      = new Bitmap(typeof(MoreLessDetailButton), "lessDetail.gif");
        
        #region Constructors
        public MoreLessDetailButton()
        {
            SetProperties();
            this.Click += MoreLessDetailButton_Click;
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Hidden from the property grid so the two state texts are set through TextMore and
        /// TextLess; reads and writes still go to the base Text.
        /// </summary>
        [Browsable(false)]
        public new string   Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
        public string       TextMore 
        { 
            get { return _moreText; }
            // Setting this shows the new text at once, whatever the current state; TextLess only
            // stores its value.
            set
            {
                _moreText = value;
                Text = TextMore;
            }
        }
        public string       TextLess 
        { 
            get { return _lessText; }
            set { _lessText = value; }
        }
        public bool         MoreDetail
        {
            get { return _moreDetail; } 
            // Routed through SetButtonState so the image and text always follow the flag.
            set 
            { 
                _moreDetail = value;
                SetButtonState(value);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reverses the state: true becomes false with the less image and text, false becomes true.
        /// The direct assignments are repeated by the MoreDetail setter.
        /// </summary>
        private void AlternateState()
        {
            if (MoreDetail)
            {
                this.Image      = lessDetail;
                Text            = TextLess;
                MoreDetail      = false;
            }
            else if (!MoreDetail)
            {
                this.Image      = moreDetail;
                Text            = TextMore;
                MoreDetail      = true;
            }
        }
        #endregion

        #region Public Methods
        private void SetProperties()
        {
            // At this point TextMore is still null, so the text set here is empty until the lines
            // below assign the resource strings and Text.
            MoreDetail              = true;
            this.Image              = moreDetail;
            this.ImageAlign         = ContentAlignment.MiddleRight;
            TextMore                = RS.MORE;
            TextLess                = RS.LESS;
            this.Width              = DEFAULT_WIDTH;
            this.Height             = DEFAULT_HEIGHT;
            Text                    = TextMore;
            this.TextAlign          = ContentAlignment.MiddleLeft;
        }
        /// <summary>
        /// Sets the image, text and backing field directly; unlike AlternateState, it sets the
        /// state it is given instead of reversing it.
        /// </summary>
        public void SetButtonState(bool b)
        {
            if (b)
            {
                this.Image = moreDetail;
                Text = TextMore;
                _moreDetail = true;
            }
            else
            {
                this.Image = lessDetail;
                Text = TextLess;
                _moreDetail = false;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Each click switches state, so the first click after construction shows the "less" image
        /// and text.
        /// </summary>
        private void MoreLessDetailButton_Click(object sender, EventArgs e)
        {
            AlternateState();
        }
        #endregion
    }
}
