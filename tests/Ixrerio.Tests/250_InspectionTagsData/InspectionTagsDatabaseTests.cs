using System;
using InspectionTags.Data;
using Xunit;

namespace Ixrerio.Tests
{
    public class InspectionTagsDatabaseTests
    {
        [Fact]
        public void TagsOfAPropertyMissingFromTheShippedCatalogueAreSkipped()
        {
            // The shipped US catalogue holds no rules, so the property's three tags find no entry.
            var database = new InspectionTagsDatabase("US");

            Assert.Empty(database.GetInspectionTagsForEvaluationObjectProperty("ExteriorDoorInstallCount"));
        }

        [Fact]
        public void ACountryWithNoCatalogueFailsAtConstruction()
        {
            Assert.Throws<ArgumentNullException>(() => new InspectionTagsDatabase("ZZ"));
        }
    }
}
