// A plain stand-in of the Android Support Library's RecyclerView (Android.Support.V7.Widget, .Widget.Helper, .Util) for
// running the app's own code under Mono: with no screen, the RecyclerView binds every item of its adapter (one view holder
// an item, made by OnCreateViewHolder and filled by OnBindViewHolder) when the adapter is set or notifies a change, so the
// item views exist as children; DiffUtil computes the differences by comparing old and new items (no moves), and which
// rows changed while it calculates them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// The defStyle argument is dropped here, while the Android class passes it on to the
        /// view's base constructor.
        /// </summary>
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int NoPosition = -1;
        public const long NoId = -1;
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
        public const int Horizontal = 0, Vertical = 1;

        public Adapter GetAdapter() => adapter;
        /// <summary>Swaps in a new adapter (the views are rebound either way here).</summary>
        public void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews) => SetAdapter(adapter);
        public void SetAdapter(Adapter value) { adapter?.Detach(this); adapter = value; adapter?.Attach(this); Rebind(); }
        public LayoutManager GetLayoutManager() => layoutManager;
        LayoutManager layoutManager;
        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; if (layout != null) layout.RecyclerView = this; }
        public ItemAnimator GetItemAnimator() => itemAnimator;
        ItemAnimator itemAnimator = new DefaultItemAnimatorBase();
        public void SetItemAnimator(ItemAnimator animator) => itemAnimator = animator;
        public bool HasFixedSize { get; set; }
        /// <summary>The stand-in does not scroll: the offset is always 0.</summary>
        public int ComputeVerticalScrollOffset() => 0;
        /// <summary>
        /// The state is always idle in this stub; Android reports dragging or settling while the
        /// list scrolls.
        /// </summary>
        public int ScrollState => ScrollStateIdle;
        public bool IsAnimating => false;
        public void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);
        public void AddItemDecoration(ItemDecoration decor, int index) => decorations.Insert(index, decor);
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void ClearOnScrollListeners() => scrollListeners.Clear();
        /// <summary>
        /// The listener is dropped and never called, while Android calls it as each child view is
        /// attached or detached.
        /// </summary>
        public void AddOnChildAttachStateChangeListener(IOnChildAttachStateChangeListener listener) { }
        /// <summary>
        /// Nothing happens here; Android hands the position to the layout manager.
        /// </summary>
        public void ScrollToPosition(int position) { }
        public void SmoothScrollToPosition(int position) { }
        public ViewHolder FindViewHolderForAdapterPosition(int position) => holders.FirstOrDefault(h => h.AdapterPosition == position);
        /// <summary>
        /// Layout and adapter positions are always the same here; in Android they can differ while
        /// updates are still pending.
        /// </summary>
        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);
        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);
        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;
        public int GetChildLayoutPosition(View child) => GetChildAdapterPosition(child);

        /// <summary>Makes and binds one view holder an item of the adapter (recycling none).</summary>
        internal void Rebind()
        {
            foreach (var h in holders) adapter?.OnViewRecycled(h);
            holders.Clear();
            RemoveAllViews();
            if (adapter == null) return;
            for (int i = 0; i < adapter.ItemCount; i++)
            {
                var holder = adapter.CreateViewHolder(this, adapter.GetItemViewType(i));
                holder.Bind(this, i, adapter.HasStableIds ? adapter.GetItemId(i) : NoId);
                adapter.OnBindViewHolder(holder, i, new List<Java.Lang.Object>());
                holders.Add(holder);
                if (holder.ItemView.Parent == null) AddView(holder.ItemView);
                adapter.OnViewAttachedToWindow(holder);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();
            readonly List<RecyclerView> views = new List<RecyclerView>();
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoId;
            /// <summary>
            /// HasStableIds cannot be set to true here, so Rebind always passes NoId and ItemId
            /// stays NoId. Android lets the adapter turn stable ids on.
            /// </summary>
            public bool HasStableIds { get; private set; }
            /// <summary>
            /// Nothing ever adds to the observer list, so this is always false. In Android it is
            /// true once a RecyclerView has the adapter.
            /// </summary>
            public bool HasObservers => observers.Count > 0;
            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType) { var h = OnCreateViewHolder(parent, viewType); h.ItemViewType = viewType; return h; }
            public virtual void OnViewRecycled(ViewHolder holder) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            internal void Attach(RecyclerView rv) { views.Add(rv); OnAttachedToRecyclerView(rv); }
            internal void Detach(RecyclerView rv) { views.Remove(rv); OnDetachedFromRecyclerView(rv); }
            void Changed(Action<AdapterDataObserver> notify) { foreach (var v in views.ToArray()) v.Rebind(); foreach (var o in observers.ToArray()) notify(o); }
            public void NotifyDataSetChanged() => Changed(o => o.OnChanged());
            public void NotifyItemChanged(int position) => Changed(o => o.OnItemRangeChanged(position, 1));
            /// <summary>
            /// The payload is dropped, and Rebind binds with an empty payload list. Android hands
            /// the payload to OnBindViewHolder.
            /// </summary>
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed(o => o.OnItemRangeChanged(position, 1));
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed(o => o.OnItemRangeChanged(positionStart, itemCount));
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => Changed(o => o.OnItemRangeChanged(positionStart, itemCount));
            public void NotifyItemInserted(int position) => Changed(o => o.OnItemRangeInserted(position, 1));
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed(o => o.OnItemRangeInserted(positionStart, itemCount));
            public void NotifyItemRemoved(int position) => Changed(o => o.OnItemRangeRemoved(position, 1));
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed(o => o.OnItemRangeRemoved(positionStart, itemCount));
            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            RecyclerView owner;
            int position = NoPosition;
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentException("itemView may not be null"); }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public View ItemView { get; set; }
            public int AdapterPosition => position;
            public int LayoutPosition => position;
            public int Position => position;
            public long ItemId { get; private set; } = NoId;
            public int ItemViewType { get; internal set; }
            internal void Bind(RecyclerView rv, int pos, long id) { owner = rv; position = pos; ItemId = id; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView;
            public virtual int ChildCount => RecyclerView?.ChildCount ?? 0;
            public virtual int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
            public virtual void ScrollToPosition(int position) { }
            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) { }
            public virtual bool CanScrollVertically() => false;
            public virtual bool CanScrollHorizontally() => false;
            public int GetPosition(View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;
            public int Height => RecyclerView?.Height ?? 0;
            public int Width => RecyclerView?.Width ?? 0;
            /// <summary>No item decorations are laid out by the stand-in: a child's own edges.</summary>
            public int GetDecoratedTop(View child) => child.Top;
            public int GetDecoratedBottom(View child) => child.Bottom;
            public virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }

        public class Recycler : Java.Lang.Object { }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
            public virtual bool CanReuseUpdatedViewHolder(ViewHolder viewHolder) => true;
            public virtual bool CanReuseUpdatedViewHolder(ViewHolder viewHolder, IList<Java.Lang.Object> payloads) => true;
            /// <summary>
            /// This is always false here, while Android reports animations that are running.
            /// </summary>
            public bool IsRunning => false;
            public virtual ItemHolderInfo RecordPreLayoutInformation(State state, ViewHolder viewHolder, int changeFlags, IList<Java.Lang.Object> payloads) => new ItemHolderInfo().SetFrom(viewHolder);
            public virtual bool AnimateChange(ViewHolder oldHolder, ViewHolder newHolder, ItemHolderInfo preLayoutInfo, ItemHolderInfo postLayoutInfo) => false;
            public void DispatchAnimationFinished(ViewHolder viewHolder) { }
            public const int FlagChanged = 2;
            public class ItemHolderInfo : Java.Lang.Object
            {
                public int Left, Top, Right, Bottom;
                /// <summary>
                /// The bounds are not copied from the holder's view, so all four stay 0. Android
                /// copies the item view's edges.
                /// </summary>
                public ItemHolderInfo SetFrom(ViewHolder holder) => this;
                public ItemHolderInfo SetFrom(ViewHolder holder, int flags) => SetFrom(holder);
            }
        }

        internal class DefaultItemAnimatorBase : ItemAnimator { }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public interface IOnChildAttachStateChangeListener : IJavaObject { void OnChildViewAttachedToWindow(View view); void OnChildViewDetachedFromWindow(View view); }
        public class ScrollEventArgs : EventArgs { }
    }

    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public class DefaultItemAnimator : SimpleItemAnimator
    {
        public virtual bool AnimateChange(RecyclerView.ViewHolder oldHolder, RecyclerView.ViewHolder newHolder, int fromLeft, int fromTop, int toLeft, int toTop) => false;
        public virtual void EndAnimations() { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1, InvalidOffset = int.MinValue;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        /// <summary>
        /// Attributes are ignored, so Orientation stays 0, which is Horizontal. Android reads them
        /// and falls back to Vertical.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) { }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public bool SmoothScrollbarEnabled { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        /// <summary>
        /// With any items this gives 0 whatever is on screen, and the last-visible methods give
        /// ItemCount - 1. Android looks at the visible children instead.
        /// </summary>
        public int FindFirstVisibleItemPosition() => ItemCount == 0 ? RecyclerView.NoPosition : 0;
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        public int FindLastVisibleItemPosition() => ItemCount - 1;
        public int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;
        public void ScrollToPositionWithOffset(int position, int offset) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
        /// <summary>
        /// This stays null until it is set. Android starts with a default lookup that gives each
        /// item one span.
        /// </summary>
        public SpanSizeLookup GetSpanSizeLookup() => spanSizeLookup;
        SpanSizeLookup spanSizeLookup;
        public void SetSpanSizeLookup(SpanSizeLookup lookup) => spanSizeLookup = lookup;
        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1, GapHandlingNone = 0, GapHandlingMoveItemsBetweenSpans = 2;
        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; Orientation = orientation; }
        public int SpanCount { get; set; }
        public int Orientation { get; set; }
        /// <summary>
        /// This starts at 0, which is GapHandlingNone. Android starts with
        /// GapHandlingMoveItemsBetweenSpans.
        /// </summary>
        public int GapStrategy { get; set; }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0, Vertical = 1;
        /// <summary>
        /// The context and orientation are ignored, and SetDrawable ignores its drawable, so
        /// nothing is ever drawn. Android draws a divider between items.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { }
        public void SetDrawable(Android.Graphics.Drawables.Drawable drawable) { }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    using Android.Support.V7.Widget;

    /// <summary>Swipe and drag support: the callback's flags are asked; moves and swipes happen when the code calls them.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration, RecyclerView.IOnChildAttachStateChangeListener
    {
        /// <summary>No swipe or drag state is kept for a view here, so there is nothing to drop.</summary>
        public void OnChildViewAttachedToWindow(View view) { }
        public void OnChildViewDetachedFromWindow(View view) { }
        readonly Callback callback;
        public ItemTouchHelper(Callback callback) { this.callback = callback; }
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;
        /// <summary>
        /// This does nothing here, so no touch gesture ever reaches the callback. Android adds the
        /// helper as a decoration and listens to touches.
        /// </summary>
        public void AttachToRecyclerView(RecyclerView recyclerView) { }
        /// <summary>
        /// No drag is started in this stub.
        /// </summary>
        public void StartDrag(RecyclerView.ViewHolder viewHolder) { }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual bool IsLongPressDragEnabled => true;
            public virtual bool IsItemViewSwipeEnabled => true;
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual float GetSwipeEscapeVelocity(float defaultValue) => defaultValue;
            public virtual void OnMoved(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, int fromPos, RecyclerView.ViewHolder target, int toPos, int x, int y) { }
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);
        }

        public abstract class SimpleCallback : Callback
        {
            protected SimpleCallback(int dragDirs, int swipeDirs) { DefaultDragDirs = dragDirs; DefaultSwipeDirs = swipeDirs; }
            public int DefaultDragDirs { get; set; }
            public int DefaultSwipeDirs { get; set; }
            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => DefaultDragDirs;
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => DefaultSwipeDirs;
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
        }
    }
}

