/*
 * Holds the shared state and text-validation flow for an up-down editor over a double value with
 * an increment and bounds. Setting Text, losing focus and pressing Enter each call ValidateText
 * once the user has edited, and ValidateText runs the subclass's ParseText and then its
 * UpdateText. OnTextChanged uses _changingText to tell user edits apart from programmatic ones.
 */
using System;
using System.Windows.Forms;

namespace Core.UI.Extended
{
    public abstract class CountUnitEditorCommonMethods : UpDownEditor
    {
        protected double _value;
        protected double _increment;
        protected double _maximum;
        protected double _minimum;

        protected bool _userEdited;
        protected bool _changingText;

        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged((object)this, EventArgs.Empty);
        }

        protected abstract void ParseText();
        protected abstract void UpdateText();

        public override string Text
        {
            set
            {
                base.Text = value;

                _changingText = false;

                if (_userEdited)
                    ValidateText();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            if (_userEdited)
                ValidateText();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Enter && _userEdited)
                ValidateText();
        }

        /// <summary>
        /// A set _changingText marks one expected change: it is consumed here instead of flagging a
        /// user edit.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (_changingText)
                _changingText = false;
            else
                _userEdited = true;

            base.OnTextChanged(e);
        }

        protected void ValidateText()
        {
            ParseText();
            UpdateText();
        }

        /// <summary>
        /// Clamps into [_minimum, _maximum]: with 0 and 10, 12 gives 10 and -3 gives 0; if the
        /// minimum exceeds the maximum, the maximum wins.
        /// </summary>
        protected double Constrain(double val)
        {
            if (val < _minimum)
                val = _minimum;

            if (val > _maximum)
                val = _maximum;

            return val;
        }
    }
}
