/*
 * Exposes an XactProgressBarModel's text, value, maximum and visibility flags as pass-through
 * properties for a progress bar view. The setters write straight to the model and raise nothing
 * here. A bound view hears about a change only when the model raises PropertyChanged, which the
 * constructor forwards through OnChange until Cleanup detaches it.
 */
using System;
using Core.MP.Model.UI;
using Core.Sys;

namespace Core.MP.Presenter.UI
{
  public class XactProgressBarPresenter : Presenter<XactProgressBarModel>
  {
    #region Constructor

    public XactProgressBarPresenter(XactProgressBarModel model)
      : base(model)
    {
      // This subscription lets the model's events reach this presenter. Without a Cleanup call,
      // the handler stays attached for as long as the model lives.
      _model.PropertyChanged += _model_PropertyChanged;
    }

    #endregion Constructor

    #region ProgressPresenter Setup

    public override void Initialized()
    {
    }

    #endregion ProgressPresenter Setup

    #region Progress Interface to expose to view

    public string ProgressBarText
    {
      get
      {
        return _model.ProgressBarText;
      }
      set
      {
        _model.ProgressBarText = value;
      }
    }

    public int ProgressBarValue
    {
      get
      {
        return _model.ProgressBarValue;
      }
      set
      {
        _model.ProgressBarValue = value;
      }
    }

    public int ProgressBarMaxValue
    {
      get
      {
        return _model.ProgressBarMaxValue;
      }
      set
      {
        _model.ProgressBarMaxValue = value;
      }
    }

    public bool ProgressBarVisible
    {
      get
      {
        return _model.ProgressBarVisible;
      }
      set
      {
        _model.ProgressBarVisible = value;
      }
    }

    public bool Visible
    {
      get
      {
        return _model.Visible;
      }
      set
      {
        _model.Visible = value;
      }
    }

    #endregion Progress Interface to expose to view

    // Named by 160's RunAutoPresenter when its dialog closes: unhooks the model's notifications, as ProgressIndicatorPresenter does.
    public void Cleanup()
    {
      _model.PropertyChanged -= _model_PropertyChanged;
    }

    private void _model_PropertyChanged(String propertyName)
    {
      // Forwards the model's name unchanged, so the bound names must match the model's own
      // property names.
      OnChange(propertyName);
    }
  }
}
