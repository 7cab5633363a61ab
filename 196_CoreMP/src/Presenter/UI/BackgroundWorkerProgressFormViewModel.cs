/*
 * Runs background work and also serves as the view model of a progress form: ReportProgress and
 * the IProgressProvider calls (Initialize, SetAction, SetM, SetN) feed the bound Title, Content,
 * Maximum, Minimum and Value properties, and completion closes the form. Every property change,
 * the cancel command's enabled state and ViewModelFinished are pushed onto the dispatcher captured
 * in the constructor. The object must therefore be created on the UI thread, while the progress
 * calls may come from the worker thread. Cancelling calls CancelAsync at most once and then greys
 * out the command; DisableCancel greys it out without cancelling.
 */
using Core.Busi;
using System.Windows;
using System;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Input;
using Core.MP.Model.UI;
using Core.Sys;
using Core.Sys.MVVM;
namespace Core.MP.Presenter.UI
{
  public class BackgroundWorkerProgressFormViewModel : BackgroundWorker, IProgressFormModel, IProgressProvider, IProgressFormViewModel, IViewModel<ViewModelBaseEventArgs>
  {
    public event YesNoQuestionDelegate YesNoQuestion;
    public event Action<string, Action> Warning;
    public event EventHandler<ViewModelBaseEventArgs> ViewModelFinished;

    public BackgroundWorkerProgressFormViewModel() : this("")
    {
    }

    public BackgroundWorkerProgressFormViewModel([CanBeNull] string title)
    {
      // CurrentDispatcher belongs to the constructing thread, so building this off the UI thread
      // would send every later notification to the wrong thread.
      _dispatcher = Dispatcher.CurrentDispatcher;
      Title = title;
      Minimum = 0;
      ShowProcessedCount = false;

      // The command starts enabled; it first gets disabled when WorkerSupportsCancellation is set
      // through this class, or by cancel or DisableCancel.
      CancelCommand = new RelayCommand(OnCancel);
    }

    [NotNull] public ICommand CancelCommand { get; private set; }

    private void OnCancel()
    {
      // _forceNoCancel makes a second click a no-op, and the WorkerSupportsCancellation test keeps
      // CancelAsync from being called on a worker that does not allow it.
      if (WorkerSupportsCancellation && !_forceNoCancel)
      {
        CancelAsync();
      }
      _forceNoCancel = true;
      ResetAllowCancel();
    }

    /// <summary>
    /// if Maximum is set to zero or 100 and ProgressPercentage is set to 0..100 this is interpreted as a percentage
    /// </summary>
    /// <param name="e"></param>
    protected override void OnProgressChanged([NotNull] ProgressChangedEventArgs e)
    {
      // A Maximum left at 0 is taken as percent mode. For example, ReportProgress(40) sets Maximum
      // to 100 and Value to 40.
      if (Maximum == 0)
      {
        Maximum = 100;
      }

      // After SetM(250), Maximum stays 250 and the percentage no longer moves Value; only SetN
      // does.
      if (Maximum == 100)
      {
        Value = e.ProgressPercentage;
      }
      base.OnProgressChanged(e);
    }

    protected override void OnRunWorkerCompleted([CanBeNull] RunWorkerCompletedEventArgs e)
    {
      // Closing comes before the base event, so ViewModelFinished is raised or queued before
      // RunWorkerCompleted handlers run.
      Close();
      base.OnRunWorkerCompleted(e);
    }

    #region WorkerSupportsCancellation

    /// <summary>
    /// Hides the base property, so only assignments made through this type refresh the cancel
    /// command.
    /// </summary>
    public new bool WorkerSupportsCancellation
    {
      get
      {
        return base.WorkerSupportsCancellation;
      }
      set
      {
        base.WorkerSupportsCancellation = value;
        ResetAllowCancel();
      }
    }

    private void ResetAllowCancel()
    {
      // Runs on the dispatcher because RelayCommand.IsEnabled feeds bound UI state.
      RunOnDispatcher(() => { ((RelayCommand)CancelCommand).IsEnabled = WorkerSupportsCancellation && !_forceNoCancel; });
    }

