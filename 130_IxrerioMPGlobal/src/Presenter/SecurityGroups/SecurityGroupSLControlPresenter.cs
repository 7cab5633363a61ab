/*
 * Drives a security-group smart list by wiring its add, edit, duplicate and delete buttons to
 * handlers, opening a manage dialog through the OpenManageSecurityGroup event and writing the
 * dialog's accepted result back into the list. Before a dialog opens, the privilege groups are
 * built from three asynchronous profile queries and then cached. The fields _rowEditing and
 * _cameFromEdit carry state from a button handler to ManageSecurityGroupClosed: a row stored there
 * is updated in place, while null means a new row is added. Deletion skips groups still assigned
 * to some user and reports them in a warning.
 */
namespace Ixrerio.MP.Global.Presenter.SecurityGroups
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Text;
   using Core.Data;
   using Core.Interface.ITables;
   using Core.MP.Model;
   using Core.MP.Presenter;
   using Core.Sys;
   using Core.Data.Res;
   using Ixrerio.MP.Global.Model.SecurityGroups;
   using Ixrerio.Interface.ITables;

   public class SecurityGroupSLControlPresenter : Presenter<SecurityGroupSLModel>
   {
      public event Action<ManageSecurityGroupPresenter> OpenManageSecurityGroup;
      public event Action<string> ShowSeriousError;
      public event Action<string> ShowWarning;

      public SecurityGroupSLControlPresenter(SecurityGroupSLModel model)
         : base(model)
      {
         SmartListPresenter = new SmartListPresenter(model, false);

         SmartListPresenter.AddButtonClick += AddButtonClick;
         SmartListPresenter.EditButtonClick += EditButtonClick;
         SmartListPresenter.DuplicateMenuClick += DuplicateMenuClick;
         SmartListPresenter.DeleteButtonClick += DeleteButtonClick;

         // Kept for the record lookups made by the edit and duplicate handlers.
         _roleTbl = _model.State.CoreTables.Role;
      }

      public SmartListPresenter SmartListPresenter { get; private set; }

      private void DeleteButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
      {
         // Only a SelectedRowEventArg carries the rows to delete, so any other argument does
         // nothing.
         var deleteRows = e as SelectedRowEventArg;
         if (deleteRows == null)
         {
            return;
         }

         var usedRoleCodes = new HashSet<string>();
         var selectedCodes = new HashSet<string>();

         // All user records are loaded to learn which role codes are assigned; the rest of the
         // deletion runs in this callback.
         _model.State.CoreTables.User.GetRecsAsync((result, userRecords) =>
         {
            foreach (var userRec in userRecords)
            {
               var roleCodes = userRec.UserDoc.GetRoleCodes(_model.State.Application);
               if (roleCodes != null)
               {
                  usedRoleCodes.UnionWith(roleCodes);
               }
            }

            var selectedForDeletion = new List<SecurityGroupRow>();
            foreach (var row in deleteRows.Rows)
            {
               var selectedSecurityGroup = row as SecurityGroupRow;
               if (selectedSecurityGroup != null)
               {
                  selectedCodes.Add(selectedSecurityGroup.Code);
                  selectedForDeletion.Add(selectedSecurityGroup);
               }
            }

            // For example, if A, B and C are selected and users hold B and D, usedRoleCodes
            // becomes {B}, selectedCodes becomes {A, C}, A and C are deleted and B is reported.
            usedRoleCodes.IntersectWith(selectedCodes); // see which of selected are in use
            foreach (var code in usedRoleCodes)
            {
               selectedCodes.Remove(code); // now only objects which can be deleted are present
            }

            // Keeps only the selected rows whose code was not found on any user.
            var rowsToDelete = selectedForDeletion.Where(row => (selectedCodes.Contains(row.Code)));

            _model.DeleteRows(rowsToDelete);
            // Receives only the in-use codes; when that set is empty no warning appears.
            InformUserUnableToDeleteCodes(usedRoleCodes);
         });
      }

      /// <summary>
      /// Builds one line per code and raises ShowWarning only if at least one line was written.
      /// </summary>
      private void InformUserUnableToDeleteCodes([NotNull] IEnumerable<string> codes)
      {
         var bld = new StringBuilder();
         foreach (var code in codes)
         {
            bld.AppendLine(RS.SECURITY_GROUP_COULD_NOT_BE_DELETED_(code));
         }
         if (bld.Length > 0)
         {
            SysAction.RunAction(ShowWarning, bld.ToString());
         }
      }

      public override void Initialized()
      {
      }

      private void AddButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
      {
         if (_model.ReadOnly)
         {
            return;
         }

         // A null _rowEditing makes ManageSecurityGroupClosed add a new row instead of overwriting
         // one.
         _rowEditing = null;
         _cameFromEdit = false;

         var xm8State = _model.State;
         GetPrivGroups(() =>
         {

            // A blank record with profile "--" and empty privileges; the edit and duplicate
            // lookups use the same "--" profile.
            var model = new ManageSecurityGroupModel(xm8State, _privGroups,
                                                     new RoleRecord
                                                     {
                                                        Application = xm8State.Application,
                                                        Profile = "--",
                                                        PrivilegesDoc = new PrivilegesDoc()
                                                     }, false, false);
            var manageSecurityGroupPresenter = new ManageSecurityGroupPresenter(model);
            manageSecurityGroupPresenter.WindowClosedEvent += ManageSecurityGroupClosed;
            ShowManageSecurityGroupView(manageSecurityGroupPresenter);
         });
      }

      private void DuplicateMenuClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
      {
         var currentRow = SmartListPresenter.CurrentItem as SecurityGroupRow;

         if (currentRow == null || _model.ReadOnly)
         {
            return;
         }

         // When EditButtonClick routes a system row here, the listed row is kept so the accepted
         // copy replaces it; a plain duplicate clears it so a new row is added. Resetting the flag
         // stops the next duplicate from being treated as an edit.
         if (_cameFromEdit)
         {
            _rowEditing = currentRow;
            _cameFromEdit = false;

         }
         else
         {
            _rowEditing = null;
         }
         var roleCode = currentRow.Code;

         // If the stored record is missing, a serious error is raised and no dialog opens.
         _roleTbl.GetAsync(_model.Application, "--", roleCode, record =>
         {
            if (record == null)
            {
               OnSeriousError(RS.SECURITY_GROUP_NOT_FOUND_(currentRow.Code));
               return;
            }

            GetPrivGroups(() =>
            {
               var model = new ManageSecurityGroupModel(_model.State, _privGroups, record, false, false);
               var manageSecurityGroupPresenter = new ManageSecurityGroupPresenter(model);
               manageSecurityGroupPresenter.WindowClosedEvent += ManageSecurityGroupClosed;
               ShowManageSecurityGroupView(manageSecurityGroupPresenter);
            });
         });
      }

      private void EditButtonClick([NotNull] object sender, [NotNull] EventArgs e)
      {
         var currentRow = SmartListPresenter.CurrentItem as SecurityGroupRow;

         if (currentRow == null)
         {
            return;
         }

         _rowEditing = currentRow;
         // System rows are not edited directly but opened as a copy through DuplicateMenuClick; in
         // read-only mode that method returns, so nothing opens.
         if (_rowEditing.System == RS.CORE_DATA_YES)
         {
            _cameFromEdit = true;
            DuplicateMenuClick(sender, e);
            return;
         }

         _roleTbl.GetAsync(_model.Application, "--", currentRow.Code, record =>
         {
            if (record == null)
            {
               OnSeriousError(RS.SECURITY_GROUP_NOT_FOUND_(currentRow.Code));
               return;
            }

            GetPrivGroups(() =>
            {
               // Only the edit path passes true and the list's read-only setting to the model; add
               // and duplicate pass false for both.
               var model = new ManageSecurityGroupModel(_model.State, _privGroups, record, true, _model.ReadOnly);
               var manageSecurityGroupPresenter = new ManageSecurityGroupPresenter(model);
               manageSecurityGroupPresenter.WindowClosedEvent += ManageSecurityGroupClosed;
               ShowManageSecurityGroupView(manageSecurityGroupPresenter);
            });
         });
      }

      private void OnSeriousError([CanBeNull] string error)
      {
         SysAction.RunAction(ShowSeriousError, error);
      }

      private void ShowManageSecurityGroupView([NotNull] ManageSecurityGroupPresenter manageGroupPresenter)
      {
         SysAction.RunAction(OpenManageSecurityGroup, manageGroupPresenter);
      }

      private void ManageSecurityGroupClosed([NotNull] ManageSecurityGroupModel model)
      {
         // A cancelled dialog leaves the list and _rowEditing unchanged.
         if (!model.DialogAccepted)
         {
            return;
         }
         var code = model.Code;
         var description = model.Description;
         var displayCode = _model.State.Translator.SecurityGrpCodeToDisplay(code);
         var displayDescription = _model.State.Translator.SecurityGrpCodeToDisplay(description);
         // The resulting row is always marked non-system, so a system row replaced through the
         // edit path ends up non-system.
         var system = RS.CORE_DATA_NO;
         object[] keys;
         if (_rowEditing != null)
         {
            _rowEditing.Code = code;
            _rowEditing.CodeDisplay = displayCode;
            _rowEditing.Description = description;
            _rowEditing.DescriptionDisplay = displayDescription;
            _rowEditing.System = system;
            keys = _rowEditing.GetKeys();
            _rowEditing = null;
         }
         else
         {
            var row = new SecurityGroupRow(code, displayCode, system, description, displayDescription);
            _model.AddRow(row);
            keys = row.GetKeys();
         }
         // Selects the added or updated row by its keys.
         _model.SelectedKeys = new List<object[]> {keys};
         _model.SetSelectKeys();
      }


      private readonly IRole _roleTbl;
      private List<PrivilegeGrouping<PrivilegeEnum>> _privGroups;
      private bool _cameFromEdit;
      private SecurityGroupRow _rowEditing;
      /// <summary>
      /// Each count stays -1 until its profile query replies, then holds the number of profiles
      /// returned.
      /// </summary>
      private int _profsWithActivityReportCount = -1;
      private int _profsWithActivityDepreciation = -1;
      private int _profsWithEBRCB = -1;
      private object _privGroupsSyncObject = new object();
      /// <summary>
      /// The cached groups are used directly when present; otherwise three queries start, and each
      /// reply passes only its own list with the other two null.
      /// </summary>
      private void GetPrivGroups([NotNull] Action callbackWhenPrivGroupsReady)
      {
         if (_privGroups != null)
         {
            callbackWhenPrivGroupsReady();
            return;
         }

         var state = _model.State;
         state.GetProfilesWithAvailableAsync(AvailableEnum.WRITE_INSPECTORMODULE, 
            profiles => RunPrivGroupsCallBackWhenReady(profiles, null, null, callbackWhenPrivGroupsReady));

         state.GetProfilesWithAvailableAsync(AvailableEnum.UPDATE_DEPRECIATION, 
            profiles => RunPrivGroupsCallBackWhenReady(null, profiles, null, callbackWhenPrivGroupsReady));

         state.GetProfilesWithAvailableAsync(AvailableEnum.READ_EBRCB, 
            profiles => RunPrivGroupsCallBackWhenReady(null, null, profiles, callbackWhenPrivGroupsReady));
      }

      private void RunPrivGroupsCallBackWhenReady([CanBeNull] List<string> setProfsWithActivityReport, 
                                                  [CanBeNull] List<string> setProfsWithDepreciation,
                                                  [CanBeNull] List<string> setProfsWithEBRCB,
                                                  [NotNull] Action callback)
      {
         // The three replies update the shared counters under this lock, and the callback also
         // runs inside it.
         lock (_privGroupsSyncObject)
         {
            if (setProfsWithActivityReport != null)
            {
               _profsWithActivityReportCount = setProfsWithActivityReport.Count;
            }
            if (setProfsWithDepreciation != null)
            {
               _profsWithActivityDepreciation = setProfsWithDepreciation.Count;
            }
            if (setProfsWithEBRCB != null)
            {
               _profsWithEBRCB = setProfsWithEBRCB.Count;
            }

            // The groups are built only once all three counts are set. For example, counts 2, 0
            // and 1 give GetXm8Privileges(true, false, true).
            if (_profsWithActivityDepreciation >= 0 && _profsWithActivityReportCount >= 0 && _profsWithEBRCB >= 0)
            {
               _privGroups = PrivilegesByApp.GetXm8Privileges(_profsWithActivityReportCount > 0,  _profsWithActivityDepreciation > 0, _profsWithEBRCB > 0);
               callback();
            }
         }
      }
   }
}
