/*
 * Checks PriceListOperations.ExistsInDatabase and AddToDatabaseAsync against an IPriceList built
 * with the nested Stand proxy. NewState builds new state, tables and table proxies on each call,
 * but all of them read and write this instance's _rows and _addFails, which xUnit creates fresh
 * for each test. The table answers lookups by filtering _rows on name. An add appends a row and
 * calls back Success, calls back DuplicateKey if the name exists, or throws when _addFails is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Shared.Xm8Operations;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Shared's price-list download stores each downloaded culture through PriceListOperations on the state's
    /// Xm8Tables.PriceList (an IPriceList, here answering from rows held in the test).
    /// </summary>
    public class PriceListOperationsTests
    {
        readonly List<PriceListSelectionItem> _rows = new List<PriceListSelectionItem>();
        bool _addFails;

        IXm8State NewState()
        {
            var table = Stand<IPriceList>.Make((method, args) =>
            {
                switch (method.Name)
                {
                    // Instance is 3 on both the table and the state, the same number the tests put
                    // first in each PriceListKey.
                    case "get_Instance": return 3;
                    // Only the second argument, the name, is matched, so rows of every culture
                    // with that name come back.
                    case "GetSelectionItems": return _rows.Where(r => r.Name == (string)args[1]).ToList();
                    case "AddAsync":
                        // Thrown before the callback runs, so the operation only learns of the
                        // failure through the exception.
                        if (_addFails) throw new InvalidOperationException("database is locked");
                        // The table refuses a second list of the same name.
                        var doc = (Ixrerio.Data.PLDoc.PLDoc)args[0];
                        bool dup = _rows.Any(r => r.Name == doc.PLInfo.Name);
                        if (!dup) _rows.Add(new PriceListSelectionItem { Name = doc.PLInfo.Name, Culture = doc.PLInfo.Culture, ProfileCode = "00" });
                        ((Action<DBOperationStatus>)args[1])(dup ? DBOperationStatus.DuplicateKey : DBOperationStatus.Success);
                        return null;
                }
                // Any other member throws, so an unexpected call from PriceListOperations fails
                // the test instead of getting a made-up answer.
                throw new NotSupportedException(method.Name);
            });
            var tables = Stand<IXm8Tables>.Make((method, args) => method.Name == "get_PriceList" ? table : throw new NotSupportedException(method.Name));
            return Stand<IXm8State>.Make((method, args) =>
            {
                switch (method.Name)
                {
                    case "get_Instance": return 3;
                    case "get_Xm8Tables": return tables;
                    // "00" is the only profile, and it is also the ProfileCode given to each
                    // stored row and to PriceList2SelectionItem.
                    case "GetPriceListProfiles": return new List<string> { "00" };
                }
                throw new NotSupportedException(method.Name);
            });
        }

        [Fact]
        public void ADownloadedCultureIsStoredOnceAndThenFound()
        {
            var state = NewState();
            var ops = new PriceListOperations();
            var key = new PriceListKey(3, "WAMO8X_DEC24", "en-US");
            var data = new PriceListData(new PriceList2SelectionItem(key, "00", "Moses Lake", false, null, null, null, 1, null, null, null, 0), null);

            // The table filters by name only, yet the fr-CA key checked last is not found while
            // the en-US row exists, so ExistsInDatabase must compare the culture itself.
            Assert.False(ops.ExistsInDatabase(state, key));
            var stored = ops.AddToDatabaseAsync(state, data);
            // The five-second bound makes a task that never completes fail the test rather than
            // hang it.
            Assert.True(stored.Wait(5000));
            Assert.True(stored.Result);
            Assert.True(ops.ExistsInDatabase(state, key));
            // A repeated add is refused by the table but reported as stored: the list is there.
            Assert.True(ops.AddToDatabaseAsync(state, data).Result);
            Assert.Single(_rows);
            // Another culture of the same list is not downloaded yet.
            Assert.False(ops.ExistsInDatabase(state, new PriceListKey(3, "WAMO8X_DEC24", "fr-CA")));
        }

        /// <summary>
        /// A table that fails the add faults the returned task (the download reports the error) instead of leaving it
        /// waiting forever.
        /// </summary>
        [Fact]
        public void AFailingAddFaultsTheTask()
        {
            _addFails = true;
            var key = new PriceListKey(3, "WAMO8X_DEC24", "en-US");
            var data = new PriceListData(new PriceList2SelectionItem(key, "00", "Moses Lake", false, null, null, null, 1, null, null, null, 0), null);

            var stored = new PriceListOperations().AddToDatabaseAsync(NewState(), data);

            // Wait rethrows a faulted task's exception wrapped in an AggregateException, and the
            // inner one is the table's InvalidOperationException.
            var error = Assert.Throws<AggregateException>(() => stored.Wait(5000));
            Assert.IsType<InvalidOperationException>(error.InnerException);
        }

        /// <summary>
        /// A RealProxy posing as interface T: every call, including property getters named get_X,
        /// goes to the handler with its MethodInfo and arguments, and the handler's return value is
        /// the call's result.
        /// </summary>
        class Stand<T> : RealProxy
        {
            readonly Func<MethodInfo, object[], object> _handler;
            Stand(Func<MethodInfo, object[], object> handler) : base(typeof(T)) { _handler = handler; }
            public static T Make(Func<MethodInfo, object[], object> handler) => (T)new Stand<T>(handler).GetTransparentProxy();
            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var args = call.Args;
                var result = _handler((MethodInfo)call.MethodBase, args);
                // The argument array is passed back so that values a handler writes into it reach
                // the caller as out or ref results.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }
    }
}
