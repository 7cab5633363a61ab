/*
 * Paints a filled rectangle behind every child view of a RecyclerView and gives each child left
 * and right margins from dimension resources. OptionsViewHolder rows also get a top margin, which
 * opens a gap above each of those rows.
 */
using Android.Support.V7.Widget;
using Android.Graphics;
using EldeRex.AndroidShared.ViewHolders;
using Android.Views;
using Android.Support.V4.Content;
using Android.Content;

namespace EldeRex.Forms
{
	// Used to add a background and margins to form controls.
	public class FormControlDecoration : RecyclerView.ItemDecoration
	{
		private readonly Paint _backgroundPaint;
		private readonly float _marginLeft, _marginRight, _marginTop;

		public FormControlDecoration(Context context)
		{
			_backgroundPaint = new Paint
			{
				Color = new Color(ContextCompat.GetColor(context, Resource.Color.form_control_background))
			};

			_marginLeft = context.Resources.GetDimension(Resource.Dimension.FormControlLeftMargin);
			_marginRight = context.Resources.GetDimension(Resource.Dimension.FormControlRightMargin);
			_marginTop = context.Resources.GetDimension(Resource.Dimension.FormControlTopMargin);
		}

		public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
		{
			base.OnDraw(c, parent, state);

			for (int i = 0; i < parent.ChildCount; i++)
			{
				var view = parent.GetChildAt(i);
				var holder = parent.GetChildViewHolder(view);

				// The rectangle covers only the child's own bounds, so the margins set in
				// GetItemOffsets stay unpainted and show the list's background.
				c.DrawRect(view.Left, view.Top, view.Right, view.Bottom, _backgroundPaint);
			}
		}

		public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
		{
			base.OnDrawOver(c, parent, state);
		}

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			var adapterPosition = parent.GetChildAdapterPosition(view);
			var viewHolder = parent.GetChildViewHolder(view);

			if (viewHolder is OptionsViewHolder)
			{
				// Margins are cast down to whole pixels; for example 16.5 px becomes 16.
				outRect.Set((int)_marginLeft, (int)_marginTop, (int)_marginRight, 0);
			}
			else
			{
				outRect.Set((int)_marginLeft, 0, (int)_marginRight, 0);
			}
		}
	}
}
