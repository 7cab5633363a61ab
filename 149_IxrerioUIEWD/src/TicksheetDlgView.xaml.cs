namespace Ixrerio.UI.EWD
{
  using System;

  using Core.Sys;
  using Ixrerio.MP.EWD.Presenter;

  /// <summary>
  /// Ticksheet Dialog
  /// </summary>
  public partial class TicksheetDlgView : TicksheetDlgViewWrapper
  {
    /// <summary>
    /// Dispatcher timer for filtering on the watchdog
    /// </summary>
    private System.Windows.Threading.DispatcherTimer _filterTimer;

    /// <summary>
    /// Constructor
    /// </summary>
    public TicksheetDlgView()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// On initialize
    /// </summary>
    /// 
    /// <param name="presenter">Presenter</param>
    protected override void OnInitialize([NotNull]TicksheetDlgPresenter presenter)
    {
      // This uses the _presenter field before base.OnInitialize is called, so the field must
      // already be set when this override runs.
      _ticksheet.Initialize(_presenter.TickPresenter);
      base.OnInitialize(presenter);
    }

    /// <summary>
    /// Ok button click
    /// </summary>
    /// 
    /// <param name="sender">sender</param>
    /// <param name="e">event</param>
    private void OkBtnClick([NotNull]object sender, [NotNull]EventArgs e)
    {
      _presenter.OkBtnClick();
      // The presenter is told the result before the window closes.
      this.Close();
    }

    /// <summary>
    /// Cancel button click
    /// </summary>
    /// 
    /// <param name="sender">sender</param>
    /// <param name="e">event</param>
    private void CancelBtnClick([NotNull]object sender, [NotNull]EventArgs e)
    {
      _presenter.CancelBtnClick();
      this.Close();
    }

    /// <summary>
    /// Filter changed
    /// </summary>
    /// 
    /// <param name="sender">sender</param>
    /// <param name="e">event</param>
    private void FilterTbTextChanged([NotNull]object sender, [NotNull]EventArgs e)
    {
      this.PetTheFilterWatchDog();
    }

    /// <summary>
    /// Pet the filter watch dog
    /// </summary>
    private void PetTheFilterWatchDog()
    {
      // Each keystroke replaces the timer, so filtering runs only once typing has paused for 250
      // ms.
      if (_filterTimer != null)
      {
        // The old timer is stopped but its Tick handler is not removed. Stopping it is enough to
        // keep it from firing.
        _filterTimer.Stop();
      }

      _filterTimer = new System.Windows.Threading.DispatcherTimer();
      _filterTimer.Interval = new TimeSpan(0, 0, 0, 0, 250);
      _filterTimer.Tick += this.DoFilter;
      _filterTimer.Start();
    }

    /// <summary>
    /// Filter
    /// </summary>
    /// 
    /// <param name="sender">sender</param>
    /// <param name="e">event</param>
    private void DoFilter([NotNull]object sender, [NotNull]EventArgs e)
    {
      var dispatcherTimer = sender as System.Windows.Threading.DispatcherTimer;
      if (dispatcherTimer != null)
      {
        // The handler is removed and the timer stopped so each timer fires once; DispatcherTimer
        // would otherwise repeat every interval.
        dispatcherTimer.Tick -= this.DoFilter;
        dispatcherTimer.Stop();
      }

      // Reading the text box when the timer fires uses the latest text, not the text from when the
      // timer started.
      _ticksheet.Filter.FilterValue = _filterTb.Text;
    }

    /// <summary>
    /// When you close, clean up the ticksheet
    /// </summary>
    protected override void OnClosedCleanUp()
    {
      // The ticksheet is cleaned up before the base cleanup runs.
      _ticksheet.CleanUpControl();
      base.OnClosedCleanUp();
    }
  }
}
