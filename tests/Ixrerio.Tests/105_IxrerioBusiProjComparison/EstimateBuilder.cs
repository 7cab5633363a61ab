using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Estimates as the program builds them (EstData on the program's state, rooms attached with the next
    /// free group ID, line items inserted through LIN_InsertItem), for the comparison and merge tests.
    /// </summary>
    internal static class EstimateBuilder
    {
        /// <summary>
        /// The program's state (IXm8State) and what it hands out, with nothing installed: every interface
        /// answers with defaults, lookups with an out document find nothing, no feature is available, lists
        /// come back empty and records (the user) are blank.
        /// </summary>
        internal sealed class Blank : RealProxy
        {
            private readonly Dictionary<string, object> _records = new Dictionary<string, object>();

            private Blank(Type type) : base(type) { }

            public static T Make<T>() => (T)new Blank(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                var ps = method.GetParameters();
                object result;
                if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (ret == typeof(bool))
                    result = method.Name != "IsAvailable" && !Array.Exists(ps, p => p.IsOut && !p.ParameterType.GetElementType().IsValueType);
                else if (ret == typeof(string))
                    result = "";
                else if (ret.IsArray)
                    result = Array.CreateInstance(ret.GetElementType(), 0);
                else if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    result = Array.CreateInstance(ret.GetGenericArguments()[0], 0);
                else if (ret.IsInterface)
                    result = new Blank(ret).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else if (method.Name.StartsWith("get_") && ret.IsClass && !typeof(Delegate).IsAssignableFrom(ret) && ret.GetConstructor(Type.EmptyTypes) != null)
                {
                    if (!_records.TryGetValue(method.Name, out result))
                        _records[method.Name] = result = Activator.CreateInstance(ret);
                }
                else
                    result = null;
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        public static IXm8State State() => Blank.Make<IXm8State>();

        /// <summary>An estimate of project code projCode with one room per code given.</summary>
        public static EstData Estimate(string projCode, params string[] roomCodes)
        {
            var ed = new EstData(State());
            ed.Info.ProjCode = projCode;
            ed.Info.ProfileCode = "PROF";
            ed.Info.ProjectGUID = Guid.NewGuid().ToString();
            foreach (string code in roomCodes)
            {
                var room = new GroupingDoc { Code = code, Desc = code, ID = ed.GetNextAvailGrpID(true) };
                Assert.True(ed.AttachGroup(ed.RootGroup, room));
            }
            return ed;
        }

        public static GroupingDoc Room(EstData ed, string code)
        {
            GroupingDoc room;
            Assert.True(ed.RootGroup.GetFromCode(code, out room), code);
            return room;
        }

        /// <summary>
        /// Appends a line item of the category, quantity (its calculation), unit price and activity ("+" unless given,
        /// "-" or "&amp;", whose two halves both get the price) to the room.
        /// </summary>
        public static int AddItem(EstData ed, string roomCode, string cat, string sel, string desc, double qty, double unitPrice, string act = "+")
        {
            TransferItemDoc item = TransferItemDoc.Create();
            item.Cat = cat;
            item.Sel = sel;
            item.Act = act;
            item.Desc = desc;
            item.Unit = "SF";
            item.Calc = qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
            item.Qty = qty;
            foreach (char a in act == "&" ? "-+" : act)
                item.FindActivityCreateIfNeeded(a.ToString()).SetUnitPrice(unitPrice, false, 2);
            GroupingDoc room = Room(ed, roomCode);
            int last = 0;
            foreach (ItemDoc prev in room.Items)
                last = prev.ID;
            int id = ed.NextAvailLinID;
            int splitID;
            Assert.True(ed.LIN_InsertItem(room.ID, last, id, item, 0, LinInsertSource.Standard, false, out splitID));
            return id;
        }

        /// <summary>Category and quantity of each line item of the room, in order.</summary>
        public static List<string> Items(EstData ed, GroupingDoc room)
        {
            var items = new List<string>();
            foreach (ItemDoc item in room.Items)
            {
                TransferItemDoc tr = TransferItemDoc.Create();
                tr.GetFromLinObj(ed, item.ID);
                items.Add(tr.Cat + " " + tr.Qty);
            }
            return items;
        }

        /// <summary>
        /// What merging needs around the estimates: a data folder for the estimates' attachment caches (no
        /// storage server: nothing is uploaded), and the sketch module's entry point answering with a sketch
        /// document that holds no sketch (Sketch.Busi is not loaded here).
        /// </summary>
        public static void UseLocalCachesAndNoSketches()
        {
            var root = Path.Combine(Path.GetTempPath(), "ixrerio-estimates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            TestRun.SetDataPathIfUnset();
            Ixrerio.Busi.XssCache.XssCacheBase.BaseUrl = "http://127.0.0.1:9/";
            Ixrerio.Busi.XssCache.XssClientCache.BasePath = root;
            Sketch.Interface.Hook.GetModuleExtension = (dll, type) => Blank.Make<Sketch.Interface.IDocModule>();
        }
    }
}
