/*
 * Preference model for system user roles that creates its roles list model on first access, adding
 * the read-only flag when built read-only.
 */
using Core.Sys;
using System;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class SystemUserRolesModel : IPreferenceModel, IModel
    {
        public SystemUserRolesModel([NotNull] IXm8State state, bool readOnly)
        {
            State = state;
            _readOnly = readOnly;
        }

        private UserRolesSLModel _userRolesSLModel;
        private readonly bool _readOnly;

        public IXm8State State { get; private set; }
        
        internal UserRolesSLModel UserRolesSLModel
        {
            get
            {
                // Created once and cached, so later reads return the same instance with these
                // flags.
                if (_userRolesSLModel == null)
                {
                    _userRolesSLModel = new UserRolesSLModel(State, false);
                    var flags = Core.MP.Model.SmartListModel.SLFlags.SL_NONE; // OnlyCheckedRowsScanned: no SLFlags member of that meaning, and nothing reads it

                    // The read-only flag is OR-ed into the list's existing flags, keeping those it
                    // set itself.
                    if (_readOnly)
                        flags = flags | Core.MP.Model.SmartListModel.SLFlags.SL_READ_ONLY;
                    
                    ((Core.MP.Model.SmartListModel)_userRolesSLModel).Flags = ((Core.MP.Model.SmartListModel)_userRolesSLModel).Flags | flags;
                }
                return _userRolesSLModel;
            }
        }

        public object ChangeFlags
        {    
            get 
            {
                // Each read returns a new empty object, so two reads are never the same reference.
                return new object {};
            }
        }
    }
}
