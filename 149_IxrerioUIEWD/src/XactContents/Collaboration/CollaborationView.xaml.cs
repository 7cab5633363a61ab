/*
 * Runs a collaboration window that takes its orders from a view model through a messenger. During
 * initialization it registers handlers under the view model's token that show a preview, report
 * the grid selection, connect to XactNet, show info messages, focus the note editor and handle
 * closing. The close message removes those registrations and cleans up the editors' context menus.
 * Key presses in the grid first go to the view model for commands, and the grid's defaults are
 * used only when it supplies none. On load, focus goes to the first visible email field if the
 * email section is expanded, and otherwise to the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Core.Busi.VelmeRo;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.VelmeRo.Model;
using Core.MP.XactNet.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Core.UI.Extended;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.DataTransfer;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
  public partial class CollaborationView : CollaborationViewWrapper
  {
    public CollaborationView()
    {
      InitializeComponent();
      // With manual sizing the window keeps its set size and does not grow with its content.
      SizeToContent = SizeToContent.Manual;
    }

    protected override void OnInitialized(EventArgs e)
    {
      _removeItems.Header = RS.REMOVE_ITEMS_FROM_LIST_OPTION;
      base.OnInitialized(e);
    }

    protected override void OnInitialize(
      CollaborationViewModel viewModel)
    {
      // A null view model leaves the window without base initialization, messenger handlers or
      // editor setup.
      if (viewModel == null)
        return;

      base.OnInitialize(viewModel);

      if (DataContext != null)
      {
        // The messenger and token are read by property name, so the data context must expose
        // properties named Messenger and MessengerToken. CloseWindow reads the same pair, so each
        // Unregister matches a Register made here.
        var messenger = DataContext.GetProperty<Messenger>("Messenger");
        string token = DataContext.GetProperty<string>("MessengerToken");

        messenger.Register<CollaborationViewModel.ShowPreviewMessage>(this, token, ShowPreview);
        messenger.Register<CollaborationViewModel.GetSelectedItemsMessage>(this, token, GetSelectedItems);
        messenger.Register<CollaborationViewModel.ConnectToXactNetMessage>(this, token, ConnectToXactNet);
        messenger.Register<CollaborationViewModel.ShowMessageMessage>(this, token, ShowMessage);
        messenger.Register<CollaborationViewModel.FocusNoteMessage>(this, token, FocusNote);
        messenger.Register<CollaborationViewModel.CloseWindowMessage>(this, token, CloseWindow);
        
        // The keyboard provider is installed only when a data context exists, because it forwards
        // every key lookup to that context.
        if (_grid != null)
          _grid.KeyboardCommandProvider =
            new ItemGridKeyboardCommandProvider(_grid, DataContext);
      }

      _editor.Initialize(viewModel.RtfEditorViewModel);
      _noteEditor.Initialize(viewModel.NoteEditorViewModel);
    }

    private void CloseWindow(CollaborationViewModel.CloseWindowMessage message)
    {
      // Each handler is unregistered with the same token that was used to register it. The
      // editors' context menus are cleaned up even when there is no data context.
      if (DataContext != null)
      {
        var messenger = DataContext.GetProperty<Messenger>("Messenger");
        string token = DataContext.GetProperty<string>("MessengerToken");

        messenger.Unregister<CollaborationViewModel.ShowPreviewMessage>(this, token, ShowPreview);
        messenger.Unregister<CollaborationViewModel.GetSelectedItemsMessage>(this, token, GetSelectedItems);
        messenger.Unregister<CollaborationViewModel.ConnectToXactNetMessage>(this, token, ConnectToXactNet);
        messenger.Unregister<CollaborationViewModel.ShowMessageMessage>(this, token, ShowMessage);
        messenger.Unregister<CollaborationViewModel.FocusNoteMessage>(this, token, FocusNote);
        messenger.Unregister<CollaborationViewModel.CloseWindowMessage>(this, token, CloseWindow);
      }
      _editor.CleanupContextMenu();
      _noteEditor.CleanupContextMenu();
    }

    private void ShowPreview(CollaborationViewModel.ShowPreviewMessage message)
    {
      if (message == null)
        return;

      var previewView = new CollaborationPreviewView();

      previewView.SetOwner<CollaborationViewModel, Ixrerio.MP.EWD.Model.XactContents.Collaboration.ICollaborationModel>(this);

      // The preview dialog is modal and owned by this window, and it is shown with the view model
      // carried by the message.
      previewView.ShowDialog(message.ViewModel);
    }

    private void GetSelectedItems(CollaborationViewModel.GetSelectedItemsMessage message)
    {
      if (message == null)
        return;

      // A null SelectedItems is treated as an empty collection, so the callback always receives a
      // collection. Every selected item must be a CollaborationItemViewModel, or Cast throws.
      var selectedItemsArray = ((_grid.SelectedItems != null) ? _grid.SelectedItems : new ObservableCollection<object>())
        .ToArray()
        .Cast<CollaborationItemViewModel>()
        .ToArray();

      // The callback gets a new collection, so later changes to the grid selection do not alter
      // it.
      var result = new ObservableCollection<CollaborationItemViewModel>(selectedItemsArray);
      
      message.Callback(result);
    }

    private void ConnectToXactNet(CollaborationViewModel.ConnectToXactNetMessage message)
    {
      // The result stays false when the message carries no Xm8 state, and the callback still fires
      // with false. A null message gets no callback at all.
      var result = false;

      if (message != null)
      {
        var xm8State = message.Xm8State;
        if (xm8State != null)
        {
          // The connection skips the license, registration and inventory steps, uses normal upload
          // and download, sets the outbox and user requests to All with no smart object type, and
          // connects as a WPF client with both trailing flags false.
          var connectParams = new ConnectParams(
            new ConnectionParams(
              new ProtocolParams(
                LicenseStyleEnum.Skip,
                RegisterStyleEnum.Skip,
                InventoryStyleEnum.Skip,
                UploadDownloadStyleEnum.Normal),
              OutboxFlagEnum.All,
              RequestForUsersEnum.All,
              Core.Interface.ITables.SmartObjectTypeEnum.None,
              ""),
            ClientStyleEnum.Wpf,
            false,
            false);
          result = XactNetConnect.DoConnect(this, xm8State, connectParams, new XnetConnectResults());
        }

        if (message.OnAfterConnect != null)
          message.OnAfterConnect(result);
      }
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // The insured email field takes priority over the adjuster field, and the grid gets focus
      // when the section is collapsed or neither field is visible.
      if (_emailExpander.IsExpanded)
      {
        if (_insuredEmailField.Visibility == Visibility.Visible)
        {
          _insuredEmailField.Focus();
          return;
        }

        if (_adjusterEmailField.Visibility == Visibility.Visible)
        {
          _adjusterEmailField.Focus();
          return;
        }
      }
      _grid.Focus();
    }

    private void FocusNote(CollaborationViewModel.FocusNoteMessage message)
    {
      _noteEditor.SetTextFocus();
    }

    private void OnGridContextMenuOpened(
      object sender, RoutedEventArgs e)
    {
      var row = _gridContextMenu.GetClickedElement<GridViewRow>();
      if (row == null)
        return;

      // Right-clicking a row outside the current selection replaces the selection with that row.
      // Right-clicking a row that is already selected keeps the existing multi-row selection.
      if (!row.IsSelected)
        _grid.SelectedItems.Clear();

      row.IsSelected = true;
    }

    private void ShowMessage(CollaborationViewModel.ShowMessageMessage message)
    {
      if (message == null)
        return;
      
      MessageBoxNew.Info(this, message.Message);
    }

    private void OnTooltipUnloaded(object sender, RoutedEventArgs e)
    {
      // Only a sender that is an RtfEditorControl has its context menu cleaned up.
      var tooltip = sender as RtfEditorControl;
      if (tooltip != null)
        tooltip.CleanupContextMenu();
    }

    public class ItemGridKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
      [NotNull]
      private readonly object _dataContext;

      public ItemGridKeyboardCommandProvider([NotNull] GridViewDataControl grid, [NotNull] object dataContext)
        : base(grid)
      {
        _dataContext = dataContext;
      }

      /// <summary>
      /// The view model's ProvideCommandForKeyCommand is executed with the key and a handler that
      /// copies the commands it supplies. Only a handler call made before Execute returns is seen
      /// here. If the handler is not called, or it supplies null or nothing, the grid's default
      /// commands for the key are used. For example, if the view model supplies one command for
      /// Delete, only that command is returned and the grid's default Delete handling is skipped.
      /// </summary>
      public override IEnumerable<System.Windows.Input.ICommand> ProvideCommandsForKey(System.Windows.Input.Key key)
      {
        List<System.Windows.Input.ICommand> commands = null;

        _dataContext
          .GetProperty<System.Windows.Input.ICommand>("ProvideCommandForKeyCommand")
          .Execute(new ProvideCommandForKeyCommandArg
                     {
                       Key = key,
                       CommandsHandler =
                         providedCommands =>
                           {
                             commands =
                               providedCommands != null ?
                               new List<System.Windows.Input.ICommand>(providedCommands) :
                               new List<System.Windows.Input.ICommand>();
                           }
                     });

        if (commands != null && commands.Count > 0)
          return commands;

        return base.ProvideCommandsForKey(key);
      }
    }
  }
}
