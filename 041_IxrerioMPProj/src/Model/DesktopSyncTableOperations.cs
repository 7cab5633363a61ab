/*
 * Desktop sync table operations: the base behaviour, bound to the given state.
 */
namespace Ixrerio.MP.Proj.Model
{
    using Core.Interface.ITables;
    using Shared.Xm8Operations;
    using Ixrerio.Data;

    public class DesktopSyncTableOperations : BaseXm8SyncTableOperations
    {
        public DesktopSyncTableOperations(Ixrerio.Interface.ITables.IXm8State xm8State) : base(xm8State) { }

        /// <summary>
        /// Clearing user profile data does nothing here.
        /// </summary>
        public override void ClearUserProfileData()
        {
            // no-op
        }
    }
}
