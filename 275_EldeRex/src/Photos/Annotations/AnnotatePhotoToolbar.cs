/*
 * A horizontal toolbar inflated from a layout, offering undo, delete and a line-width slider, plus
 * a dot that previews the width in the chosen colour. Clicks and the final slider value go to an
 * IAnnotatePhotoToolsListener. Callers enable or dim undo and delete through SetUndoEnabled and
 * SetClearEnabled.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.Annotations
{
    public class AnnotatePhotoToolbar : LinearLayout, View.IOnClickListener, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// The slider runs from 0 to MaxLineWidth - MinLineWidth (0 to 30), and LineWidth adds
        /// MinLineWidth back, so widths span 5 to 35.
        /// </summary>
        private const int MinLineWidth = 5;
        private const int MaxLineWidth = 35;

        private ImageView Undo { get; set; }
        private ImageView SizeIndicator { get; set; }
        private SeekBar LineWidthSlider { get; set; }
        private ImageView Delete { get; set; }

        public IAnnotatePhotoToolsListener AnnotationToolbarListener { get; set; }

        /// <summary>
        ///     The annotation line width.
        /// </summary>
        public int LineWidth
        {
            get
            {
                // Example: slider progress 10 reads as width 15, and setting width 20 stores
                // progress 15.
                return LineWidthSlider.Progress + MinLineWidth;
            }
            set
            {
                LineWidthSlider.Progress = value - MinLineWidth;
                // The indicator is resized right away, but setting the width from code does not
                // notify the listener.
                UpdateSizeIndicator();
            }
        }

        public AnnotatePhotoToolbar(Context context) : base(context)
        {
            Initialize(context);
        }

        public AnnotatePhotoToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public AnnotatePhotoToolbar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Horizontal;
            SetGravity(GravityFlags.CenterHorizontal);
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Attaching to this view makes the layout's children children of the toolbar, which is
            // why FindViewById below finds them.
            inflater.Inflate(Resource.Layout.view_annotate_photo_toolbar, this, true);
            Undo = FindViewById<ImageView>(Resource.Id.tools_undo);
            Undo.SetOnClickListener(this);
            SizeIndicator = FindViewById<ImageView>(Resource.Id.indicator_tool_size);
            LineWidthSlider = FindViewById<SeekBar>(Resource.Id.tools_line_width);
            LineWidthSlider.SetOnSeekBarChangeListener(this);
            LineWidthSlider.Max = MaxLineWidth - MinLineWidth;
            Delete = FindViewById<ImageView>(Resource.Id.tools_delete);
            Delete.SetOnClickListener(this);
        }

        public void SetIndicatorColorId(int colorId)
        {
            var color = new Color(ContextCompat.GetColor(Context, colorId));
            SetIndicatorColor(color);
        }

        public void SetIndicatorColor(Color color)
        {
            // SrcIn tints only the indicator's opaque pixels, so its shape stays the same while
            // its colour changes.
            SizeIndicator?.Drawable.SetColorFilter(color, PorterDuff.Mode.SrcIn);
        }

        public void SetUndoEnabled(bool canUndo)
        {
            SetAnnotationToolEnabled(Undo, canUndo);
        }

        public void SetClearEnabled(bool canClear)
        {
            SetAnnotationToolEnabled(Delete, canClear);
        }

        public void OnClick(View v)
        {
            if (v == Undo)
            {
                AnnotationToolbarListener?.OnUndoClicked();
            }
            else if (v == Delete)
            {
                AnnotationToolbarListener?.OnDeleteClicked();
            }
        }

        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // The indicator follows every step of the slider, whether the change came from the
            // user or from code.
            UpdateSizeIndicator();
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            // no op
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
            // The listener is told only when the drag ends, so one slide reports a single width
            // rather than every step.
            AnnotationToolbarListener?.OnAnnotationWidthChanged(LineWidth);
        }

        private void UpdateSizeIndicator()
        {
            // The width is treated as dp and converted to pixels, then rounded to the nearest
            // pixel by adding 0.5 before truncating; for example, 2.6 becomes 3.
            int size = (int) (UiDisplayUtil.DpToPx(LineWidth) + 0.5f);
            SizeIndicator.LayoutParameters.Width = size;
            SizeIndicator.LayoutParameters.Height = size;
            SizeIndicator.RequestLayout();
        }

        private void SetAnnotationToolEnabled(ImageView tool, bool enabled)
        {
            // Disabled tools stay visible at half opacity and stop receiving clicks.
            float alpha = enabled ? 1.0f : 0.5f;
            tool.Enabled = enabled;
            tool.Alpha = alpha;
        }
    }
}
