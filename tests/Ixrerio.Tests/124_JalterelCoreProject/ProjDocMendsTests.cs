/*
 * Calls project document helpers and the report ProjAB owner lookup, then checks results and side
 * effects. Bag produces working objects from document interfaces through a RealProxy by storing
 * whatever is set, so helpers can run without concrete document classes. Where concrete documents
 * exist (SumItemDoc, CoveragesDoc, PTItemActDoc and others), the tests use those instead. The
 * ProjAB test builds a real estimate and must call AccumulateProjAmounts before asking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Xunit;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The document helpers of Jalterel.Core.Project (Extensions/ProjDoc) on the estimate's documents, and
    /// the owner lookup of the report answer base.
    /// </summary>
    public class ProjDocMendsTests
    {
        /// <summary>A document interface whose properties keep what is set; lists start empty.</summary>
        private sealed class Bag : RealProxy
        {
            /// <summary>
            /// Keys are property names without their accessor prefix, so a getter and its setter
            /// share one entry.
            /// </summary>
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

            private Bag(Type type) : base(type) { }

            /// <summary>
            /// The transparent proxy is typed as T, and every call made on it is routed to Invoke.
            /// </summary>
            public static T Make<T>() => (T)new Bag(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                var ret = method.ReturnType;
                object result = null;
                // Equals and GetHashCode are answered first, by proxy identity and the Bag's own
                // hash. List lookups and Assert.Equal can then compare proxies without these calls
                // reaching the property branches.
                if (method.Name == "Equals")
                    result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
                else if (method.Name == "GetHashCode")
                    result = GetHashCode();
                else if (method.Name.StartsWith("set_"))
                    _values[method.Name.Substring(4)] = call.Args[0];
                else if (!_values.TryGetValue(method.Name.Substring(4), out result))
                {
                    // IList<T> properties start as an empty List<T> and value types start at their
                    // default. Any other reference type stays null.
                    if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IList<>))
                        result = Activator.CreateInstance(typeof(List<>).MakeGenericType(ret.GetGenericArguments()));
                    else if (ret.IsValueType && ret != typeof(void))
                        result = Activator.CreateInstance(ret);
                    _values[method.Name.Substring(4)] = result;
                }
                // The ReturnMessage carries the result with no out arguments and keeps the
                // caller's call context.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// EndTime null marks a session that is still open.
        /// </summary>
        private static ISessionDoc Session(string user, DateTime? end)
        {
            var session = Bag.Make<ISessionDoc>();
            session.UserID = user;
            session.EndTime = end;
            return session;
        }

        [Fact]
        public void An_owner_number_past_the_last_owner_is_not_found_while_the_last_session_is_open()
        {
            var stats = Bag.Make<ISessionStatsDoc>();
            stats.Items.Add(Session("ann", new DateTime(2024, 1, 2)));
            stats.Items.Add(Session("bob", null));

            // With two owners and the last session still open, owner 5 does not exist: the result
            // is false and both out values are null.
            Assert.False(stats.GetNthOwner(5, out var start, out var end));
            Assert.Null(start);
            Assert.Null(end);
        }

        [Fact]
        public void An_owner_asked_again_after_a_missing_owner_is_still_answered()
        {
            // Both sessions are closed. Owner(n) builds the STATS pair under 112 with OWNERSHIP n
            // as its Next.
            var ed = EstimateBuilder.Estimate("P");
            ed.SessionStats.Add(new SessionDoc { UserID = "ann", UserName = "Ann", EndTime = new XWDateTime(2024, 1, 2) });
            ed.SessionStats.Add(new SessionDoc { UserID = "bob", UserName = "Bob", EndTime = new XWDateTime(2024, 1, 3) });
            var ab = new Ixrerio.Rpt.ProjAB.ProjAB(ed, ProjAmountsIgnore.Contingencies);
            ab.AccumulateProjAmounts();
            ABPair Owner(int number) => new ABPair(112, (int)ABID.STATS) { Next = new ABPair((int)ABID.OWNERSHIP, number) };

            // Owner 1 answers with the second session's user name, so owner numbers start at 0.
            Assert.Equal(ABStatus.OK, ab.GetValue(Owner(1), new ABQuestion((int)ABID.USER_NAME), out var first));
            Assert.Equal("Bob", first);
            // The failed lookup for owner 5 must leave no state behind, because owner 1 is asked
            // again straight afterwards and must still be answered.
            Assert.NotEqual(ABStatus.OK, ab.GetValue(Owner(5), new ABQuestion((int)ABID.USER_NAME), out _));
            Assert.Equal(ABStatus.OK, ab.GetValue(Owner(1), new ABQuestion((int)ABID.USER_NAME), out var again));
            Assert.Equal("Bob", again);
        }

        [Fact]
        public void Saving_the_first_coverage_deductible_it_already_has_leaves_a_later_coverage_alone()
        {
            ICoveragesDoc coverages = new CoveragesDoc();
            foreach (var deductible in new[] { 500.0, 1000.0 })
            {
                var coverage = coverages.CreateItem();
                coverage.Name = "Cov " + deductible;
                coverage.Deductible = deductible;
                coverages.Items.Add(coverage);
            }

            // The first coverage already has 500, so saving 500 returns false with an empty name.
            // The second coverage keeps its 1000.
            Assert.False(coverages.SaveFirstCoverageDeductible(500, out _, out var name));
            Assert.Equal("", name);
            Assert.Equal(1000, coverages.Items[1].Deductible);
        }

        [Fact]
        public void Copies_keep_the_retired_item_info_and_the_texture()
        {
            ISumItemDoc item = new SumItemDoc(), itemCopy = new SumItemDoc();
            item.MILRetiredInfo.DrillDownType = Jalterel.Core.Project.DrillDownEnum.RetiredItem;
            item.MILRetiredInfo.DrillDownItemID = 42m;
            // CopyTo must carry both MILRetiredInfo fields, and Compare returns 0 once the copy
            // matches.
            item.CopyTo(itemCopy);
            Assert.Equal(Jalterel.Core.Project.DrillDownEnum.RetiredItem, itemCopy.MILRetiredInfo.DrillDownType);
            Assert.Equal(42m, itemCopy.MILRetiredInfo.DrillDownItemID);
            Assert.Equal(0, item.Compare(itemCopy));

            IProjImageDoc image = new ProjImageDoc(), imageCopy = new ProjImageDoc();
            image.TextureID = "brick-7";
            image.CopyTo(imageCopy);
            Assert.Equal("brick-7", imageCopy.TextureID);
        }

        [Fact]
        public void The_actual_replacement_cost_of_a_receipted_item_without_a_tracker_uses_the_old_calculation()
        {
            IPTItemActDoc act = new PTItemActDoc();
            act.Quantity = 3;
            act.BaseAmount = 100;
            var receipt = act.Receipts.CreateItem();
            receipt.Qty = 3;
            receipt.ReceiptTotal = 120;
            act.Receipts.Items.Add(receipt);
            IPaymentTrackerDoc oldCalc = new PaymentTrackerDoc();
            // Checked first so the next assertion really sets a tracker with both new calculations
            // off against a null tracker.
            Assert.False(oldCalc.NewQtyCalc || oldCalc.NewReceiptRCBRoundingCalc);

            // Receipt quantity equals act quantity here: 3 at a base of 100 with a receipt total
            // of 120.
            Assert.Equal(act.GetActualReplacementCost(oldCalc, act.Receipts), act.GetActualReplacementCost(null, act.Receipts));
        }

        [Fact]
        public void Two_invoice_pages_of_one_vendor_made_the_same_day_get_different_ids()
        {
            // The two invoices differ only in time of day, so GetID must use more than the vendor
            // and the date.
            var morning = Bag.Make<IVendorInvoiceDoc>();
            morning.VendorCompany = "Acme";
            morning.InvoiceCreationDate = new DateTime(2024, 3, 4, 9, 15, 0);
            var afternoon = Bag.Make<IVendorInvoiceDoc>();
            afternoon.VendorCompany = "Acme";
            afternoon.InvoiceCreationDate = new DateTime(2024, 3, 4, 14, 40, 0);

            Assert.NotEqual(morning.GetID(), afternoon.GetID());
        }

        [Fact]
        public void A_grouping_added_before_a_group_that_is_not_a_child_goes_last()
        {
            var parent = Bag.Make<IGroupingDoc>();
            var room = Bag.Make<IGroupingDoc>();
            var added = Bag.Make<IGroupingDoc>();
            parent.GroupingItems.Add(room);

            // The anchor is a new grouping that is not among parent's children, so the added
            // grouping goes after room.
            parent.AddBefore(Bag.Make<IGroupingDoc>(), added);

            Assert.Equal(new[] { room, added }, parent.GroupingItems);
        }

        [Fact]
        public void A_report_is_attached_to_info_that_has_none_yet()
        {
            var info = Bag.Make<VelroFenInfoDoc>();

            // Before the call the info holds no stored reports; afterwards the list holds exactly
            // the one name passed.
            info.AttachReport("Summary");

            Assert.Equal(new[] { "Summary" }, info.AttachedReports);
        }
    }
}
