/*
 * Exercises three parts of Core.Data.XCMil. XCMilUseTracker keeps an in-use file in a folder while
 * counted holders use that folder. XCSearchOptionsDoc's copy constructor carries per-country MIL
 * search cultures. MilTypeReplacementList is read back both inside a larger XmlSerializer document
 * and through its own string form. Each test builds its own data, and the tracker test works in a
 * fresh temp folder that it deletes afterwards.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Core.Data.XCMil;
using Xunit;

namespace Ixrerio.Tests
{
    public class XCMilUseTrackerTests
    {
        [Fact]
        public void InUseFile_StaysWhileAnyEntityHoldsTheFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "xcmil-use-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // machineA is counted twice and machineB once, so the steps below show the file
                // lasting until every count is gone.
                Assert.True(XCMilUseTracker.Increment(folder, "machineA"));
                Assert.True(XCMilUseTracker.Increment(folder, "machineA"));
                Assert.True(XCMilUseTracker.Increment(folder, "machineB"));

                // Remove drops machineB whatever its count, and one Decrement leaves machineA at
                // one, so the file must still exist.
                Assert.True(XCMilUseTracker.Remove(folder, "machineB"));
                Assert.True(XCMilUseTracker.Decrement(folder, "machineA"));
                Assert.True(XCMilUseTracker.InUseFileExists(folder));

                // machineA's last count reaches zero, and with no holder left the in-use file is
                // gone.
                Assert.True(XCMilUseTracker.Decrement(folder, "machineA"));
                Assert.False(XCMilUseTracker.InUseFileExists(folder));
            }
            finally
            {
                // The recursive delete clears the folder and any tracker file even when an
                // assertion fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SearchOptions_CulturesWrittenThroughTheSetterReadBackInANewDocument()
        {
            var options = new XCSearchOptionsDoc();
            var belgium = new MilSearchCultures { Country = Core.Sys.CountryType.BELGIUM };
            Assert.True(belgium.AddMilCulture("nl-BE", true, true, false));
            // Adding fr-FR under Belgium returns false, and the single culture read back below
            // confirms that it was not kept.
            Assert.False(belgium.AddMilCulture("fr-FR", true, false, false));
            options.MILSearchCultures = new System.Collections.Generic.List<MilSearchCultures> { belgium };

            // The copy is built from the options set through the MILSearchCultures setter, so the
            // cultures must survive that round trip.
            var copy = new XCSearchOptionsDoc(options);

            var read = Assert.Single(copy.MILSearchCultures);
            Assert.Equal(Core.Sys.CountryType.BELGIUM, read.Country);
            var culture = Assert.Single(read.Cultures);
            Assert.Equal("nl-BE", culture.CultureName);
            Assert.True(culture.DoSearch && culture.IsDefault && !culture.IsPreferred);
        }

        /// <summary>
        /// This wrapper serializes the replacement list as one member followed by another, so
        /// reading After back proves that the list's reader stopped at its own end element.
        /// </summary>
        public class ReplacementsHolder
        {
            public MilTypeReplacementList Replacements { get; set; }
            public string After { get; set; }
        }

        [Fact]
        public void TypeReplacements_InsideALargerDocumentLeaveTheFollowingContentReadable()
        {
            var list = new MilTypeReplacementList();
            list.Add(12, 34, 5);
            var serializer = new XmlSerializer(typeof(ReplacementsHolder));
            var text = new StringWriter();
            serializer.Serialize(text, new ReplacementsHolder { Replacements = list, After = "kept" });

            var read = (ReplacementsHolder)serializer.Deserialize(new StringReader(text.ToString()));

            Assert.Equal("kept", read.After);
            var replacement = Assert.Single(read.Replacements[12]);
            Assert.Equal(34, replacement.ReplacementType);
            // The weight is checked through the separate SaveToString and LoadFromString path,
            // which the XmlSerializer round trip above does not cover.
            Assert.Equal(5, MilTypeReplacementList.LoadFromString(list.SaveToString())[12][0].ReplacementWeight);
        }
    }
}
