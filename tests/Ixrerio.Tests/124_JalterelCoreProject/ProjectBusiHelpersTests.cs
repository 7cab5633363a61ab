/*
 * Pins down small lookup helpers of the project core through xUnit theories. The helpers cover
 * state codes checked per country, a country guessed from a state code within a product's state
 * lists, labour efficiency types mapped to parameter types and back, IANA zone names mapped to
 * Windows zone names, and custom status lists compared. Each theory row is one input with its
 * expected output. Every test calls a static helper directly, with no shared state.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjectBusiHelpersTests
    {
        /// <summary>
        /// Only a code unknown to the chosen country fails. An unknown code passes for countries
        /// other than USA and Canada, a Canadian code fails under USA, and an empty code passes
        /// even under USA.
        /// </summary>
        [Theory]
        [InlineData("UT", CountryType.USA, true)]
        [InlineData("ON", CountryType.Canada, true)]
        [InlineData("ZZ", CountryType.USA, false)]
        [InlineData("ON", CountryType.USA, false)]
        [InlineData("ZZ", CountryType.France, true)]
        [InlineData("ZZ", CountryType.Unknown, true)]
        [InlineData("", CountryType.USA, true)]
        public void StatesAreCheckedOnlyForUsaAndCanada(string state, CountryType country, bool expected)
        {
            Assert.Equal(expected, State.IsStateValid(state, country));
        }

        /// <summary>
        /// A code found in just one list wins, as with a Canadian territory code under the
        /// US-and-Canada product. Under the global product the same code gives Australia with no
        /// preference but Canada when Canada is preferred. A code found nowhere yields Unknown.
        /// </summary>
        [Theory]
        [InlineData(CountryProductType.USACAN, CountryType.Unknown, "ON", CountryType.Canada)]
        [InlineData(CountryProductType.USACAN, CountryType.Unknown, "NT", CountryType.Canada)]
        [InlineData(CountryProductType.Global, CountryType.Unknown, "NT", CountryType.Australia)]
        [InlineData(CountryProductType.Global, CountryType.Canada, "NT", CountryType.Canada)]
        [InlineData(CountryProductType.Global, CountryType.Unknown, "EN", CountryType.UnitedKingdom)]
        [InlineData(CountryProductType.USACAN, CountryType.Unknown, "ZZ", CountryType.Unknown)]
        public void CountryIsGuessedFromTheProductsStateLists(CountryProductType product, CountryType preferred, string abbreviation, CountryType expected)
        {
            Assert.Equal(expected, State.GuessCountryFromStateAbbrev(product, preferred, abbreviation));
        }

        /// <summary>
        /// The mapping is not one-to-one: both RSR types give the RSR parameter, and converting
        /// that back gives RSRWithFactor, so RSRWithBreakout does not survive a round trip.
        /// </summary>
        [Theory]
        [InlineData(LaborEfficienciesType.NewConstruction, LaborEfficienciesParamType.New, LaborEfficienciesType.NewConstruction)]
        [InlineData(LaborEfficienciesType.RSRWithFactor, LaborEfficienciesParamType.RSR, LaborEfficienciesType.RSRWithFactor)]
        [InlineData(LaborEfficienciesType.RSRWithBreakout, LaborEfficienciesParamType.RSR, LaborEfficienciesType.RSRWithFactor)]
        public void LaborEfficiencyTypesMapToParameterTypesAndBack(LaborEfficienciesType type, LaborEfficienciesParamType param, LaborEfficienciesType back)
        {
            Assert.Equal(param, LaborEfficienciesParam.ConvertStdToParam(type));
            Assert.Equal(back, LaborEfficienciesParam.ConvertParamToStd(param));
        }

        /// <summary>
        /// A canonical zone and a legacy alias map to the same Windows zone, and an unknown name is
        /// expected to yield null rather than throw.
        /// </summary>
        [Theory]
        [InlineData("America/Denver", "Mountain Standard Time")]
        [InlineData("US/Mountain", "Mountain Standard Time")]
        [InlineData("Europe/London", "GMT Standard Time")]
        [InlineData("Etc/UTC", "UTC")]
        [InlineData("Nowhere/Special", null)]
        public void IanaZonesMapToWindowsZones(string iana, string windows)
        {
            Assert.Equal(windows, NodaTimeHelper.IanaToWindows(iana));
        }

        [Fact]
        public void StatusListsWithTheSameLabelsAndColoursMatch()
        {
            // Builds a container holding one status with the same label each time; only the third
            // colour byte varies with the argument.
            Core.Data.CustomStatusDocContainer MakeStatuses(byte blue)
            {
                var statuses = new Core.Data.CustomStatusDocContainer();
                ICustomStatusDocContainer istatuses = statuses;
                var status = istatuses.CreateItem();
                status.StatusLabel = "Open";
                status.StatusColorBytes = new byte[] { 0x10, 0x20, blue, 0xFF };
                istatuses.Items.Add(status);
                return statuses;
            }

            // Equal labels and bytes match, and a one-unit difference in a single colour byte is
            // enough to fail the match.
            Assert.True(Jalterel.Core.Project.Extensions.CustomStatusDocContainerExtensions.Match(MakeStatuses(0x30), MakeStatuses(0x30)));
            Assert.False(Jalterel.Core.Project.Extensions.CustomStatusDocContainerExtensions.Match(MakeStatuses(0x30), MakeStatuses(0x31)));
        }
    }
}
