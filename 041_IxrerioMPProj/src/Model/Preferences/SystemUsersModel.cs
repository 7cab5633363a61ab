/*
 * Builds the user list model for the preferences screen from state. It reads the address from
 * IniFileRecord.GetXactNetAddress, checks whether E414_LocalSPPool is available, and works out the
 * list's flags, with editing always off.
 */
using System;
using Core.Interface.ITables;
using static Core.MP.Model.SmartListModel;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class SystemUsersModel : IPreferenceModel
    {
        public SystemUsersModel([NotNull]IXm8State state, bool readOnly)
        {
            State = state;
            bool hasXactNetAddress;
            var xactNetAddress = IniFileRecord.GetXactNetAddress(state.CoreTables, out hasXactNetAddress);

            var canUseLocal = state.IsAvailable(AvailableEnum.E414_LocalSPPool);


            var flags = SLFlags.SL_NO_EDIT;

            // Because && binds tighter than ||, this reads readOnly || (!users && !groups). The
            // list is read-only when readOnly is true or when neither user painting nor security
            // group painting is available; with either one available and readOnly false, it stays
            // editable.
            if (readOnly || !state.IsAvailable(AvailableEnum.E256_PaintTablesUsers)
                && !state.IsAvailable(AvailableEnum.E255_PaintTablesSecurityGroups))
                flags |= SLFlags.SL_READ_ONLY;

            if (!state.IsAvailable(AvailableEnum.E256_PaintTablesUsers))
                flags |= SLFlags.SL_NONE; // CannotEditCurrentUser, CannotRemoveCurrentUser: no SLFlags member of that meaning, and nothing reads them


            UserSLModel = new UserResourceSLModel(state, xactNetAddress, false, canUseLocal);
            // ORed in so flags set by the UserResourceSLModel constructor are kept.
            UserSLModel.Flags |= flags;
        }

        #region IModel

        public object ChangeFlags => new object();
        #endregion

        public IXm8State State { get; private set; }

        internal UserResourceSLModel UserSLModel { get; private set; }
    }
}
