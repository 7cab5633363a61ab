/*
 * Checks the system documents' roof measurement list (lookup by ID, next free ID), the time of day
 * kept in DateImported through IMeasurementDoc, and how FixDisplayStrings trims header
 * descriptions in a main reference document read back from XML.
 */
using Ixrerio.Data.SystemDoc;
using Jalterel.Core.Project.SystemDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class SystemDocTests
    {
        /// <summary>
        /// Builds a roof list with one RoofMeasurementDoc per given ID, in the given order. IDs
        /// need not be sorted.
        /// </summary>
        private static RoofMeasurementsDoc Roofs(params int[] ids)
        {
            var roofs = new RoofMeasurementsDoc();
            foreach (int id in ids)
            {
                var roof = new RoofMeasurementDoc();
                roof.ID = id;
                roofs.Add(roof);
            }
            return roofs;
        }

        [Fact]
        public void RoofMeasurementIsFoundByItsID()
        {
            RoofMeasurementsDoc roofs = Roofs(1, 4, 2);
            RoofMeasurementDoc found;
            Assert.True(roofs.GetFromID(2, out found));
            Assert.Equal(2, found.ID);
            // ID 3 was never added, so the lookup returns false.
            Assert.False(roofs.GetFromID(3, out found));
        }

        [Fact]
        public void NextAvailableRoofIDFollowsTheLargest()
        {
            // With IDs 1, 4 and 2 the next ID is 5, the largest plus one, not the count plus one.
            // An empty list gives 1.
            Assert.Equal(5, Roofs(1, 4, 2).NextAvailID);
            Assert.Equal(1, Roofs().NextAvailID);
        }

        [Fact]
        public void ImportTimeKeepsItsTimeOfDay()
        {
            IMeasurementDoc measurement = new InteriorMeasurementDoc();
            measurement.DateImported = new System.DateTime(2020, 5, 6, 7, 8, 9);
            // The value has a nonzero time of day, so a store that kept only the date would fail
            // this assert.
            Assert.Equal(new System.DateTime(2020, 5, 6, 7, 8, 9), measurement.DateImported);
        }

        [Fact]
        public void RoofMeasurementReadsAsAMeasurementDoc()
        {
            var roof = new RoofMeasurementDoc();
            IMeasurementDoc measurement = roof;
            measurement.ProviderName = "Provider";
            measurement.DateImported = new System.DateTime(2020, 5, 6, 7, 8, 9);
            Assert.Equal("Provider", measurement.ProviderName);
            Assert.Equal(new System.DateTime(2020, 5, 6, 7, 8, 9), measurement.DateImported);
        }

        [Fact]
        public void FixingTheDisplayStringsTrimsEveryHeadersDescription()
        {
            var main = new IHMainReferenceDoc2();
            foreach (string desc in new[] { "ROOF", "WALLS" })
                main.AppendChild(new IHHeaderDoc { Description = desc });
            string xml;
            // SaveToString hands back the XML as Base64, which the next line decodes into text.
            Assert.True(main.SaveToString(out xml, false));
            // As read from a file whose header descriptions carry spaces.
            string text = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(xml));
            var loaded = new IHMainReferenceDoc2();
            // The loaded document's descriptions carry a space on each side, so an exact lookup of
            // "WALLS" fails before the trim.
            Assert.True(loaded.Load(System.Text.Encoding.UTF8.GetBytes(text.Replace(">ROOF<", "> ROOF <").Replace(">WALLS<", "> WALLS <")), false));
            Assert.False(loaded.HeaderDescExists("WALLS"));

            // Given the loaded document for both arguments. Afterwards both descriptions match
            // their trimmed text.
            IHMainReferenceDoc2.FixDisplayStrings(loaded, loaded);

            Assert.True(loaded.HeaderDescExists("ROOF"));
            Assert.True(loaded.HeaderDescExists("WALLS"));
        }
    }
}
