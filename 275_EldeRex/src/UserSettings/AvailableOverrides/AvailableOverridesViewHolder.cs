/*
 * Shows one override row: its name and a three-way radio group for true, false or unavailable
 * (null). Bind stores the row's key and value and checks the matching button. User changes come
 * back through OnCheckedChanged, which maps the checked button to a nullable bool and reports it
 * only when it differs from the last known value.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Jalterel.Core.Project;

namespace EldeRex.UserSettings.AvailableOverrides
{
  public class AvailableOverridesViewHolder : RecyclerView.ViewHolder, RadioGroup.IOnCheckedChangeListener
  {
    private TextView _nameTextView;
    private RadioGroup _valRadioGroup;
    private IAvailableOverrideChangedListener _listener;
    private AvailableEnum _availableEnum;
    private bool? _val;

    public AvailableOverridesViewHolder(View view, IAvailableOverrideChangedListener listener) : base(view)
    {
      _listener = listener;
      _nameTextView = view.FindViewById<TextView>(Resource.Id.textView1);
      _valRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.radioGroup1);
      _valRadioGroup.SetOnCheckedChangeListener(this);
    }

    public void Bind(KeyValuePair<AvailableEnum, bool?> val)
    {
      _availableEnum = val.Key;
      // _val is assigned before the button is checked, so an OnCheckedChanged raised by the
      // programmatic check finds no difference and reports nothing.
      _val = val.Value;

      _nameTextView.Text = _availableEnum.ToString();
      _valRadioGroup.FindViewById<RadioButton>(GetCheckboxIdForVal(_val)).Checked = true;
    }

    public void OnCheckedChanged(RadioGroup group, int checkedId)
    {

      // Any checked id other than the true and false buttons, including the unavailable button,
      // maps to null.
      bool? newVal = null;

      if (checkedId == Resource.Id.aoTrue)
      {
        newVal = true;
      }
      else if (checkedId == Resource.Id.aoFalse)
      {
        newVal = false;
      }

      // For example, a row bound with false where the user taps true: newVal is true, so _val
      // becomes true and the listener receives the key with true.
      if (_val != newVal)
      {
        _val = newVal;
        _listener?.OnAvailableOverrideChanged(_availableEnum, _val);
      }
    }

    private int GetCheckboxIdForVal(bool? val)
    {
      if (val == null)
        return Resource.Id.aoUnavailable;

      return val.Value == false ? Resource.Id.aoFalse : Resource.Id.aoTrue;
    }
  }
}
