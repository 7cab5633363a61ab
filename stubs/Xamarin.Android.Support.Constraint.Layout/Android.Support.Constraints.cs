// A plain stand-in of ConstraintLayout (Android.Support.Constraints) for running the app's own code under Mono: a view
// group that keeps its children and their constraint parameters; nothing is laid out.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.Constraints
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public const int Parent = 0, Unset = -1, MatchConstraint = 0;
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int TopToTop = Unset, TopToBottom = Unset, BottomToBottom = Unset, BottomToTop = Unset;
            public int StartToStart = Unset, StartToEnd = Unset, EndToEnd = Unset, EndToStart = Unset;
            public int LeftToLeft = Unset, LeftToRight = Unset, RightToRight = Unset, RightToLeft = Unset;
            public float HorizontalBias = 0.5f, VerticalBias = 0.5f, GuidePercent = -1;
            public int GuideBegin = -1, GuideEnd = -1;
            public string DimensionRatio;
            public float HorizontalWeight, VerticalWeight;
            public int MatchConstraintDefaultWidth, MatchConstraintDefaultHeight;
            public bool ConstrainedWidth, ConstrainedHeight;
        }
    }

    public class Guideline : View
    {
        public Guideline(Context context) : base(context) { }
        public Guideline(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetGuidelineBegin(int margin) { if (LayoutParameters is ConstraintLayout.LayoutParams p) p.GuideBegin = margin; }
        public void SetGuidelineEnd(int margin) { if (LayoutParameters is ConstraintLayout.LayoutParams p) p.GuideEnd = margin; }
        public void SetGuidelinePercent(float ratio) { if (LayoutParameters is ConstraintLayout.LayoutParams p) p.GuidePercent = ratio; }
    }

    public class ConstraintSet : Java.Lang.Object
    {
        /// <summary>
        /// Clone, ApplyTo and every setter here do nothing, so a constraint set changes no view,
        /// unlike ConstraintLayout, where ApplyTo writes the set's constraints onto the layout's
        /// children.
        /// </summary>
        public void Clone(ConstraintLayout constraintLayout) { }
        public void ApplyTo(ConstraintLayout constraintLayout) { }
        public void SetHorizontalBias(int viewId, float bias) { }
        public void Connect(int startID, int startSide, int endID, int endSide) { }
        public void Connect(int startID, int startSide, int endID, int endSide, int margin) { }
        public void Clear(int viewId, int anchor) { }
        public void SetVisibility(int viewId, int visibility) { }
        public const int Top = 3, Bottom = 4, Start = 6, End = 7, Left = 1, Right = 2, ParentId = 0;
    }

    public class Group : View
    {
        public Group(Context context) : base(context) { }
        public Group(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
