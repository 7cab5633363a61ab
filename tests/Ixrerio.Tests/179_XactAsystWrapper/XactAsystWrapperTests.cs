/*
 * Runs the wrapper program end to end against a JobView folder built in a temporary directory and
 * named through a folder-based Mono registry. Each list command reads the company folder path from
 * its input file. It turns a pipe-separated list into an ITEMS document in out.xml. It then
 * reports in status.xml whether the JobView folder was found and whether an error occurred. Run
 * sets MONO_REGISTRY_PATH only for the call and returns the parsed status. SetDestination rewrites
 * the registry value so a test can point it elsewhere.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace Ixrerio.Tests
{
    public class XactAsystWrapperTests : IDisposable
    {
        // A JobView folder named by a Mono registry (HKLM\Software\A-Systems Corp\JobView Destination)
        // in a folder of its own; the xactasyst stand-in reads its lists there.
        readonly string _work = Path.Combine(Path.GetTempPath(), "XactAsystWrapperTests_" + Guid.NewGuid().ToString("N"));
        readonly string _jobView, _company;

        public XactAsystWrapperTests()
        {
            _jobView = Path.Combine(_work, "JobView");
            _company = Path.Combine(_jobView, "Co1");
            Directory.CreateDirectory(_company);
            // Company lines hold ID, name, data path and job ID length; customer and job lines
            // hold ID and name, as the expected ITEMS in the theory below show.
            File.WriteAllText(Path.Combine(_jobView, "companies.txt"), "01|Smith & Sons|" + _company + "|6\n");
            File.WriteAllText(Path.Combine(_company, "customers.txt"), "C100|Ann Lee\n");
            File.WriteAllText(Path.Combine(_company, "jobs.txt"), "240101|Lee kitchen\n");
            // company.txt holds only the company folder path; it is the input file argument of
            // every list command in these tests.
            File.WriteAllText(Path.Combine(_work, "company.txt"), _company);
            SetDestination(_jobView);
        }

        public void Dispose()
        {
            Directory.Delete(_work, true);
        }

        void SetDestination(string destination)
        {
            // The folder path mirrors the registry key named in the class comment, in lower case.
            // values.xml carries one string value named Destination, and calling this again
            // overwrites it.
            string key = Path.Combine(_work, "registry", "LocalMachine", "software", "a-systems corp", "jobview");
            Directory.CreateDirectory(key);
            new XElement("values", new XElement("value", new XAttribute("name", "Destination"), new XAttribute("type", "string"), destination))
                .Save(Path.Combine(key, "values.xml"));
        }

        // Runs the program with the test's registry; returns the status document (null if none was written).
        XElement Run(string arguments)
        {
            string before = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_work, "registry"));
            try
            {
                // Every command, including the failing ones, is expected to exit with 0; failures
                // show only in the status file.
                Assert.Equal(0, ProgramRunner.Run("XactAsystWrapper.exe", arguments, out string output, _work));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", before);
            }
            string status = Path.Combine(_work, "status.xml");
            // A missing status file gives null, which WithoutFourArgumentsDoesNothing relies on.
            return File.Exists(status) ? XElement.Load(status) : null;
        }

        string Result => File.ReadAllText(Path.Combine(_work, "out.xml"));

        /// <summary>
        /// string.Format fills the {0} of the companies row with the company folder. The ampersand
        /// in the company name comes out escaped as &amp;amp;, and the Type letter differs per
        /// list: D, C or J.
        /// </summary>
        [Theory]
        [InlineData("Companies", "<ITEMS><ITEM ID=\"01\" Name=\"Smith &amp; Sons\" Type=\"D\" DataPath=\"{0}\" JobIDLen=\"6\"/></ITEMS>")]
        [InlineData("Customers", "<ITEMS><ITEM ID=\"C100\" Name=\"Ann Lee\" Type=\"C\"/></ITEMS>")]
        [InlineData("Jobs", "<ITEMS><ITEM ID=\"240101\" Name=\"Lee kitchen\" Type=\"J\"/></ITEMS>")]
        public void WritesTheListJobViewGives(string command, string expected)
        {
            XElement status = Run(command + " company.txt out.xml status.xml");

            Assert.Equal(string.Format(expected, _company), Result);
            Assert.Equal("1", (string)status.Attribute("jobViewDirFound"));
            // On success, isError is left out entirely rather than written as 0.
            Assert.Null(status.Attribute("isError"));
        }

        [Fact]
        public void PassesTheXmlToJobViewAndWritesItsReturnCode()
        {
            File.WriteAllText(Path.Combine(_work, "export.xml"), "<EXPORT Job=\"240101\"/>");

            Run("PassXactXML export.xml out.xml status.xml");

            Assert.Equal("1", Result);
            // The XML is copied unchanged into xactxml.xml in the JobView folder, and out.xml then
            // holds only the value 1.
            Assert.Equal("<EXPORT Job=\"240101\"/>", File.ReadAllText(Path.Combine(_jobView, "xactxml.xml")));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void WithoutAJobViewFolderWritesOnlyTheStatus(string destination)
        {
            // null removes the whole registry, so no Destination value exists. An empty string
            // keeps the key but names no folder. Both are reported as not found.
            if (destination == null)
                Directory.Delete(Path.Combine(_work, "registry"), true);
            else
                SetDestination(destination);

            XElement status = Run("Companies company.txt out.xml status.xml");

            Assert.Equal("0", (string)status.Attribute("jobViewDirFound"));
            Assert.False(File.Exists(Path.Combine(_work, "out.xml")));
        }

        [Fact]
        public void AnUnknownCommandWritesAnEmptyResult()
        {
            // CostCodes is not one of the list commands, so out.xml is written but left empty.
            Run("CostCodes company.txt out.xml status.xml");

            Assert.Equal("", Result);
        }

        [Fact]
        public void AFailureToWriteTheResultIsReportedInTheStatus()
        {
            // The result path lies in a folder that does not exist, so writing out.xml fails with
            // DirectoryNotFoundException, and that name ends up in errorMsg.
            XElement status = Run("Jobs company.txt missing/out.xml status.xml");

            Assert.Equal("1", (string)status.Attribute("isError"));
            Assert.Contains("DirectoryNotFoundException", (string)status.Element("errorMsg"));
        }

        [Fact]
        public void WithoutFourArgumentsDoesNothing()
        {
            // With only three arguments no status file is written, yet the exit code is still 0.
            Assert.Null(Run("Companies company.txt out.xml"));
        }
    }
}
