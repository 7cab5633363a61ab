/*
 * Builds a horizontally scrolling input in which chips sit in a row ahead of an autocomplete text
 * field, and passes user actions to an IChipInputViewListener. The constructor reads the XML
 * attributes before building the views, so the hint from the layout is known when the text field
 * is created. Inside the scroll container the text field is always the last child: AddChip inserts
 * each chip just before it, and ClearChips removes everything in front of it. That keeps the chips
 * at indices 0 to n-1, which is the order saved state relies on when it stores chip i under the
 * prefix ChipView plus i and rebuilds the chips on restore.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

using System.Collections.Generic;

using Android.Support.V4.Content.Res;
using Android.Text;
using Android.Views;

using EldeRex.AndroidShared.Interfaces;
using ChipInputViewAdapter = EldeRex.ProjectLists.ChipInputViewAdapter;
using Android.Runtime;
using Android.Views.InputMethods;
using Android.OS;

namespace EldeRex.AndroidShared.Controls
{
    public class ChipInputView : LinearLayout, IChipViewListener, ITextWatcher, TextView.IOnEditorActionListener, AdapterView.IOnItemClickListener
    {
        private const string SuperStateKey = "SuperState";
        private const string ChipCountKey = "ChipCount";
        private const string TextKey = "Text";
        private const string HintTextKey = "HintText";
        private const string ChipViewKey = "ChipView";

        // This is used to readjust spacing between chips because padding is taken into account in AddChip
        //  therefore, set this to 0 for no adjustment
        private const int MarginAdjust = 2;

        /// <summary>
        /// _text changes only through Text, restore or XML, not while the user types, so it can
        /// differ from AutoComplete.Text.
        /// </summary>
        private string _text;
        private string _hintText;
        /// <summary>
        /// _scrollView holds _scrollContainer, which is the horizontal row of chips followed by the
        /// text field.
        /// </summary>
        private HorizontalScrollView _scrollView;
        private LinearLayout _scrollContainer;

        public string Text
        {
            get => _text;
            set => UpdateText(value);
        }

        public string HintText
        {
            get => _hintText;
            set => UpdateHintText(value);
        }

        public IChipInputViewListener Listener { get; set; }

        /// <summary>
        /// False when the text field has not been created.
        /// </summary>
        public bool IsPopupShowing => AutoComplete?.IsPopupShowing ?? false;

        public AutoCompleteTextView AutoComplete { get; private set; }

        public ChipInputView(Context context) : this(context, null, 0) { }

        public ChipInputView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ChipInputView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Orientation = Orientation.Horizontal;

            // Must run before BuildView so that _hintText is set when the text field copies it as
            // its hint.
            InitTypedArray(attrs);

            BuildView();
        }

        protected override IParcelable OnSaveInstanceState()
        {
            Bundle bundle = new Bundle();
            // The base view's own state is nested under SuperStateKey and handed back to the base
            // class on restore.
            bundle.PutParcelable(SuperStateKey, base.OnSaveInstanceState());

            int savedChipCount = 0;
            // Only ChipView children are counted, so the text field is skipped. Because chips sit
            // at indices 0 to n-1, index i also equals the chip's order, and restore can read the
            // keys ChipView0 up to ChipView(n-1).
            for (int i = 0; i < _scrollContainer.ChildCount; ++i)
            {
                if (_scrollContainer.GetChildAt(i) is ChipView chipView)
                {
                    savedChipCount++;
                    ChipDescription chipDesc = new ChipDescription(chipView.Text, chipView.BackgroundColor, chipView.TextColor, chipView.CloseColor);
                    chipDesc.Store(bundle, ChipViewKey + i);
                }
            }

            bundle.PutInt(ChipCountKey, savedChipCount);
            // The typed text and the hint are saved from the text field itself, not from the
            // cached fields.
            bundle.PutString(TextKey, AutoComplete.Text);
            bundle.PutString(HintTextKey, AutoComplete.Hint);

            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            Bundle bundle = state as Bundle;

            UpdateHintText(bundle.GetString(HintTextKey));
            // Setting the text fires the text watcher, so the listener receives OnTextChanged with
            // the restored text. The dropdown is not filtered, because UpdateText passes false.
            UpdateText(bundle.GetString(TextKey));

            int chipCount = bundle.GetInt(ChipCountKey);
            // Chips are appended before the text field in their saved order, and each AddChip also
            // queues a scroll to the end.
            for (int i = 0; i < chipCount; ++i)
            {
                ChipDescription chipDesc = new ChipDescription();
                chipDesc.Retrieve(bundle, ChipViewKey + i);
                AddChip(chipDesc);
            }
            // The base class must get back its own saved parcelable, not the bundle that wraps it.
            state = bundle.GetParcelable(SuperStateKey) as IParcelable;

            base.OnRestoreInstanceState(state);
        }

        public void AddChip(ChipDescription chipDesc)
        {
            ChipView chipView = new ChipView(Context);

            // The chip height is the scaled close-icon size. ChipView.OnMeasure later resets both
            // dimensions to WrapContent.
            LayoutParams layoutParams = new LayoutParams(LayoutParams.WrapContent, chipView.GetSize());
            layoutParams.SetMargins(0, 0, MarginAdjust, 0);
            layoutParams.Gravity = GravityFlags.CenterVertical;
            chipView.LayoutParameters = layoutParams;

            chipView.Text = chipDesc.Text;
            chipView.BackgroundColor = chipDesc.BackgroundColor;
            chipView.TextColor = chipDesc.TextColor;
            chipView.CloseColor = chipDesc.CloseColor;
            // Every chip gets the same delete drawable, and this view listens for its close
            // clicks.
            chipView.CloseIcon = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.x_delete, null);
            chipView.Listener = this;

            // Inserting at ChildCount - 1 places the chip after the existing chips and just before
            // the text field. For example, with two chips and the field the count is 3, so the new
            // chip goes to index 2 and the field moves to index 3.
            _scrollContainer.AddView(chipView, _scrollContainer.ChildCount - 1);

            ScrollToEnd();
        }

        public void ClearChips()
        {
            // Removes ChildCount - 1 views starting at index 0, which is every chip and leaves the
            // text field in place. The listener is not told of these removals.
            _scrollContainer.RemoveViews(0, _scrollContainer.ChildCount - 1);
        }

        /// <summary>
        /// Updates the adapter's search text before its items, then opens the dropdown unless it is
        /// already showing. If the adapter is not a ChipInputViewAdapter, nothing is passed to it,
        /// but the dropdown is still shown.
        /// </summary>
        public void SetDropDownItems(string searchText, List<string> items)
        {
            if(AutoComplete.Adapter is ChipInputViewAdapter adapter)
            {
                adapter.SetSearchText(searchText);
            }

            if (AutoComplete.Adapter is ChipInputViewAdapter chipAdapter)
            {
                chipAdapter.SetItems(items);
            }

            if (!IsPopupShowing)
            {
                AutoComplete?.ShowDropDown();
            }
        }

        public void DismissDropDown()
        {
            AutoComplete?.DismissDropDown();
        }

        public void ScrollToEnd()
        {
            // Post defers the scroll to a later turn of the UI thread. It then runs after a chip
            // just added has been laid out and the full width is known.
            _scrollView?.Post(() => _scrollView?.FullScroll(FocusSearchDirection.Right));
        }

        /// <summary>
        /// The scroll view must exist first, because the text field is added into its container.
        /// </summary>
        private void BuildView()
        {
            InitScrollView();
            InitAutoCompleteTextView();
        }

        private void InitScrollView()
        {
            // FillViewport stretches the container to the visible width whenever its content is
            // narrower.
            _scrollView = new HorizontalScrollView(Context)
            {
                HorizontalScrollBarEnabled = false,
                LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                FillViewport = true
            };
            _scrollView.SetBackgroundColor(Color.Transparent);

            AddView(_scrollView);

            _scrollContainer = new LinearLayout(Context);
            _scrollContainer.SetBackgroundColor(Color.Transparent);
            _scrollContainer.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            _scrollContainer.Orientation = Orientation.Horizontal;

            _scrollView.AddView(_scrollContainer);

            ScrollToEnd();
        }

        private void InitAutoCompleteTextView()
        {
            AutoComplete = new AutoCompleteTextView(Context);

            LayoutParams layoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            layoutParams.SetMargins(MarginAdjust, 0, 0, 0);

            AutoComplete.LayoutParameters = layoutParams;

            AutoComplete.OnItemClickListener = this;
            AutoComplete.SetOnEditorActionListener(this);
            AutoComplete.AddTextChangedListener(this);
            AutoComplete.SetOnEditorActionListener(this);
            // A single line with Done as the IME action makes the keyboard's action key raise
            // OnEditorAction with Done.
            AutoComplete.SetSingleLine(true);
            AutoComplete.InputType = InputTypes.TextFlagCapSentences | InputTypes.TextFlagNoSuggestions;
            AutoComplete.ImeOptions = ImeAction.Done;
            AutoComplete.Hint = HintText;
            AutoComplete.SetHintTextColor(Color.LightGray);
            AutoComplete.SetTextColor(Color.Black);
            AutoComplete.SetBackgroundColor(Color.Transparent);
            AutoComplete.DropDownWidth = LayoutParams.MatchParent;
            // Filtering starts after one typed character.
            AutoComplete.Threshold = 1;
            AutoComplete.Adapter = new ChipInputViewAdapter(Context, Resource.Layout.ChipInputView_RowItem);

            _scrollContainer.AddView(AutoComplete);
        }

        private void InitTypedArray(IAttributeSet attrs)
        {
            // Views created from code pass null attributes, so the text and hint stay null.
            if (attrs == null) return;

            var typedArray = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.ChipInputView, 0, 0);

            _text = typedArray.GetString(Resource.Styleable.ChipInputView_inputViewText);
            _hintText = typedArray.GetString(Resource.Styleable.ChipInputView_inputViewHintText);

            // Recycle releases the typed array, so it must come after both reads.
            typedArray.Recycle();
        }

        private void UpdateText(string text)
        {
            _text = text;
            // Passing false sets the text without filtering, so no dropdown opens. The cursor is
            // then moved to the end of the text.
            AutoComplete.SetText(_text, false);
            AutoComplete.SetSelection(AutoComplete.Text.Length);
        }

        private void UpdateHintText(string hintText)
        {
            _hintText = hintText;
            AutoComplete.Hint = _hintText;
        }

        void IChipViewListener.OnClose(ChipView view)
        {
            // The chip is removed before the listener is told, and its Text can still be read
            // afterwards.
            _scrollContainer.RemoveView(view);

            Listener?.OnChipClosed(view.Text);
        }

        void ITextWatcher.AfterTextChanged(IEditable s)
        {
            // Fires on every change, including text set by code and the clear after Done.
            Listener?.OnTextChanged(s.ToString());
        }

        void ITextWatcher.BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) { }

        void ITextWatcher.OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count) { }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "TextView.IOnEditorActionListener interface")]
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool result = false;

            // On Done the current text goes to the listener and the field is cleared, which fires
            // AfterTextChanged with an empty string. Returning true consumes the action, while any
            // other action returns false so default handling runs.
            if (actionId == ImeAction.Done)
            {
                Listener?.OnActionKeyClicked(v.Text);
                v.Text = string.Empty;

                result = true;
            }

            return result;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "AdapterView.IOnItemClickListener interface")]
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The adapter is filled with strings, so the item at the clicked position is cast to
            // string and passed on.
            var item = (string)AutoComplete.Adapter.GetItem(position);
            Listener?.OnItemSelected(item);
        }
    }
}
