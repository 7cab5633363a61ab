using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.Constraints;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos
{/// <summary>
	/// Toolbar with actions which can be used while editing a Photo.
	/// </summary>
	public class MediaEditToolbar : ConstraintLayout, View.IOnClickListener
	{
		private IMediaEditToolbarListener _listener;

		/// <summary>
		/// <see cref="ImageButton"/> tools in the bar
		/// </summary>
		public List<ImageButton> Tools
		{
			// Built anew from the current children on every read, so only ImageButtons that are
			// direct children count, and callers should not cache the list when buttons may
			// change.
			get
			{
				List<ImageButton> tools = new List<ImageButton>();
				for (int i = 0; i < ChildCount; i++)
				{
					Android.Views.View child = GetChildAt(i);
					if (child is ImageButton imageButton)
					{
						tools.Add(imageButton);
					}
				}
				return tools;
			}
		}
		
		public MediaEditToolbar(Context context) : base(context)
		{
			Initialize(context);
		}

		public MediaEditToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public MediaEditToolbar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		/// <summary>
		/// Assign a listener to handle when actions occur in the toolbar
		/// </summary>
		/// <param name="listener"><see cref="IMediaEditToolbarListener"/></param>
		public void SetListener(IMediaEditToolbarListener listener)
		{
			_listener = listener;
		}

		public void OnClick(View view)
		{
			_listener?.OnClickTool(view.Id);
		}

		/// <summary>
		/// Set a tool's enabled state in the toolbar
		/// </summary>
		/// <param name="toolResId">resId of the tool</param>
		/// <param name="enabled">true - enabled, false - disabled</param>
		public void SetToolEnabledState(int toolResId, bool enabled)
		{
			ImageButton tool = FindViewById<ImageButton>(toolResId);
			if (tool != null)
			{
				tool.Enabled = enabled;
				// Enabled and disabled tools are told apart by opacity, 0.54 against 0.22, besides
				// the Enabled flag. Unknown ids are ignored.
				tool.Alpha = enabled ? 0.54f : 0.22f;
			}
		}

		public void SetToolVisibleState(int toolResId, bool visible)
		{
			ImageButton tool = FindViewById<ImageButton>(toolResId);
			if (tool != null)
			{
				tool.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public override bool Enabled
		{
			get => base.Enabled;
			set
			{
				// Passes the new state on to every tool, so setting this overrides states set one
				// tool at a time.
				base.Enabled = value;
				Tools.ForEach(tool => SetToolEnabledState(tool.Id, value));
			}
		}
		
		private void Initialize(Context context)
		{
			var inflater = (LayoutInflater) context.GetSystemService(Context.LayoutInflaterService);
			// Attaches the layout to this view, so its buttons become direct children and appear
			// in Tools.
			inflater.Inflate(Resource.Layout.media_edit_toolbar, this, true);
	
			SetBackgroundColor(Color.White);
			// 30 dp converted to pixels for the current screen density.
			Elevation = UiDisplayUtil.DpToPx(30);

			// Click listeners are set once here; buttons added later get no listener.
			Tools.ForEach(tool =>
			{
				tool.SetOnClickListener(this);
			});
		}
	}
}
