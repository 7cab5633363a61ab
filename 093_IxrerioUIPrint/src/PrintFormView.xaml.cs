using Core.MP;
using Core.Rpt.Print;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Converters;
using Core.UI.Reporting;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Jalterel.Core.Project;
using Jalterel.Core.Report;
using Ixrerio.Data.Res;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.CovLoss;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Print
{
  public partial class PrintFormView : PrintFormViewWindowWrapper
  {
    #region Public Events

    public event EventHandler RefreshXactnet;

    #endregion

    #region Public Properties

    public bool ForceSave { get; internal set; }

    #endregion

    #region Constructor

    public PrintFormView()
    {
      InitializeComponent();
      ContentRendered += PrintFormViewLoaded;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Builds one tab for the presenter. A null presenter, or a PrintType with no case here, still
    /// adds a tab with the header "Error" and a "Failed To Find Tab" message, so the tab count
    /// always matches the presenter list.
    /// </summary>
    public void AddTab(IPrintPresenter presenter)
    {
      UIElement errorTab = new TextBlock { Text = "Failed To Find Tab" };
      var tab = new Telerik.Windows.Controls.RadTabItem { Header = "Error" };
      if (presenter != null)
      {
        tab.Header = presenter.Name;
          
        switch (presenter.PrintType)
        {
          case PrintControl.EstReport:
          case PrintControl.ValReport:
            var estReportView = new EstimateReportView();
            LogicalOwnerAttachedProperty.SetLogicalOwner(estReportView, this);
            estReportView.RefreshXactnet += RefreshXN;  //pass from tab up to PrintFormView
            estReportView.RefreshAttachedDocs += UpdateAttachedDocs;
            // The "as" cast yields null for a presenter of another class, and the next line would
            // then throw. The estimate and time-card types must always come with an
            // EstReportPresenter.
            EstReportPresenter estPresenter = presenter as EstReportPresenter;

            // The sketch options presenter is given the window handle before Initialize runs, so
            // it is available while the view sets itself up.
            estPresenter.SketchOptionsPresenter.WindowHandle = Handle;
            estReportView.Initialize(estPresenter);

            // This subscription ties the window presenter to the tab view. Window_Closed removes
            // it, so the presenter does not keep the view alive after closing.
            _presenter.AllItemsAreFiltered += estReportView.ShowFilteredItemsMessage;
            errorTab = estReportView;
            break;

          case PrintControl.AdmReport:
            // The admin view gets the presenter's refresh delegate directly, where the estimate
            // view raises an event that goes through UpdateAttachedDocs.
            var admView = new AdmReportView { RefreshAttachedDocs = _presenter.RefreshAttachedDocs };
            admView.RefreshXactnet += RefreshXN;  //pass from tab up to PrintFormView
            admView.Initialize(presenter as AdmReportPresenter);
            errorTab = admView;
            break;


          case PrintControl.CustomDoc:
            var customDocsView = new CustomDocumentsView();
            customDocsView.RefreshXactnet += RefreshXN;  //pass from tab up to PrintFormView
            customDocsView.Initialize(presenter as CustomDocumentsPresenter);
            errorTab = customDocsView;
            break;

          case PrintControl.ReportMacro:
            var macroView = new ReportMacroView();
            macroView.RefreshXactnet += RefreshXN;  //pass from tab up to PrintFormView
            macroView.Initialize(presenter as ReportMacroPresenter);
            errorTab = macroView;
            break;

          case PrintControl.UploadedDoc:
            var upView = new UploadedDocumentsView();
            upView.RefreshXactnet += RefreshXN;  //pass from tab up to PrintFormView
            upView.Initialize(presenter as UploadedDocumentsPresenter);
            errorTab = upView;
            break;

          case PrintControl.CustomForms:


            var customFormsView = new CustomFormsPrintView();
            customFormsView.Initialize(presenter as CustomFormsPresenter);
            errorTab = customFormsView;

            break;
        }
      }
      // The tab content is the built view, or the error text when no case matched.
      tab.Content = errorTab;
      _tabs.Items.Add(tab);
    }

    /// <summary>
    /// Sets the window up over 199's PrintFormPresenter for the estimate (its model reads the profile's report
    /// templates itself and gives a valuation its valuation reports) and sets its print buttons: the print window the
    /// writers (074's XVWriter.ShowPrintForm), the estimate manager (227) and the estimate window (136) open where the
    /// Windows Forms PrintForm, which no part builds, stood. Returns the presenter.
    /// </summary>
    public PrintFormPresenter InitializeForEstimate(Ixrerio.Busi.EstimateData.EstData estData)
    {
      var presenter = new PrintFormPresenter(new Ixrerio.MP.Print.Model.PrintFormModel(estData, false), 0, string.Empty);
      Initialize(presenter);
      presenter.SetPrintButtonVisibility();
      return presenter;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// With no presenter, setup stops early and no tabs are added. The callbacks set here are
    /// cleared again in Window_Closed.
    /// </summary>
    protected override void OnInitialize(PrintFormPresenter presenter)
    {
      base.OnInitialize(presenter);
      if(_presenter == null)
      {
        return;
      }
      _presenter.GetWindowHandle = () => Handle;

      _presenter.FailedToComposeEmail += OnCantComposeEmail;

      _presenter.RefreshAttDocs += RefreshAttachedDocs;

      // Tabs are added in the order of TabPages.
      foreach(var child in _presenter.TabPages)
      {
        AddTab(child);
      }
    }

    /// <summary>
    /// Falls back to the generic check-host message when the error text cannot be converted for the
    /// user.
    /// </summary>
    private void OnCantComposeEmail(String err)
    {
      String message = ErrorMessageConverter.ConvertForUser(err)
          .InCaseOfFailure(() => RS.EMAIL_FAILED_CHECK_HOST);

      MessageBoxNew.Show(
          MessageType.Error,
          message,
          new MessageBoxInfo
          {
            Owner = this
          }
      );
    }


    /// <summary>
    /// Runs once, because it unhooks itself first. Selecting the tab only after the first render
    /// lets the estimate report work out page numbers from laid-out content.
    /// </summary>
    private void PrintFormViewLoaded(object sender, EventArgs e)
    {
      ContentRendered -= PrintFormViewLoaded;

      //Active the selected tab after this Window displayed, that, estimate report can calulate page number
      _presenter.SelectDelayedTab();
    }

    private void RefreshAttachedDocs([NotNull]CustomDocumentsPresenter presenter)
    {
      presenter.RefreshAttachedDocs();
    }


    private void UpdateAttachedDocs()
    {
      _presenter.RefreshAttachedDocs();
    }

    #endregion

    #region Partial declarations for PrintFormView codebehind (Tabs, PrintButtonList, TabButtonList, CloseHelpButtonList, Window, Window_Closed)

    /// <summary>
    /// Detaches the presenter callbacks so the presenter holds no reference to this closed window.
    /// </summary>
    private void Window_Closed(Object sender, EventArgs e)
    {
      _presenter.RefreshAttDocs -= RefreshAttachedDocs;
      _presenter.FailedToComposeEmail -= OnCantComposeEmail;
      _presenter.GetWindowHandle = null;

      //only one TAB could be the staging area 
      foreach (var tab in _tabs.Items.OfType<Telerik.Windows.Controls.RadTabItem>().Select(item => item.Content).OfType<EstimateReportView>())
      {
        _presenter.AllItemsAreFiltered -= tab.ShowFilteredItemsMessage;

        tab.RefreshXactnet -= RefreshXN;  //detach from tab refresh
        tab.RefreshAttachedDocs -= UpdateAttachedDocs;  //detach from estimaterview refresh
        break;
      }

      // No DialogResult means the window was closed without an explicit result. In that case the
      // presenter saves and refreshes.
      if (!_presenter.DialogResult.HasValue)
      {
        _presenter.SaveAndRefresh();
      }
    }

    /// <summary>
    /// Each parser gets its own progress handler. The handler delegates are stored on the template
    /// so that DetachProgressHandlers can unsubscribe the same instances.
    /// </summary>
    public static void AttachProgressHandlers(ParseTemplate template)
    {
      var printProgess = new PrintUIProgressHandler();

      //attach the init event, do progress initialize, setup the close event accordingly
      template.ProgressInitHandler = printProgess.PrintUIProgressBarInit;
      template.ProgressInit += template.ProgressInitHandler;

      //attach the step event
      template.ProgressStepHandler = printProgess.PrintUIProgressBarStep;
      template.ProgressStep += template.ProgressStepHandler;

      //attach the close event, actual event was attached inside progress bar init event
      template.ProgressCloseHandler = printProgess.PrintUIProgressBarClose;
    }

    /// <summary>
    /// Only the init and step handlers are removed here. The close handler was never subscribed in
    /// AttachProgressHandlers.
    /// </summary>
    public static void DetachProgressHandlers(ParseTemplate template)
    {
      template.ProgressInit -= template.ProgressInitHandler;

      //detach the step event
      template.ProgressStep -= template.ProgressStepHandler;
    }

    /// <summary>
    /// Copying the delegate to a local before the null check keeps it from becoming null between
    /// the check and the call.
    /// </summary>
    private void RefreshXN(Object sender, EventArgs e)
    {
      EventHandler ev = RefreshXactnet;
      if (ev != null)
      {
        ev(sender, e);
      }
    }
    #endregion

  }
}
