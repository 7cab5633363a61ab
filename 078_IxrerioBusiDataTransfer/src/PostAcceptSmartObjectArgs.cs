/*
 * Bundles one smart object, its state, its result and attempt flags and a reason into an immutable
 * set of values passed to the per-object after-accept callback.
 */
using Core.Busi.SmartObjects;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    public class PostAcceptSmartObjectArgs
    {
        public readonly IXm8State Xm8State;
        public readonly SmartObject SmartObject;
        public readonly bool Result;
        public readonly bool Attempted;
        public readonly string Reason;

        /// <summary>
        /// This is the only place the fields are assigned, and because they are readonly a handler
        /// cannot change the values it receives.
        /// </summary>
        public PostAcceptSmartObjectArgs(IXm8State xm8State, SmartObject smartObject, bool result, bool attempted, string reason )
        {
            Xm8State = xm8State;
            SmartObject = smartObject;
            Result = result;
            Attempted = attempted;
            Reason = reason;
        }
    }
}
