/*
 * Adds a tappable drawable at the right end of the inherited EditText, built from XML attributes
 * with an optional tint and a right-side inset. A touch listener on the EditText claims touches in
 * a zone at the right edge and reports a finished tap to the registered click listener. Touches
 * elsewhere continue to normal editing. Whether the drawable is visible is tracked only through
 * the EditText's compound drawables, and toggling Enabled changes its opacity.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using static Android.Views.View;

namespace EldeRex.AndroidShared.Controls
{
    public class XactEditTextWithCompoundButton : XactEditText, IOnTouchListener
    {
        /// <summary>
        /// Index of the right slot in the left, top, right, bottom array that GetCompoundDrawables
        /// returns.
        /// </summary>
        private const int RightDrawableIndex = 2;

        //fields
        private ICompoundButtonClickListener _compoundButtonClickListener;
        private Drawable _compoundButtonDrawable;

        //Properties
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if (base.Enabled != value)
                {
                    base.Enabled = value;
                    if (_compoundButtonDrawable != null)
                    {
                        // Disabling halves the alpha and enabling doubles it. Example: 200 becomes
                        // 100 when disabled and 200 again when re-enabled.
                        _compoundButtonDrawable.Alpha = (int) (_compoundButtonDrawable.Alpha*(value ? 2f : 0.5f));
                    }

                    // Reassigns the current visibility so the compound drawable slot is set again
                    // after the state change.
                    IsCompoundButtonVisible = IsCompoundButtonVisible;
                }
            }
        }

        public bool IsCompoundButtonVisible
        {
            get { return EditText.GetCompoundDrawables()[RightDrawableIndex] != null; }
            set
            {
                EditText.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null,
                    value ? _compoundButtonDrawable : null, null
                    );
            }
        }

        /**
            |OVERRIDES|
        **/
        public XactEditTextWithCompoundButton(Context context) : base(context)
        {
            //noop
        }

        public XactEditTextWithCompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            //noop
        }

        public XactEditTextWithCompoundButton(Context context, IAttributeSet attrs, int defStyle) : base(
            context, attrs, defStyle)
        {
            //noop
        }
        
        protected override void Initialize(IAttributeSet attrs, int defStyle)
        {
            base.Initialize(attrs, defStyle);

            var typeArray = GetContext().ObtainStyledAttributes(attrs,
                Resource.Styleable.XactEditTextWithCompoundButton);
            var tintColor = typeArray.GetColor(Resource.Styleable.XactEditTextWithCompoundButton_btnTint,
                (int) Color.Transparent);
            var drawable = typeArray.GetDrawable(Resource.Styleable.XactEditTextWithCompoundButton_btnSrc);
            var padding = typeArray.GetDimensionPixelSize(Resource.Styleable.XactEditTextWithCompoundButton_btnPadding, 0);
            var visible = typeArray.GetBoolean(Resource.Styleable.XactEditTextWithCompoundButton_btnVisible, true);
            typeArray.Recycle();

            if (drawable != null)
            {
                // Mutate gives this view its own drawable state, so tinting does not change other
                // users of the same resource.
                drawable = drawable.Mutate();
                // Transparent is the attribute default, so here it means no tint was given.
                if (tintColor != Color.Transparent)
                {
                    drawable.SetTint((int) tintColor);
                }

                // The inset adds the padding on the right side only, which also widens the
                // drawable bounds used by the hit test in OnTouch.
                _compoundButtonDrawable = new InsetDrawable(drawable, 0, 0, padding, 0);
            }

            EditText.SetOnTouchListener(this);
            IsCompoundButtonVisible = visible;
        }

        /**
            |PUBLIC METHODS|
        **/
        public void SetButtonClickListener(ICompoundButtonClickListener compoundButtonClickListener)
        {
            _compoundButtonClickListener = compoundButtonClickListener;
        }

        /**
            |ON TOUCH LISTENER IMPLEMENTATION|
        **/
        public bool OnTouch(View v, MotionEvent e)
        {
            // Hit zone is twice the drawable width from the EditText's right edge. Example: a
            // view width of 1000 and a drawable width of 48 accept X of 904 or more. X and Width
            // are both relative to the EditText itself.
            if (IsCompoundButtonVisible &&
                e.GetX() >= EditText.Width - EditText.GetCompoundDrawables()[RightDrawableIndex].Bounds.Width()*2)
            {
                // Every event inside the zone is consumed so the EditText does not move the caret
                // there, but the listener fires only on the up event.
                if (e.Action == MotionEventActions.Up)
                {
                    _compoundButtonClickListener?.OnCompoundButtonClicked(this);
                }
                return true;
            }
            return false;
        }
    }
}
