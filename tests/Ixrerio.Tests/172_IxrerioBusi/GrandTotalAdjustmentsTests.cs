using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Xunit;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The grand total adjustment as the estimate's adjustment dialog drives it (Shared.Project's
    /// GrandTotalAdjustmentModel): the totals of an estimate, a new adjusted grand total, the save that stores
    /// it as the estimate's adjustment fee and GT_ADJUSTMENT, and the estimate opened again.
    /// </summary>
    public class GrandTotalAdjustmentsTests
    {
        /// <summary>The program's state with nothing installed: interfaces answer with defaults.</summary>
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
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else if (ret.IsClass && !ret.IsAbstract && ret.GetConstructor(Type.EmptyTypes) != null)
                    result = Activator.CreateInstance(ret);
                else
                    result = null;
                var ps = method.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// One room with 100 SF of drywall (material 1.00, labor 2.00 a unit: 300.00), 10% overhead and 10%
        /// profit, 8% tax on the material: a grand total of 300 + 30 + 30 + 8 = 368.00.
        /// </summary>
        static EstData Estimate()
        {
            // Sketch.Busi is not built here, so the rooms' sketches (and their dimension variables) are blank.
            Sketch.Interface.Hook.GetModuleExtension = (dll, type) => StateFake.Make<Sketch.Interface.IDocModule>();
            EstData est = EstData.CreateNewEst("XX", "GTA", null, StateFake.Make<IXm8State>());
            est.Prm.Overhead = 10;
            est.Prm.Profit = 10;
            est.Prm.SalesTaxes.Add(new SalesTaxDoc { Type = "Material", Base = "DIV_MAT", Rate = 8, Result = "", TaxOP = SalesTaxDoc.TaxOPType.Neither });
            int coverage = est.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = est.NextAvailGrpID };
            Assert.True(est.AddNewGroup(est.RootGroup, null, room));

            var line = EstimateLines.Drywall(coverage);
            line.Taxable = true;
            line.RawOPable = true;
            Assert.True(est.LIN_AppendItem(room.ID, est.NextAvailLinID, line, 0, LinInsertSource.Standard, true));
            return est;
        }

        [Fact]
        public void AnAdjustedGrandTotalIsSavedAsTheAdjustmentFeeAndReadBackOnReopening()
        {
            EstData est = Estimate();

            var adjustments = new GrandTotalAdjustments(est);
            Assert.Equal(368.00, adjustments.BaseGrandTotal, 2);
            Assert.Equal(368.00, adjustments.AdjustedGTAmt, 2);

            Assert.True(adjustments.SetAdjustedGrandTotalAmt(350.00));
            Assert.Equal(-18.00, adjustments.Adjustment, 2);
            adjustments.SaveGrandTotalValues();

            Assert.Equal(350.00, est.GTAdjustment.Amount, 2);     // the adjusted grand total
            Assert.Equal(-18.00, est.Prm.PermitsAndFees.GetAdjustmentDoc().Amount, 2);

            // Opened again: the stored fee brings the grand total to 350.00, and it is taken out of the base.
            var reopened = new GrandTotalAdjustments(est);
            Assert.Equal(350.00, reopened.AdjustedGTAmt, 2);
            Assert.Equal(368.00, reopened.BaseGrandTotal, 2);
            Assert.Equal(-18.00, reopened.Adjustment, 2);
        }
    }
}
