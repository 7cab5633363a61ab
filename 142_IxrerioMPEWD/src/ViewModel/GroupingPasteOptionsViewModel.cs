/*
 * Backs a dialog that offers three ways to paste a transfer container relative to a grouping.
 * Append anchors after the last child of the grouping's parent, insert anchors on the grouping's
 * previous sibling, and attach adds it as the grouping's last child. Each option works out a
 * target parent and anchor ID, passes them with the container to the callback, and then closes the
 * dialog. ParentIsNotRoot records whether the grouping has a group parent, which append and insert
 * both depend on.
 */
using System;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.ViewModel
{
  public class GroupingPasteOptionsViewModel : INotifyPropertyChanged
  {
    internal static IXm8State State;

    public event PropertyChangedEventHandler PropertyChanged;
    public Action CloseDialog;

    public bool ParentIsNotRoot
    {
      get { return _parentNotIsRoot; }
      set
      {
        _parentNotIsRoot = value;
        OnChange("ParentIsNotRoot");
      }
    }

    public RelayCommand AppendCommand { get; private set; }
    public RelayCommand InsertCommand { get; private set; }
    public RelayCommand AttachCommand { get; private set; }
    public RelayCommand CancelCommand { get; private set; }

    private readonly Action<GroupingDoc, int, TransferContainerDoc> _callback;
    [NotNull] private readonly GroupingDoc _parent;
    [NotNull] private readonly TransferContainerDoc _container;

    public GroupingPasteOptionsViewModel([NotNull] GroupingDoc parent, [NotNull] TransferContainerDoc container, Action<GroupingDoc, int, TransferContainerDoc> callback)
    {
      _container = container;
      _parent = parent;
      GroupingDoc parentObj2;
      ParentIsNotRoot = _parent.GetGroupParent(out parentObj2);
      _callback = callback;

      AppendCommand = new RelayCommand(OnAppend);
      InsertCommand = new RelayCommand(OnInsert);
      AttachCommand = new RelayCommand(OnAttach);
      CancelCommand = new RelayCommand(OnClose);
    }

    private void OnAppend()
    {
      GroupingDoc pgroup;
      // If the parent has no children, nothing is pasted, but the dialog still closes.
      if (_callback != null && _parent.GetGroupParent(out pgroup) && pgroup != null)
      {
        GroupingDoc lastSibling;
        pgroup.GetLast(out lastSibling);
        if (lastSibling != null)
        {
          _callback(pgroup, lastSibling.ID, _container);
        }
        OnClose();
      }
    }

    private void OnAttach()
    {
      if (_callback != null)
      {
        GroupingDoc lastChild;
        _parent.GetLast(out lastChild);
        // An anchor ID of 0 is passed when the grouping has no children yet.
        var id = 0;
        if (lastChild != null) id = lastChild.ID;

        _callback(_parent, id, _container);
        OnClose();
      }
    }

    private void OnInsert()
    {
      if (_callback != null)
      {
        GroupingDoc parent;
        var xlParent = _parent;
        if (_parent.GetGroupParent(out parent))
        {
          // A first child has no previous sibling, so nothing is pasted, but the dialog still
          // closes.
          xlParent.GetPrevSibling(out xlParent);
          if (xlParent != null)
          {
            _callback(parent, xlParent.ID, _container);
          }
          OnClose();
        }
      }
    }

    private void OnChange(String name)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }

    private void OnClose()
    {
      // CloseDialog is cleared after it runs, so a later command cannot close the dialog a second
      // time.
      var del = CloseDialog;
      if (del != null)
      {
        del();
      }
      CloseDialog = null;
    }

    private bool _parentNotIsRoot;
  }
}
