/*
 * Shows schedule templates in a smart list with Code and Description columns. The list is loaded
 * asynchronously from instance data and rebuilt as TemplateSLRow rows on every refresh. Add, edit
 * and view all raise the AddEditTemplate event, which gets the template name by reference; editing
 * first asks for a modify lock, and after a change RefreshRows reloads the list and reselects the
 * row named in _scheduleDocName. Delete removes templates one async call at a time and refills the
 * list after the last callback, while the data-transfer menu item hands the selected rows to the
 * Xnet communication service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Presenter;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Microsoft.Win32;
using System.Windows;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.DataTransfer.Model;
using Core.Data.Res;
using RS = Core.Data.Res.RS;
using DRes = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Presenter
{
  #region TemplateSLPresenter
  public class TemplateSLPresenter : Presenter<TemplateSLModel>, IDataSelectionProvider
  {
    #region Fields
    /// <summary>
    /// Raised for add, edit and view; the name is passed by reference so the handler can write back
    /// the template it created or edited.
    /// </summary>
    public event TemplateSLModel.TemplateModifyEventHandler AddEditTemplate;
    private ContextMenuController _dataTransferMni;
    private ContextMenuController _viewMenuItem;
    /// <summary>
    /// Name of the template last opened or added; OnGetItemsComplete reselects it after a reload,
    /// and it is emptied before an add.
    /// </summary>
    private string _scheduleDocName;
    private SmartListPresenter _smartListPresenter;
    #endregion Fields

    #region Properties
    [NotNull]
    public SmartListPresenter SLPresenter
    {
      get {return _smartListPresenter;}
      [UsedImplicitly]
      [param: NotNull]
      set {_smartListPresenter = value;}
    }
    [NotNull]
    internal IXm8State Xm8State
    {
      get {return _model.Xm8State;}
    }
    [NotNull]
    internal ObservableCollection<InstanceDataSelectionItem> Items
    {
      get {return _model.Items;}
      [UsedImplicitly]
      [param: NotNull]
      set {_model.Items = value;}
    }
    #endregion Properties

    #region Constructor
    /// <summary>
    /// WaitingForData stays true until the first load returns; that load goes through
    /// OnGetSelectionItemsComplete, which leaves the selection alone, while later refreshes
    /// reselect through OnGetItemsComplete.
    /// </summary>
    public TemplateSLPresenter([NotNull] TemplateSLModel model) : base(model)
    {
      SLPresenter = new SmartListPresenter(model, false);
      SetupSmartList();

      _model.WaitingForData = true;
      Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.ScheduleTemplate, OnGetSelectionItemsComplete);
    }
    private void OnGetSelectionItemsComplete([CanBeNull] ObservableCollection<InstanceDataSelectionItem> items)
    {
      Items = items;
      FillRows();
      _model.WaitingForData = false;
    }
    #endregion Constructor
    #region Public Methods
    public override void Initialized()
    {
    }
    public void Cleanup()
    {
      SLPresenter.DeleteButtonClick -= smartList_SLDeleteButtonClick;
      SLPresenter.EditButtonClick -= smartList_SLEditButtonClick;
      SLPresenter.AddButtonClick -= smartList_SLAddButtonClick;
      SLPresenter.SelectionChanged -= SLPresenter_SelectionChanged;
    }
    #endregion Public Methods

    #region Methods
    #region Smart List
    private void SetupSmartList()
    {
      CreateColumns();
      SetDefaults();
    }

    /// <summary>
    /// Each column is keyed by a TemplateSLRow property name, with its header text taken from the
    /// resource strings.
    /// </summary>
    private void CreateColumns()
    {
      SLPresenter.ColumnsList.Add(new SmartListColumn("Code", DRes.CODE, typeof(string), false, false, false, true, true, true));
      SLPresenter.ColumnsList.Add(new SmartListColumn("Description", DRes.IXRERIO_DESC, typeof(string), false, false, false, true, true, true));
    }

    /// <summary>
    /// The list is cleared before the null check, so a null item collection leaves the smart list
    /// empty rather than stale.
    /// </summary>
    private void FillRows()
    {
      SLPresenter.ListData.Clear();
      if (Items == null) return;
      foreach (InstanceDataSelectionItem info in Items)
      {
        TemplateSLRow row = new TemplateSLRow(info.Code, info.Desc);
        SLPresenter.ListData.Add(row);
      }
    }
    public void RefreshRows()
    {
      Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.ScheduleTemplate, OnGetItemsComplete);
    }
    /// <summary>
    /// OK and Edit start disabled, and View starts disabled until SLPresenter_SelectionChanged sees
    /// exactly one selected row.
    /// </summary>
    private void SetDefaults()
    {
      SLPresenter.OkButton.IsEnabled = false;
      SLPresenter.EditButton.IsEnabled = false;
      SLPresenter.DeleteButtonClick += smartList_SLDeleteButtonClick;
      SLPresenter.EditButtonClick += smartList_SLEditButtonClick;
      SLPresenter.AddButtonClick += smartList_SLAddButtonClick;
      SLPresenter.ContextMenu.Add(_dataTransferMni = new ContextMenuController(DRes.PROJ_UI_DATA_TRANSFER, DRes.PROJ_UI_DATA_TRANSFER, dataTransfer_Click));
      SLPresenter.ContextMenu.Add(_viewMenuItem = new ContextMenuController(DRes.OPTION_VIEW, DRes.OPTION_VIEW, viewMenuItem_Click) {IsEnabled = false});

      // ensures that nothing is selected
      if (SysMath.IsFlagOn((ulong)_model.Flags, 2048))
      {
        SLPresenter.SelectedKeys.Clear();
      }
      SLPresenter.SelectionChanged += SLPresenter_SelectionChanged;
    }

    /// <summary>
    /// If the model has no GetSelectedRows delegate, View stays disabled.
    /// </summary>
    private void SLPresenter_SelectionChanged(object sender, [CanBeNull] EventArgs e)
    {
      List<SmartListRow> selectedRows = _model.GetSelectedRows != null ? _model.GetSelectedRows() : null;
      _viewMenuItem.IsEnabled = selectedRows != null && selectedRows.Count == 1;
    }

    /// <summary>
    /// An empty name falls back to the first selected row's Code. Editing takes a modify lock
    /// first: if the lock fails, the user is asked and a yes opens the template read-only with no
    /// lock held, while a no does nothing. Read-only requests skip the lock.
    /// </summary>
    private void EditTemplate(bool readOnly, string name = "")
    {
      if (AddEditTemplate == null)
      {
        return;
      }
      if (string.IsNullOrEmpty(name))
      {
        //this is ok because the call from this routine is only done when there is only 1 item selected.
        name = ((TemplateSLRow) _model.GetSelectedRows().FirstOrDefault()).Code;
      }

      if (!readOnly)
      {
        Xm8State.CoreTables.InstanceData.LockAsync(
          InstanceDataType.ScheduleTemplate, 
          LockTypeEnum.Modify, 
          null, 
          delegate (bool locked, ObservableCollection<string> lockedBy) 
          { 
            if (!locked)
            {
              string question = DRes.SELECTED_ITEM_IN_USE(name);
              AskYesNoQuestion(question, res => EditTemplateCont(res, name));
            }
            else
            {
              EditTemplateCont(false, name, true);
            }
          });
      }
      else
      {
        EditTemplateCont(true, name, false);
      }
    }
    /// <summary>
    /// Continuation for the in-use question: only a yes answer opens the template, and always
    /// read-only.
    /// </summary>
    private void EditTemplateCont(bool res, [NotNull] string name)
    {
      if (res)
      {
        EditTemplateCont(true, name, false);
      }
    }

    /// <summary>
    /// The finally block releases the lock only when this call took it, even if the handler throws.
    /// The list is refreshed only when the handler reports an edit and the dialog was editable.
    /// </summary>
    private void EditTemplateCont(bool readOnly, [NotNull] string name, bool locked)
    {
      try
      {
        _scheduleDocName = name;
        AddEditTemplate(Xm8State, readOnly, ref _scheduleDocName, 
            edited => 
            {
              if (edited && !readOnly) { RefreshRows(); } 
            });
      }
      finally
      {
        if (locked)
          Xm8State.CoreTables.InstanceData.UnlockAsync(InstanceDataType.ScheduleTemplate, success => { });
      }
    }

    /// <summary>
    /// Data transfer button was clicked.
    /// </summary>
    public void DataTransferClicked()
    {
      // Nothing happens when no Xnet communication service is available. The selected rows, which
      // may be null, go in under the ProjMgmtTemplate key.
      if (ControlCenterSingleton.Instance.XnetCommunication != null)
      {
        List<SmartListRow> templates = _model.GetSelectedRows != null ? _model.GetSelectedRows() : null;
        Dictionary<XfrDataType, IEnumerable<ISmartListRow>> items = new Dictionary<XfrDataType, IEnumerable<ISmartListRow>>();
        items.Add(XfrDataType.ProjMgmtTemplate, templates);
        ControlCenterSingleton.Instance.XnetCommunication.DataTransfer(Xm8State, items, TransferSelectionEnum.TemplateAdmin, null, false);
        RefreshRows();
      }
    }

    /// <summary>
    /// Each selected row is matched against every loaded item by Code, so two items with the same
    /// code are both deleted.
    /// </summary>
    public void DeleteSelected([CanBeNull] IEnumerable<SmartListRow> rows)
    {
      if (rows == null)
      {
        return;
      }
      int index = 0;
      List<InstanceDataSelectionItem> list = new List<InstanceDataSelectionItem>();
      foreach (TemplateSLRow info in rows)
      {
        foreach (InstanceDataSelectionItem inf in Items)
        {
          if (info.Code.Equals(inf.Code))
          {
            list.Add(inf);
          }
        }
      }
      foreach (InstanceDataSelectionItem temp in list)
      {
        Xm8State.CoreTables.InstanceData.DeleteAsync(InstanceDataType.ScheduleTemplate, temp.Code, delegate (bool complete)
          {
            // index counts every callback, whether it succeeded or not. FillRows runs only when
            // the callback that brings index to list.Count reports completion; with three
            // deletions, that is the third callback to return.
            index++;
            if (complete)
            {
              Items.Remove(temp);
              if (index == list.Count)
              {
                FillRows();
              }
            }
          });
      }
    }
    /// <summary>
    /// After an add the handler has written the new name into _scheduleDocName, so that row is
    /// selected. A cancelled add leaves the name empty, and nothing stays selected.
    /// </summary>
    private void OnGetItemsComplete([NotNull] ObservableCollection<InstanceDataSelectionItem> items)
    {
      Items = items;
      FillRows();
      //Clear any selected items if the user cancelled a new template (add new template)
      SLPresenter.SelectedKeys.Clear();

      if (!string.IsNullOrEmpty(_scheduleDocName))
      {
        SLPresenter.SelectedKeys.Add(new object[] { _scheduleDocName });
        SLPresenter.SetSelectKeys();
      }
    }
    #endregion
    #region Smart List Event Handlers
    /// <summary>
    /// Only the first row in the event arguments is opened, in the mode set by the model's ReadOnly
    /// flag.
    /// </summary>
    private void smartList_SLEditButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
    {
      if (e != null)
      {         
          TemplateSLRow row = (TemplateSLRow) (((SelectedRowEventArg) e).Rows).FirstOrDefault();
          EditTemplate(_model.ReadOnly, row.Code);
      }
    }
    private void smartList_SLDeleteButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
    {
      if (e == null)
      {
        return;
      }
      DeleteSelected(((SelectedRowEventArg) e).Rows);
    }
    private void smartList_SLAddButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
    {
      if (AddEditTemplate != null)
      {
        // The name is emptied so the handler starts with no template and can write back the one it
        // creates.
        _scheduleDocName = string.Empty;
        AddEditTemplate(Xm8State, false, ref _scheduleDocName, 
            delegate(bool added)
            {
              if (added)
              {
                RefreshRows();
              }
            });
      }
    }
    #endregion
    #region Option Menu Event Handlers
    [UsedImplicitly]
    private void viewMenuItem_Click()
    {
      // Called with no name, so EditTemplate takes the first selected row and opens it read-only.
      EditTemplate(true);
    }
    /// <summary>
    /// These counts come from SelectedKeys. Data transfer is enabled for any selection, but View
    /// only for exactly one row.
    /// </summary>
    public virtual void OptionMenuStrip_Opened([CanBeNull] object sender, [CanBeNull] EventArgs e)
    {
      int selectedRows = SLPresenter.SelectedKeys.Count;
      _dataTransferMni.IsEnabled = selectedRows > 0;
      // The view button should only be enabled when one item is selected
      _viewMenuItem.IsEnabled = selectedRows == 1;
    }
    [UsedImplicitly]
    private void dataTransfer_Click()
    {
      DataTransferClicked();
    }
    #endregion
    #endregion Methods

    #region IDataSelectionProvider Members
    /// <summary>
    /// Returns a fresh array, which is empty when the model has no selection delegate.
    /// </summary>
    public IEnumerable<object> GetSelectedItems()
    {
      var selectedItems = new List<object>();

      if (_model.GetSelectedRows != null)
        selectedItems.AddRange(_model.GetSelectedRows());

      return selectedItems.ToArray();
    }
    #endregion
  }
  #endregion
}
