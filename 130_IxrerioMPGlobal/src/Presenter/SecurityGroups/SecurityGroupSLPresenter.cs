/*
 * Wraps the security-group control presenter as a dialog. It hooks the list's OK and Cancel
 * buttons and, on closing, records whether the dialog was accepted and which group was selected.
 */
namespace Ixrerio.MP.Global.Presenter.SecurityGroups
{
  using System;
  using Core.MP.Presenter;
  using Core.Sys;
  using Ixrerio.MP.Global.Model.SecurityGroups;

  public class SecurityGroupSLPresenter : PresenterDialog<SecurityGroupSLModel>
  {
    public SecurityGroupSLPresenter(SecurityGroupSLModel model)
      : base(model)
    {
      // The control presenter shares this model, so its list edits and selections are what Close
      // reads.
      SLControl = new SecurityGroupSLControlPresenter(model);
       SmartListPresenter listPresenter = SLControl.SmartListPresenter;
      listPresenter.CancelButtonClick += CancelButtonClick;
      listPresenter.OkButtonClick += OkButtonClick;
    }

    public SecurityGroupSLControlPresenter SLControl { get; private set; }

    public override void Initialized()
    {
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
      Close(false);
    }

    private void OkButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
    {
      Close(true);
    }

    private void Close(bool accepted)
    {
       _model.DialogAccepted = accepted;
      var selSecurityGroups = _model.SelectedSecurityGroups;

      // The list is cleared on every close, so a cancelled dialog reports no selection.
      selSecurityGroups.Clear();
      if (accepted)
      {
        foreach (var row in _model.GetSelectedRows())
        {
          var selectedSecurityGroup = row as SecurityGroupRow;
          if ( selectedSecurityGroup != null)
          {
            selSecurityGroups.Add(selectedSecurityGroup);
            // Only the first selected security-group row is kept.
            break; // at most 1 from a "single select" smart list
          }
        }
      }
      CloseWindow();
    }
  }  
}
