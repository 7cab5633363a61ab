// A plain stand-in of the Android API (Mono.Android's Android.Widget namespace) for running the app's own code under
// Mono: widgets keep the state the code (or their layout XML: text, hint, checked) sets; text changes run the text
// watchers and filters; a checked change runs the listeners; adapters' views are made when the code asks for them; an
// AdapterView's selection is reported to its listeners from the UI queue (Android reports it at the next layout).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>
    /// Android widgets are imitated for running the app's code under Mono, and nothing is drawn.
    /// Text views keep their text and run filters and watchers on each change. Compound buttons,
    /// seek bars and number pickers raise their change callbacks. Adapters hand out views on
    /// request, and a radio group listens to its buttons' checked changes. An adapter view's
    /// selection goes to its listeners through a post to the UI queue.
    /// </summary>
    public enum ToastLength { Short = 0, Long = 1 }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, Center = 4 }

    /// <summary>Toasts are recorded (Shown), not drawn.</summary>
    public class Toast : Java.Lang.Object
    {
        public static readonly List<string> Shown = new List<string>();
        string text;
        public Toast(Context context) { }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { text = text, Duration = duration };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public void SetText(string s) => text = s;
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        /// <summary>
        /// The text is added to the static Shown list under a lock and nothing appears; Android
        /// puts the toast on screen for its duration.
        /// </summary>
        public void Show() { lock (Shown) Shown.Add(text); }
        public void Cancel() { }
    }

    public class TextView : View
    {
        public void SetSelectAllOnFocus(bool selectAllOnFocus) { }
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        IEditable text = new SpannableStringBuilder();
        IInputFilter[] filters = new IInputFilter[0];
        IOnEditorActionListener editorActionListener;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var t = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "text");
            if (t != null) text = new SpannableStringBuilder(XmlAttributeSet.Text(t));
            var h = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "hint");
            if (h != null) Hint = XmlAttributeSet.Text(h);
            var max = attrs?.GetAttributeIntValue(XmlAttributeSet.AndroidNs, "maxLength", -1) ?? -1;
            if (max >= 0) filters = new IInputFilter[] { new InputFilterLengthFilter(max) };
        }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text { get => text.ToString(); set => SetText(value); }
        public ICharSequence TextFormatted { get => text; set => SetText(value?.ToString()); }
        public virtual void SetText(string value, BufferType type) => SetText(value);
        public virtual void SetText(ICharSequence value, BufferType type) => SetText(value?.ToString());
        public void SetText(int resid) => SetText(Context.GetString(resid));
        public void SetText(char[] chars, int start, int len) => SetText(new string(chars, start, len));
        public void SetText(string value)
        {
            value = value ?? "";
            var old = text.ToString();
            foreach (var f in filters)
            {
                var r = f.FilterFormatted(new Java.Lang.String(value), 0, value.Length, new SpannableString(""), 0, 0);
                if (r != null) value = r.ToString();
            }
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(old), 0, old.Length, value.Length));
            text = new SpannableStringBuilder(value);
            OnTextChanged(text, 0, old.Length, value.Length);
            foreach (var w in watchers.ToArray()) w.OnTextChanged(text, 0, old.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, value.Length));
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(text);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(text));
        }
        public void Append(string value) => SetText(Text + value);
        public void Append(ICharSequence value) => Append(value?.ToString());
        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);
        public void SetOnEditorActionListener(IOnEditorActionListener l) => editorActionListener = l;
        /// <summary>Runs the editor action listeners, as the keyboard's action key would.</summary>
        public void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
        {
            if (editorActionListener?.OnEditorAction(this, actionCode, null) == true) return;
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }
        public string Hint { get; set; }
        public ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
        public void SetHint(int resid) => Hint = Context.GetString(resid);
        public string Error { get; set; }
        public ICharSequence ErrorFormatted { get => Error == null ? null : new Java.Lang.String(Error); set => Error = value?.ToString(); }
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public void SetFilters(IInputFilter[] filters) => this.filters = filters ?? new IInputFilter[0];
        public Typeface Typeface { get; set; }
        /// <summary>
        /// The style is ignored and only the typeface is kept; Android applies the style, for
        /// instance by picking the bold or italic variant.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public float TextSize { get; set; } = 14;
        /// <summary>
        /// The unit is ignored, so TextSize reads back the number as given; Android converts the
        /// size to pixels and reports pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public int CurrentTextColor { get; private set; } = Color.Black;
        public Android.Content.Res.ColorStateList TextColors => Android.Content.Res.ColorStateList.ValueOf(new Color(CurrentTextColor));
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetTextColor(Android.Content.Res.ColorStateList colors) => CurrentTextColor = colors?.DefaultColor ?? CurrentTextColor;
        public void SetHintTextColor(Color color) { }
        /// <summary>
        /// Both overloads have an empty body here; Android applies the style resource's text
        /// attributes.
        /// </summary>
        public void SetTextAppearance(int resId) { }
        public void SetTextAppearance(Context context, int resId) { }
        /// <summary>
        /// The single-line and line-count setters have empty bodies here; Android changes how the
        /// text is laid out, and single-line mode also changes its input handling.
        /// </summary>
        public void SetSingleLine() { }
        public void SetSingleLine(bool singleLine) { }
        public void SetLines(int lines) { }
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public int MaxLines { get; set; } = int.MaxValue;
        public void SetMinLines(int minLines) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom) { }
        public void SetCompoundDrawables(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom) { }
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Android.Graphics.Drawables.Drawable start, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable end, Android.Graphics.Drawables.Drawable bottom) { }
        /// <summary>
        /// This always gives four nulls, because the setters above keep nothing; Android returns
        /// the drawables that were set.
        /// </summary>
        public Android.Graphics.Drawables.Drawable[] GetCompoundDrawables() => new Android.Graphics.Drawables.Drawable[4];
        public int CompoundDrawablePadding { get; set; }
        public GravityFlags Gravity { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Layout Layout => new Layout();
        /// <summary>
        /// Lines are counted by splitting on newlines, so "a\nb" gives 2 and "" gives 1; Android
        /// counts the laid-out lines, including wrapped ones.
        /// </summary>
        public int LineCount => Text.Split('\n').Length;
        public TextPaint Paint { get; } = new TextPaint();
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        public int Length() => text.Length();
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        internal void Select(int start, int stop) { SelectionStart = start; SelectionEnd = stop; (this as EditText)?.SelectionChangedFromSelect(start, stop); }

        public interface IOnEditorActionListener : IJavaObject { bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e); }
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(ICharSequence text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public class EditText : TextView
    {
        // As Android's, a text field is focusable, also in touch mode (a tap focuses it).
        public EditText(Context context) : base(context) { Focusable = FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Out-of-range positions are stored unchecked here; Android throws
        /// IndexOutOfBoundsException for a selection past the text's length.
        /// </summary>
        public void SetSelection(int index) => Select(index, index);
        public void SetSelection(int start, int stop) => Select(start, stop);
        public void SelectAll() => Select(0, Length());
        protected virtual void OnSelectionChanged(int selStart, int selEnd) { }
        internal void SelectionChangedFromSelect(int start, int stop) => OnSelectionChanged(start, stop);
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public IListAdapter Adapter { get; set; }
        public int DropDownWidth { get; set; }
        /// <summary>No drop-down is ever shown here.</summary>
        public bool IsPopupShowing => false;
        /// <summary>Sets the text; with filter, the adapter's filter runs on it.</summary>
        public void SetText(string text, bool filter) { SetText(text); if (filter) PerformFiltering(text, 0); }
        public void SetText(ICharSequence text, bool filter) => SetText(text?.ToString(), filter);
        /// <summary>
        /// The filter runs synchronously and ignores Threshold; Android's filtering runs on a
        /// worker thread and publishes results on the UI thread.
        /// </summary>
        protected virtual void PerformFiltering(ICharSequence text, int keyCode) => (Adapter as IFilterable)?.Filter?.InvokeFilter(text);
        protected void PerformFiltering(string text, int keyCode) => PerformFiltering(text == null ? null : new Java.Lang.String(text), keyCode);
        public void SetAdapter(IListAdapter adapter) => Adapter = adapter;
        public int Threshold { get; set; }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        public virtual bool EnoughToFilter() => Text.Length >= Threshold;
        /// <summary>The listener the drop-down's item clicks go to (as ItemClick).</summary>
        public AdapterView.IOnItemClickListener OnItemClickListener { get; set; }
        public void SetOnDismissListener(IOnDismissListener dismissListener) { }
        public interface IOnDismissListener : IJavaObject { void OnDismiss(); }
        public void ShowDropDown() { }
        public void DismissDropDown() { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface ICheckable : IJavaObject { bool Checked { get; set; } void Toggle(); }

    public abstract class CompoundButton : Button, ICheckable
    {
        bool isChecked;
        IOnCheckedChangeListener listener;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { isChecked = attrs?.GetAttributeBooleanValue(XmlAttributeSet.AndroidNs, "checked", false) ?? false; }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                listener?.OnCheckedChanged(this, value);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => listener = l;
        public void SetButtonDrawable(int resId) { }
        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public int ImageResource { get; private set; }
        /// <summary>
        /// A new ColorDrawable stands in for the resource's image; Android loads the drawable the
        /// resource id names.
        /// </summary>
        public void SetImageResource(int resId) { ImageResource = resId; Drawable = new Android.Graphics.Drawables.ColorDrawable(); }
        public virtual void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) => Drawable = drawable;
        public virtual void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new Android.Graphics.Drawables.BitmapDrawable(Resources, bm);
        public void SetColorFilter(Color color) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void SetColorFilter(ColorFilter cf) { }
        ScaleType scaleType = ScaleType.FitCenter;
        public void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;
        public Matrix ImageMatrix { get; set; } = new Matrix();
        public int ImageAlpha { get; set; } = 255;
        public sealed class ScaleType : Java.Lang.Object
        {
            public static readonly ScaleType Center = new ScaleType(), CenterCrop = new ScaleType(), CenterInside = new ScaleType(), FitCenter = new ScaleType(), FitXy = new ScaleType(), Matrix = new ScaleType(), FitStart = new ScaleType(), FitEnd = new ScaleType();
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Any value is stored as given here; Android's ProgressBar clamps progress to the Min–Max
        /// range. Only SeekBar clamps here.
        /// </summary>
        public virtual int Progress { get; set; }
        public int Max { get; set; } = 100;
        public int Min { get; set; }
        public bool Indeterminate { get; set; }
        public Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }
        public Android.Content.Res.ColorStateList ProgressTintList { get; set; }
        public Android.Content.Res.ColorStateList IndeterminateTintList { get; set; }
        public Android.Graphics.PorterDuff.Mode ProgressTintMode { get; set; }
        public Android.Graphics.PorterDuff.Mode IndeterminateTintMode { get; set; }
        public Android.Content.Res.ColorStateList ProgressBackgroundTintList { get; set; }
        public Android.Graphics.PorterDuff.Mode ProgressBackgroundTintMode { get; set; }
        public void SetProgress(int progress, bool animate) => Progress = progress;
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Android.Graphics.Drawables.Drawable Thumb { get; set; }
    }

    public class SeekBar : AbsSeekBar
    {
        IOnSeekBarChangeListener listener;
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(Android.App.Application.Context) { }
        public override int Progress
        {
            get => base.Progress;
            set
            {
                value = System.Math.Max(Min, System.Math.Min(Max, value));
                if (value == base.Progress) return;
                base.Progress = value;
                listener?.OnProgressChanged(this, value, false);
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, false));
            }
        }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener l) => listener = l;
        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }
        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal; }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public ShowDividers ShowDividers { get; set; }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        /// <summary>
        /// Wrap-content is used for both sizes whatever the orientation; Android gives vertical
        /// layouts match-parent width.
        /// </summary>
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { Weight = attrs?.GetAttributeFloatValue(XmlAttributeSet.AndroidNs, "layout_weight", 0) ?? 0; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    [Flags] public enum ShowDividers { None = 0, Middle = 2, End = 4 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            /// <summary>
            /// layout_gravity is not read from the attributes here, unlike Android's
            /// FrameLayout.LayoutParams.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public enum LayoutRules { LeftOf = 0, Above = 2, Below = 3, AlignRight = 7, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15, EndOf = 17, AlignParentStart = 20 }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int True = -1;
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            readonly int[] rules = new int[22];
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            /// <summary>
            /// No layout_* rule attributes are read, and rules never affect placement; Android
            /// reads rules such as layout_below from XML.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule(LayoutRules verb) => rules[(int)verb] = True;
            public void AddRule(LayoutRules verb, int subject) => rules[(int)verb] = subject;
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
        /// <summary>
        /// The jump is made at once here, where Android animates it.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        /// <summary>
        /// Nothing scrolls here and true is always returned; Android scrolls to the top or bottom
        /// edge.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class ViewAnimator : FrameLayout
    {
        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// The value is stored without wrapping or showing and hiding children; Android wraps
        /// out-of-range indexes and shows only that child.
        /// </summary>
        public int DisplayedChild { get; set; }
        public View CurrentView => GetChildAt(DisplayedChild);
        public virtual void ShowNext() => DisplayedChild = ChildCount == 0 ? 0 : (DisplayedChild + 1) % ChildCount;
        public virtual void ShowPrevious() => DisplayedChild = ChildCount == 0 ? 0 : (DisplayedChild + ChildCount - 1) % ChildCount;
        public void SetInAnimation(Context context, int resourceID) { }
        public void SetOutAnimation(Context context, int resourceID) { }
    }

    public class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context) : base(context) { }
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewSwitcher(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void Reset() { }
    }

    public class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class VideoView : SurfaceView
    {
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetVideoPath(string path) { }
        public void SetMediaController(MediaController controller) { }
        public void Start() { }
        public void Pause() { }
        public void StopPlayback() { }
        public void SeekTo(int msec) { }
        /// <summary>
        /// Playback does nothing here, and Prepared and Completion are never raised.
        /// </summary>
        public bool IsPlaying => false;
        public int CurrentPosition => 0;
        public int Duration => 0;
        public event EventHandler Prepared;
        public event EventHandler Completion;
        public void SetOnPreparedListener(Android.Media.MediaPlayer.IOnPreparedListener l) { }
        public void SetOnCompletionListener(Android.Media.MediaPlayer.IOnCompletionListener l) { }
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
        public MediaController(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetAnchorView(View view) { }
        public void Show() { }
        public void Show(int timeout) { }
        public virtual void Hide() { }
    }

    public class NumberPicker : LinearLayout
    {
        public NumberPicker(Context context) : base(context) { }
        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        int value;
        /// <summary>
        /// The value is not clamped to MinValue–MaxValue, and ValueChanged is raised on a code
        /// change; Android clamps or wraps the value and notifies its listener only for user
        /// changes.
        /// </summary>
        public int Value { get => value; set { var old = this.value; this.value = value; if (old != value) ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, value)); } }
        string[] displayed;
        public void SetDisplayedValues(string[] displayedValues) => displayed = displayedValues;
        public bool WrapSelectorWheel { get; set; }
        public event EventHandler<ValueChangeEventArgs> ValueChanged;
        public void SetFormatter(IFormatter formatter) { }
        public interface IFormatter : IJavaObject { string Format(int value); }
        public class ValueChangeEventArgs : EventArgs { public ValueChangeEventArgs(int oldVal, int newVal) { OldVal = oldVal; NewVal = newVal; } public int OldVal { get; } public int NewVal { get; } }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int Year { get; private set; } = DateTime.Today.Year;
        public int Month { get; private set; } = DateTime.Today.Month - 1;
        public int DayOfMonth { get; private set; } = DateTime.Today.Day;
        public DateTime DateTime => new DateTime(Year, Month + 1, DayOfMonth);
        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
        /// <summary>
        /// The listener is ignored here; Android calls it when the date changes.
        /// </summary>
        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener) => UpdateDate(year, monthOfYear, dayOfMonth);
        public interface IOnDateChangedListener : IJavaObject { }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Hour and Minute start at 0 here; Android's picker starts at the current time.
        /// </summary>
        public int Hour { get; set; }
        public int Minute { get; set; }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        int ViewTypeCount { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable : IJavaObject { Filter Filter { get; } }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool IsEnabled(int position) => true;
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object ?? (this[position] == null ? null : new Java.Lang.String(this[position].ToString()));
    }

    /// <summary>Items shown as text (ToString) in a simple row; the row layout's first TextView, or a TextView, shows it.</summary>
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        protected readonly List<object> items = new List<object>();
        protected readonly int resource;
        public ArrayAdapter(Context context, int textViewResourceId) { Context = context; resource = textViewResourceId; }
        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource) { foreach (var o in objects) items.Add(o); }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects) : this(context, resource, objects) { }
        public ArrayAdapter(Context context, int resource, Java.Lang.Object[] objects) : this(context, resource, (IList)objects) { }
        public Context Context { get; }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => items[position] as Java.Lang.Object ?? new Java.Lang.String(items[position]?.ToString());
        public override long GetItemId(int position) => position;
        public void Add(Java.Lang.Object item) { items.Add(item); NotifyDataSetChanged(); }
        public void AddAll(ICollection collection) { foreach (var o in collection) items.Add(o); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public void Remove(Java.Lang.Object item) { items.Remove(item); NotifyDataSetChanged(); }
        public int GetPosition(Java.Lang.Object item) => items.IndexOf(item);
        public void SetDropDownViewResource(int resource) { }
        /// <summary>
        /// Both have empty bodies, so every change notifies; in Android, setNotifyOnChange(false)
        /// stops automatic notification.
        /// </summary>
        public void SetNotifyOnChange(bool notifyOnChange) { }
        /// <summary>
        /// No filter is given here, unlike Android's ArrayAdapter, which supplies a prefix filter.
        /// </summary>
        public virtual Filter Filter => null;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The resource layout is not inflated: a reused TextView or a new plain one shows the
            // item, where Android inflates the row layout.
            var tv = convertView as TextView ?? new TextView(Context);
            tv.Text = items[position]?.ToString();
            return tv;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects.ToList()) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects.ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, objects.ToList()) { }
        public new T GetItem(int position) => (T)items[position];
        public void Add(T item) { items.Add(item); NotifyDataSetChanged(); }
        public void AddAll(IEnumerable<T> collection) { foreach (var o in collection) items.Add(o); NotifyDataSetChanged(); }
        public void Remove(T item) { items.Remove(item); NotifyDataSetChanged(); }
        public int GetPosition(T item) => items.IndexOf(item);
        public void Insert(T item, int index) { items.Insert(index, item); NotifyDataSetChanged(); }
    }

    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(ICharSequence constraint);
        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);
        public virtual ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue) => resultValue == null ? new Java.Lang.String("") : new Java.Lang.String(resultValue.ToString());
        /// <summary>
        /// Both steps run synchronously on the caller's thread; Android runs PerformFiltering on a
        /// worker thread and PublishResults on the UI thread.
        /// </summary>
        public void InvokeFilter(ICharSequence constraint) => PublishResults(constraint, PerformFiltering(constraint));
        public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));
        public class FilterResults : Java.Lang.Object
        {
            public int Count;
            public Java.Lang.Object Values;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int InvalidPosition = -1;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        IOnItemClickListener itemClickListener;
        IOnItemSelectedListener itemSelectedListener;
        public void SetOnItemSelectedListener(IOnItemSelectedListener listener) => itemSelectedListener = listener;
        public IOnItemClickListener OnItemClickListener { get => itemClickListener; set => itemClickListener = value; }
        public IOnItemSelectedListener OnItemSelectedListener { get => itemSelectedListener; set => itemSelectedListener = value; }
        public View EmptyView { get; set; }
        public int SelectedItemPosition { get; protected set; } = InvalidPosition;
        /// <summary>No item views are laid out here, so there is no selected item's view.</summary>
        public virtual View SelectedView => null;
        public abstract IAdapter RawAdapter { get; set; }
        public Java.Lang.Object SelectedItem => SelectedItemPosition < 0 || RawAdapter == null ? null : RawAdapter.GetItem(SelectedItemPosition);
        public int Count => RawAdapter?.Count ?? 0;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
        int reportedPosition = -1;
        /// <summary>Android reports the selection at the next layout, when it differs from the one reported last: the
        /// listeners are called from the UI queue.</summary>
        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
            Android.App.ActivityHost.Post(() =>
            {
                position = SelectedItemPosition;
                if (position == reportedPosition) return;
                reportedPosition = position;
                itemSelectedListener?.OnItemSelected(this, null, position, position);
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
            });
        }
        public bool PerformItemClick(View view, int position, long id)
        {
            itemClickListener?.OnItemClick(this, view, position, id);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return itemClickListener != null || ItemClick != null;
        }
        public interface IOnItemClickListener : IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener : IJavaObject { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }
        public class ItemClickEventArgs : EventArgs { public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; } }
        public class ItemSelectedEventArgs : EventArgs { public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; } }
        public class NothingSelectedEventArgs : EventArgs { public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; } public AdapterView Parent { get; } }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T Adapter { get; set; }
        public override IAdapter RawAdapter { get => Adapter; set => Adapter = (T)value; }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        IListAdapter adapter;
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override IListAdapter Adapter { get => adapter; set => adapter = value; }
        public ChoiceMode ChoiceMode { get; set; }
        readonly Android.Util.SparseBooleanArray checkedPositions = new Android.Util.SparseBooleanArray();
        public bool SmoothScrollbarEnabled { get; set; }
        public Android.Graphics.Drawables.Drawable Selector { get; set; }
        public void SmoothScrollToPosition(int position) { }
        public event EventHandler<ScrollEventArgs> Scroll;
        public class ScrollEventArgs : EventArgs { }
    }

    public enum ScrollState { }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.Graphics.Drawables.Drawable Divider { get; set; }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        ISpinnerAdapter adapter;
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Position 0 is selected silently here; Android also reports that first selection to the
        /// listeners at the next layout.
        /// </summary>
        public override ISpinnerAdapter Adapter { get => adapter; set { adapter = value; if (value != null && value.Count > 0 && SelectedItemPosition < 0) SelectedItemPosition = 0; } }
        public void SetSelection(int position, bool animate) => SetSelection(position);
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Prompt { get; set; }
        public int DropDownWidth { get; set; }
    }

    /// <summary>A popup menu: its Menu is filled (MenuInflater) and items are clicked by the code; nothing is shown.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        readonly Context context;
        IOnMenuItemClickListener listener;
        public PopupMenu(Context context, View anchor) { this.context = context; Menu = new Menu(context); }
        public PopupMenu(Context context, View anchor, GravityFlags gravity) : this(context, anchor) { }
        public IMenu Menu { get; }
        public MenuInflater MenuInflater => new MenuInflater(context);
        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, Menu);
        public void Show() => Android.App.ActivityHost.ShowPopup(Menu, PerformItemClick);
        public void Dismiss() { Android.App.ActivityHost.DismissPopup(Menu); DismissEvent?.Invoke(this, new DismissEventArgs(this)); }
        public GravityFlags Gravity { get; set; }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => this.listener = listener;
        /// <summary>
        /// The listener is ignored here; Android calls it when the menu is dismissed.
        /// </summary>
        public void SetOnDismissListener(IOnDismissListener listener) { }
        public bool PerformItemClick(IMenuItem item)
        {
            var args = new MenuItemClickEventArgs(true, item);
            MenuItemClick?.Invoke(this, args);
            return (listener?.OnMenuItemClick(item) ?? false) || MenuItemClick != null;
        }
        public interface IOnMenuItemClickListener : IJavaObject { bool OnMenuItemClick(IMenuItem item); }
        public interface IOnDismissListener : IJavaObject { void OnDismiss(PopupMenu menu); }
        public class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
        public class DismissEventArgs : EventArgs { public DismissEventArgs(PopupMenu menu) { Menu = menu; } public PopupMenu Menu { get; } }
    }

    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow() { }
        public PopupWindow(Context context) { }
        public PopupWindow(View contentView, int width, int height) { ContentView = contentView; }
        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; }
        public View ContentView { get; set; }
        public bool IsShowing { get; private set; }
        public bool Focusable { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float Elevation { get; set; }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background) { }
        /// <summary>
        /// DismissEvent is raised even when nothing is showing; Android's dismiss does nothing
        /// then.
        /// </summary>
        public void Dismiss() { IsShowing = false; DismissEvent?.Invoke(this, EventArgs.Empty); }
        public void Update() { }
        public event EventHandler DismissEvent;
    }

    public class ListPopupWindow : Java.Lang.Object
    {
        public ListPopupWindow(Context context) { }
        public View AnchorView { get; set; }
        public void SetAdapter(IListAdapter adapter) { }
        public void Show() { }
        public void Dismiss() { }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
    }

    /// <summary>The platform search view.</summary>
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Query { get; private set; } = "";
        /// <summary>
        /// Submit is ignored, and no query listener is kept or called; Android reports the change,
        /// and with submit the submission, to the listener.
        /// </summary>
        public void SetQuery(string query, bool submit) => Query = query ?? "";
        public string QueryHint { get; set; }
        public bool Iconified { get; set; } = true;
        public void SetIconifiedByDefault(bool iconified) { }
        public void SetOnQueryTextListener(IOnQueryTextListener listener) { }
        public interface IOnQueryTextListener : IJavaObject { bool OnQueryTextChange(string newText); bool OnQueryTextSubmit(string query); }
    }

    public class RadioGroup : LinearLayout
    {
        IOnCheckedChangeListener listener;
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int CheckedRadioButtonId { get; private set; } = -1;
        public void Check(int id)
        {
            if (id == CheckedRadioButtonId) return;
            foreach (var rb in Buttons()) rb.Checked = rb.Id == id;
            CheckedRadioButtonId = id;
            listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }
        public void ClearCheck() => Check(-1);
        IEnumerable<RadioButton> Buttons() => Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<RadioButton>();
        public override void OnViewAdded(View child)
        {
            if (child is RadioButton rb)
            {
                if (rb.Checked) CheckedRadioButtonId = rb.Id;
                rb.CheckedChange += (s, e) => { if (e.IsChecked) Check(rb.Id); };
            }
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => listener = l;
        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(RadioGroup group, int checkedId); }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; } public int CheckedId { get; } }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
    }
}
