using System;
using System.IO;
using System.Xml.Linq;
using Core.Data;
using Core.Data.ThirdPartyApps;
using Xunit;

namespace Ixrerio.Tests
{
    // The helper the code starts reads its registry from MONO_REGISTRY_PATH, which the test sets for
    // the whole process: run alone, so no other test's child process sees this registry.
    [CollectionDefinition(nameof(JobViewComTests), DisableParallelization = true)]
    public class JobViewComCollection { }

    /// <summary>
    /// Core.Data.ThirdPartyApps.JobViewCom as the JobView export form uses it: the lists come from the
    /// installed xactasystwrapper.exe (179_XactAsystWrapper over the xactasyst stand-in) through the
    /// temp-folder files, and the helper's status document tells whether JobView was found.
    /// </summary>
    [Collection(nameof(JobViewComTests))]
    public class JobViewComTests : IDisposable
    {
        readonly string _work = Path.Combine(Path.GetTempPath(), "JobViewComTests_" + Guid.NewGuid().ToString("N"));
        readonly string _jobView, _company;
        readonly string _registryBefore = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");

        public JobViewComTests()
        {
            _jobView = Path.Combine(_work, "JobView");
            _company = Path.Combine(_jobView, "Co1");
            Directory.CreateDirectory(_company);
            File.WriteAllText(Path.Combine(_jobView, "companies.txt"), "01|Smith & Sons|" + _company + "|6\n");
            File.WriteAllText(Path.Combine(_company, "jobs.txt"), "240101|Lee kitchen\n240102|Park roof\n");

            // The installer puts the wrapper in the core software folder (Paths keeps that folder
            // for the whole process, so it is one folder for all the tests).
            if (Paths.GetSoftwarePath() == null)
                Paths.SoftwarePath = Path.Combine(Path.GetTempPath(), "JobViewComTests_Software") + Path.DirectorySeparatorChar;
            string core = Paths.SoftwareCorePath;
            Directory.CreateDirectory(core);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "XactAsystWrapper.exe"), Path.Combine(core, "xactasystwrapper.exe"), true);
            File.Copy(Path.Combine(bin, "XactAsystWrapper.exe.config"), Path.Combine(core, "xactasystwrapper.exe.config"), true);
            foreach (string lib in new[] { "libxactasyst.so", "libkernel32.so" })
                File.Copy(Path.Combine(bin, lib), Path.Combine(core, lib), true);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", _registryBefore);
            Directory.Delete(_work, true);
        }

        // HKLM\Software\A-Systems Corp\JobView, with Destination only when given.
        void UseRegistry(string destination)
        {
            string registry = Path.Combine(_work, "registry");
            string key = Path.Combine(registry, "LocalMachine", "software", "a-systems corp", "jobview");
            Directory.CreateDirectory(key);
            var values = new XElement("values");
            if (destination != null)
                values.Add(new XElement("value", new XAttribute("name", "Destination"), new XAttribute("type", "string"), destination));
            values.Save(Path.Combine(key, "values.xml"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        [Fact]
        public void ListsTheCompaniesAndThenTheJobsOfTheChosenCompany()
        {
            UseRegistry(_jobView);
            var com = new JobViewCom();

            JVItemsDoc companies = com.GetFromJobView(JobViewCom.ListTypeEnum.Companies, null);

            Assert.True(com.JobViewDirectoryFound, com.ErrorMessage);
            Assert.False(com.IsError, com.ErrorMessage);
            companies.TypeFilter = JobViewItemTypeEnum.COMPANY;
            Assert.Equal(1, companies.Count);
            JVItemDoc company = companies[0];
            Assert.Equal("Smith & Sons", company.Name);
            Assert.Equal("6", company.JobIDLength);

            JVItemsDoc jobs = com.GetFromJobView(JobViewCom.ListTypeEnum.Jobs, company.DataPath);

            Assert.False(com.IsError, com.ErrorMessage);
            jobs.TypeFilter = JobViewItemTypeEnum.JOB;
            Assert.Equal(2, jobs.Count);
            Assert.Equal("240102", jobs[1].ID);
            Assert.Equal("Park roof", jobs[1].Name);
        }

        [Fact]
        public void WithoutTheJobViewFolderGivesNoListAndSaysTheFolderWasNotFound()
        {
            UseRegistry(null);
            var com = new JobViewCom();

            JVItemsDoc companies = com.GetFromJobView(JobViewCom.ListTypeEnum.Companies, null);

            Assert.Null(companies);
            Assert.False(com.JobViewDirectoryFound);
        }
    }
}
