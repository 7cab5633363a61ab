/*
 * Builds the security group list model for the preferences screen, setting its flags from readOnly
 * and two availability checks on state. Editing is always off. The list is read-only when readOnly
 * is set or maintaining security groups is unavailable. An empty selection is allowed when
 * security roles are not required.
 */
using System;
using Core.Interface.ITables;
using static Core.MP.Model.SmartListModel;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model.SecurityGroups;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class SystemSecurityGroupsModel : IPreferenceModel
    {

        public SystemSecurityGroupsModel([NotNull]IXm8State state, ObservableCollection<RolesSelectionItem> securityGroupList, bool readOnly)
        {

            SLFlags flagsToUse = SLFlags.SL_NO_EDIT;

            if (readOnly || !state.IsAvailable(AvailableEnum.E252_MaintainSecurityGroups))
                flagsToUse = flagsToUse | SLFlags.SL_READ_ONLY;

            if (!state.IsAvailable(AvailableEnum.E422_DEF_SecurityRolesRequired))
                flagsToUse = flagsToUse | SLFlags.SL_OK_NONE_SELECTED;

            SecurityGroupSLModel = new SecurityGroupSLModel(state, securityGroupList);
            // ORed in so that flags the SecurityGroupSLModel constructor already set are kept.
            SecurityGroupSLModel.Flags |= flagsToUse;

            SecurityGroupSLModel.RemoveDialogOptions();

        }

        public SecurityGroupSLModel SecurityGroupSLModel { get; private set; }

        #region IModel

        /// <summary>
        /// Returns a new object on every read, so no two reads give the same reference.
        /// </summary>
        public object ChangeFlags => new object();
        #endregion
    }
}
