/*
 * An EditText that reports every selection or caret change to one optional listener, passing
 * itself and the new start and end positions, so an owner can react to caret moves that leave the
 * text unchanged.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
	public class SelectionWatcherEditText : EditText
	{
		public interface IOnSelectionChangedListener
		{
			void OnSelectionChanged(SelectionWatcherEditText sender, int start, int end);
		}

		public IOnSelectionChangedListener OnSelectionChangedListener { get; set; }

		public SelectionWatcherEditText(Context context) : base(context) { }

		public SelectionWatcherEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public SelectionWatcherEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		protected SelectionWatcherEditText(IntPtr doNotUse, JniHandleOwnership owner) : base(doNotUse, owner) { }

		protected override void OnSelectionChanged(int selStart, int selEnd)
		{
			// With no listener set, the change is dropped. Only one listener is held, so assigning
			// another replaces it.
			if (OnSelectionChangedListener != null)
			{
				OnSelectionChangedListener.OnSelectionChanged(this, selStart, selEnd);
			}
		}
	}
}
