/*
 * Shows a picker for one numeric property value and reports the chosen value back with a caller
 * id. MeasurementPickerDialogData captures a Property's title, range, unit system and current
 * value. Create packs that data into the fragment's argument bundle and picks either an integer
 * NumberPicker layout or a measurement-unit picker layout. Initialize reads either those arguments
 * or the bundle saved in OnPause, sets up the matching picker and subscribes to disto events,
 * which can fill the measurement picker from a connected device. OnPause snapshots the state and
 * unsubscribes, and the Done and Cancel buttons call the listener set through SetListener.
 */
using System;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Content.Res;
using Android.Widget;
using Shared.Util;
using EldeRex.Sketch.DistoUtils;
using Sketch.Busi;
using Java.Lang;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch.Sketching.Controls;
using View = Android.Views.View;

namespace EldeRex.Sketch
{
  public interface IMeasurementPickerDialogListener
  {
    /// <summary>
    /// callerId is the id passed to Create, so one listener can tell several dialogs apart. The
    /// data carries the picked Value together with the original range and flags.
    /// </summary>
    void OnDone(int callerId, MeasurementPickerDialogData data);
    void OnCancel(int callerId);
  }

  public class MeasurementPickerDialogData
  {
    public string Title;
    public string Explanation { get; set; }
    public bool IsMetric;
    public bool IsSlope;
    public bool IsInteger;
    public double Value;
    public double Min;
    public double Max;

    public MeasurementPickerDialogData()
    {
    }

    public MeasurementPickerDialogData(Property prop, string title = null, string explanation = null)
    {
      Copy(prop, title, explanation);
    }

    private void Copy(Property prop, string title, string explanation)
    {
      Title = string.IsNullOrEmpty(title) ? prop.UIName : title;
      Explanation = explanation;
      IsInteger = prop.PropType == global::Sketch.CoreEnumerations.PROP_TYPE.INTEGER;

      // The unit system is read from the open project's estimate info, not from the property,
      // through the current project model.
      IsMetric = AndroidShared.ModelManager.CurrentProjectModel.EstimateData.EstimateDoc.Info.IsMetric;

      IsSlope = PropertyUtils.IsSlopeProperty(prop);

      Max = prop.Max;
      Min = prop.Min;

      // The property value is unboxed by kind. Integers are cast to int first, and MeasureWithOpt
      // values contribute their inner Value. Anything else must be a boxed double, or the cast
      // throws.
      if (IsInteger)
      {
        Value = (int)prop.Value;
      }
      else if (prop.ValueType == typeof(MeasureWithOpt))
      {
        double measure = ((MeasureWithOpt)prop.Value).Value;
        Value = measure;
      }
      else
      {
        Value = (double)prop.Value;
      }
    }
                                                          
  }

  public class MeasurementPickerDialog : XactDialogFragment
  {
    public const string TagId = "MeasurementPickerDialog";

    #region private internal members

    private const string Key_IsMetric = "IsMetric";
    private const string Key_IsSlope = "IsSlope";
    private const string Key_Value = "Value";
    private const string Key_Min = "Min";
    private const string Key_Max = "Max";
    private const string Key_IsInteger = "IsInteger";
    private const string Key_CallerId = "CallerId";
    private const string Key_Explanation = "Explanation";

    #endregion

    #region Initialization

    private int _callerId = 0;
    private bool _isMetric;
    private bool _isSlope;
    private bool _isInteger;
    private double _min;
    private double _max;
    private double _value;
    private string _explanation;
    private Bundle _savedData;

    private SketchUnitPicker _picker;
    private NumberPicker _xnPicker;
    /// <summary>
    /// Maps the NumberPicker's zero-based position back to the real value when the range dips below
    /// zero. For example, with Min -5 a picker position of 3 gives -2.
    /// </summary>
    private double XNPickerValue
    {
      get
      {
        if (_min < 0)
          return _xnPicker.Value + _min;
        
        return _xnPicker.Value;
      }
    }
    private IMeasurementPickerDialogListener _listener;
    private TextView _distoListeningText;

    public MeasurementPickerDialog()
    {
    }

    private MeasurementPickerDialog(int layoutResource, string title) : base(layoutResource, title, Shared.Res.RS.BTN_DONE, Shared.Res.RS.CANCEL)
    {
    }

    /// <summary>
    /// Only plain values go into the argument bundle, which Android keeps across fragment
    /// recreation. Title is handed to the constructor instead.
    /// </summary>
    public static MeasurementPickerDialog Create(int callerId, MeasurementPickerDialogData data)
    {
      var bundle = new Bundle();
      bundle.PutString(Key_Explanation, data.Explanation);
      bundle.PutBoolean(Key_IsMetric, data.IsMetric);
      bundle.PutBoolean(Key_IsSlope, data.IsSlope);
      bundle.PutDouble(Key_Value, data.Value);
      bundle.PutDouble(Key_Min, data.Min);
      bundle.PutDouble(Key_Max, data.Max);
      bundle.PutBoolean(Key_IsInteger, data.IsInteger);
      bundle.PutInt(Key_CallerId, callerId);

      var result = new MeasurementPickerDialog(data.IsInteger ? Resource.Layout.FragmentXnPicker : Resource.Layout.FragmentMeasurementPicker, data.Title) {
                            UniqueStringId = TagId,
                            Arguments = bundle,
                          };
      return result;
    }
    #endregion

