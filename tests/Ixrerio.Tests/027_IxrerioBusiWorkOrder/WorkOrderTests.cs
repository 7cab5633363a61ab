using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    public class WorkOrderTests
    {
        /// <summary>
        /// The program's state (IXm8State) as the estimate and its work order meet it: every interface it hands
        /// out answers with defaults, no feature is available, lookups find no record (an asynchronous lookup
        /// calls back with "not found"), lists come back empty, its translator translates nothing (its default).
        /// </summary>
        sealed class StateFake : RealProxy
        {
            StateFake(Type type) : base(type) { }

            public static T Make<T>() => (T)new StateFake(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                object result;
                if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (method.Name == "IsAvailable")
                    result = false;
                else if (ret == typeof(bool))
                    result = !Array.Exists(method.GetParameters(), p => p.IsOut);
                else if (ret == typeof(string))
                    result = "";
                else if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    result = Array.CreateInstance(ret.GetGenericArguments()[0], 0);
                else if (ret.IsInterface)
                    result = new StateFake(ret).GetTransparentProxy();
                else if (ret == typeof(Translator))
                    result = new Translator(Make<Core.Interface.ITables.ICoreState>());
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else if (ret.IsClass && !ret.IsAbstract && ret.GetConstructor(Type.EmptyTypes) != null)
                    result = Activator.CreateInstance(ret);
                else
                    result = null;
                var ps = method.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                    if (method.Name.EndsWith("Async") && args[i] is Delegate callback)
                        callback.DynamicInvoke(Array.ConvertAll(callback.Method.GetParameters(),
                            p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null));
                }
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>Appends a priced, O&amp;P-able line to the room, as an import does.</summary>
        static void Line(EstData est, int roomID, string cat, string sel, string unit, double qty, double material, double labor)
        {
            var line = TransferItemDoc.Create();
            line.Cat = cat;
            line.Sel = sel;
            line.Act = "+";
            line.Unit = unit;
            line.Desc = sel;
            line.Calc = qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
            line.Qty = qty;
            line.RawOPable = true;
            TransferItemActivityDoc act = line.FindActivityCreateIfNeeded("+");
            act.MatNCS = material;
            act.LabBase = labor;
            Assert.True(est.LIN_AppendItem(roomID, est.NextAvailLinID, line, 0, LinInsertSource.Standard, true));
        }

        [Fact]
        public void AWorkOrderTakesTheEstimatesCategoriesAtTheirPercentageWithItsOverheadAndProfit()
        {
            // Sketch.Busi is not built here: the sketch the work order tells of deleted lines is blank.
            Sketch.Interface.Hook.GetModuleExtension = (dll, type) => StateFake.Make<Sketch.Interface.IDocModule>();
            // An estimate with 10% overhead and 10% profit: drywall 300.00 and painting 200.00 in one room.
            EstData est = EstData.CreateNewEst("XX", "WO", null, StateFake.Make<IXm8State>());
            est.Prm.Overhead = 10;
            est.Prm.Profit = 10;
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = est.NextAvailGrpID };
            Assert.True(est.AddNewGroup(est.RootGroup, null, room));
            Line(est, room.ID, "DRY", "1/2", "SF", 100, 1.00, 2.00);
            Line(est, room.ID, "PNT", "S", "SF", 100, 0.50, 1.50);

            // A new work order copies the estimate, takes O&P from its parameters and lists its categories at 100%.
            var woData = new WorkOrderData(est);
            WorkOrderCatsDoc cats = woData.WorkOrderInfo.EstAttributes.Categories;
            Assert.True(cats.Get("DRY", out WorkOrderCatDoc dry));
            Assert.True(cats.Get("PNT", out WorkOrderCatDoc pnt));
            Assert.Equal(100, dry.Percent);
            Assert.Equal(10, woData.WorkOrderInfo.SetupInfo.Addon1);

            // The contractor takes all of the drywall and half of the painting.
            pnt.Percent = 50;
            woData.ApplySelectedFilters();

            var accum = new WorkOrderAccum(woData, false, woData.WorkOrderEDPL.ED);
            Assert.Equal(400.00, accum.ItemTotalAddon, 2);     // 300.00 + half of 200.00
            Assert.Equal(0.00, accum.ItemTotalNonAddon, 2);
            Assert.Equal(40.00, accum.Addon1Total, 2);         // overhead 10%
            Assert.Equal(40.00, accum.Addon2Total, 2);         // profit 10%
            // The estimate's figures before the percentages, kept for the "original" column.
            Assert.Equal(500.00, woData.WorkOrderInfo.EstAttributes.OrigItemsTotalOP, 2);
            Assert.Equal(50.00, woData.WorkOrderInfo.EstAttributes.OrigAddon1, 2);
            // The estimate keeps its own prices and quantities.
            foreach (SumItemDoc sumItem in est.SumItems)
            {
                est.GetExtendedSummaryInfo(sumItem.ID, "+", null, out int lines, out double qty, out double total);
                Assert.Equal(100, qty, 2);
                Assert.Equal(sumItem.Cat == "DRY" ? 300.00 : 200.00, total, 2);
            }
        }

        [Fact]
        public void AWorkOrderOfUnpricedItemsGivesEachCategoryZeroPercentAndListsItsRoom()
        {
            Sketch.Interface.Hook.GetModuleExtension = (dll, type) => StateFake.Make<Sketch.Interface.IDocModule>();
            EstData est = EstData.CreateNewEst("XX", "WO", null, StateFake.Make<IXm8State>());
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = est.NextAvailGrpID };
            Assert.True(est.AddNewGroup(est.RootGroup, null, room));
            Line(est, room.ID, "DRY", "1/2", "SF", 100, 0, 0);
            var woData = new WorkOrderData(est);
            woData.ApplySelectedFilters();

            var accum = new WorkOrderAccum(woData, false, woData.WorkOrderEDPL.ED);
            Assert.Equal(0.0, ((WorkOrderCategoryInfo)accum.GetCategory("DRY")).Percent);
            // A room is looked up before any walk of the groups.
            Assert.Equal(room.ID, accum.GetGroup(room.ID).GrpID);
        }
    }
}
