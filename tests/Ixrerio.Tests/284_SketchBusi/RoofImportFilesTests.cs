using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi's RoofImport on its files: rif and pif reports merged into one (CombineRegularRifs,
    // CombinePifs, as the roof import tests of Sketch.UI merge a building's reports), the test totals
    // written as CSV, and a roof document that has no root element.
    public class RoofImportFilesTests : IDisposable
    {
        readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        readonly string _dir = Path.Combine(Path.GetTempPath(), "roofimport-" + Guid.NewGuid().ToString("N"));

        public RoofImportFilesTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Directory.Delete(_dir, true);
        }

        string WriteFile(string name, string xml)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, xml);
            return path;
        }

        static XmlDocument Load(string path)
        {
            var xml = new XmlDocument();
            xml.Load(path);
            return xml;
        }

        // A rif face may hold several polygons; merged into another report, each of them takes a new id and its
        // path the renumbered lines.
        [Fact]
        public void MergedRifRenumbersEveryPolygonOfAFace()
        {
            string main = WriteFile("main.rif",
                "<SKETCH_IMPORT><STRUCTURES><ROOF id=\"R1\">" +
                "<FACES><FACE id=\"F1\" designator=\"A\" structureTransferId=\"STRUCT1\"><POLYGON id=\"P1\" path=\"L1,L2,L3\"/></FACE></FACES>" +
                "<LINES><LINE id=\"L1\" path=\"C1,C2\"/><LINE id=\"L2\" path=\"C2,C3\"/><LINE id=\"L3\" path=\"C3,C1\"/></LINES>" +
                "<POINTS><POINT id=\"C1\"/><POINT id=\"C2\"/><POINT id=\"C3\"/></POINTS>" +
                "</ROOF></STRUCTURES></SKETCH_IMPORT>");
            string sub = WriteFile("sub.rif",
                "<SKETCH_IMPORT><STRUCTURES><ROOF id=\"R1\">" +
                "<FACES><FACE id=\"F1\" designator=\"A\" structureTransferId=\"STRUCT1\">" +
                "<POLYGON id=\"P1\" path=\"L1,L2,L3\"/><POLYGON id=\"P2\" path=\"L4,L5,L6\"/></FACE></FACES>" +
                "<LINES><LINE id=\"L1\" path=\"C1,C2\"/><LINE id=\"L2\" path=\"C2,C3\"/><LINE id=\"L3\" path=\"C3,C1\"/>" +
                "<LINE id=\"L4\" path=\"C4,C5\"/><LINE id=\"L5\" path=\"C5,C6\"/><LINE id=\"L6\" path=\"C6,C4\"/></LINES>" +
                "<POINTS><POINT id=\"C1\"/><POINT id=\"C2\"/><POINT id=\"C3\"/><POINT id=\"C4\"/><POINT id=\"C5\"/><POINT id=\"C6\"/></POINTS>" +
                "</ROOF></STRUCTURES></SKETCH_IMPORT>");

            Assert.NotNull(RoofImport.CombineRegularRifs(new[] { sub }, main));

            var merged = Load(main);
            var polygonElements = merged.SelectNodes("//POLYGON").Cast<XmlElement>().ToList();
            Assert.Equal(new[] { "P1", "P2", "P3" }, polygonElements.Select(p => p.GetAttribute("id")).OrderBy(id => id));
            var polygons = polygonElements.ToDictionary(p => p.GetAttribute("id"), p => p.GetAttribute("path"));
            Assert.Equal("L4,L5,L6", polygons["P2"]);
            Assert.Equal("L7,L8,L9", polygons["P3"]);
        }

        // Pif reports merged on a machine whose culture writes a decimal comma and groups thousands with a dot:
        // the summary's decimals are read as written (with a dot), and a count of a thousand or more written by
        // one merge reads back in the next.
        [Fact]
        public void PifsMergedOnCommaCultureKeepSummaryValues()
        {
            string Pif(string roofArea, string livingSpace) =>
                "<PROPERTY><STRUCTURES><SUMMARY roofArea=\"" + roofArea + "\"/></STRUCTURES><ELEMENTS/><LINES/><POINTS/>" +
                "<PROPERTYATTRIBUTESUMMARY><ATTRIBUTE name=\"livingSpace\" value=\"" + livingSpace + "\"/></PROPERTYATTRIBUTESUMMARY></PROPERTY>";
            string main = WriteFile("main.pif", Pif("12.5", "1,234"));
            string sub1 = WriteFile("sub1.pif", Pif("10.25", "10"));
            string sub2 = WriteFile("sub2.pif", Pif("1", "6"));
            string combined = Path.Combine(_dir, "combined.pif");

            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Assert.NotNull(RoofImport.CombinePifs(new[] { sub1, sub2 }, main, combined));

            var merged = Load(combined);
            var summary = (XmlElement)merged.SelectSingleNode("/PROPERTY/STRUCTURES/SUMMARY");
            Assert.Equal(23.75, double.Parse(summary.GetAttribute("roofArea"), CultureInfo.InvariantCulture), 6);
            var living = (XmlElement)merged.SelectSingleNode("/PROPERTY/PROPERTYATTRIBUTESUMMARY/ATTRIBUTE");
            Assert.Equal("1,250", living.GetAttribute("value"));
        }

        // The test totals exported as CSV on a culture with a decimal comma keep one column a value, as many as the
        // header names.
        [Fact]
        public void TotalsCsvOnCommaCultureHasOneColumnAValue()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            var vars = new RoofImport.TotalVars { Area = 1234.5, Perim = 140.25, Ridge = 30.5 };
            var header = new StringBuilder();
            RoofImport.TotalVars.GetCSVHeader("Sketch", header);
            var line = new StringBuilder();
            vars.ToCSV(line);

            Assert.Equal(header.ToString().Split(',').Length, line.ToString().Split(',').Length);
            Assert.StartsWith("1234.50,140.25,0.00,30.50,", line.ToString());
        }

        // A roof document that has no root element (one that did not parse) is refused through the overload that
        // takes a level name, as the overload it calls refuses it.
        [Fact]
        public void RoofDocumentWithoutRootIsRefused()
        {
            var wrap = SketchBusiTests.NewSketchWithRoom(out _, out _);

            bool imported = RoofImport.ImportRoof(wrap.SktDoc, new SketchXMLDocument(), 0, "Roof", out SktID levelID,
                out List<string> errorVars, false, out List<object> allTotals, false);

            Assert.False(imported);
            Assert.Equal((SktID)0, levelID);
        }
    }
}
