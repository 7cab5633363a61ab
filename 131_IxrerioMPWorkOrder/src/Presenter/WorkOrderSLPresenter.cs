/*
 * Runs a work-order list dialog. It wraps the model in a smart-list presenter and routes that
 * list's add, edit, cancel and insert-key actions to handlers here. It also relays the model's
 * warnings, errors, busy changes, print requests and duplicate requests to delegates set by the
 * view. Adding and duplicating first open a name dialog through WorkOrderNameAction; adding and
 * editing then open a work-order shell through ShowWorkOrder, and the list is repopulated when
 * that shell closes with a true Result. Both events are invoked without a null check, so each
 * needs a subscriber before those paths run, and CleanUP detaches the model handlers added in the
 * constructor.
 */
using System;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.WorkOrderDoc;
using Core.MP.Presenter;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Core.Data;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.WorkOrder.Presenter
{
   public class WorkOrderSLPresenter : PresenterDialog<WorkOrderSLModel>
   {
      #region Events

      /// <summary>
      /// Delegates assigned by the view; the model's messages and print requests are passed on to
      /// them through SysAction.RunAction.
      /// </summary>
      public Action<string> ShowWarningMessage;
      public Action<string> ShowErrorMessage;
      public Action<ParseTemplate, string> PrintTemplate;

      private Action<WorkOrderNameAddPresenter> _actionWorkOrderName;
      /// <summary>
      /// Lock-free accessor: it combines the handler with the current delegate and stores the
      /// result with CompareExchange only if the field still holds the value it read. If another
      /// thread changed the field meanwhile, the loop retries with the new value, so concurrent
      /// subscribers are not lost.
      /// </summary>
      public event Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter> WorkOrderNameAction
      {
         add
         {
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter> prev;
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter> current = _actionWorkOrderName;
            do
            {
               prev = current;
               Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter> comp =
                     (Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter>)Delegate.Combine(prev, value);
               current = System.Threading.Interlocked.CompareExchange(ref _actionWorkOrderName, comp, prev);
            }
            while (current != prev);
         }
         // Same retry loop as add, using Delegate.Remove to build the replacement.
         remove
         {
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter> prev;
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter> current = _actionWorkOrderName;
            do
            {
               prev = current;
               Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter> comp =
                     (Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderNameAddPresenter>)Delegate.Remove(prev, value);
               current = System.Threading.Interlocked.CompareExchange(ref _actionWorkOrderName, comp, prev);
            }
            while (current != prev);
         }
      }

      private Action<WorkOrderShellPresenter> _actionShowWorkOrder;
      /// <summary>
      /// Same compare-and-swap accessor pattern as WorkOrderNameAction, applied to the
      /// shell-display delegate.
      /// </summary>
      public event Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter> ShowWorkOrder
      {
         add
         {
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter> prev;
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter> current = _actionShowWorkOrder;
            do
            {
               prev = current;
               Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter> comp =
                     (Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter>)Delegate.Combine(prev, value);
               current = System.Threading.Interlocked.CompareExchange(ref _actionShowWorkOrder, comp, prev);
            }
            while (current != prev);
         }
         remove
         {
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter> prev;
            Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter> current = _actionShowWorkOrder;
            do
            {
               prev = current;
               Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter> comp =
                     (Action<Ixrerio.MP.WorkOrder.Presenter.WorkOrderShellPresenter>)Delegate.Remove(prev, value);
               current = System.Threading.Interlocked.CompareExchange(ref _actionShowWorkOrder, comp, prev);
            }
            while (current != prev);
         }
      }
      #endregion // Events

      #region Constructor

      public WorkOrderSLPresenter(WorkOrderSLModel model)
         : base(model)
      {
         // Must be created before HookupSmartlistEvents, which subscribes to this object's events.
         SlPresenter = new SmartListPresenter(_model, false);
         HookupSmartlistEvents();
		 
		 // These five subscriptions are removed in CleanUP; keep the two lists matched when adding
		 // model events.
		 model.ShowWarningMessage += OnShowWarningMessage;
         model.ShowErrorMessage += OnShowErrorMessage;
          model.IsBusyChanged += OnIsBusyChanged;
          model.ShowDuplicateName += OnShowDuplicate;
          model.PrintTemplate += OnPrintTemplate;
      }

      #endregion

      #region Model Hookup
      public override void Initialized()
      {

      }

      #endregion

      #region View Ready

      /// <summary>
      /// Called when the parent view states they are ready to use this presenter.
      /// </summary>
      public void ViewReady()
      {
         // If we are empty, add a new one...
         if (_model.ListData.Count <= 0)
            AddButtonClicked(null, null);
      }

      #endregion

      #region Smartlist Hookup
      private void HookupSmartlistEvents()
      {
         // The Add button and the Insert key both lead to the same new-work-order flow.
         SlPresenter.AddButtonClick += new EventHandler(AddButtonClicked);
         SlPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(EditButtonClicked);
         SlPresenter.CancelButtonClick += new EventHandler(CloseButtonClicked);
         SlPresenter.InsertKeyEvent += new EventHandler(AddButtonClicked);
      }
      #endregion

        private void OnPrintTemplate(ParseTemplate pt, string culture)
        {
            SysAction.RunAction(PrintTemplate, pt, culture);
        }

      #region Message Handling

      private void OnShowWarningMessage(string message)
      {
         SysAction.RunAction(ShowWarningMessage, message);
      }

      private void OnShowErrorMessage(string message)
      {
         SysAction.RunAction(ShowErrorMessage, message);
      }

      #endregion

      #region Busy Handling
      private void OnIsBusyChanged()
      {
         // The model already holds the new value; this only raises the property-change
         // notification for the view.
         OnChange(() => IsBusy);
      }
      #endregion

      /// <summary>
      /// Gets the smart list presenter that is within this presenter.
      /// </summary>
      public SmartListPresenter SlPresenter { get; set; }

        public IXm8State Xm8State
        {
            // Read through the connected model on every access rather than cached here.
            get { return this._model.ConnectedEDPL.ED.Xm8State; }
        }

      public bool IsBusy
      {
         get
         {
            return _model.IsBusy;
         }
         set
         {
            // The setter writes through to the model and then raises the notification itself.
            _model.IsBusy = value;
            OnChange(() => IsBusy);
         }
      }

      #region Duplicate Name
      private void OnShowDuplicate(string toDuplicate, Action<string, string, string> onSuccess)
      {
         ProjWorkOrderDoc toDuplicateDoc;
         // An unknown source name ends the request silently: no dialog opens and onSuccess is
         // never called.
         if (!_model.ConnectedEDPL.ED.ProjWorkOrders.Get(toDuplicate, out toDuplicateDoc))
            return;

         ShowNameAddView((returnedModel) =>
            {
               // A null DialogResult, meaning the dialog closed without a choice, is treated the
               // same as Cancel.
               if (returnedModel.DialogResult == null || !returnedModel.DialogResult.Value)
                  return;

               ProjWorkOrderDoc newDoc = new ProjWorkOrderDoc();
               // The copy takes every field of the source document, and only the name is replaced
               // afterwards.
               newDoc.Assign(toDuplicateDoc);
               string newName = returnedModel.WorkOrderText;
               newDoc.Name = newName;

               var woDoc = new WorkOrderProjDoc();
               // The stored work-order blob carries its own name, so it is loaded, renamed and
               // saved back. If the load or save fails, the copy keeps the source blob with the
               // old inner name.
               if (woDoc.Load(newDoc.WorkOrder, true))
               {
                  byte[] blob;
                  woDoc.WorkOrderInfo.Name = newName;
                  if (woDoc.Save(out blob, true))
                     newDoc.WorkOrder = blob;
               }
               // The copy is added whether or not the blob rename succeeded.
               _model.ConnectedEDPL.ED.ProjWorkOrders.Add(newDoc);

               var exchange = _model.ConnectedEDPL.ED.UIExchange;
               // Without a UI exchange the copy stays in the list but is not saved, and onSuccess
               // is not called.
               if (null == exchange)
                  return;

               exchange.EDCommSetChanged();
               // onSuccess runs only after the asynchronous save completes; it receives the new
               // name plus the company and contact copied from the source.
               exchange.EDCommSaveEstimateAsync(() =>
                {
                   SysAction.RunAction(onSuccess, newName, newDoc.Company, newDoc.Contact);
                });
            });
      }
      #endregion

      public void CleanUP()
      {
         // Guarding on null lets CleanUP run even when no model is attached.
         if(null == _model)
            return;

         _model.ShowWarningMessage -= OnShowWarningMessage;
         _model.ShowErrorMessage -= OnShowErrorMessage;
          _model.IsBusyChanged -= OnIsBusyChanged;
          _model.ShowDuplicateName -= OnShowDuplicate;
          _model.PrintTemplate -= OnPrintTemplate;
      }

      #region Smartlist Methods
      private void AddButtonClicked(object sender, EventArgs e)
      {
         ShowNameAddView((returnedModel) =>
         {
            // Cancelled
            if (returnedModel.DialogResult == null || !returnedModel.DialogResult.Value)
               return;

            // A new work order starts with the margin, markup, margin-or-markup flag and category
            // addons taken from the connected Prm.
            WorkOrderData woData = new WorkOrderData(_model.ConnectedEDPL);
            // Grab the margin settings from PRM
            var prm = _model.ConnectedEDPL.ED.Prm;
            woData.WorkOrderInfo.SetupInfo.Addon1 = prm.Margin;
            woData.WorkOrderInfo.SetupInfo.Addon2 = prm.Markup;
            woData.WorkOrderInfo.SetupInfo.IsMargin = prm.IsMargin;
            woData.WorkOrderInfo.SetupInfo.CategoryAddons.Assign(prm.CategoryAddons);

            woData.WorkOrderInfo.Name = returnedModel.WorkOrderText;
            WorkOrderShellModel woModel = new WorkOrderShellModel(woData);
            WorkOrderShellPresenter page = new WorkOrderShellPresenter(woModel);
            // The list reloads only when the shell reports a true Result, so a cancelled shell
            // leaves the rows as they were.
            page.WindowClosedEvent += (workOrderReturnedModel) =>
            {
               if (workOrderReturnedModel.Result)
                  _model.PopulateData();
            };
            // Called directly, so a ShowWorkOrder subscriber must exist at this point.
            _actionShowWorkOrder(page);
         });
      }

      /// <summary>
      /// Expects at least one selected row and uses only the first one's Name to look up the
      /// document.
      /// </summary>
      private void EditButtonClicked(object sender, EventArgs e)
      {
         // Grab the WO item
         string name = ((WorkOrderSLRow)_model.GetSelectedRows()[0]).Name;
         ProjWorkOrderDoc doc;
         _model.ConnectedEDPL.ED.ProjWorkOrders.Get(name, out doc);

         WorkOrderProjDoc woDoc = new WorkOrderProjDoc();
         // If the stored blob does not load, a warning naming the work order is sent and no shell
         // opens.
         if (woDoc.Load(doc.WorkOrder, true))
         {
            WorkOrderData woData = new WorkOrderData(_model.ConnectedEDPL, woDoc);
            // The list row's name overrides whatever name the loaded blob holds.
            woData.WorkOrderInfo.Name = name;

            WorkOrderShellModel woModel = new WorkOrderShellModel(woData);
            WorkOrderShellPresenter page = new WorkOrderShellPresenter(woModel);
            page.WindowClosedEvent += (workOrderReturnedModel) =>
            {
               if (workOrderReturnedModel.Result)
                  _model.PopulateData();
            };
            _actionShowWorkOrder(page);
         }
         else
            SendWarning(RS.WO_UI_NOT_FOUND(name));
      }

      private void CloseButtonClicked(object sender, EventArgs e)
      {
         CloseWindow();
      }
      #endregion

      #region Private Methods
      /// <summary>
      /// The caller's callback is attached to the dialog's closed event before the dialog reaches
      /// the view. The callback then receives the name model with its DialogResult and
      /// WorkOrderText.
      /// </summary>
      private void ShowNameAddView(Core.Sys.Presenter<WorkOrderNameAddModel>.ClosedAction onClose)
      {
         WorkOrderNameAddModel nameModel = new WorkOrderNameAddModel(_model.ConnectedEDPL.ED.ProjWorkOrders);
         WorkOrderNameAddPresenter namePage = new WorkOrderNameAddPresenter(nameModel);
         namePage.WindowClosedEvent += onClose;

         _actionWorkOrderName(namePage);
      }
      #endregion
   }

   /// <summary>
   /// Implementers call onComplete once saving has finished; the parameter is marked NotNull.
   /// </summary>
   public interface IWorkOrderPresenter
   {
      void Save([NotNull] Action onComplete);
   }
}
