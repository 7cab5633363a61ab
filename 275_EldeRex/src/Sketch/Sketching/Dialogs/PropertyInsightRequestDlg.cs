/*
 * Collects a free-text request note in a dialog set up for either a roof request or a property
 * request. The two factory methods store the instruction message, an empty starting text and an
 * IsProperty flag in the fragment arguments. Initialize copies these into the edit text, applies
 * the input filter, input type, minimum lines and select-all settings, and turns a label into a
 * tappable link. OnPause writes the typed text back into the arguments so it survives recreation,
 * and the submit button passes the text and the flag to the listener.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Sketch.Data.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using Android.Text;
using Android.Text.Style;
using EldeRex.AndroidShared.InputFilters;
using static Android.Views.ViewGroup;
using static Android.Widget.RelativeLayout;

namespace EldeRex.Sketch.Sketching.Dialogs
{
  public class PropertyInsightRequestDlg : XactDialogFragment
  {
    internal const string TagId = "InsightRequestDialog";

    const string ARG_MESSAGE_KEY = "Message";
    const string ARG_TEXT_VALUE_KEY = "TextValue";
    const string ARG_AUTO_DISMISS_KEY = "AutoDismiss";
    const string ARG_MIN_NUM_LINES_KEY = "MinNumLines";
    const string ARG_TEXT_HINT_KEY = "TextHint";
    const string ARG_SELECT_ALL_ON_FOCUS_KEY = "SelectAllOnFocus";
    const string ARG_IS_PROPERTY = "IsProperty";
    const int DEFAULT_NUM_MIN_LINES = 2;

    IInsightRequestListener _listener;

    XactEditText _editText;
    TextView _linkLabel;

    IInputFilter _inputFilter;
    InputTypes _inputType = InputTypes.ClassText | InputTypes.TextFlagCapSentences | InputTypes.TextFlagMultiLine;

    /// <summary>
    /// Both factory variants get the same title and button labels; only the message and the
    /// IsProperty flag differ.
    /// </summary>
    public PropertyInsightRequestDlg() : base(
      Resource.Layout.FragmentInsightRequest, // layout resource
      global::Sketch.Data.Res.RS.ROOF_REQUEST, // title
      Shared.Res.RS.REQ_ROOF_INSIGHT_SUBMIT, // positive button title
      Shared.Res.RS.CANCEL) // negative button title
    {
    }

    public static PropertyInsightRequestDlg CreateRoofRequestDialog()
    {
      var f = new PropertyInsightRequestDlg();
      f.Arguments.PutString(ARG_MESSAGE_KEY, global::Sketch.Data.Res.RS.NOTE_INSTRUCTIONS);
      f.Arguments.PutString(ARG_TEXT_VALUE_KEY, string.Empty);
      f.Arguments.PutBoolean(ARG_AUTO_DISMISS_KEY, true);
      f.Arguments.PutBoolean(ARG_IS_PROPERTY, false);
      return f;
    }

    public static PropertyInsightRequestDlg CreatePropertyRequestDialog()
    {
      var f = new PropertyInsightRequestDlg();
      f.Arguments.PutString(ARG_MESSAGE_KEY, global::Sketch.Data.Res.RS.PI_NOTE_INSTRUCTIONS);
      f.Arguments.PutString(ARG_TEXT_VALUE_KEY, string.Empty);
      f.Arguments.PutBoolean(ARG_AUTO_DISMISS_KEY, true);
      f.Arguments.PutBoolean(ARG_IS_PROPERTY, true);
      return f;
    }

    public override void Initialize(Bundle savedInstanceState, View view)
    {
      var bundle = Arguments;
      _editText = view.FindViewById<XactEditText>(Resource.Id.reqInsightText) as XactEditText;
      // On recreation this restores the text saved in OnPause, since OnPause writes it into the
      // same arguments key.
      _editText.Text = bundle.GetString(ARG_TEXT_VALUE_KEY);
      _editText.Title = bundle.GetString(ARG_MESSAGE_KEY);
      // Both settings are read through properties backed by the arguments, so values set before
      // the view exists are applied here. The defaults are false and two lines.
      _editText.EditText.SetSelectAllOnFocus(SelectAllOnFocus);
      UpdateInputSettings();
      _editText.EditText.SetMinLines(MinNumLines);
      var autoDismiss = bundle.GetBoolean(ARG_AUTO_DISMISS_KEY, true);

      _linkLabel = view.FindViewById<TextView>(Resource.Id.pricingLinkLabel);
      InitPricingLink(_linkLabel, Shared.Res.RS.ROOF_INSIGHT_PRICING_TEXT);

      AdjustDialogWidth(false);
    }

    private static void InitPricingLink(TextView pricingLinkView, string text)
    {
      var pricingLinkString = new SpannableStringBuilder(text);
      var pricingLinkSpan = new URLSpan("https://www.insight-fees.example/solutions/insight-fee-agreement");
      // The span covers the whole text. LinkMovementMethod is what makes the span respond to taps
      // rather than only being styled.
      pricingLinkString.SetSpan(pricingLinkSpan, 0, text.Length, SpanTypes.InclusiveInclusive);
      pricingLinkView.SetText(pricingLinkString, TextView.BufferType.Spannable);
      pricingLinkView.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
    }

    public override void OnPause()
    {
      base.OnPause();
      Arguments.PutString(ARG_TEXT_VALUE_KEY, TextValue);
    }

    public override void OnPositiveButton()
    {
      // The flag tells the listener which of the two request kinds produced the text.
      _listener?.OnSubmit(TextValue, Arguments.GetBoolean(ARG_IS_PROPERTY));
    }

    #region Implementation

    public string TextValue
    {
      get
      {
        return _editText.Text;
      }
    }
    public void SetListener(IInsightRequestListener listener)
    {
      _listener = listener;
    }

    void UpdateInputSettings()
    {
      // The setters can run before Initialize. Returning early leaves the stored filter and input
      // type to be applied when Initialize calls this method.
      if (_editText == null)
      {
        return;
      }

      if (_inputFilter != null)
      {
        // Cap Filter needs an edit text 
        if (_inputFilter is CursorInputFilter)
        {
          // Pass in the EditText to the CursorInputFilter
          ((CursorInputFilter)_inputFilter).EditText = (EditText)_editText.EditText;
        }

        _editText.InputFilters = new IInputFilter[] { _inputFilter };
      }
      else
      {
        // An empty array clears any filter applied earlier when InputFilter is set to null.
        _editText.InputFilters = new IInputFilter[0];
      }

      _editText.InputType = _inputType;
    }

    /// <summary>
    /// Input filter for the input edit text
    /// </summary>
    /// <value>The input filter.</value>
    public IInputFilter InputFilter
    {
      get
      {
        return _inputFilter;
      }

      set
      {
        _inputFilter = value;
        UpdateInputSettings();
      }
    }

    public InputTypes InputType
    {
      get
      {
        return _inputType;
      }

      set
      {
        _inputType = value;
        UpdateInputSettings();
      }
    }

    public int MinNumLines
    {
      get
      {
        return Arguments.GetInt(ARG_MIN_NUM_LINES_KEY, DEFAULT_NUM_MIN_LINES);
      }

      // The value is kept in the arguments so it stays with the fragment, and it is pushed to the
      // edit text only once the view exists.
      set
      {
        Arguments.PutInt(ARG_MIN_NUM_LINES_KEY, value);

        if (_editText != null)
          _editText.EditText.SetMinLines(value);
      }
    }

    public bool SelectAllOnFocus
    {
      get
      {
        return Arguments.GetBoolean(ARG_SELECT_ALL_ON_FOCUS_KEY, false);
      }

      // Same pattern as MinNumLines: the value is stored in the arguments and applied at once when
      // the view exists.
      set
      {
        Arguments.PutBoolean(ARG_SELECT_ALL_ON_FOCUS_KEY, value);

        if (_editText != null)
          _editText.EditText.SetSelectAllOnFocus(value);
      }
    }
    #endregion
  }
}
