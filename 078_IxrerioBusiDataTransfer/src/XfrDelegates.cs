/*
 * Groups the callbacks and shared result state for a data transfer. The forwarding properties all
 * read from one SmartObjectResults instance. The caller assigns the three handler fields, and the
 * client handler is called lazily with its result cached.
 */
using Core.Busi.XactNet;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    public class XfrDelegates
    {
        /// <summary>
        /// Readonly, so every forwarding property reads this same instance for the object's
        /// lifetime.
        /// </summary>
        public readonly SmartObjectResults SOResults = new SmartObjectResults();

        public RemoteXm8StateHandler RemoteXm8StateFunction;
        public RemoteServerIsPreviousVersionHandler RemoteServerIsPreviousVersionFunction;
        public GetVelmeRoClientHandler GetXactNetClientFunction;

        public DynamicProgressDelegates DynamicProgressDelegates
        {
            get { return SOResults.DynamicProgressDelegates; }
        }

        public SmartObjectDelegates SmartObjectDelegates
        {
            get { return SOResults.SmartObjectDelegates; }
        }

        public ConnectionResults ConnectionResults
        {
            get { return SOResults.ConnectionResults; }
        }

        public ConnectionDelegates ConnectionDelegates
        {
            get { return SOResults.ConnectionDelegates; }
        }

        public bool ShuttingDown
        {
            get { return SOResults.ShuttingDown; }
        }

        IVelmeroClient _xactNetClient;
        public IVelmeroClient XactNetClient
        {
            get
            {
                // The handler runs only while nothing is cached. If it returns null, the next read
                // calls it again. If it is unset, the result stays null.
                if (_xactNetClient == null && GetXactNetClientFunction != null)
                {
                    _xactNetClient = GetXactNetClientFunction();
                }

                return _xactNetClient;
            }
        }

        /// <summary>
        /// Only SOResults is reset; the cached client and handler fields are kept.
        /// </summary>
        public void Reset()
        {
            SOResults.Reset();
        }

        /// <summary>
        /// Returns null for a null argument instead of throwing.
        /// </summary>
        public static IVelmeroClient GetXactNetClient([CanBeNull]XfrDelegates xfrDelegates)
        {
            return xfrDelegates == null ? null : xfrDelegates.XactNetClient;
        }
    }
}
