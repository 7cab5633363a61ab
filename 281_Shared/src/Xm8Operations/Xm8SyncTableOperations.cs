using System.Net.Http;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
    /// <summary>
    /// Adds nothing to the base class; only the constructor is passed through.
    /// </summary>
    public class Xm8SyncTableOperations : BaseXm8SyncTableOperations
    {
        public Xm8SyncTableOperations(IXm8State xm8State) : base(xm8State)
        {
        }

        public override void ClearUserProfileData()
        {
            // no-op (as 041's DesktopSyncTableOperations): the synced profile data stays in the tables.
        }
    }
}
