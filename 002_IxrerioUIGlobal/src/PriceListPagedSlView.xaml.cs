/*
 * Code-behind for a paged price list grid that relays grid events to a price list view model and
 * shows the dialogs the view model asks for. The constructor wires the delete key, adds a
 * read-only duplicability column and watches the data context. Each time a view model of the
 * expected type arrives, the view subscribes to its events, relays the grid's payload and
 * file-drop callbacks to its commands, and binds payload, file and drop-possible state to it.
 * Cleanup reverses these subscriptions for the view model held at that moment and cleans up the
 * grid.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using Core.MP.ViewModel;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Binding = System.Windows.Data.Binding;

namespace Ixrerio.UI.Global {
  public partial class PriceListPagedSlView {
        /// <summary>
        /// PriceListPaggedSlVIewModel
        /// </summary>
        private PriceListPagedSlViewModel _priceListPagedSlViewModel;
        /// <summary>
        /// Column for duplicate binding
        /// </summary>
        private GridViewDataColumn _dupCol;
        /// <summary>
        /// Constructor
        /// </summary>
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++
        public PriceListPagedSlView () {
            InitializeComponent();              
            _priceListPagedSmartlist.DeleteKeyPressedEvent += OnRowDelete;
            //call any time the datacontext changes
            DataContextChanged += OnDataContextChanged;
            //setting the underlying pagedsmartlist of all paged smartlist controls to here
            PagedSmartList = _priceListPagedSmartlist;
            //insert Can Duplicate before Delete column(second last)
            _dupCol = new GridViewDataColumn {
                UniqueName = "_isDuplicable",
                Header = "Can Duplicate"
            };
            // Each row item supplies CanDuplicate, and with IsReadOnly and no edit triggers the
            // grid never enters edit mode for this column.
            _dupCol.DataMemberBinding = new Binding("CanDuplicate");
            _dupCol.IsReadOnly = true;
            _dupCol.EditTriggers = GridViewEditTriggers.None;
            // Count - 2 puts the column in front of the last two columns; with 6 columns it goes
            // to index 4, so the former last two move to 5 and 6.
            _priceListPagedSmartlist.Columns.Insert(_priceListPagedSmartlist.Columns.Count - 2, _dupCol);
        }
        /// <summary>
        /// Callback from smartlist control, passes arguments for SetPayload
        /// command
        /// </summary>
        //+++++++++++++++++++++++++++++++++++++++++++++++++++++
        private void OnSetPayloadEventMethod(object sender, SetPayloadEventArgs e) 
        {
            // The null check drops callbacks that arrive before a matching view model is set, or
            // after the data context has changed to another type.
            if (_priceListPagedSlViewModel != null)
                _priceListPagedSlViewModel.SetPayloadCommand.Execute(e);
        }
        /// <summary>
        /// Callback from smartlist control, passes arguments for
        /// DoDropFiles command
        /// </summary>
        //+++++++++++++++++++++++++++++++++++++++++++++++++++++
        private void OnDoDropFilesEventMethod(object sender, DoDropFilesEventArgs e)
        {
        if (_priceListPagedSlViewModel != null)
            _priceListPagedSlViewModel.DoDropFilesCommand.Execute(e);
        }
        /// <summary>
        /// Callback from smartlist control, passes arguments for
        /// IfDropIsPossible command
        /// </summary>
        //+++++++++++++++++++++++++++++++++++++++++++++++++++++
        private void OnIfDropIsPossibleEventMethod(object sender, IfDropIsPossibleEventArgs e)
        {
        if (_priceListPagedSlViewModel != null)
            _priceListPagedSlViewModel.IfDropIsPossibleCommand.Execute(e);
        }
      /// <summary>
      /// Invoked when data context changes
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
          // A data context of any other type leaves the field null, which turns the forwarding
          // callbacks into no-ops.
          _priceListPagedSlViewModel = e.NewValue as PriceListPagedSlViewModel;
          if (_priceListPagedSlViewModel != null)
          {
            _priceListPagedSlViewModel.MakeDuplicateView += OpenDuplicateView;

            _priceListPagedSlViewModel.YesNoQuestion += OnYesNoQuestion;
            _priceListPagedSlViewModel.Warning += OnShowWarning;
            // Visibility is assigned once when the view model arrives, not bound, so later changes
            // to CanDuplicateBool are not reflected.
            _dupCol.IsVisible = _priceListPagedSlViewModel.CanDuplicateBool;
            _priceListPagedSlViewModel.OpenProtectionDialog += OnOpenProtectionWindow;

            // The view model gets a callback rather than a window object, so it can ask for the
            // owning Win32 window when it needs one; Cleanup sets it back to null.
            _priceListPagedSlViewModel.GetIWin32Window = OnGetWin32Window;
            //responsibility for inherited functions
            _priceListPagedSmartlist.SetPayload += OnSetPayloadEventMethod;
            _priceListPagedSmartlist.DoDropFiles += OnDoDropFilesEventMethod;
            _priceListPagedSmartlist.IfDropIsPossible += OnIfDropIsPossibleEventMethod;
            //setting whether dropping is possible
            _priceListPagedSmartlist.SetBinding(PagedSmartList.PayloadProperty, new Binding("Payload") { Mode = BindingMode.TwoWay, Source = _priceListPagedSlViewModel });
            // Payload and DataFiles are two-way, so values the grid writes flow back into the view
            // model.
            _priceListPagedSmartlist.SetBinding(PagedSmartList.DataFilesProperty, new Binding("DataFiles") { Mode = BindingMode.TwoWay, Source = _priceListPagedSlViewModel });
            _priceListPagedSmartlist.SetBinding(PagedSmartList.IsDroppingPossibleProperty, new Binding("IsDropPossible") { Source = _priceListPagedSlViewModel });
          }

        }
      public void OnRowDelete(object sender, GridViewDeletingEventArgs e)
      {
        // Pressing the Delete key calls the view model's OnDelete; the grid's deleting arguments
        // are not passed on.
        _priceListPagedSlViewModel.OnDelete();
      }
      /// <summary>
      /// Cleanup when view is to be closed
      /// </summary>
      public void Cleanup () {
        // Only the view model held at cleanup time is unsubscribed; the grid cleanup and the
        // removal of the constructor's handlers below run whatever the data context is.
        if (_priceListPagedSlViewModel != null) {
          _priceListPagedSlViewModel.MakeDuplicateView -= OpenDuplicateView;
          _priceListPagedSlViewModel.YesNoQuestion -= OnYesNoQuestion;
          _priceListPagedSlViewModel.Warning -= OnShowWarning;
          _priceListPagedSlViewModel.OpenProtectionDialog -= OnOpenProtectionWindow;
          _priceListPagedSlViewModel.GetIWin32Window = null;

          _priceListPagedSmartlist.SetPayload -= OnSetPayloadEventMethod;
          _priceListPagedSmartlist.DoDropFiles -= OnDoDropFilesEventMethod;
          _priceListPagedSmartlist.IfDropIsPossible -= OnIfDropIsPossibleEventMethod;
        }
        _priceListPagedSmartlist.CleanUp ();
        DataContextChanged -= OnDataContextChanged;
        _priceListPagedSmartlist.DeleteKeyPressedEvent -= OnRowDelete;
      }



        /// <summary>
        /// Event from VM
        /// </summary>
        /// <param name="message"></param>
        /// <param name="onquestionanswered"></param>
        //+++++++++++++++++++++++++++++++++++++++++++++++++++++
        private void OnYesNoQuestion ([NotNull] string message, [NotNull]Action<bool> onquestionanswered) {
          // Passes the view model's question and its answer callback unchanged to the base class
          // prompt; OnShowWarning below does the same for warnings.
          AskYesNoQuestion (message, onquestionanswered);
        }
        private void OnShowWarning ([NotNull] string warning, [NotNull] Action finishedAction) {
          SendWarning (warning, finishedAction);
        }

    /// <summary>
    /// Method to process OpenDuplicate event and load PL
    /// duplication dlg.
    /// </summary>
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OpenDuplicateView ([NotNull] DuplicatePLDlgPresenter duplicatePlDlgPresenter) {
      DuplicatePLDlgView view = new DuplicatePLDlgView ();
      view.SetOwner (this);
      view.Initialize(duplicatePlDlgPresenter);
      // The dialog is created, given an owner and initialized before this check, so when
      // ProtectDelete is set only the warning appears and the dialog is never shown.
      if (duplicatePlDlgPresenter.ExistingPL.PLDoc.PLInfo.ProtectDelete) { // checking if the protect delete option is set
        SendWarning (RS.PL_UI_EXT_BLOCK_DUPLICATE);
        return;
      }
      view.ShowDialog ();
    }
        /// <summary>
        /// Activate protection
        /// </summary>
        /// <param name="plCode">Passes the PLCode to be protected</param>
        //+++++++++++++++++++++++++++++++++++++++++++++++++++++
        private void OnOpenProtectionWindow ([CanBeNull]string plCode, [CanBeNull]PL_Data2 plData) {
          if (plData==null) {
            return;
          }
          // The view model is read again from DataContext instead of the cached field; if it is
          // not a price list view model, no dialog opens.
          var m_PlListViewModel = DataContext as PriceListPagedSlViewModel;
          if (m_PlListViewModel==null) {
            return;
          }
          // The using block disposes the dialog after the price list has been closed below.
          using (Protection dlg = new Protection()) {
            dlg.Initialize(plData,plData.PL.PLDoc.PLInfo.FendanexPricing);
            // Only OK saves the price list and refreshes the paged data with reason DataChanged;
            // any other result skips both.
            if (dlg.ShowDialog () == DialogResult.OK) {
              m_PlListViewModel.SavePL(plData);
              m_PlListViewModel.PricelistDataHandler.Refresh (Core.Busi.RefreshPagedDataEventArgs.RefreshReason.DataChanged);
            }

            // The price list is closed whatever the dialog returned; whatever ClosePL writes to
            // the ref string is not used.
            var sPlcode = "";
            plData.ClosePL (ref sPlcode);                    
          }

        }

        /// <summary>
        /// Given to the view model as GetIWin32Window; returns this view's Win32Window.
        /// </summary>
        [NotNull]private object OnGetWin32Window ( ) {
          return Win32Window;
        }
    }



}
