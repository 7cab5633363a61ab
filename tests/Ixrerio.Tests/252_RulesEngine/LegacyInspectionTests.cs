/*
 * Runs InspectionManager over a LegacyInspector that wraps a recording estimate inspector. It
 * checks how run modes become launch settings and rule lists, and how the reported violations and
 * status come back. The estimate data behind the EDPL is built on a proxy that answers every
 * IXm8State call with a default value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Core.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using RulesEngine.Interfaces;
using RulesEngine.Shared.AntiCorruption;
using RulesEngine.Shared.Evaluation;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// An estimate inspected through the inspection manager over the legacy inspector, as the evaluation
    /// factory joins them when the rules engine is off: the run mode reaches the estimate inspector as its
    /// launch setting, the violations it reports come back as the results, and the results' status is
    /// scored by the same inspector.
    /// </summary>
    public class LegacyInspectionTests
    {
        /// <summary>The program's state with nothing installed: interfaces answer with defaults.</summary>
        sealed class StateFake : RealProxy
        {
            StateFake(Type type) : base(type) { }

            /// <summary>
            /// Wraps a new proxy for T; every call on it goes through Invoke.
            /// </summary>
            public static T Make<T>() => (T)new StateFake(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                object result;
                // ConstructICopy returns the same proxy, so a copy of the state behaves like the
                // state itself. Otherwise the result is false for bool and an empty string for
                // string. Any IEnumerable<T> gets an empty array and any interface a further
                // proxy. Other value types get zero, and everything else gets null.
                if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (ret == typeof(bool))
                    result = false;
                else if (ret == typeof(string))
                    result = string.Empty;
                else if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    result = Array.CreateInstance(ret.GetGenericArguments()[0], 0);
                else if (ret.IsInterface)
                    result = new StateFake(ret).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else
                    result = null;
                // Out parameters of value types left null get their zero value, since the caller
                // unboxes them from the returned arguments.
                var ps = method.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                // The argument array goes back with the return value, so out and ref values reach
                // the caller.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The estimate inspector at the boundary: it reports one missing date of loss for the rules it is
        /// asked for, and scores a list holding a violation as passing with warnings.
        /// </summary>
        sealed class EstimateInspector : IProjMasterInspectDataNew
        {
            /// <summary>
            /// LaunchMode and Rules record the last InspectAsync call for the asserts.
            /// </summary>
            public InspSettingsEnum LaunchMode;
            public List<string> Rules;
            public IInspectionRulesCache InspectionSettings => null;
            public Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> RequiredFieldsForProfile { get; }
                = new Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>>();

            /// <summary>
            /// The overload without rules forwards with null rules.
            /// </summary>
            public void InspectAsync(EDPL edpl, InspSettingsEnum inspLaunchMode, bool doLog, Action<List<Violation>> oncomplete)
                => InspectAsync(edpl, null, inspLaunchMode, doLog, oncomplete);

            public void InspectAsync(EDPL edpl, List<string> rules, InspSettingsEnum inspLaunchMode, bool doLog, Action<List<Violation>> oncomplete)
            {
                LaunchMode = inspLaunchMode;
                Rules = rules;
                // The callback runs at once, on the calling thread, with one date-of-loss
                // violation.
                oncomplete(new List<Violation>
                {
                    new Violation(0, "", "INSPECT_ADM_DATE_OF_LOSS", 2004, 0, "", ViolationEditor.AdminDates, 0, 0, null, null,
                        false, false, false, false, null)
                });
            }

            /// <summary>
            /// The warning status is given only for a non-empty list scored with the same launch
            /// mode the inspection ran with; anything else is Invalid. So the status assert also
            /// checks that the mode is passed back.
            /// </summary>
            public ProjMasterInspectDataNew.InspStatus InspectionStatus(List<Violation> violations, InspSettingsEnum launchMode, bool ignoreViolationsWithBypassNote)
                => violations.Count > 0 && launchMode == LaunchMode ? ProjMasterInspectDataNew.InspStatus.WarningOrByPassed : ProjMasterInspectDataNew.InspStatus.Invalid;
        }

        [Fact]
        public async Task APrintRunInspectsTheEstimateWithThePrintSettingAndScoresItsViolations()
        {
            var edpl = new EDPL(new EstData(StateFake.Make<IXm8State>()), null);
            var estimateInspector = new EstimateInspector();
            var manager = new InspectionManager(new LegacyInspector(estimateInspector, true));

            var results = await manager.InspectEstimateAsync(edpl, InspectionRunMode.RunOnPrint | InspectionRunMode.RunRealTime);

            // The combined run modes reach the inspector as the matching combined settings.
            Assert.Equal(InspSettingsEnum.RunOnPrint | InspSettingsEnum.RunRealTime, estimateInspector.LaunchMode);
            // A print run asks for no particular rules.
            Assert.Null(estimateInspector.Rules);
            Assert.Equal("INSPECT_ADM_DATE_OF_LOSS", Assert.Single(results).RuleName);
            // The inspector's WarningOrByPassed becomes PassedWithWarningsOrBypassedFailures.
            Assert.Equal(InspectionStatus.PassedWithWarningsOrBypassedFailures, results.GetInspectionStatus(true));
        }

        [Fact]
        public async Task ASaveRunChecksOnlyTheThreeKeyDatesSilently()
        {
            var edpl = new EDPL(new EstData(StateFake.Make<IXm8State>()), null);
            var estimateInspector = new EstimateInspector();
            var manager = new InspectionManager(new LegacyInspector(estimateInspector, true));

            var results = await manager.InspectEstimateAsync(edpl, InspectionRunMode.RunOnSave);

            // A save run is launched silently and limited to three date rules, in this order.
            Assert.Equal(InspSettingsEnum.RunSilent, estimateInspector.LaunchMode);
            Assert.Equal(new[] { "INSPECT_ADM_DATE_CONTACTED", "INSPECT_ADM_DATE_INSPECTED", "INSPECT_ADM_DATE_RECEIVED" }, estimateInspector.Rules);
            // The results remember the run mode they were made for.
            Assert.Equal(InspectionRunMode.RunOnSave, results.InspectionRunMode);
        }
    }
}
