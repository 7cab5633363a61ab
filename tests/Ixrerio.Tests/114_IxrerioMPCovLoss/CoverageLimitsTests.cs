using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    public class CoverageLimitsTests
    {
        /// <summary>
        /// The program's state (IXm8State) as the limits dialog meets it: no feature is available, lists are
        /// empty, and the translator has no tables loaded (it shows coverage names as they are stored).
        /// Every call is recorded in the calls list and a call named in the handlers runs that handler;
        /// interfaces give another fake that shares the handlers and the record.
        /// </summary>
        internal sealed class StateFake : RealProxy
        {
            readonly Dictionary<string, Func<object[], object>> _on;
            readonly List<KeyValuePair<string, object[]>> _calls;

            StateFake(Type type, Dictionary<string, Func<object[], object>> on, List<KeyValuePair<string, object[]>> calls) : base(type)
            {
                _on = on;
                _calls = calls;
            }

            public static T Make<T>(Dictionary<string, Func<object[], object>> on = null, List<KeyValuePair<string, object[]>> calls = null)
                => (T)new StateFake(typeof(T), on ?? new Dictionary<string, Func<object[], object>>(), calls ?? new List<KeyValuePair<string, object[]>>()).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                _calls.Add(new KeyValuePair<string, object[]>(method.Name, args));
                object result;
                Func<object[], object> handler;
                if (_on.TryGetValue(method.Name, out handler))
                    result = handler(args);
                else if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (ret == typeof(Translator))
                    result = new Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));
                else if (ret == typeof(bool))
                    result = false;
                else if (ret == typeof(string))
                    result = string.Empty;
                else if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    result = Array.CreateInstance(ret.GetGenericArguments()[0], 0);
                else if (ret.IsInterface)
                    result = new StateFake(ret, _on, _calls).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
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

        // An estimate with a dwelling limit of 100,000 and a contents limit of 50,000; gives the dwelling's ID.
        static EstData Estimate(out int dwellingID)
        {
            var ed = new EstData(StateFake.Make<IXm8State>());
            var coverages = ed.Adm.CoverageLossInfo.Coverages;
            dwellingID = coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling", PolicyLimit = 100000 });
            coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Contents, Name = "Contents", PolicyLimit = 50000 });
            return ed;
        }

        // One row of the limits dialog as its view builds it: a LimitItemPresenter over the working copy.
        static LimitItemPresenter Row(LimitsControlPresenter limits, CoverageDoc working)
        {
            var row = new LimitItemPresenter(limits.EstimateData, working.ID);
            row.Coverage = working;
            return row;
        }

        static List<CoverageDoc> Coverages(EstData ed)
        {
            var list = new List<CoverageDoc>();
            var coverages = ed.Adm.CoverageLossInfo.Coverages;
            CoverageDoc coverage;
            for (bool found = coverages.GetFirst(true, out coverage); found; found = coverages.GetNext(true, ref coverage))
                list.Add(coverage);
            return list;
        }

        static double Limit(EstData ed, string name) => Coverages(ed).Single(c => c.Name == name).PolicyLimit;

        /// <summary>
        /// The limits dialog edits copies of the estimate's coverages; a raised limit and a new coverage
        /// reach the estimate only when OK saves them.
        /// </summary>
        [Fact]
        public void ARaisedLimitAndANewCoverageReachTheEstimateOnSave()
        {
            int dwellingID;
            var ed = Estimate(out dwellingID);
            var limits = new LimitsControlPresenter(new LimitsControlModel(ed));
            limits.LoadData();
            Assert.Equal(new[] { "Dwelling", "Contents" }, limits.CoverageList.Select(c => c.Name));

            var dwelling = Row(limits, limits.CoverageList.Single(c => c.ID == dwellingID));
            Assert.Equal(100000, dwelling.PolicyLimit);
            dwelling.PolicyLimit = 150000;
            limits.UpdateLimitItem(dwelling);

            var added = Row(limits, limits.AddCovDoc());
            added.Feature = "Other Structures";
            added.PolicyLimit = 20000;
            limits.UpdateLimitItem(added);

            Assert.Equal(100000, Limit(ed, "Dwelling"));
            Assert.True(limits.ValidateData());
            limits.SaveData();

            Assert.Equal(150000, Limit(ed, "Dwelling"));
            Assert.Equal(50000, Limit(ed, "Contents"));
            Assert.Equal(20000, Limit(ed, "Other Structures"));
            Assert.Equal(3, Coverages(ed).Count);
        }

        /// <summary>
        /// Two rows renamed alike fail validation with the duplicates warning, so OK saves nothing.
        /// </summary>
        [Fact]
        public void TwoRowsOfTheSameNameFailValidation()
        {
            int dwellingID;
            var ed = Estimate(out dwellingID);
            var limits = new LimitsControlPresenter(new LimitsControlModel(ed));
            var warnings = new List<string>();
            limits.WarningMessage += warnings.Add;
            limits.LoadData();

            var contents = Row(limits, limits.CoverageList.Single(c => c.ID != dwellingID));
            contents.Feature = "Dwelling";
            limits.UpdateLimitItem(contents);

            Assert.False(limits.ValidateData());
            Assert.Single(warnings);
            Assert.Equal(new[] { "Dwelling", "Contents" }, Coverages(ed).Select(c => c.Name));
        }
    }
}
