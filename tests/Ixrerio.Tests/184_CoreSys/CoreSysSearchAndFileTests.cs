/*
 * Tests the analyzer and escaping helper used for Lucene search, and IniFile's saving and reading
 * of settings. A temporary folder per instance holds the ini file and is deleted on Dispose.
 */
using System;
using System.IO;
using Core.Sys;
using Lucene.Net.QueryParsers;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Search helpers (the analyzer and query text escaping used for the Lucene price-list search)
    /// and the settings files (IniFile).
    /// </summary>
    public class CoreSysSearchAndFileTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "CoreSysTests-" + Guid.NewGuid().ToString("N"));

        public CoreSysSearchAndFileTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void AnalyzerLowersFoldsAndDropsStopWords()
        {
            // The parser runs the text through XStandardAnalyzer for the field desc. The is
            // dropped as a stop word, Café is folded to cafe and PUMPS is lowered, so the terms
            // print as desc:cafe desc:pumps.
            var parser = new QueryParser(Lucene.Net.Util.Version.LUCENE_30, "desc", new XStandardAnalyzer());
            Assert.Equal("desc:cafe desc:pumps", parser.Parse("The Café PUMPS").ToString());
        }

        [Theory]
        [InlineData("2x4 (stud)", @"2x4 \(stud\)")]
        [InlineData(@"a\b", @"a\\b")]
        [InlineData(" wall-to-wall* ", @"wall\-to\-wall\*")]
        public void SearchTextIsEscapedForTheQueryParser(string text, string escaped)
        {
            Assert.Equal(escaped, LuceneUtils.EscapeSearchString(text));
        }

        [Fact]
        public void IniFileValuesAreSavedAndReadBack()
        {
            string path = Path.Combine(_folder, "settings.ini");
            var ini = new IniFile(path);
            // reason is the assertion message, so a failure shows why SetValue refused.
            Assert.True(ini.SetValue("Setup", "DataPath", @"C:\Data", out string reason), reason);
            Assert.True(ini.SetValue("Setup", "Culture", "en-US", out reason), reason);

            string value = null;
            // Section and key are found ignoring case: setup and DATAPATH match Setup and
            // DataPath.
            Assert.True(IniFile.GetValue(path, "setup", "DATAPATH", ref value, out reason), reason);
            Assert.Equal(@"C:\Data", value);
            // A missing key returns false and leaves the ref value as it was.
            Assert.False(IniFile.GetValue(path, "Setup", "Missing", ref value, out reason));
            Assert.Equal(@"C:\Data", value);
        }
    }
}
