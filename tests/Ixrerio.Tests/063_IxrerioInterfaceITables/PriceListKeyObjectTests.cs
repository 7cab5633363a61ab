/*
 * Tests PriceListKeyObject's lookup through IXm8State without a database. NewState builds the
 * state, its Xm8Tables and the IPriceList table as RealProxy-backed interfaces whose calls all go
 * to a handler. The price list handler answers the four-argument GetSelectionItems from Rows,
 * filtered by name, and records the profile list it was asked with. Any other member throws
 * NotSupportedException, so a test fails if the key object calls something unexpected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Interface.ITables;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// A price list named by the mobile parts (Shared's PriceListModel, the download's culture check) as a
    /// PriceListKeyObject, looked up through the state's Xm8Tables.PriceList: the IPriceList table, here answering
    /// its selection items for the asked name and profiles from rows held in the test.
    /// </summary>
    public class PriceListKeyObjectTests
    {
        /// <summary>
        /// Two rows share a name and differ only by culture; the third row has another name.
        /// </summary>
        static readonly PriceListSelectionItem[] Rows =
        {
            new PriceListSelectionItem { Name = "WAMO8X_DEC24", Culture = "en-US", ProfileCode = "00", Description = "Moses Lake", CurrencyID = 1 },
            new PriceListSelectionItem { Name = "WAMO8X_DEC24", Culture = "fr-CA", ProfileCode = "00", Description = "Moses Lake (fr)", CurrencyID = 2 },
            new PriceListSelectionItem { Name = "ORBE8X_DEC24", Culture = "en-US", ProfileCode = "00", Description = "Bend", CurrencyID = 1 },
        };

        /// <summary>
        /// Each GetSelectionItems call appends its profile list here, and the first test reads the
        /// last entry.
        /// </summary>
        readonly List<List<string>> _askedProfiles = new List<List<string>>();

        IXm8State NewState(string profileCode)
        {
            var table = Stand<IPriceList>.Make((method, args) =>
            {
                if (method.Name == "get_Instance") return 3;
                // As the handler reads them, args[0] is the profile list and args[1] the name; the
                // other two arguments are ignored.
                if (method.Name == "GetSelectionItems" && args.Length == 4)
                {
                    _askedProfiles.Add((List<string>)args[0]);
                    return Rows.Where(r => r.Name == (string)args[1]).ToList();
                }
                throw new NotSupportedException(method.Name);
            });
            // Property getters reach a handler as get_ methods, so get_PriceList is how the key
            // object reaches the table.
            var tables = Stand<IXm8Tables>.Make((method, args) => method.Name == "get_PriceList" ? table : throw new NotSupportedException(method.Name));
            return Stand<IXm8State>.Make((method, args) =>
            {
                switch (method.Name)
                {
                    case "get_Instance": return 3;
                    case "get_ProfileCode": return profileCode;
                    case "get_Xm8Tables": return tables;
                    // The list holds only the state's own profile code, so the test can tell which
                    // list was passed on to the table.
                    case "GetPriceListProfiles": return new List<string> { profileCode };
                }
                throw new NotSupportedException(method.Name);
            });
        }

        [Fact]
        public void AKeyWithACultureResolvesToThatStoredList()
        {
            var keyObj = new PriceListKeyObject("WAMO8X_DEC24", "fr-CA", NewState("P1"));

            PriceList2SelectionItem item = keyObj.GetItem();

            Assert.NotNull(item);
            // Instance comes from the table's get_Instance, which answers 3.
            Assert.Equal(3, item.Instance);
            Assert.Equal("fr-CA", item.Culture);
            Assert.Equal("Moses Lake (fr)", item.Description);
            Assert.Equal(2, item.CurrencyID);
            // The lookup is limited to the state's price-list profiles.
            Assert.Equal(new List<string> { "P1" }, _askedProfiles.Last());
        }

        [Fact]
        public void AListStoredOnlyInOtherCulturesDoesNotExistForThisCulture()
        {
            var state = NewState("P2");

            // de-DE has no row under this name, so the key does not exist even though the name
            // does. A null culture with an unknown name finds nothing either.
            Assert.False(new PriceListKeyObject("WAMO8X_DEC24", "de-DE", state).Exists());
            Assert.True(new PriceListKeyObject("WAMO8X_DEC24", "en-US", state).Exists());
            Assert.False(new PriceListKeyObject("NOSUCH_PL", null, state).Exists());
        }

        /// <summary>An interface answered by a handler: the method and its arguments.</summary>
        class Stand<T> : RealProxy
        {
            readonly Func<MethodInfo, object[], object> _handler;

            /// <summary>
            /// base(typeof(T)) makes a proxy that implements interface T.
            /// </summary>
            Stand(Func<MethodInfo, object[], object> handler) : base(typeof(T)) { _handler = handler; }

            public static T Make(Func<MethodInfo, object[], object> handler) => (T)new Stand<T>(handler).GetTransparentProxy();

            public override IMessage Invoke(IMessage message)
            {
                // Every call arrives as a method call message. The handler's value becomes the
                // return value, and the arguments are passed back unchanged as the out arguments.
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                var args = call.Args;
                var result = _handler(method, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }
    }
}
