/*
 * Drives a progress window made of a stack of nested indicators. Push adds a level and Pop removes
 * the top one. Only the top level's ValueChanged is hooked, and each change recomputes an overall
 * percentage that is added to the window text. Calls from other threads are passed to the
 * dispatcher of the thread that built the model, so Push, Pop, Item and Value may return before
 * they take effect.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.Sys;

namespace Core.MP.Model
{
  public class DynamicProgressModel : IModel, IDynamicProgress
  {
    public event Action<string> PropertyChanged;
    public event Action OnCancelled;
    /// <summary>
    /// Raised only for the first MaxLevels levels, so the view can add or remove an indicator
    /// control; with no subscriber the indicator is still kept but marked as not visible.
    /// </summary>
    public event Action<ProgressIndicatorPresenter> AddIndicatorInView;
    public event Action<ProgressIndicatorPresenter> RemoveIndicatorInView;

    #region Properties

    private System.Windows.Threading.Dispatcher MainDispatcher { get; set; }

    public bool CancelVisible
    {
      get
      {
        return _cancelVisible;
      }
      private set
      {
        _cancelVisible = value;
        OnChange("CancelVisible");
      }
    }

    public int MaxValue
    {
      get
      {
        return _maxValue;
      }
      set
      {
        _maxValue = value;
        OnChange("MaxValue");

      }
    }

    public int CurrentValue
    {
      get
      {
        return _currentValue;
      }
      set
      {
        _currentValue = value;
        OnChange("CurrentValue");
      }

    }

    public string Text
    {
      get
      {
        return _text;
      }
      set
      {
        _text = value;
        OnChange("Text");
      }
    }

    public int CurrentIndex
    {
      get
      {
        return _current;
      }
    }

    public class Indicator
    {
      public ProgressIndicatorPresenter Presenter;
      public bool Visible;

      public Indicator(ProgressIndicatorPresenter presenter, bool visible)
      {
        Presenter = presenter;
        Visible = visible;
      }
    }

    public Indicator Current
    {
      get
      {
        // Returns null while the stack is empty, where the index is -1, so callers must check the
        // result.
        if (_current >= 0 && _current < _indicators.Count)
          return _indicators[_current];

        return null;
      }
    }

    public string Item
    {
      set
      {
        Invoke(() =>
        {
          var indicator = Current;
          if (indicator == null)
            return;

          indicator.Presenter.Item = value;
        });
      }
    }

    public int Value
    {
      set
      {
        Invoke(() =>
        {
          Indicator indicator = Current;
          if (indicator == null)
            return;

          indicator.Presenter.Value = value;
        });
      }
    }

    public bool Cancelled
    {
      get
      {
        return _cancelled;
      }
      set
      {
        // OnCancelled is raised only on a change to true; setting true twice raises it once, and
        // setting false raises nothing.
        if (_cancelled == value)
          return;

        _cancelled = value;

        var cancelEvent = OnCancelled;
        if (_cancelled && cancelEvent != null)
          cancelEvent();
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Levels at index 0 and 1 are offered to the view. Deeper levels are tracked but stay
    /// invisible, and the percentage sum stops at the first invisible level.
    /// </summary>
    private const int MaxLevels = 2;

    private readonly List<Indicator> _indicators = new List<Indicator>();
    /// <summary>
    /// Index of the top indicator, or -1 while nothing has been pushed; Pop keeps the list trimmed
    /// to this index plus one.
    /// </summary>
    private int _current = -1;
    /// <summary>
    /// Base text that the percentage is added to; SetTitle sets it when the first level is pushed.
    /// </summary>
    private string _originalText;
    private bool _cancelled;
    private bool _cancelVisible;
    private string _text;
    private int _maxValue;
    private int _currentValue;

    #endregion

    #region Constructors

    public DynamicProgressModel()
    {
      // Invoke passes work to the thread that constructs the model.
      MainDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

      _originalText = Text;

      CancelVisible = false;
    }
    #endregion

    #region ViewModel Support

    private void OnChange(string propName)
    {
      var handler = PropertyChanged;
      if (handler != null)
        handler(propName);
    }

    #endregion

    private void Invoke(VoidDelegate function)
    {
      if (function == null)
        return;

      // On the dispatcher thread the work runs inline, so a Push made there takes effect before
      // the call returns.
      if (MainDispatcher.CheckAccess() == false)
      {
        // Using BeginInvoke instead of Invoke because it doesn't wait
        //  and should return immediately, on the same thread as the caller, after scheduling the delegate call to run.
        MainDispatcher.BeginInvoke(new Action(function));
        return;
      }

      function();
    }

    #region API

    /// <summary>
    /// Add the next indicator to the top of the stack and and show it in the window (hiding the previous level).
    /// </summary>
    /// <param name="action">The action to show in the indicator control.</param>
    /// <param name="maximum">The maximum value for the indicator.</param>
    /// <param name="allowCancel">True if this indicator works with cancel.</param>
    public void Push(string action, int maximum, AllowCancelEnum allowCancel)
    {
      Invoke(() =>
      {
        // Unhooks the old top level so that only the level being pushed reports value changes.
        if (Current != null)
          Current.Presenter.ValueChanged -= Indicator_ValueChanged;

        _current = _current + 1;

        if (_indicators.Count <= _current)
        {
          ProgressIndicatorPresenter indicator = NewIndicator();
          AddIndicator(indicator);
        }

        if (Current != null)
        {
          // Only the first level sets the window title, and with it the base text for the
          // percentage.
          if (_current == 0)
            SetTitle(action);

          Current.Presenter.Action = new ProgressAction(action, allowCancel);
          Current.Presenter.Maximum = maximum;

          // Hooked after Maximum is set, so the notifications raised by that setter do not
          // recompute the percentage.
          Current.Presenter.ValueChanged += Indicator_ValueChanged;
        }

        if (allowCancel != AllowCancelEnum.No)
          UpdateCancel();
      });
    }

    public bool Pop()
    {
      Invoke(() =>
      {
        if (Current != null)
          Current.Presenter.ValueChanged -= Indicator_ValueChanged;

        RemoveIndicator(_current);
        _current = _current - 1;

        if (Current != null)
          Current.Presenter.ValueChanged += Indicator_ValueChanged;

        UpdateCancel();
      });

      // Returns true even when the removal has only been queued and has not run yet.
      return true;
    }

    #endregion API

    #region Helpers

    private static ProgressIndicatorPresenter NewIndicator()
    {
      var model = new ProgressIndicatorModel();
      var presenter = new ProgressIndicatorPresenter(model) { Action = null, Item = null };

      return presenter;
    }

    private void AddIndicator(ProgressIndicatorPresenter indicator)
    {
      var item = new Indicator(indicator, false);

      if (_current < MaxLevels)
      {
        Action<ProgressIndicatorPresenter> addEvent = AddIndicatorInView;
        if (addEvent != null)
        {
          addEvent(indicator);
          item.Visible = true;
        }
      }

      _indicators.Add(item);
    }

    private void RemoveIndicator(int index)
    {
      ProgressIndicatorPresenter indicator = _indicators[index].Presenter;

      Action<ProgressIndicatorPresenter> removeEvent = RemoveIndicatorInView;
      if (removeEvent != null)
        removeEvent(indicator);

      indicator.Cleanup();

      _indicators.RemoveAt(index);
    }

    private void UpdateCancel()
    {
      ProgressAction action = null;

      int index = _current;
      // Walks down from the top to the nearest level whose action allows cancelling. Example: for
      // levels [Yes, No] it skips the top No and finds Yes at index 0, so cancel shows; if the
      // nearer level has an allowing value other than Yes, cancel is hidden.
      while (index >= 0)
      {
        ProgressAction checkAction = _indicators[index].Presenter.Action;
        if (checkAction != null && checkAction.AllowCancel != AllowCancelEnum.No)
        {
          action = checkAction;
          break;
        }

        index = index - 1;
      }

      bool allowCancel = false;

      if (action != null)
        allowCancel = action.AllowCancel == AllowCancelEnum.Yes;

      if (CancelVisible != allowCancel)
        CancelVisible = allowCancel;
    }

    private void SetTitle(string title)
    {
      string application = ApplicationData.GetApplicationForDisplay();
      if (!String.IsNullOrEmpty(application))
      {
        Text = RS.APP_PROGRESS(application);
        _originalText = Text;
      }
    }

    private void Indicator_ValueChanged()
    {
      // size is the share of the whole that one unit of the current level is worth. Example: level
      // 0 at 1 of 4 gives 0.25 and a size of 0.25; level 1 at 5 of 10 then adds 0.125, so the text
      // ends in (37%).
      double size = 1.0;
      double progress = 0.0;

      foreach (Indicator item in _indicators)
      {
        if (!item.Visible)
          break;

        ProgressIndicatorPresenter indcicator = item.Presenter;
        if (indcicator.Maximum == int.MaxValue)
        {
          progress = double.MaxValue;
          break;
        }

        bool complete = indcicator.Value >= indcicator.Maximum;

        // A finished level, including one with a maximum of 0, fills its whole remaining share and
        // ends the sum.
        if (complete)
        {
          progress = progress + size;
          break;
        }

        // A level with a maximum of 1 adds nothing until it is complete and leaves the share
        // unchanged.
        if (indcicator.Maximum != 1)
        {
          double max = indcicator.Maximum;
          double done = indcicator.Value / max;

          progress += done * size;
          size *= (1.0 / max);
        }
      }

      Text = string.Format("{0} ({1}%)", _originalText, (int)(progress * 100.0));
    }

    #endregion Helpers
  }
}
