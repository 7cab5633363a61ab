/*
 * Runs the wrapper program on an input file that does not exist. It checks that the program still
 * exits with 0 and records the failure in the status XML file. The registry the program reads is
 * made of folders: MONO_REGISTRY_PATH points at a folder under a per-test temporary directory, and
 * its values.xml holds the Destination value. The variable's earlier value is put back afterwards.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace Ixrerio.Tests
{
    public class XactAsystWrapperMendsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps repeated or parallel runs apart; Dispose deletes the whole
        /// tree.
        /// </summary>
        readonly string _work = Path.Combine(Path.GetTempPath(), "XactAsystWrapperMends_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_work, true);
        }

        // A missing input file is reported in the status file instead of ending the program.
        [Fact]
        public void AMissingInputFileIsReportedInTheStatus()
        {
            string key = Path.Combine(_work, "registry", "LocalMachine", "software", "a-systems corp", "jobview");
            Directory.CreateDirectory(key);
            new XElement("values", new XElement("value", new XAttribute("name", "Destination"), new XAttribute("type", "string"), _work))
                .Save(Path.Combine(key, "values.xml"));
            string before = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_work, "registry"));
            try
            {
                // The exit code is 0 even though the input is missing; the failure shows only in
                // status.xml, which is read from _work.
                Assert.Equal(0, ProgramRunner.Run("XactAsystWrapper.exe", "Jobs missing.txt out.xml status.xml", out string output, _work));
            }
            finally
            {
                // This is done in finally so a failed assertion does not leave the variable
                // pointing at a folder that Dispose deletes.
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", before);
            }

            XElement status = XElement.Load(Path.Combine(_work, "status.xml"));
            Assert.Equal("1", (string)status.Attribute("isError"));
            Assert.Contains("FileNotFoundException", (string)status.Element("errorMsg"));
        }
    }
}
