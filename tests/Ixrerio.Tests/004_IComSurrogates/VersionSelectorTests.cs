/*
 * Tests VersionSelector.CreateObject, which picks an installed version listed under HKCU
 * Software\Fendanex\Versions and loads Core\ComSurrogates.dll from that version's folder. Install
 * fakes an installation: a temporary folder, a test key whose SOFTWARE value names it, and a
 * Versions value pointing at that key. The folder can optionally hold a copy of the assembly under
 * test as the surrogate. Dispose removes the Versions values this instance added, the test key
 * tree and the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IComSurrogates;
using Microsoft.Win32;
using Xunit;

namespace Ixrerio.Tests
{
    // Writes under HKCU\Software\Fendanex (under Mono: ~/.mono/registry) and removes what it wrote.
    public class VersionSelectorTests : IDisposable
    {
        const string VersionsKey = @"Software\Fendanex\Versions";
        const string TestKey = @"Software\Fendanex\VersionSelectorTests";
        /// <summary>
        /// Dispose deletes only the values named here from the shared Versions key.
        /// </summary>
        readonly List<string> _versions = new List<string>();
        readonly string _root = Path.Combine(Path.GetTempPath(), "versionselector-" + Guid.NewGuid().ToString("N"));

        void Install(string version, bool withSurrogate)
        {
            string folder = Path.Combine(_root, version);
            Directory.CreateDirectory(Path.Combine(folder, "Core"));
            if (withSurrogate)
                File.Copy(typeof(VersionSelector).Assembly.Location, Path.Combine(folder, "Core", "ComSurrogates.dll"));
            string subKey = TestKey + "\\" + version;
            using (var key = Registry.CurrentUser.CreateSubKey(subKey))
                key.SetValue("SOFTWARE", folder);
            using (var versions = Registry.CurrentUser.CreateSubKey(VersionsKey))
                versions.SetValue(version, subKey + "|extra");
            _versions.Add(version);
        }

        public void Dispose()
        {
            using (var versions = Registry.CurrentUser.OpenSubKey(VersionsKey, true))
                foreach (string version in _versions)
                    versions?.DeleteValue(version, false);
            Registry.CurrentUser.DeleteSubKeyTree(TestKey, false);
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        [Fact]
        public void LoadsTheSurrogateOfTheNewestVersion()
        {
            Install("9.5", false);
            Install("10.2", false);
            // With no version asked for, 10.10 wins over 10.2 and 9.5 because minors compare as
            // numbers (10 > 2). It is also the only version here holding the surrogate.
            Install("10.10", true);
            Install("11.100", false);   // minor above 99: skipped
            Install("12.1.1", false);   // not major.minor: skipped

            object surrogate = VersionSelector.CreateObject(null, "IComSurrogates.VersionSelector", out string error);

            Assert.Equal("", error);
            Assert.Equal("IComSurrogates.VersionSelector", surrogate.GetType().FullName);
        }

        [Fact]
        public void AnOlderVersionAskedForByNameLoadsItsSurrogate()
        {
            Install("9.5", true);
            Install("10.10", false);

            // Asking for "9.5" by name picks it even though 10.10 is newer.
            object surrogate = VersionSelector.CreateObject("9.5", "IComSurrogates.VersionSelector", out string error);

            Assert.Equal("", error);
            Assert.NotNull(surrogate);
        }

        [Fact]
        public void NewestVersionWithoutItsSurrogateIsReported()
        {
            Install("10.10", false);

            // The newest version, 10.10, lacks the dll, so the result is null and the error names
            // the missing surrogate path.
            Assert.Null(VersionSelector.CreateObject(null, "IComSurrogates.VersionSelector", out string error));
            Assert.StartsWith("Version not installed: ", error);
            Assert.EndsWith("ComSurrogates.dll", error);
        }
    }
}
