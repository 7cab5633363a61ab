using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Shared.IoC;
using Shared.Res;
using TinyMessenger;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project;
// The forms 197's presenter raises and 002's price-list view sends (both names stand in two namespaces imported here).
using CultureItem = Core.Sys.CultureItem;
using FileDialogArgs = Core.Sys.FileDialogArgs;
using RequestPLMessage = Ixrerio.UI.Global.RequestPLMessage;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.SolveLioRoofRepair;
using Ixrerio.Busi.Windows;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EW;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EW.Presenter.Messages;
using Ixrerio.MP.EW.ViewModel;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.Rpt.DataParse.JalterelReports;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.EW.JalterelReports.ViewModels;
using Ixrerio.UI.EW.JalterelReports.Views;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.Print;
using Ixrerio.UI.PaymentTracker;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.Proj;
using Ixrerio.UI.QualityReviewWizard;
using Ixrerio.UI.ThirdParty;
using Ixrerio.UI.VendorInvoice;
using Ixrerio.UI.WorkOrder;
using Telerik.Windows.Documents.Proofing;
using static System.Windows.Threading.DispatcherPriority;
using System.Windows.Threading;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Collections.Concurrent;
using Ixrerio.UI.EW.JalterelReports;
using Ixrerio.UI.EW.JalterelReports.DataAccess;
using Ixrerio.MP.EW.Model;
// The estimate's RS and 232's licence enum (Xm8State.IsAvailable's); both names stand in two imported namespaces.
using RS = Ixrerio.Data.Res.RS;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.UI.EW
{
   public partial class EstimateWriterEventHandlers
   {
      private EstimateDialogsView _dialogs;
      private EstimateWriterPresenter _presenter;
      private JalterelReportsSetup _jalterelReportsSetup;
      private EstimateWriterWPF _writerWpf;
      private LoadingDialog _dialog;
      private TooltipWrapper _internetConnectionTip;
      private InternetConnectionPopup _internetConnectionPopup;

      private void OnRequestNavigate(object sender, EstimateNavigationEventArgs e)
      {
         _writerWpf.NavigateToDestination(e.EwDestination);
      }

      /// <summary>
      /// Get the estimate private messenger
      /// </summary>
      private Messenger Messenger => EstimateMessenger.GetMessenger(_presenter.EstData);

      /// <summary>
      /// Order matters here: the presenter must be set before Messenger is used, because Messenger
      /// is resolved from the presenter's estimate data, and Initialized is called last, after
      /// every subscription and delegate is in place.
      /// </summary>
      public void InitializeAsync([NotNull] EstimateWriterWPF estimateWriter)
      {
         _writerWpf = estimateWriter; //create pointer to the main estimate writer
         _presenter = estimateWriter.WriterPresenter; //create pointer to the presenter

         // subscribe to the presenter events to handle the to change the language through code, without any action
         _presenter.ChangeLanguage += cultureItem => OnChangeLanguage(cultureItem, null);

         // The presenter drives the loading dialog through these delegates rather than events, so
         // only this handler set can show or close it.
#if false // 197's presenter has no loading-dialog delegates (nothing of it downloads the help file).
         _presenter.ShowLoadingDialog = ShowLoadingDialog;
         _presenter.CloseLoadingDialog = CloseLoadingDialog;
#endif
         // when "priceListChangerMessage" message comes in, run the PriceListChangerMessageReceived(msg) method
         Messenger.Register<PriceListChangerMessage>(this, PriceListChangerMessageReceived);



         //Subscribes to request PL from PC Estimate in Editor
         Messenger.Register<RequestPLMessage>(this, RequestPL);

         _dialogs = new EstimateDialogsView(_presenter.ProfileCode, _presenter.ProjectCode, estimateWriter._estimateWriter);

#if false // 197's presenter (and 142's ChangeStatusPresenter) take no view action provider and launch no password dialog.
         _presenter.ChangeStatusPresenterViewActionProvider = new ChangeStatusPresenterViewActionProvider(estimateWriter);

         _presenter.LaunchPasswordDialog += ShowPasswordDialog;
#endif

         //For feature 15454: In Estimate screen, system shows message informing there is no internet connection available
         Messenger.Register<InternetConnectionMessage>(this, ReceiveInternetConnectionMessage);

         _presenter.GotDataAboutFutureChanges += DisplayDataAboutFutureChanges;

         // EWD messages with no where else to go 
         EstimateChild.SubscribeRequest(_presenter.ProfileCode, _presenter.ProjectCode, OnRequestNavigate);

         // Quality-review data is recorded at startup only for estimates with a quality-review
         // assignment.
#if false // 197's presenter records no quality-review data at startup.
         if (_presenter.EstData.EstimateDoc.Info.IsQRAsgn)
         {
            _presenter.RecordQRDataOnStarting();
         }
#endif

         SetupJalterelReports();
#if false // No part holds these two (nothing creates EstimateWriterEventHandlers: this version's EstimateWriterWPF leaves its presenter's events to EstimateWriterView).
         SubscribeToABunchaPresenterEvents();

         // Wireup Tool events
         WireupToolEvents();
#endif

         _presenter.Initialized();
      }

      private void SetupJalterelReports()
      {
         string profileCode = _presenter.EstData.EstimateDoc.Info.ProfileCode;

         // The context factory runs later, so the available languages and report list are read
         // each time it is invoked rather than once here.
         _jalterelReportsSetup = new JalterelReportsSetup(
            IoCContainer.Instance.Resolve<Rpt.DataParse.JalterelReports.DataAccess.IReportsCollectionsRepo>(),
            () =>
            {
               var langs = _presenter.EstData.Xm8State.LanguageMethods.GetAvailableLanguages(true).ToArray();

               Func<Rpt.DataParse.JalterelReports.DataAccess.Dynamo.PrecompiledHandlebarsTemplate, Report> reportFactory = reportTemplate => new Report(Core.Sys.Cultures.Current, reportTemplate);
               var context = new JalterelReportsContext(_writerWpf, langs, GetReportsFromRepoAsReportViewModels, IoCContainer.Instance.Resolve<JalterelReportsService>(), _presenter.EstData, IoCContainer.Instance.Resolve<ITinyMessengerHub>());
               return context;

               // Reports are loaded for the profile code captured when setup ran, not the one
               // current when the factory is called.
               Report[] GetReportsFromRepoAsReportViewModels() => GetsReports.GetReportsFromSQLite(reportFactory, profileCode);
            }, profileCode);
      }

#if false // Their callers, the presenter's loading-dialog delegates, are not in 197's presenter; EstimateWriterWPF holds no ApplyOpacity/RemoveOpacity.
      private void ShowLoadingDialog()
      {
         // Each call replaces the stored dialog reference, so a second show before a close leaves
         // the earlier dialog without a way to be closed from here.
         _dialog = new LoadingDialog(_writerWpf);
         var model = new LoadingDialogModel(RS.DOWNLOAD_HELP_FILE);
         var presenter = new LoadingDialogPresenter(model);
         _dialog.Initialize(presenter);
         _writerWpf.ApplyOpacity();
         _dialog.Show();
      }

      private void CloseLoadingDialog()
      {
         // Closing does nothing when no dialog is open or when the dialog reports it cannot close
         // yet; in the latter case the reference and the opacity are kept so a later call can
         // finish the job.
         if (_dialog != null)
         {
            if (_dialog.CanClose)
            {
               _dialog.Close();
               // Opacity is removed only together with a successful close, pairing with
               // ApplyOpacity in ShowLoadingDialog.
               _writerWpf.RemoveOpacity();
               _dialog = null;
            }
         }

      }

#endif

      private void GetAndDisplayRoofRepairData()
      {
         // Sel codes are translated before Cat codes because TranslateSels looks up each selection
         // by the original category code; if the order were swapped, the lookup would get an
         // already translated category.
         IEnumerable<RoofRepairParams> data = RoofRepairServices
            .GetRoofRepairParams(_presenter.EDPL.PL, (Jalterel.Core.Pricelist.LaborEfficienciesType)_presenter.EDPL.ED.EstimateDoc.Prm.LaborEfficienciesTypeValue,
               _presenter.EDPL.Translator as Jalterel.Core.Pricelist.ITranslator)
            .Select(TranslateSels)
            .Select(TranslateCats);
            
         System.Windows.Controls.DataGrid grid = new System.Windows.Controls.DataGrid {Margin = new Thickness(5)}.Tee(g => {g.ColumnWidth = DataGridLength.Auto;});
         System.Windows.Controls.DataGrid dataGrid = grid.Tee(g =>
         {
            g.AutoGenerateColumns = false;
            g.Columns.Add(new DataGridTextColumn().Tee(column =>
            {
               column.Header = RS.CAT;
               column.Binding = new Binding("Cat");
            }));
            g.Columns.Add(new DataGridTextColumn().Tee(column =>
            {
               column.Header = RS.SEL;
               column.Binding = new Binding("Sel");
            }));
            g.Columns.Add(new DataGridTextColumn().Tee(column =>
            {
               column.Header = RS.ACT;
               column.Binding = new Binding("Act");
            }));
            g.Columns.Add(new DataGridTextColumn().Tee(column =>
            {
               column.Header = RS.SHINGLES_PRE_SQUARE;
               column.Binding = new Binding("Value");
            }));
         }).Tee(g => g.ItemsSource = data);
         // The window is shown modelessly and is not owned by the writer window.
         new UIWindowBase().Tee(window =>
         {
            window.Content = dataGrid;
            window.Title = RS.ROOF_SLOPE_TOTAL_VS_REPAIR;
         }).Show();
      }

      /// <summary>
      /// If the code cannot be translated, the original parameters are returned unchanged, so
      /// untranslatable rows still appear with their raw codes.
      /// </summary>
      private Ixrerio.Busi.SolveLioRoofRepair.RoofRepairParams TranslateCats(RoofRepairParams roofRepairParams)
         => _presenter
            .EstData
            .Xm8State
            .Translator
            .CatCodeToDisplay(
               roofRepairParams.Cat,
               _presenter.EstData.EstimateDoc.EmbeddedPL.NonEnglishBased)
            .Map(roofRepairParams.SetCat)
            .InCaseOfFailure(() => roofRepairParams);

      private Ixrerio.Busi.SolveLioRoofRepair.RoofRepairParams TranslateSels(RoofRepairParams roofRepairParams)
         => _presenter
            .EstData
            .Xm8State
            .Translator
            .SelCodeToDisplay(
               roofRepairParams.Cat,
               roofRepairParams.Sel,
               _presenter.EstData.EstimateDoc.EmbeddedPL.NonEnglishBased)
            .Map(roofRepairParams.SetSel)
            .InCaseOfFailure(() => roofRepairParams);

      [SuppressMessage("ReSharper", "ObjectCreationAsStatement")]
      private void HandleRoofRepairDisplayType(DisplayType displayType)
      {
         switch (displayType)
         {
            case DisplayType.ChoosePriceList:
               _writerWpf.ShowMessage(Core.Sys.Windows.MessageType.Info, RS.PL_UI_SELECT_A_PL, null, default(MessageBoxAutoId));
               break;
            case DisplayType.RepairVsReplaceData:
               GetAndDisplayRoofRepairData();
               break;
            default:
               // Any DisplayType other than None and Success throws, so adding an enum value
               // requires a matching case here.
               throw new Exception(
                  "Need to handle new enum value.");
         }
      }

      /// <summary>
      /// Captures the dispatcher of the thread that constructs this object, so instances must be
      /// created on the UI thread for the marshalling below to reach the window's thread.
      /// </summary>
      private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

      private Dispatcher Dispatcher => _dispatcher;

      private void ShowPasswordDialog(Action<bool, string> onComplete)
      {
         // The password dialog must be created on the dispatcher thread; calls from other threads
         // re-enter this method through a synchronous Invoke, so the caller waits until the dialog
         // closes.
         if (Dispatcher.CheckAccess())
         {
            PasswordDialogView view = new PasswordDialogView { OnClose = onComplete };
            view.SetOwnerControl(_writerWpf);
            view.ShowDialog();
         }
         else
         {
            Dispatcher.Invoke(() => ShowPasswordDialog(onComplete));
         }
      }


      /// <summary>
      /// Shows the request PL xfer window before the download.
      /// </summary>
      /// <param name="requestPLMessage">The request pl message.</param>
      private void RequestPL(RequestPLMessage requestPLMessage)
      {
         DataTransferConfigViewModel vm = _presenter
            .GetRequestPLXferViewModel(requestPLMessage.Address, requestPLMessage.Callback);

         DataTransferConfigView plReqView = new DataTransferConfigView();
         plReqView.Initialize(vm);
         plReqView.SetOwner(requestPLMessage.Owner);
         plReqView.ShowDialog();
      }

      private void PresenterOnOpenInventoryExportView(InventoryExportViewModel vm)
      {
         var view = new InventoryExportView();
         view.Initialize(vm);
         view.SetOwner(_writerWpf);
         view.ShowDialog();
      }

      private void ReceiveInternetConnectionMessage(InternetConnectionMessage msg)
      {
         // Runs on the dispatcher captured when this handler set was created, so the message may
         // arrive on any thread; BeginInvoke queues the work without blocking the sender.
         Dispatcher.BeginInvoke(new Action(() =>
         {
            // The popup and tooltip are built once on the first message and reused afterwards;
            // only the context and position change per message.
            if (_internetConnectionTip == null)
            {
               _internetConnectionPopup = new InternetConnectionPopup();
               _internetConnectionTip = new TooltipWrapper
               {
                  PlacementTarget = _writerWpf,
                  ShowTime = TimeSpan.FromSeconds(3),
                  Content = _internetConnectionPopup
               };
            }
            _internetConnectionPopup.SetContext(msg);
            // Anchors the tip at the bottom centre of the writer window, 20 units above its lower
            // edge; a 1000 by 700 window gives the point (500, 680).
            _internetConnectionTip.Show(PlacementMode.Top, new Point((_writerWpf.ActualWidth / 2), _writerWpf.ActualHeight - 20));
         }));
      }

      private void OnChangeLanguage(CultureItem cultureItem, Action onComplete)
      {
         // The spell checker resource may be missing; in that case the language is not switched,
         // but onComplete still runs.
         DocumentSpellChecker spellChecker = (DocumentSpellChecker)_writerWpf.Resources["SpellChecker"];
         if (spellChecker != null)
         {
            spellChecker.SpellCheckingCulture = cultureItem.CultureInfo;
         }

         SysAction.RunAction(onComplete);
      }

      private void ShowCustomDocument(IXm8State xm8State, string document, string desc)
      {
         // Nothing is shown when no state is passed in.
         if (xm8State != null)
         {
            using (FrmPreview frmPreview = new FrmPreview())
            {
               frmPreview.Init(xm8State, document, desc, false, true);
               frmPreview.ShowDialog();
            }
         }
      }

      /// <summary>
      /// EstimateWriter Message Received from Presnter via MessageBus
      /// This message is to show busy if priceList is loading
      /// </summary>
      /// <param name="msg">PriceListChanger Message using MVVM Messenger strict typing</param>

      private void PriceListChangerMessageReceived(PriceListChangerMessage msg)
      {
         // Busy is set to mirror LoadingPriceList and is ignored until a presenter has been
         // assigned.
         if (_presenter != null)
         {
            if (msg.LoadingPriceList)
            {
               _presenter.IsBusy = true;
            }
            else
            {
               _presenter.IsBusy = false;
            }
         }
      }

      public void SelectSketchToolTab()
      {
         _writerWpf.NavigateToDestination(EWDestination.Sketch);
      }

      private static void ShowOpenFileDialog(
         [NotNull] FileDialogArgs args,
         [NotNull] Action<FileDialogArgs> callback)
      {
         var dlg = new OpenFileDialog();
         dlg.Title = args.DialogTitle;
         dlg.CheckFileExists = true;
         dlg.Filter = args.Filter;
         dlg.FilterIndex = 1;
         dlg.Multiselect = false;
         var result = dlg.ShowDialog();
         // The list is cleared on every call, so a cancelled dialog hands the callback an empty
         // list rather than stale files.
         args.FileInfos.Clear();
         if (result == true)
         {
            args.FileInfos.Add(new FileInfo(dlg.FileName));
         }
         // The callback always runs, whether a file was chosen or not; callers check FileInfos to
         // tell the two apart.
         callback(args);
      }

      /// <summary>
      /// Shows RoomMappingView
      /// </summary>
      /// <param name="viewModel">viewModel for the new window</param>
      /// <param name="onWindowClose">action to run when view closes</param>
      public void OnShowRoomMapping([NotNull] RoomMappingViewModel viewModel, Action onWindowClose)
      {
         var roomMappingView = new RoomMappingView();
         roomMappingView.SetOwnerControl(_writerWpf);
         roomMappingView.Initialize(viewModel);
         roomMappingView.OnWindowClose = onWindowClose;
         roomMappingView.ShowDialog();
      }

      public void DisplayDataAboutFutureChanges(object data)
      {
         // Data that is not a string dictionary yields a null ChangeData rather than an error.
         var vm = new FutureChangesViewModel { ChangeData = data as Dictionary<string, string> };
         var view = new UIWindowBase
         {
            Title = RS.ABOUT_FUTURE_VERSIONS_OF_JALTEREL,
            CanMaximize = true,
            CanMinimize = true,
            Content = vm,
            MinWidth = 400,
            MinHeight = 200
         };
         view.SetOwnerControl(_writerWpf);

         // The estimate writer resource dictionary is merged in so the view model's content is
         // rendered using the templates defined there.
         var EWDictionary = System.Windows.Application.LoadComponent(new Uri("/Ixrerio.UI.EW;component/ResourceDictionary.xaml", UriKind.Relative)) as ResourceDictionary;
         view.Resources.MergedDictionaries.Add(EWDictionary);

         vm.OKEvent += view.Close;
         view.Show();
      }

      /// <summary>
      /// Opens an Inspection Writer
      /// Initializes the shared presenter from EstWriterPresenter
      /// </summary>
      /// <param name="presenter">Either a Poo or Forensic presenter</param>
      public void OnOpenInspectionWriter([NotNull] InspectionWriterPresenter presenter)
      {
#if false // 149 leaves InspectionWriterView out (written against another version's inspection pages).
         var inspectionView = new InspectionWriterView();
         inspectionView.SetOwner(_writerWpf);
         inspectionView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
         inspectionView.Closed += OnInspectionWriterClosed;
         // Apply Opacity when Opening a PoO or Forensic
         _writerWpf.ApplyAndRemoveOpacity(() =>
         {
            return inspectionView.ShowDialog(presenter);
         });
#endif
      }

      private void OnInspectionWriterClosed(object sender, EventArgs eventArgs)
      {
#if false // 149 leaves InspectionWriterView out; only its opener (above, #if false) hooks this.
         // Only an InspectionWriterView sender is handled; any other sender is ignored.
         if (sender is InspectionWriterView view)
         {
            // The presenter reference is read before the view is cleaned up, so it is still
            // available for cleanup after the view's resources are released.
            InspectionWriterPresenter inspector = _presenter.InspectionWriterPresenter;
            // We're only going to do the Resource Cleanup once it closes if it did it successfully
            view.Closed -= OnInspectionWriterClosed;
            view.CleanUpView();
            // We've now finished cleaning up the views - can clear up the presenter.
            if (inspector != null)
            {
               inspector.Cleanup();
               _presenter.DropReferencesToInspectionWriterPresenter();
            }
         }
#endif
      }

      private void ShowReferralView()
      {
         var referralView = new ReferralAssignmentView();
         referralView.Initialize(_presenter.CreateReferralPresenter());
         referralView.SetOwnerControl(_writerWpf);
         referralView.Show();
      }

      private static void OpenScenarioSl(ScenarioSLPresenter pres)
      {
         ScenarioSLView view = new ScenarioSLView();
         view.Initialize(pres);
         view.ShowDialog();
      }

      private void UpdateToolbarAfterEstimateStatusChanged()
      {
         if (_presenter != null)
         {
            _presenter.SketchPresenter.EstimateStatusChanged();

#if false // 197's presenter holds no filter commands (FilterCommand/FilterToggleOn/OffCommand) and 232 no Filter licence.
            // The filter commands are only updated for quality-review estimates with the filter
            // feature available; each command is enabled only when the estimate is not read-only
            // and is skipped if null.
            if (_presenter.EstData.EstimateDoc.Info.IsQRAsgn)
            {
               if (_presenter.EstData.Xm8State.IsAvailable(AvailableEnum.Filter))
               {
                  if (_presenter.FilterCommand != null)
                  {
                     _presenter.FilterCommand.IsEnabled = !_presenter.EDPL.ED.IsReadOnlyStatus();
                  }
                  if (_presenter.FilterToggleOnCommand != null)
                  {
                     _presenter.FilterToggleOnCommand.IsEnabled = !_presenter.EDPL.ED.IsReadOnlyStatus();
                  }
                  if (_presenter.FilterToggleOffCommand != null)
                  {
                     _presenter.FilterToggleOffCommand.IsEnabled = !_presenter.EDPL.ED.IsReadOnlyStatus();
                  }
               }
            }
#endif
         }
      }

      private void OpenCovLimits(CoverageLimitsPresenter pres)
      {
         CoverageLimitsView view = new CoverageLimitsView();
         view.Initialize(pres);
         view.SetOwnerControl(_writerWpf);
         view.ShowDialog();
      }

      /// <summary>
      /// Opens the Progress FormView (Often for when the App is performing slow actions synchronously).
      /// </summary>
      /// <param name="presenter">The Progress window presenter.</param>
      private void ShowProgressFormView(ProgressFormPresenter presenter)
      {
         ProgressFormView progressForm = new ProgressFormView();
         progressForm.Initialize(presenter);
         progressForm.SetOwnerControl(_writerWpf);
         // The progress form is shown without a title bar and modelessly, so the caller keeps
         // running while it is visible.
         progressForm.WindowStyle = WindowStyle.None;
         progressForm.Show();
      }

      private void ClearFocus()
      {
         // A synchronous Invoke returns focus to the writer window from any calling thread.
         Dispatcher.Invoke(_writerWpf.Focus);
      }

      private void OnShowMaxLimits(MaximumLimitsViewModel vm)
      {
         var view = new MaximumLimitsView();
         view.Initialize(vm);
         view.SetOwnerControl(_writerWpf);
         view.ShowDialog();
      }

      private void OnShowGrandTotalAdjustments(GrandTotalAdjustmentViewModel vm)
      {
#if false // 100 leaves GrandTotalAdjustmentView out (its presenter is Core.Sys.Windows'; Core.UI's windows take Core.Sys's).
         var view  = new GrandTotalAdjustmentView();
         view.Initialize(vm);
         view.SetOwnerControl(_writerWpf);
         // The navigation handler is attached only for the lifetime of the modal dialog and
         // detached once ShowDialog returns, so the view does not keep a reference to the
         // presenter afterwards.
         view.NavigateRequested += _presenter.OnNavigateToViewCommand;
         view.ShowDialog();
         view.NavigateRequested -= _presenter.OnNavigateToViewCommand;
#endif
      }

      private void ShowPrint(EstData estData, string reportName)
      {
         // The report is generated as PDF, using the calling thread's UI culture name.
         PrintLibUI.GenerateReport(estData, reportName, null, true, false, Core.Rpt.Data.PrintFormat.PDF, _writerWpf, null, false, Thread.CurrentThread.CurrentUICulture.ToString(), null);
      }


      private static void OnMicrosoftProjectCommunicate([NotNull] EstData estData)
      {
         DialogResult dr;
         using (ProjectViewForm form = new ProjectViewForm())
         {
            form.Initialize(estData, false);
            dr = form.ShowDialog();
         }

         // The project transfer form opens only after the project view form is accepted with OK.
         if (dr == DialogResult.OK)
         {
            using (MSProjectForm f = new MSProjectForm())
            {
               f.Initialize(estData);
               f.ShowDialog();
            }
         }
      }

      private static void OnQuickBooksCommunicate([NotNull] EstData estData, bool dontShowWarning)
      {
         using (QBExportForm form = new QBExportForm())
         {
            form.Initialize(estData);
            form.DontShowMapWarningAgain = dontShowWarning;
            form.ShowDialog();
         }
      }

      private void OnShowExportXml(ExportXmlPresenter presenter)
      {
         var view = new ExportXmlView();
         view.Initialize(presenter);
         view.SetOwnerControl(_writerWpf);
         view.ShowDialog();
      }
   }
}
