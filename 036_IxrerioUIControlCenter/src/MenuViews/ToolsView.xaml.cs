/*
 * Hosts the tools menu for a ToolsPresenter held in DataContext. The DataContext-changed handler
 * detaches from the old presenter and attaches snackbar, message, smart-list and activity-calendar
 * handlers, plus a config-setup callback, to the new one. Token-list clicks, template import,
 * template grid selection, the Delete key and profile checkboxes are passed on to the presenter's
 * commands and methods. The data-transfer config view is built only when the presenter asks for
 * it, and dropped when its close command runs.
 */
using Core.Analytics.Windows;
using Core.MP.Files;
using Core.Sys.Data;
using Core.Sys.Logging.Helpers;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Diagnostics;
using Core.UI.KeyboardHandling;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.Low;
using Ixrerio.UI.Global;
using Ixrerio.UI.Proj;
using Ixrerio.UI.DataTransfer;

namespace Ixrerio.UI.ControlCenter.MenuViews
{
  /// <summary>
  /// Interaction logic for ToolsView.xaml
  /// </summary>
  public partial class ToolsView
  {
    public ToolsView()
    {
      this.InitializeComponent();
    }

    public override void CleanUpControl()
    {
      base.CleanUpControl();

      // Unsubscribes after the base cleanup. It returns early if no presenter was ever attached.
      ToolsPresenter pres = _presenter;
      if(pres == null)
      {
        return;
      }
      pres.ShowSnackbarEvent -= ShowSnackbar;
      pres.ShowMessage -= ShowMessage;
      pres.ShowEstimatesSmartListView -= ShowEstimatesSmartListView;
      pres.ShowActivityCalendarEvent -= OpenDialog<Ixrerio.MP.Proj.Model.UI.ActivityCalendarDialogModel, ActivityCalendarDialogView, Ixrerio.MP.Proj.Presenter.UI.ActivityCalendarDialogPresenter>;
    }

    private DataTransferConfigView _dataTransferConfig;
    private ToolsPresenter _presenter;

    private void DataTransferConfigViewSetup()
    {
      // Reads DataContext rather than _presenter and does nothing unless it holds a
      // ToolsPresenter.
      var presenter = DataContext as ToolsPresenter;
      if(presenter == null)
      {
        return;
      }

      // Only one config view exists at a time. Its close command clears the field, so the next
      // request builds a new one.
      if(_dataTransferConfig == null)
      {
        _dataTransferConfig = new DataTransferConfigView
        {
          OwnerOfChildrenViews = ParentWindow as UIWindowBase
        };
        _dataTransferConfig.ClosedCommand = new RelayCommand(() => _dataTransferConfig = null);
        _dataTransferConfig.Initialize(presenter.DataTransferConfig);
      }

    }

    /// <summary>
    /// Returns null for null input. Each path is wrapped as given, without checking that the file
    /// exists.
    /// </summary>
    private List<FileInfo> GetFileInfo(string[] data)
    {
      return data?.Select(l => new FileInfo(l)).ToList();
    }

    private void OnListBoxMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // Does nothing when no token is selected or the presenter has no copy command.
      if(_tokenLb.SelectedValue != null)
      {
        _presenter.CopyTokensCommand?.Execute(_tokenLb.SelectedValue);
      }
    }

    private void ToolsView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {

      var oldPresenter = e.OldValue as ToolsPresenter;
      if(oldPresenter != null)
      {
        // Assigning null clears every handler on these callbacks, not just this view's.
        oldPresenter.DataTransferConfigViewSetup = null;
        oldPresenter.ShowSnackbarEvent -= ShowSnackbar;
        oldPresenter.ShowMessage -= ShowMessage;
        oldPresenter.ShowEstimatesSmartListView = null;
      }

      _presenter = e.NewValue as ToolsPresenter;
      if(_presenter != null)
      {
        _presenter.ShowEstimatesSmartListView += ShowEstimatesSmartListView;
        _presenter.DataTransferConfigViewSetup = DataTransferConfigViewSetup;
        // A config view that is already open is switched to the new presenter's config.
        _dataTransferConfig?.Initialize(_presenter.DataTransferConfig);
        _presenter.ShowSnackbarEvent += ShowSnackbar;
        _presenter.ShowMessage += ShowMessage;
        _presenter.ShowActivityCalendarEvent += OpenDialog<Ixrerio.MP.Proj.Model.UI.ActivityCalendarDialogModel, ActivityCalendarDialogView, Ixrerio.MP.Proj.Presenter.UI.ActivityCalendarDialogPresenter>;
      }
    }

