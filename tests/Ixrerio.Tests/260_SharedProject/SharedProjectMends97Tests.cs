using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.Project;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Shared.Project's models as the estimate screens drive them: edits that must leave the estimate marked
    /// as having something to save.
    /// </summary>
    public class SharedProjectMends97Tests
    {
        /// <summary>EstimateBuilder's blank state with a translator that shows codes as they are.</summary>
        sealed class WithTranslator : RealProxy
        {
            readonly object _blank = EstimateBuilder.State();
            readonly Translator _translator = new Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));

            WithTranslator() : base(typeof(IXm8State)) { }

            public static IXm8State Make() => (IXm8State)new WithTranslator().GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "get_Translator" || call.MethodName == "ConstructICopy")
                    return new ReturnMessage(call.MethodName == "ConstructICopy" ? GetTransparentProxy() : _translator,
                        call.Args, call.ArgCount, call.LogicalCallContext, call);
                return RemotingServices.GetRealProxy(_blank).Invoke(msg);
            }
        }

        [Fact]
        public void AnEditStaysUnsavedUntilItIsSaved()
        {
            // The grand total adjustment: a second, equal set (a field losing focus) must not hide the first one.
            var adjustment = new GrandTotalAdjustmentModel(EstimateBuilder.Estimate("P1", "KITCHEN"));
            Assert.True(adjustment.SetAdjustedGrandTotalAmt(350.00));
            Assert.False(adjustment.SetAdjustedGrandTotalAmt(350.00));
            Assert.True(adjustment.IsChanged);
            Assert.True(adjustment.SetAdjustedGrandTotalPercent(5));
            Assert.False(adjustment.SetAdjustedGrandTotalPercent(5));
            Assert.True(adjustment.IsChanged);

            // A labor minimum's new base amount marks the estimate changed, so it is saved.
            var est = new EstData(WithTranslator.Make());
            est.EstimateDoc.EmbeddedPL.Minimums.Add(new MinimumDoc { ID = 1, Category = "DRY", Selector = "LAB", Description = "Drywall labor minimum", Amount = 100 });
            var minimums = new LaborMinimumModel(new EDPL(est, null));
            est.Changed = false;
            minimums.ModifyBaseAmount(1, 150);
            Assert.Equal(150, minimums.EstimateMinimums[0].BaseAmount);
            Assert.True(est.Changed);
        }
    }
}