    #endregion WorkerSupportsCancellation

    public void Close()
    {
      ShouldBeClosed = true;
      EventHandler<ViewModelBaseEventArgs> handler = ViewModelFinished;
      if (handler != null)
      {
        // The handler is captured before marshalling, so a later unsubscribe does not stop a call
        // that is already queued.
        RunOnDispatcher(() => handler(this, new ViewModelBaseEventArgs()));
      }
    }

    public void DisableCancel()
    {
      _forceNoCancel = true;
      ResetAllowCancel();
    }

    /// <summary>
    /// Does nothing and always reports success.
    /// </summary>
    public bool EnableParent(bool enable)
    {
      return true;
    }

    public bool ShouldBeClosed
    {
      get; private set;
    }

    private readonly Dispatcher _dispatcher;

    #region Actual implementation to not remove from IProgressProvider

    public void Initialize([CanBeNull] string init)
    {
      Content = init;
    }

    public void SetAction([CanBeNull] string action)
    {
      Content = action;
    }

    public void SetM(int m)
    {
      Maximum = m;
    }

    public void SetN(int n)
    {
      Value = n;
    }

    public void Show()
    {
    }

    [CanBeNull]
    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        _title = value;
        OnChange("Title");
      }
    }

    [CanBeNull]
    public string Content
    {
      get
      {
        return _content;
      }
      private set
      {
        _content = value;
        OnChange("Content");
      }
    }

    public int Maximum
    {
      get
      {
        return _maximum;
      }
      private set
      {
        _maximum = value;
        OnChange("Maximum");
      }
    }

    public int Minimum
    {
      get
      {
        return _minimum;
      }
      private set
      {
        _minimum = value;
        OnChange("Minimum");
      }
    }

    public int Value
    {
      get
      {
        return _value;
      }
      private set
      {
        _value = value;
        OnChange("Value");
      }
    }

    public bool ShowProcessedCount
    {
      get
      {
        return _showProcessedCount;
      }
      set
      {
        _showProcessedCount = value;
        OnChange("ShowProcessedCount");
      }
    }

    /// <summary>
    /// Raises YesNoQuestion if anyone listens, otherwise Warning, with empty text and a no-op
    /// callback each time.
    /// </summary>
    protected void DoNotCallThis()
    {
      YesNoQuestionDelegate yesNoQuestion = YesNoQuestion;
      if (yesNoQuestion != null)
      {
        yesNoQuestion("", delegate{});
        return;
      }
      Action<string, Action> warning = Warning;
      if (warning != null)
      {
        warning("", delegate{});
      }
    }

    #endregion Actual implementation to not remove from IProgressProvider

    #region Generic MVVM implementation

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    public void OnChange([NotNull] string propertyName)
    {
      // Already on the UI thread, the event is raised synchronously. From any other thread it is
      // queued with BeginInvoke, so bound values can lag behind the worker.
      if (_dispatcher.CheckAccess())
      {
        OnChangeOnDispatcher(propertyName);
      }
      else
      {
        _dispatcher.BeginInvoke((Action)delegate { OnChangeOnDispatcher(propertyName); });
      }
    }

    private void OnChangeOnDispatcher([NotNull] string propertyName)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// The event arguments are ignored; this is the same as Close.
    /// </summary>
    public void ForceFinish([CanBeNull] ViewModelBaseEventArgs e)
    {
      Close();
    }

    protected void RunOnDispatcher([NotNull] Action action)
    {
      if (_dispatcher.CheckAccess())
      {
        action();
      }
      else
      {
        _dispatcher.BeginInvoke(action);
      }
    }

    #endregion Generic MVVM implementation

    #region Private Fields

    /// <summary>
    /// Once set, this is never cleared, so cancelling stays off for the rest of this instance's
    /// life.
    /// </summary>
    private bool _forceNoCancel;

    private string _title;
    private string _content;
    private int _maximum;
    private int _minimum;
    private int _value;
    private bool _showProcessedCount;

    #endregion Private Fields
  }
}