    private void ShowEstimatesSmartListView(ProjectSmartListDialogPresenter pres)
    {
      var dialog = new ProjectSmartListDialogView();
      dialog.Initialize(pres);
      // The dialog is modal and owned by this view. This call blocks until the dialog closes.
      dialog.SetOwner(this);
      dialog.Title = Data.Res.RS.ESTIMATES_SMARTLIST;
      dialog.ShowDialog();
    }

    private void ImportTemplatesButtonClicked(object sender, RoutedEventArgs e)
    {
      // With CheckPathExists off, the dialog accepts paths without checking them. The chosen files
      // are checked afterwards against the file types parsed from this same filter string.
      OpenFileDialog dialog = new OpenFileDialog
      {
        Multiselect = true,
        Filter = @"All File Types (.docx, .dotx, .docm, .dotm, .doc, .dot, .xlsx, .xlsm, .xltx, .xltm, .xls, .xlt, .pdf)|*.docx;*.dotx;*.docm;*.dotm;*.doc;*.dot;*.xlsx;*.xlsm;*.xltx;*.xltm;*.xls;*.xlt;*.pdf|" +
                 @"Doc Files (.docx, .dotx, .docm, .dotm, .doc, .dot)|*.docx;*.dotx;*.docm;*.dotm;*.doc;*.dot|" +
                 @"Excel Files (.xlsx, .xlsm, .xltx, .xltm, .xls, .xlt)|*.xlsx;*.xlsm;*.xltx;*.xltm;*.xls;*.xlt|" +
                 @"PDF Files (.pdf)|*.pdf",
        CheckPathExists = false
      };
      
      // ShowDialog returns a nullable bool, and GetValueOrDefault treats null the same as cancel.
      // Both cases, and an empty selection, return without touching the presenter.
      if(!dialog.ShowDialog().GetValueOrDefault() || dialog.FileNames.Length == 0)
      {
        return;
      }

      List<FileInfo> files = GetFileInfo(dialog.FileNames);

      // If validation fails, nothing is saved and an error box owned by this view is shown
      // instead.
      if(FileFilterUtils.ValidateFileType(files, FileFilterUtils.ParseFileTypesFromFileDialogFilter(dialog.Filter)))
      {
        _presenter.SaveTemplates(files);
      }
      else
      {
        MessageBoxNew.Show(MessageType.Error, Data.Res.RS.UNSUPPORTED_FILE_FORMAT, new MessageBoxInfo
        {
          Owner = this,
        });
      }
    }

    private void OnTemplateSelectionChanged(object sender, SelectedCellsChangedEventArgs e)
    {
      // Rebuilds the presenter's selection from scratch on every change, skipping null rows, and
      // then raises a change notification for SelectedTemplates.
      _presenter.SelectedTemplates.Clear();
      _presenter.SelectedTemplates.AddRange(_dataGrid.SelectedItems.Cast<TemplateItem>().Where(t => t != null));
      _presenter.OnChange(() => _presenter.SelectedTemplates);
    }
    
    private void TemplateGridOnKeyDown(object sender, KeyEventArgs e)
    {
      var selectedSources = _dataGrid.SelectedItems.Cast<TemplateItem>().ToList();

      // Pressing Delete with nothing selected does nothing. Otherwise the whole current selection
      // goes to the delete command in a single call.
      if(e.Key == Key.Delete && selectedSources.Any())
      {
        _presenter.DeleteTemplatesCommand?.Execute(selectedSources);
      }
    }

    private void OnProfileCheckBoxChanged(object sender, RoutedEventArgs e)
    {
      _presenter.ProfileSelectionChanged();
    }

    /// <summary>
    /// Returning false means this view does no menu navigation or key handling of its own.
    /// </summary>
    public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
    {
      return false;
    }

    public override bool ProcessKey(KeyPressedData data)
    {
      return false;
    }
  }

  
}
