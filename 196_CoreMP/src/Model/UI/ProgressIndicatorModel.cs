/*
 * Holds one indicator's state: a clamped value and maximum, a label built from the action and item
 * texts, and a counter text. Setting Value or Maximum raises ValueChanged. Changes to the label
 * and counter are reported through PropertyChanged by name.
 */
namespace Core.MP.Model.UI
{
  using System;
  using System.Linq;
  using System.Text;
  using Core.Data.Res;
  using Core.Sys;

  public class ProgressIndicatorModel : IModel
  {
    #region Events

    public delegate void ValueChangedFunction();
    public event Action<string> PropertyChanged;
    public event ValueChangedFunction ValueChanged;

    #endregion Events

    #region Properties

    public string ActionText
    {
      get
      {
        return _actionText;
      }
      private set
      {
        _actionText = value;
        OnChange("ActionText");
      }
    }

    public string CounterText
    {
      get
      {
        return _counterText;
      }
      private set
      {
        _counterText = value;
        OnChange("CounterText");
      }
    }

    public string Item
    {
      get
      {
        return _item;
      }
      set
      {
        _item = value;
        UpdateLabel();
      }
    }

    public ProgressAction Action
    {
      get
      {
        return _action;
      }
      set
      {
        _action = value;
        UpdateLabel();
      }
    }

    public int Value
    {
      get
      {
        return _value;
      }
      set
      {
        // Clamped to the range 0 to maximum: with a maximum of 5, 7 becomes 5 and -2 becomes 0.
        _value = GetValidValue(value);
        UpdateCounter();
        ValueChangedFunction eventChanged = ValueChanged;
        if (eventChanged != null)
          eventChanged();
      }
    }

    public int Maximum
    {
      get
      {
        return _max;
      }
      set
      {
        // A negative maximum becomes 0. Listeners then get two notifications: first with the value
        // equal to the new maximum, then, through the Value setter, with 0, which also refreshes
        // the counter.
        _max = (value < 0) ? 0 : value;

        _value = _max;
        ValueChangedFunction eventChanged = ValueChanged;
        if (eventChanged != null)
          eventChanged();

        Value = 0;
      }
    }

    #endregion Properties

    #region ViewModel Support

    private void OnChange(string propName)
    {
      Action<string> handler = PropertyChanged;
      if (handler != null)
        handler(propName);
    }

    #endregion ViewModel Support

    #region Fields

    string _actionText;
    string _counterText;
    string _item;

    int _value;
    int _max;

    ProgressAction _action;

    #endregion Fields

    #region Helpers

    private int GetValidValue(int value)
    {
      if (value < 0)
        return 0;

      if (value > _max)
        return _max;

      return value;
    }

    private void UpdateCounter()
    {
      switch (_max)
      {
        case -1:
        case 0:
        case 1:
        case int.MaxValue:
          // Don't show our crappy Counter Text as the progress label has the same info.
          CounterText = String.Empty;
          break;

        default:
          // Shows the value counting from one: a value of 2 with a maximum of 10 passes 3 and 10
          // to the resource text.
          CounterText = RS._0_OF_1(_value + 1, _max);
          break;
      }
    }

    private void UpdateLabel()
    {
      // Example: action Copying with item a.txt gives Copying: a.txt. An item on its own gives
      // just the item, and an empty item is left out.
      var label = new StringBuilder();

      if (_action != null)
        label.Append(_action.Action);

      if (!String.IsNullOrEmpty(_item))
      {
        if (label.Length > 0)
          label.Append((": "));

        label.Append(_item);
      }

      ActionText = label.ToString();
    }

    #endregion Helpers
  }
}