    public override void Initialize(Android.OS.Bundle savedInstanceState, View view)
    {
      Bundle bundle = null;

      // _savedData is set in OnPause, so on resume the last picker state wins over the original
      // arguments.
      if (_savedData != null)
      {
        bundle = _savedData;
      }
      else
      {
        bundle = Arguments;
      }

      Update(bundle);

      if (_isInteger)
      {
        _xnPicker = view.FindViewById<NumberPicker>(Resource.Id.xnPicker);

        // NumberPicker rejects negative bounds, so the range is shifted to start at 0 and the
        // formatter adds Min back for display. For example, Min -5, Max 10 and Value 2 become
        // positions 0..15, with position 7 shown as 2.
        if (_min < 0)
        {
          _xnPicker.MaxValue = (int)(_max - _min);
          _xnPicker.MinValue = 0;
          _xnPicker.Value = (int)(_value - _min);
          _xnPicker.SetFormatter(new NegativeNumberPickerFormatter((int)_min));
        }
        else
        {
          _xnPicker.MaxValue = (int)_max;
          _xnPicker.MinValue = (int)_min;
          _xnPicker.Value = (int)_value;
        }
      }
      else
      {
        _picker = view.FindViewById<SketchUnitPicker>(Resource.Id.measurementPicker);
        // The picker's own view-state saving is switched off, so restored view state does not
        // overwrite the value set below from the bundle.
        _picker.SaveFromParentEnabled = false;
        _picker.SaveEnabled = false;

        _picker.SetType(_isMetric, _isSlope);
        _picker.SetConstraints(_min, _max);
        _picker.Value = _value;

        _distoListeningText = view.FindViewById<TextView>(Resource.Id.distoText);
        _distoListeningText.Text = Shared.Res.RS.DISTO_LISTENING;

        // The listening hint is made visible here only if a device is already connected.
        // DistoUpdate toggles it later.
        if (DistoManager.Instance.IsConnectedToDevice)
        {
          _distoListeningText.Visibility = ViewStates.Visible;
        }

      }

      if (!string.IsNullOrEmpty(_explanation))
      {
        var id = _isMetric ? Resource.Id.explanationTxtMetric : Resource.Id.explanationTxtImperial;
        var textView = view.FindViewById<TextView>(id);

        if (textView != null)
          textView.Text = _explanation;
      }

      // Paired with the Deregister in OnPause, so disto events stop reaching a paused dialog.
      EventBus.Subscribe(DistoUpdate);

      AdjustDialogWidth(true);
    }

    private void Update(Bundle bundle)
    {
      _value = bundle.GetDouble(Key_Value);
      _isInteger = bundle.GetBoolean(Key_IsInteger);
      _isSlope = bundle.GetBoolean(Key_IsSlope);
      _isMetric = bundle.GetBoolean(Key_IsMetric);
      _min = bundle.GetDouble(Key_Min);
      _max = bundle.GetDouble(Key_Max);
      _callerId = bundle.GetInt(Key_CallerId);
      _explanation = bundle.GetString(Key_Explanation);
    }

    public override void OnPause()
    {
      base.OnPause();
      var bundle = new Bundle();
      bundle.PutBoolean(Key_IsMetric, _isMetric);
      bundle.PutBoolean(Key_IsSlope, _isSlope);
      // The value is read live from whichever picker is in use, so a recreated dialog reopens at
      // what the user had dialled rather than at the initial value.
      bundle.PutDouble(Key_Value, _isInteger ? XNPickerValue : _picker.Value);
      bundle.PutDouble(Key_Min, _min);
      bundle.PutDouble(Key_Max, _max);
      bundle.PutBoolean(Key_IsInteger, _isInteger);
      bundle.PutInt(Key_CallerId, _callerId);

      _savedData = bundle;
      EventBus.Deregister(DistoUpdate);
    }

    public void SetListener(IMeasurementPickerDialogListener listener)
    {
      _listener = listener;
    }

    public override void OnPositiveButton()
    {
      if (_listener != null)
      {
        // Only the picker-specific fields are filled; Title and Explanation are left null in the
        // returned data.
        var data = new MeasurementPickerDialogData()
        {
          IsSlope = _isSlope,
          IsInteger = _isInteger,
          Min = _min,
          Max = _max,
          Value = _isInteger ? XNPickerValue : _picker.Value,
          IsMetric = _isMetric,
        };

        _listener.OnDone(_callerId, data);
      }
    }

    public override void OnNegativeButton()
    {
      if (_listener != null)
      {
        _listener.OnCancel(_callerId);
      }
    }

    public void DistoUpdate(object eventMsg)
    {
      // Each UI change is posted to the view's thread. The null checks skip events for a picker
      // this dialog mode did not create, so an integer dialog ignores measurements.
      if (eventMsg is EventMsgDisto msg)
      {
        if (msg.DistoEvent == DistoEventType.Connected && _distoListeningText != null)
        {
          _distoListeningText.Post(() =>
          {
            _distoListeningText.Visibility = ViewStates.Visible;
          });
        }

          if (msg.DistoEvent == DistoEventType.Disconnected && _distoListeningText != null)
          {
            _distoListeningText.Post(() =>
            {
              _distoListeningText.Visibility = ViewStates.Gone;
            });
          }

        if (msg.DistoEvent == DistoEventType.DistoMeasurement && _picker != null)
        {
          _picker.Post(() =>
          {
            _picker.Value = msg.MeasurementInSKU;
          });
        }
      }
    }
  }

    public class NegativeNumberPickerFormatter : Java.Lang.Object, NumberPicker.IFormatter
    {
      private int _offsetBy;
      public NegativeNumberPickerFormatter(int offsetBy)
      {
        _offsetBy = offsetBy;
      }

      public string Format(int value)
      {
        return (value + _offsetBy).ToString();
      }
    }
}