namespace Android.Support.V7.Util
{
    public interface IListUpdateCallback : IJavaObject
    {
        void OnChanged(int position, int count, Java.Lang.Object payload);
        void OnInserted(int position, int count);
        void OnMoved(int fromPosition, int toPosition);
        void OnRemoved(int position, int count);
    }

    /// <summary>Differences between an old and a new list: a longest common subsequence of same items, each marked changed ('~')
    /// or not ('=') by its contents while calculated, as DiffUtil does; no moves detected.</summary>
    public class DiffUtil : Java.Lang.Object
    {
        public static DiffResult CalculateDiff(Callback cb) => CalculateDiff(cb, true);
        public static DiffResult CalculateDiff(Callback cb, bool detectMoves)
        {
            int n = cb.OldListSize, m = cb.NewListSize;
            var lcs = new int[n + 1, m + 1];
            for (int i = n - 1; i >= 0; i--)
                for (int j = m - 1; j >= 0; j--)
                    lcs[i, j] = cb.AreItemsTheSame(i, j) ? lcs[i + 1, j + 1] + 1 : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);
            var steps = new List<Tuple<char, int, int>>();
            int a = 0, b = 0;
            while (a < n || b < m)
            {
                if (a < n && b < m && cb.AreItemsTheSame(a, b) && lcs[a, b] == lcs[a + 1, b + 1] + 1) { steps.Add(Tuple.Create(cb.AreContentsTheSame(a, b) ? '=' : '~', a, b)); a++; b++; }
                else if (b < m && (a == n || lcs[a, b + 1] >= lcs[a + 1, b])) { steps.Add(Tuple.Create('+', a, b)); b++; }
                else { steps.Add(Tuple.Create('-', a, b)); a++; }
            }
            return new DiffResult(cb, steps);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int OldListSize { get; }
            public abstract int NewListSize { get; }
            public abstract bool AreItemsTheSame(int oldItemPosition, int newItemPosition);
            public abstract bool AreContentsTheSame(int oldItemPosition, int newItemPosition);
            public virtual Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition) => null;
        }

        public class DiffResult : Java.Lang.Object
        {
            readonly Callback cb;
            readonly List<Tuple<char, int, int>> steps;
            internal DiffResult(Callback cb, List<Tuple<char, int, int>> steps) { this.cb = cb; this.steps = steps; }
            public void DispatchUpdatesTo(Android.Support.V7.Widget.RecyclerView.Adapter adapter) => DispatchUpdatesTo(new AdapterCallback(adapter));
            public void DispatchUpdatesTo(IListUpdateCallback updateCallback)
            {
                // Steps run front to back, and pos tracks the current index in the list as it is
                // being updated. For example, old [A] and new [B, A] give '+' at 0 and then '='
                // for A, so OnInserted(0, 1) is sent. Each change, insert or removal here has a
                // count of 1, while Android merges neighbouring ones into ranges.
                int pos = 0;
                foreach (var s in steps)
                {
                    if (s.Item1 == '=') pos++;
                    else if (s.Item1 == '~') { updateCallback.OnChanged(pos, 1, cb.GetChangePayload(s.Item2, s.Item3)); pos++; }
                    else if (s.Item1 == '+') { updateCallback.OnInserted(pos, 1); pos++; }
                    else updateCallback.OnRemoved(pos, 1);
                }
            }
        }

        sealed class AdapterCallback : Java.Lang.Object, IListUpdateCallback
        {
            readonly Android.Support.V7.Widget.RecyclerView.Adapter adapter;
            public AdapterCallback(Android.Support.V7.Widget.RecyclerView.Adapter adapter) { this.adapter = adapter; }
            public void OnChanged(int position, int count, Java.Lang.Object payload) => adapter.NotifyItemRangeChanged(position, count, payload);
            public void OnInserted(int position, int count) => adapter.NotifyItemRangeInserted(position, count);
            public void OnMoved(int fromPosition, int toPosition) => adapter.NotifyItemMoved(fromPosition, toPosition);
            public void OnRemoved(int position, int count) => adapter.NotifyItemRangeRemoved(position, count);
        }
    }
}
