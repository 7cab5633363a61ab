using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Issue 91's mends in 105 (estimate comparison) and 104 (project management).
    /// </summary>
    public class ProjComparisonMendsTests
    {
        #region estimate comparison

        /// <summary>
        /// The first estimate installs drywall and, as a second line, removes it; the revision has
        /// one remove-and-replace line. Its install half matches the first line and its remove half
        /// the second. Removals are totalled with their own category.
        /// </summary>
        private static EstimateComparisonResults CompareInstallAndRemoveWithRemoveAndReplace()
        {
            EstData original = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(original, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0);
            EstimateBuilder.AddItem(original, "KITCHEN", "DRY", "1/2", "Drywall", 96, 1.0, "-");
            EstData revised = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(revised, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0, "&");
            original.Setting.AccumulateRemovalWithCategory = true;
            revised.Setting.AccumulateRemovalWithCategory = true;

            string log;
            return EstimateComparison.Compare(original, revised, EstimateComparisonFlags.Modification | EstimateComparisonFlags.GatherCategoryComparisonInfo, out log);
        }

        [Fact]
        public void ARemoveHalfOrSummaryItemMatchedByALaterOneIsNotAlsoReportedAsAdded()
        {
            EstimateComparisonResults results = CompareInstallAndRemoveWithRemoveAndReplace();

            ItemComparisonResult[] items = results.Groups.Cast<GroupingComparisonResult>()
                .SelectMany(g => g.ItemResults.Cast<ItemComparisonResult>()).ToArray();
            // Each half of the revised line is reported once, beside the line it matched.
            Assert.Equal(new[] { "+ +", "- -" }, items.Select(i => i.ItemAct1 + " " + i.ItemAct2));

            CategoryComparisonResult drywall = Assert.Single(results.CategoryResults);
            SummaryItemComparisonResult[] sums = drywall.SummaryItemResults.Cast<SummaryItemComparisonResult>().ToArray();
            Assert.Equal(2, sums.Length);
            Assert.All(sums, s => Assert.Equal(ComparisonType.Matched, s.ComparisonType));
        }

        [Fact]
        public void MatchedRoomsReportVariablesDifferWhenTheirSizesDifferModerately()
        {
            EstData original = EstimateBuilder.Estimate("P1", "KITCHEN", "BATH");
            EstData revised = EstimateBuilder.Estimate("P1", "KITCHEN", "BATH");
            // The kitchen floor grew from 200 to 250 SF (a score of 0.64); the bath stayed 60 SF.
            EstimateBuilder.Room(original, "KITCHEN").Dim.DimVarsSum.PutF(200);
            EstimateBuilder.Room(revised, "KITCHEN").Dim.DimVarsSum.PutF(250);
            EstimateBuilder.Room(original, "BATH").Dim.DimVarsSum.PutF(60);
            EstimateBuilder.Room(revised, "BATH").Dim.DimVarsSum.PutF(60);

            string log;
            EstimateComparisonResults results = EstimateComparison.Compare(original, revised, EstimateComparisonFlags.Modification, out log);

            GroupingComparisonResult Result(string code) => results.Groups.Cast<GroupingComparisonResult>()
                .Single(g => g.GroupIDs1.Contains(EstimateBuilder.Room(original, code).ID));
            Assert.True(Result("KITCHEN").VarsDiffer);
            Assert.False(Result("BATH").VarsDiffer);
        }

        #endregion

        #region project management

        /// <summary>
        /// The program's state with nothing installed (EstimateBuilder.Blank), except that the
        /// asynchronous table calls answer at once: profile changes and locks succeed, loading an
        /// estimate document fails, and each unlock is recorded.
        /// </summary>
        private sealed class Tables : RealProxy
        {
            private readonly object _inner;
            private readonly List<string> _unlocks;

            private Tables(Type type, object inner, List<string> unlocks) : base(type) { _inner = inner; _unlocks = unlocks; }

            public static T Make<T>(List<string> unlocks) =>
                (T)new Tables(typeof(T), EstimateBuilder.Blank.Make<T>(), unlocks).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                object[] args = call.Args;
                object result = null;
                switch (method.Name)
                {
                    case "ConstructICopy":
                        result = GetTransparentProxy();
                        break;
                    case "ChangeProfileAsync":
                        ((Action<string>)args[1])(null);
                        break;
                    case "LockAsync":
                        ((Action<bool, string[]>)args[4])(true, new string[0]);
                        break;
                    case "SelectEstimateDocAsync":
                        ((Action<bool, EstimateDoc, string>)args[4])(false, null, "not found");
                        break;
                    case "UnlockAsync":
                        _unlocks.Add(args[0] + "/" + args[1]);
                        ((Action<bool>)args[2])(true);
                        break;
                    default:
                        result = method.Invoke(_inner, args);
                        if (method.ReturnType.IsInterface && result != null)
                            result = new Tables(method.ReturnType, result, _unlocks).GetTransparentProxy();
                        break;
                }
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ImportingAnEstimateThatFailsToLoadReleasesItsLock()
        {
            var unlocks = new List<string>();
            var import = new Estimate(Tables.Make<IXm8State>(unlocks), new ScheduleDoc { Name = "Kitchen" });
            bool? imported = null;

            import.ImportAsync(new ImportedEstDoc { Name = "JONES", Profile = "PROF" }, "Rough-in", ok => imported = ok);

            Assert.Equal(false, imported);
            Assert.Equal(new[] { "PROF/JONES" }, unlocks);
        }

        [Fact]
        public void TheAllTasksEmailForNoResourceIsTheClosingText()
        {
            Assert.Equal("\n" + Ixrerio.Data.Res.RS.PROJMAN_EMAIL_THANK_YOU, Email.GetAllActiveTasksEmailMessage(null, null));
        }

        #endregion
    }
}
