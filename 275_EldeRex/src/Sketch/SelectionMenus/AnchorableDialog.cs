/*
 * Shows a selection menu inside a borderless dialog that sits at the top-left corner of an anchor
 * view. The menu is a child fragment that SelectionMenuFragmentFactory builds from a tag. Create
 * stores that tag and an optional title in Arguments. OnCreate reads the tag, OnCreateView sets up
 * the title row, and OnViewCreated adds the child menu. Positioning happens in OnCreateDialog if
 * the anchor is already measured. Otherwise it waits for one global-layout pass of the anchor's
 * parent and then moves the dialog window.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Dialog = Android.App.Dialog;
using Android.Support.V4.App;

namespace EldeRex.Sketch.SelectionMenus
{
    public class AnchorableDialog : DialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// The three constants hold the same strings as the ones in PhoneSelectionMenuFragment.
        /// </summary>
        public const string FragmentTag = "EldeRex.sketchdroid.DropDownList";
        public const string FragmentToShowBundleKey = "EldeRex.sketchdroid.DropDownList.FragmentToShowBundleKey";
        public const string TitleBundleKey = "EldeRex.sketchdroid.DropDownList.TitleBundleKey";

        /// <summary>
        /// The child fragment's tag, read in OnCreate and used in OnViewCreated to find or add the
        /// menu.
        /// </summary>
        string _fragmentToShow;

        /// <summary>
        /// A plain property that is not saved in Arguments, so a dialog the system re-creates has a
        /// null Anchor and only the Left|Top gravity positions it.
        /// </summary>
        public View Anchor { get; set; }

        /// <summary>
        /// The tag must be one that SelectionMenuFragmentFactory knows, or OnViewCreated throws. An
        /// empty title hides the title row.
        /// </summary>
        public static AnchorableDialog Create(View anchor, string fragmentTag, string title = "")
        {
            AnchorableDialog frag = new AnchorableDialog() { Anchor = anchor };
            Bundle bundle = new Bundle();
            bundle.PutString(FragmentToShowBundleKey, fragmentTag);
            bundle.PutString(TitleBundleKey, title);
            frag.Arguments = bundle;
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetStyle(StyleNormal, Resource.Style.TransientDialog);

            _fragmentToShow = Arguments.GetString(FragmentToShowBundleKey);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.layout_sketch_dropdown_fragment, container, false);

            TextView title = v.FindViewById<TextView>(Resource.Id.tvTitle);
            // A missing key also yields "", so a dialog with no title argument hides the title the
            // same way as one given an empty title.
            string titleStr = Arguments.GetString(TitleBundleKey, "");
            if (titleStr == "")
            {
                title.Visibility = ViewStates.Gone;
            }
            else
            {
                title.Text = titleStr;
                // The extra left inset is the paddingLeft of the SketchDropDownMenuItem style,
                // added to the root view's right padding.
                int padding = GetViewPadding(title);
                title.SetPadding(v.PaddingRight + padding, v.PaddingTop, v.PaddingRight, v.PaddingBottom);
            }

            return v;
        }

        /// <summary>
        /// Resolves paddingLeft from the SketchDropDownMenuItem style in pixels, with 0 when the
        /// style does not set it. The TypedArray is recycled before the value is returned.
        /// </summary>
        public int GetViewPadding(View view)
        {
            TypedArray a = view.Context.ObtainStyledAttributes(Resource.Style.SketchDropDownMenuItem, new[] { Android.Resource.Attribute.PaddingLeft });
            int padding = a.GetDimensionPixelSize(0, 0);
            a.Recycle();
            return padding;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Dialog dlg = base.OnCreateDialog(savedInstanceState);
            // A tap outside cancels the dialog. A dim amount of 0 leaves the screen behind it
            // undimmed.
            dlg.SetCanceledOnTouchOutside(true);
            dlg.Window.SetDimAmount(0.0f);
            // With Left|Top gravity, the X and Y that AnchorDialog sets are offsets from the
            // window's top-left corner.
            dlg.Window.SetGravity(GravityFlags.Left | GravityFlags.Top);

            if (Anchor != null)
            {
                // A width of 0 means the anchor has not been laid out yet, so its location would
                // be wrong. Positioning waits for the parent's next layout pass instead.
                if (Anchor.MeasuredWidth > 0)
                {
                    AnchorDialog(dlg, Anchor);
                }
                else
                {
                    (Anchor.Parent as View)?.ViewTreeObserver?.AddOnGlobalLayoutListener(this);
                }
            }

            return dlg;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The child manager may already hold the menu restored from saved state. Looking it up
            // by tag first keeps a second copy from being added.
            Fragment anchoredFragment = ChildFragmentManager.FindFragmentByTag(_fragmentToShow);
            if (anchoredFragment == null)
            {
                anchoredFragment = new SelectionMenuFragmentFactory().CreateFragment(_fragmentToShow);
                ChildFragmentManager.BeginTransaction().Add(Resource.Id.fragment, anchoredFragment, _fragmentToShow).Commit();
            }
        }

        /// <summary>
        /// Puts the dialog's top-left corner at the anchor's window position, shifted up by the top
        /// of the visible display frame. Example: an anchor at y=300 with a frame top of 72 gives
        /// lp.Y=228.
        /// </summary>
        private void AnchorDialog(Dialog dialog, View anchor)
        {
            int[] anchorLocation = new int[2];
            anchor.GetLocationInWindow(anchorLocation);
            int dialogX = anchorLocation[0];
            int dialogY = anchorLocation[1];

            // Account for top status bar
            var visibleDisplayFrame = new Rect();
            anchor.GetWindowVisibleDisplayFrame(visibleDisplayFrame);
            int topStatusBarOffset = visibleDisplayFrame.Top;

            WindowManagerLayoutParams lp = new WindowManagerLayoutParams();
            // The current attributes are copied and then assigned back whole, because assigning
            // Window.Attributes is what makes the window apply the new position.
            lp.CopyFrom(dialog.Window.Attributes);

            lp.X = dialogX;
            lp.Y = dialogY - topStatusBarOffset;

            dialog.Window.Attributes = lp;
        }

        /// <summary>
        /// Runs once, because the listener removes itself first. If the dialog has already been
        /// dismissed, there is nothing to move.
        /// </summary>
        public void OnGlobalLayout()
        {
            (Anchor.Parent as View)?.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);

            if (Dialog == null)
            {
                return;
            }

            AnchorDialog(Dialog, Anchor);
        }
    }
}
