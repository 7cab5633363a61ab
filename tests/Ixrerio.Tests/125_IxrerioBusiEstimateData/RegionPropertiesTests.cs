/*
 * Checks region lookup by country and postal code against region settings held in the program
 * state. The state is a RealProxy fake: every call on IXm8State, or on any interface it returns,
 * goes through one Invoke method. Invoke answers a few calls and gives defaults for the rest, so
 * the test needs no real profile.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    public class RegionPropertiesTests
    {
        /// <summary>
        /// The program's state (IXm8State) as the region lookup meets it: the profile defines the construction
        /// defaults, and its profile data holds the region settings given.
        /// </summary>
        sealed class StateFake : RealProxy
        {
            /// <summary>
            /// Shared with every nested fake, so whichever interface the lookup reaches, its Get
            /// call returns the same regions.
            /// </summary>
            readonly RegionSettingsContainerDoc _regions;

            StateFake(Type type, RegionSettingsContainerDoc regions) : base(type) { _regions = regions; }

            /// <summary>
            /// Returns the transparent proxy cast to the interface; every call on it reaches
            /// Invoke.
            /// </summary>
            public static IXm8State Make(RegionSettingsContainerDoc regions) => (IXm8State)new StateFake(typeof(IXm8State), regions).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                // Each call arrives as a method-call message, and its Args array is changed in
                // place to pass out parameters back.
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                object result = null;
                // Tested before the interface branch, so this property gets the document even if
                // its declared type is an interface.
                if (method.Name == "get_ProfileProjDefaults")
                    result = new ProjDefaultsDoc { IsProfileDefinedConstructionDefaults = true };
                else if (method.ReturnType.IsInterface)
                    result = new StateFake(method.ReturnType, _regions).GetTransparentProxy();
                else if (method.Name == "Get" && args.Length == 2 && Equals(args[0], ProfileDataTypes.RegionSettings))
                {
                    // The region container is written into the out argument, and true reports that
                    // the profile holds it.
                    args[1] = _regions;
                    result = true;
                }
                else if (method.ReturnType == typeof(bool))
                    result = false;
                // Passing args back with their count carries the out value to the caller.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        static RegionSettingsDoc Region(string name, string country, string zipStart, string zipEnd, bool isDefault = false)
        {
            return new RegionSettingsDoc { Name = name, Country = country, ZipStart = zipStart, ZipEnd = zipEnd, IsDefaultRegion = isDefault };
        }

        [Fact]
        public void AnAddressTakesTheRegionWhosePostalRangeHoldsItElseTheDefault()
        {
            var regions = new RegionSettingsContainerDoc();
            regions.Add(Region("DEFAULT", "", "", "", true));
            regions.Add(Region("SEATTLE", CountryCode.GetCode(CountryType.USA), "98100", "98199"));
            IXm8State state = StateFake.Make(regions);
            RegionSettingsDoc found;

            // A nine-digit code is expected to fall inside the range ending at 98199.
            Assert.True(RegionProperties.GetRegionSettingsDoc(state, CountryType.USA, "981991234", out found));
            Assert.Equal("SEATTLE", found.Name);
            // Outside every range the call returns false even though a default region exists; the
            // default is fetched separately.
            Assert.False(RegionProperties.GetRegionSettingsDoc(state, CountryType.USA, "98200", out found));
            // A postal code inside the range does not match when the country differs.
            Assert.False(RegionProperties.GetRegionSettingsDoc(state, CountryType.CANADA, "98101", out found));
            Assert.Equal("DEFAULT", RegionProperties.GetDefaultRegionSettingsDoc(state).Name);
        }
    }
}
