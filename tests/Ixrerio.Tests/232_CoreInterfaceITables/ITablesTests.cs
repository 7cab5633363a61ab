/*
 * Checks several table types: availability overrides, instance data filters, instance data type
 * names, phase descriptions and the serialization of the profile method cache. Each test builds
 * its objects directly, and the translator gets null global data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Core.Interface.ITables;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class ITablesTests
    {
        /// <summary>
        /// Builds one rule with a value. Any instance numbers given are stored as exclusions, so
        /// the rule does not apply to those instances.
        /// </summary>
        private static IsAvailableOverrideValueDoc Rule(bool value, params int[] excludedInstances)
        {
            var rule = new IsAvailableOverrideValueDoc { Value = value };
            if (excludedInstances.Length > 0)
            {
                var instances = new SysDictionary<int>();
                foreach (var i in excludedInstances)
                    instances.AddIfNotExists(i);
                rule.Instances = instances;
                rule.InstancesAreExclusions = true;
            }
            return rule;
        }

        [Fact]
        public void AvailabilityOverrideTakesTheFirstRuleThatMatches()
        {
            var altaBex = new IsAvailableOverrideDoc { Name = AvailableEnum.AltaBex.ToString() };
            altaBex.Add(Rule(false, 5));
            altaBex.Add(Rule(true));
            var overrides = new IsAvailableOverridesDoc();
            overrides.Add(altaBex);

            // Instance 7 is not excluded, so the first rule matches and gives false. Instance 5 is
            // excluded from it and falls through to the second rule, which gives true.
            Assert.True(overrides.HasOverrideValue(AvailableEnum.AltaBex, 7, 0, "ABC", out bool value));
            Assert.False(value);
            Assert.True(overrides.HasOverrideValue(AvailableEnum.AltaBex, 5, 0, "ABC", out value));
            Assert.True(value);
            // A product with no override entry reports no override value.
            Assert.False(overrides.HasOverrideValue(AvailableEnum.Valuation360, 7, 0, "ABC", out value));
        }

        [Fact]
        public void InstanceDataFilterSplitsIntoOneFilterPerTypeAndCode()
        {
            // Instance 3, xid 42 and the flag set, with two types and three codes.
            var filter = new InstanceDataFilter(3, 42L, true,
                new List<InstanceDataType> { InstanceDataType.NoteTemplate, InstanceDataType.MobileProjQueue },
                new List<string> { "a", "b", "c" });

            var unique = filter.ConstructICopy().GetUniqueFilters().Cast<InstanceDataFilter>().ToList();

            // Two types times three codes give six filters, and each keeps the instance, xid and
            // flag with one type and one code.
            Assert.Equal(6, unique.Count);
            Assert.All(unique, f => Assert.True(f.Instance == 3 && f.Xid == 42L && f.InstanceOrXid));
            Assert.All(unique, f => Assert.True(f.Types.Count == 1 && f.Codes.Count == 1));
            Assert.Equal(3, unique.Count(f => f.Types[0] == InstanceDataType.MobileProjQueue));
        }

        [Fact]
        public void InstanceDataTypeNamesReadBackToTheSameType()
        {
            foreach (var type in new[] { InstanceDataType.PropertyMeasurement, InstanceDataType.MsrProviderListLoss })
                Assert.Equal(type, InstanceDataTypes.StringToEnum(InstanceDataTypes.EnumToString(type)));
            // The lowercase name does not read back, so matching is case sensitive and an unknown
            // name gives Unknown.
            Assert.Equal(InstanceDataType.Unknown, InstanceDataTypes.StringToEnum("propertymeasurement"));
        }

        [Fact]
        public void PhaseDescriptionOfDigitsOnlyStripsToEmpty()
        {
            // Null global data is enough for these two calls, which strip the leading phase id
            // from the text.
            var translator = new Translator((IGlobalData)null);
            Assert.Equal("Demolition", translator.PhaseDescToDisplayStripID(12, "12 Demolition"));
            // When only the id is there, the result is an empty string, not the id.
            Assert.Equal("", translator.PhaseDescToDisplayStripID(12, "12"));
        }

        [Fact]
        public void ProfileMethodCacheKeepsItsItemsThroughItsDataContract()
        {
            var lists = new ProfileMethodCacheLists { ByCode = new Dictionary<string, ProfileMethodCacheItem> { { "ab", new ProfileMethodCacheItem("AB", "Alpha", "alpha") } } };
            // A round trip through DataContractSerializer shows that the item's code, name and
            // folder survive serialization.
            var serializer = new DataContractSerializer(typeof(ProfileMethodCacheLists));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, lists);
            stream.Position = 0;

            var item = ((ProfileMethodCacheLists)serializer.ReadObject(stream)).ByCode["ab"];
            Assert.Equal("AB", item.Code);
            Assert.Equal("Alpha", item.Name);
            Assert.Equal("alpha", item.Folder);
        }
    }
}
