/*
 * Builds a category button from an inflated layout whose first child is its icon, and stores the
 * tools that belong to the category. The current tool chooses both the icon image and the tint of
 * the background. Changing the tool or the selection state picks the tool's activated or
 * deactivated image. The tint is applied later on the view's message queue.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Shared;

namespace EldeRex.AndroidShared.Controls.Flyout
{
    public class CategoryButton : XactControl
    {
        private ImageView _image;
        private int _imageId;

        private FlyoutToolData _currentTool;

        private List<FlyoutToolData> _tools;

        #region Constructor / Initiallize
        public CategoryButton(Context context) : base(context){Initialize(null);}
        public CategoryButton(Context context, IAttributeSet attrs) : base(context, attrs){Initialize(attrs);}
        public CategoryButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle){Initialize(attrs);}

        private void Initialize(IAttributeSet attrs)
        {
            ((LayoutInflater)(Context.GetSystemService(Context.LayoutInflaterService))).Inflate(Resource.Layout.xact_category_button, this);
            // The inflated layout's first child must be the ImageView; the cast fails otherwise.
            _image = (ImageView)GetChildAt(0);
            _image.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.active_navigation_item)), PorterDuff.Mode.SrcIn);
            _tools = new List<FlyoutToolData>();

            if (attrs != null)
            {
                var typedArray = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.CategoryButton);
                ContentDescription = typedArray.GetString(Resource.Styleable.CategoryButton_android_contentDescription);
                // The typed array is recycled right after the one attribute is read, as the
                // styled-attribute API requires.
                typedArray.Recycle();
            }
        }

        public FlyoutToolData CurrentTool
        {
            get
            {
                return _currentTool;
            }
            set
            {
                _currentTool = value;
                if (_currentTool != null)
                {
                    // Assigning Selected to itself reruns the Selected setter below, which swaps
                    // in the new tool's activated or deactivated image without changing the state.
                    // A null tool leaves the image and color as they were.
                    Selected = Selected;
                    // SetActiveColor is deferred to the view's queue, and it reads _currentTool
                    // when it runs rather than when it was posted.
                    Post(() =>
                    {
                        SetActiveColor(new Color(ContextCompat.GetColor(Context, _currentTool.ActivatedColor)));
                    });
                }
            }
        }

        public List<FlyoutToolData> CategoryTools
        {
            get
            {
                return _tools;
            }
            set
            {
                _tools = value;
            }
        }

        private int ImageId
        {
            get
            {
                return _imageId;
            }
            set
            {
                _imageId = value;
                // -1 marks "no image": the stored id changes, but the current image stays on
                // screen.
                if (_imageId != -1)
                {
                    _image.SetImageResource(value);
                }

            }
        }

        public override bool Selected
        {
            get
            {
                return base.Selected;
            }
            set
            {
                base.Selected = value;
                if (CurrentTool != null)
                {
                    if (Selected)
                    {
                        ImageId = CurrentTool.ActivatedImageId;
                    }
                    else
                    {
                        ImageId = CurrentTool.DeactivatedImageId;
                    }
                }
            }
        }

        public int ContentDescriptionId
        {
            set
            {
                // Takes a string resource id rather than text; there is no getter.
                ContentDescription = this.Resources.GetString(value);
            }
        }

        public void AddToolToCategory(FlyoutToolData tool)
        {
            _tools.Add(tool);
        }
        #endregion

        public override DataEntryType DataEntryType => DataEntryType.None;

        public void SetActiveColor(Color color)
        {
            StateListDrawable backgroundDrawable = new StateListDrawable();

            // Mutate gives this button its own drawable state, so the color filter does not tint
            // other users of the same resource.
            Drawable drawable = ContextCompat.GetDrawable(GetActivity(), Resource.Drawable.active_nav_button).Mutate();
            drawable.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
            backgroundDrawable.AddState(new int[] { Android.Resource.Attribute.StatePressed }, drawable);
            // Pressed and selected share the tinted copy.
            backgroundDrawable.AddState(new int[] { Android.Resource.Attribute.StateSelected }, drawable);

            Drawable stateDrawables = ContextCompat.GetDrawable(GetActivity(), Resource.Drawable.active_nav_button);
            // The empty state set matches any state, and a StateListDrawable uses the first
            // matching entry. This untinted fallback therefore has to be added last.
            backgroundDrawable.AddState(new int[] { }, stateDrawables);

            _image.Background = backgroundDrawable;
        }
    }
}
