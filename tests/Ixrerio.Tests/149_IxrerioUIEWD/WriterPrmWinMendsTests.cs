/*
 * Runs WriterPrmWin.ChangePriceList on an estimate whose state is a RealProxy built over
 * EstimateBuilder's blank state. The proxy answers IPriceList Lock and Unlock itself and records
 * granted codes in a set. It refuses a lock on one chosen code. The test then checks that the call
 * fails and that the set still holds the estimate's own list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.EWD;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 149's WriterPrmWin.ChangePriceList (the Writer's price list change): a switch to a list
    /// another user holds keeps the estimate's own list locked.
    /// </summary>
    public class WriterPrmWinMendsTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body sets Silent, so this keeps the
        /// earlier value; Dispose puts it back because the setting is static and shared by every
        /// test in the process.
        /// </summary>
        private readonly bool _silent = ApplicationData.Silent;

        public WriterPrmWinMendsTests()
        {
            // The warnings of the change answer at once (MessageDialog's silent mode), as no one is here to close them.
            ApplicationData.Silent = true;
        }

        public void Dispose()
        {
            ApplicationData.Silent = _silent;
        }

        /// <summary>
        /// EstimateBuilder's blank state whose price list table keeps the locks of this user: every list but
        /// heldElsewhere is granted; heldElsewhere is held by another user.
        /// </summary>
        sealed class PriceListLocks : RealProxy
        {
            /// <summary>
            /// Each call the proxy does not answer itself goes to _blank's own RealProxy, so _blank
            /// must be a transparent proxy: EstimateBuilder.State() for the outer proxy, and the
            /// returned interface values for the nested ones.
            /// </summary>
            readonly object _blank;
            /// <summary>
            /// This one set is shared by the proxy and by every proxy it wraps around a returned
            /// interface. A lock taken along any path therefore ends up in the set the test reads.
            /// </summary>
            readonly HashSet<string> _held;
            readonly string _heldElsewhere;

            PriceListLocks(Type type, object blank, HashSet<string> held, string heldElsewhere) : base(type)
            {
                _blank = blank;
                _held = held;
                _heldElsewhere = heldElsewhere;
            }

            public static IXm8State Make(HashSet<string> held, string heldElsewhere) =>
                (IXm8State)new PriceListLocks(typeof(IXm8State), EstimateBuilder.State(), held, heldElsewhere).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                var args = call.Args;
                // Lock takes the code as its first argument and fills its fourth. The whole args
                // array goes back as the out arguments, so the caller sees args[3]: empty when
                // granted, one holder when refused.
                if (method.DeclaringType == typeof(IPriceList) && method.Name == "Lock" && args.Length == 4)
                {
                    string code = (string)args[0];
                    // With Make(held, "TAKENPL"), Lock("TAKENPL") returns false and leaves held as
                    // it was. Lock("OWNPL") returns true, and Add does nothing because OWNPL is
                    // already in the set.
                    bool granted = code != _heldElsewhere;
                    if (granted)
                        _held.Add(code);
                    args[3] = granted ? new string[0] : new[] { "OTHERUSER" };
                    return new ReturnMessage(granted, args, args.Length, call.LogicalCallContext, call);
                }
                // Matched by name on any interface; returning this same proxy makes a copy share
                // the lock set rather than reaching the blank state's own copy.
                if (method.Name == "ConstructICopy")
                    return new ReturnMessage(GetTransparentProxy(), args, args.Length, call.LogicalCallContext, call);
                // Unlock drops the code and answers whether it was held, so a release shows up in
                // the test as a code missing from the set.
                if (method.DeclaringType == typeof(IPriceList) && method.Name == "Unlock")
                    return new ReturnMessage(_held.Remove((string)args[0]), args, args.Length, call.LogicalCallContext, call);
                var reply = (IMethodReturnMessage)RemotingServices.GetRealProxy(_blank).Invoke(msg);
                // Null results and non-interface results pass through unchanged. An interface
                // result is wrapped in a new proxy with the same set and the same refused code, so
                // an IPriceList reached through any member of the state is still intercepted.
                if (reply.ReturnValue == null || !method.ReturnType.IsInterface)
                    return reply;
                return new ReturnMessage(new PriceListLocks(method.ReturnType, reply.ReturnValue, _held, _heldElsewhere).GetTransparentProxy(),
                    call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ASwitchToAListHeldByAnotherUserKeepsTheOwnListLocked()
        {
            var held = new HashSet<string> { "OWNPL" };
            // held starts as if the estimate had already locked OWNPL, which is also its Prm price
            // list and the name on the EDPL's price list document.
            var ed = new EstData(PriceListLocks.Make(held, "TAKENPL"));
            ed.Prm.PriceList = "OWNPL";
            var edpl = new EDPL(ed, null);
            var plDoc = new Ixrerio.Data.PLDoc.PLDoc();
            plDoc.PLInfo.Name = "OWNPL";
            edpl.PL = new Ixrerio.Busi.PL.PriceList(plDoc);

            bool currencyChanged;
            Assert.False(WriterPrmWin.ChangePriceList(edpl, "TAKENPL", null, null, null, false, "", out currencyChanged));

            // The set still holds OWNPL, so the failed switch did not release the own list;
            // TAKENPL was never added because its lock was refused.
            Assert.Equal(new[] { "OWNPL" }, held);
        }
    }
}
