/*
 * Declares the event handler signatures for user, instance and profile changes; each takes a
 * sender and its own event-args type.
 */
using Core.Data;
using Core.Data.XCMil;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;

namespace Core.Interface.ITables
{
    public class CoreStateDelegates
    {
        #region Public Nested Classes

        /// <summary>
        /// UserStateBase.SetCaches raises this with the previous and new user codes, and only when
        /// they differ.
        /// </summary>
        public delegate void UserChangingHandler(object sender, UserChangingEventArgs e);

        #endregion
    }

    public class CoreTablesDelegates
    {
        #region Public Nested Classes

        public delegate void InstanceChangingHandler(object sender, InstanceChangingEventArgs e);

        public delegate void ProfileChangingHandler(object sender, ProfileChangingEventArgs e);

        #endregion
    }
}
