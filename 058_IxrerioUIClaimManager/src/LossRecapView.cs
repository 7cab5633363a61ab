/*
 * Shows the loss recap for a claim, setting a project-wide lock flag when it is built and again on
 * each refresh. Once loaded, it queues a step that focuses the coverage lines container and sends
 * a synthetic Tab key, unless the view is unpinned. Initialization hooks the presenter's
 * print-report event and each coverage line's smart-list and valuation-PDF events.
 * Deinitialization unhooks them. Smart-list requests open a modal dialog owned by this view, and
 * PDF requests write a report file using the current UI culture.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Global;
using Ixrerio.UI.PrintLib;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.ClaimManager
{
  /// <summary>
  /// Description: Loss Recap View
  /// </summary>
  public partial class LossRecapView :
    LossRecapViewWrapper, 
    IInspectionView
  {
    public bool IsUnpinned { get; set; }

    #region Constructor / Initialize
    public LossRecapView()
    {
      Busi.ProjectUtils.LockedByLossRecap = true;

      InitializeComponent();
      Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
      // Run through the dispatcher so focus and the synthetic key happen after the loaded handler
      // returns, not during it.
      Dispatcher.BeginInvoke((Action) FocusOnDefaultItem);
    }

    private void FocusOnDefaultItem()
    {
      if (IsUnpinned)
      {
        return;
      }

      CoverageLinesContainer.Focus();

      var source = Source ?? PresentationSource.FromVisual(this);

      if (source != null)
      {
        // A synthetic Tab key-down sent through the input manager moves focus onward from the
        // container. With no presentation source, only the container gets focus.
        var key = new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, Key.Tab)
        {
          RoutedEvent = Keyboard.KeyDownEvent
        };

        InputManager.Current.ProcessInput(key);
      }
    }

    private PresentationSource _source;
    private PresentationSource Source
    {
      get
      {
        // Cached on first read, so later calls reuse that first active source even if the active
        // source has changed since.
        return _source ?? (_source = Keyboard.PrimaryDevice.ActiveSource);
      }
    }

    public override void CleanUpControl()
    {
      Loaded -= OnLoaded;
      base.CleanUpControl();
    }

    // Allows the loss recap view to be refreshed
    public void Refresh()
    {
      // The smart-list hookup runs after the presenter refresh, so coverage lines present after
      // the refresh get their handlers.
      Busi.ProjectUtils.LockedByLossRecap = true;
      Presenter.Refresh();
      InitShowSmartList();
    }
    #endregion

    #region Implementation of ViewBase

    protected override void InitializeImpl()
    {
      
      // The null check attaches the handler only when none is set, so repeated initialization does
      // not stack duplicate handlers.
      if (Presenter.IsPrintClaimReportNull)
      {
        Presenter.PrintClaimReport += OnPrintClaimReport;
      }
      
      // Callbacks into loss recap view
      InitShowSmartList();
    }

    protected override void DeinitializeImpl()
    {
      foreach (var item in Presenter.CoverageLines)
      {
        item.ShowProjectSmartList -= OnShowValuationSL;
        item.GenerateValuationPdf -= OnGenerateValuationPdf;
      }
      if (!(Presenter.IsPrintClaimReportNull))
      {
        Presenter.PrintClaimReport -= OnPrintClaimReport;
      }
      base.DeinitializeImpl();
    }

    #endregion

    private void InitShowSmartList()
    {
      foreach (var item in Presenter.CoverageLines)
      {
        // Each event is attached only when it has no handler yet. This keeps calls from both
        // InitializeImpl and Refresh from subscribing the same line twice.
        if (item.IsShowProjectSmartListNull)
        {
          item.ShowProjectSmartList += OnShowValuationSL;
        }
        if (item.IsGenerateValuationPdfNull)
        {
          item.GenerateValuationPdf += OnGenerateValuationPdf;
        }
      }
    }
    public bool SetFocus([CanBeNull] object arg)
    {
      return true;
    }

    private void OnShowValuationSL(ProjectSmartListDialogPresenter presenter)
    {
      var dialog = new ProjectSmartListDialogView() {Title = RS.SELECT_PROJECT_SINGLE};
      dialog.Initialize(presenter);
      dialog.MinWidth = 400;
      dialog.MinHeight = 300;
      dialog.SetOwner(this);
      dialog.ShowDialog();      
    }

    private bool OnGenerateValuationPdf(EstData estData, string report, string filename)
    {
      // Writes the report as a PDF to the given filename with no orientation given, using the
      // thread's current UI culture name, and returns GenerateReport's result unchanged.
      return PrintLibUI.GenerateReport(estData, report, default(PaperOrientation?), false, false, PrintFormat.PDF, null, filename, false, System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
    }

    public string Valuation => RS.GLOBAL_VALUATION;
  }
}
