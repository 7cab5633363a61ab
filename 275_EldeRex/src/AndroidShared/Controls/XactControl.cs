/*
 * Base for these LinearLayout controls. Every constructor stores the context, creates the
 * string-keyed tag map and then calls the virtual Initialize, which reads the size attribute from
 * the XactControl styleable into Size. Subclasses supply their entry type and get helpers for the
 * hosting activity, its support FragmentManager, text attributes and margins.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

using Shared;
using System.Collections.Generic;
using System;

using Android.Support.V7.App;
using Android.Support.V4.App;
using Debug = System.Diagnostics.Debug;
using EldeRex.AndroidShared.Utilities;
using TaskStackBuilder = Android.Support.V4.App.TaskStackBuilder;

namespace EldeRex.AndroidShared.Controls
{
	public abstract class XactControl : LinearLayout, IDataEntryType
	{
	    #region Fields
	
	    private Android.Content.Context _context;
        /// <summary>
        /// A key-value store separate from View.Tag; Init creates it, so it exists on every
        /// constructed control.
        /// </summary>
        private Dictionary<string, Object> _tags;
	    #endregion
	    #region Construction
	    protected XactControl(Android.Content.Context context) : base(context) 
		{
            Init(context, null, 0);
		}
	
		protected XactControl(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
		{
            Init(context, attrs, 0);
        }
	
		/// <summary>
		/// defStyle goes to LinearLayout as the style resource, with 0 as the default style
		/// attribute, and is also passed on to Initialize.
		/// </summary>
		protected XactControl(Android.Content.Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, 0, defStyle)
		{
            Init(context, attrs, defStyle);
		}
		#endregion
		
		#region Accessors
		public abstract DataEntryType DataEntryType { get; }

        /// <summary>
        /// Returns defaultValue only when the key was never set; a stored null comes back as null.
        /// </summary>
        public Object GetTag(string key, Object defaultValue = null)
        {
            if (_tags != null && _tags.ContainsKey(key))
            {
                return _tags[key];
            }
            return defaultValue;
        }

        public void SetTag(string key, Object value)
        {
            if (!_tags.ContainsKey(key))
            {
                _tags.Add(key, value);
            }
            else
            {
                _tags[key] = value;
            }
        }
        #endregion
        
        #region Package
        /// <summary>
        /// Runs inside the base constructor, before any subclass constructor body, so an override
        /// cannot rely on subclass fields. Size falls back to ControlSize.Default when the
        /// attribute is absent.
        /// </summary>
        protected virtual void Initialize(IAttributeSet attrs, int defStyle)
        {
            var attributes = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactControl);
            int size = attributes.GetInt(Resource.Styleable.XactControl_size, (int)ControlSize.Default);
            // The TypedArray has to be recycled once its values have been read.
            attributes.Recycle();
            Size = (ControlSize)size;
        }

        protected Android.Content.Context GetContext()
        {
            return _context;
        }

        /// <summary>
        /// Unwraps one ContextWrapper layer, such as a themed wrapper around the activity; any
        /// deeper wrapping returns null.
        /// </summary>
        protected AppCompatActivity GetActivity()
        {
            AppCompatActivity activityFromContext = Context as AppCompatActivity;

            if (activityFromContext == null && Context is ContextWrapper)
            {
                activityFromContext = (Context as ContextWrapper).BaseContext as AppCompatActivity;
            }
            return activityFromContext;
        }

		protected String GetXactTitle(IAttributeSet attrs)
		{
			return XactUiTextUtil.GetXactTitle(GetContext(), attrs);
		}
		
		protected String GetXactText(IAttributeSet attrs)
		{
			return XactUiTextUtil.GetXactText(GetContext(), attrs);
		}
		
		protected void GetXactStrings(IAttributeSet attrs, out string title, out string text)
		{
			XactUiTextUtil.GetXactStrings(GetContext(), attrs, out title, out text);
		}

		private void Init(Android.Content.Context context, IAttributeSet attrs, int defStyle)
		{
			_context = context;
            _tags = new Dictionary<string, Object>();
            Initialize(attrs, defStyle);
		}

		public virtual ControlSize Size
		{
			get; set;
		}

        /// <summary>
        /// Null when no FragmentActivity can be found, and callers then receive null.
        /// </summary>
        protected FragmentManager FragmentManager
        {
            get
            {
                return (GetActivity() as FragmentActivity)?.SupportFragmentManager;
            }
        }

		/// <summary>
		/// Does nothing until the control has layout parameters, which it normally gets once it is
		/// added to a parent.
		/// </summary>
		private void SetMargins(int left, int top, int right, int bottom)
		{
			if (LayoutParameters == null)
			{
				return;
			}
			
			(LayoutParameters as LinearLayout.LayoutParams).SetMargins(left, top, right, bottom);
		}
		
		public virtual void SetMarginsFromDimensionResources(int leftDimensionId, int topDimensionId, int rightDimensionId, int bottomDimensionId)
		{
			// Each dimension resource is converted to pixels and truncated to int.
			SetMargins((int)Resources.GetDimension(leftDimensionId), (int)Resources.GetDimension(topDimensionId), (int)Resources.GetDimension(rightDimensionId), (int)Resources.GetDimension(bottomDimensionId));
        }
        #endregion
    }
}
