/*
 * Runs UninstallCleanup.exe against a throwaway product folder and a registry location of its own
 * under the current user, then checks what the program removed and what it left. The constructor
 * builds the X28 folder with a core\x.exe file and an X28\Settings key whose Path value points at
 * that folder. Each test adds siblings or values, runs the program with a different set of
 * arguments, and then inspects the disk and the registry. Dispose removes both the temporary
 * folder and the registry location, so every test starts from fresh GUID-named copies.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Ixrerio.Tests
{
    public class UninstallCleanupTests : IDisposable
    {
        // An installed product X28 beside X27 under a Fendanex folder, and a current-user registry
        // location of its own holding X28, X27 and Versions.
        readonly string _work = Path.Combine(Path.GetTempPath(), "UninstallCleanupTests_" + Guid.NewGuid().ToString("N"));
        readonly string _location = @"SOFTWARE\UninstallCleanupTests_" + Guid.NewGuid().ToString("N");
        readonly string _product;

        public UninstallCleanupTests()
        {
            _product = Path.Combine(_work, "Fendanex", "X28");
            Directory.CreateDirectory(Path.Combine(_product, "core"));
            File.WriteAllText(Path.Combine(_product, "core", "x.exe"), "");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_location + @"\X28\Settings"))
                key.SetValue("Path", _product);
        }

        public void Dispose()
        {
            // Passing false keeps this from throwing when the program has already deleted the
            // whole location, which the location test expects when nothing else is left in it.
            Registry.CurrentUser.DeleteSubKeyTree(_location, false);
            Directory.Delete(_work, true);
        }

        static void Set(string key, string name, string value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                k.SetValue(name, value);
        }

        static RegistryKey Open(string key)
        {
            return Registry.CurrentUser.OpenSubKey(key);
        }

        [Fact]
        public void RemovesTheProductFolderKeyAndVersionValue()
        {
            Directory.CreateDirectory(Path.Combine(_work, "Fendanex", "X27"));
            Set(_location + @"\X27", "Path", "x");
            Set(_location + @"\Versions", "A9U00DSN0I2A4N40", "28.0");
            Set(_location + @"\Versions", "A9U00DSN0I2A4N27", "27.0");

            // The arguments are, in order: the product folder, the registry location, the key name
            // and a value name under Versions. The product path ends in a doubled backslash before
            // its closing quote, so the folder is given with a trailing separator.
            Assert.Equal(0, ProgramRunner.Run("UninstallCleanup.exe", "\"" + _product + "\\\\\" \"" + _location + "\" X28 A9U00DSN0I2A4N40", out string output));

            Assert.False(Directory.Exists(_product));
            Assert.True(Directory.Exists(Path.Combine(_work, "Fendanex", "X27")));
            Assert.Null(Open(_location + @"\X28"));
            Assert.NotNull(Open(_location + @"\X27"));
            // Only the named value goes, and the other version value is the sole name left.
            Assert.Equal(new[] { "A9U00DSN0I2A4N27" }, Open(_location + @"\Versions").GetValueNames());
        }

        [Theory]
        [InlineData("Fendanex", false, false)]
        [InlineData("fendanex", true, true)]
        [InlineData("Other", false, true)]
        public void TheFendanexFolderGoesOnlyWhenNothingElseIsInIt(string parentName, bool somethingElse, bool parentStays)
        {
            string parent = Path.Combine(_work, parentName);
            // Any name other than exactly Fendanex moves the set-up folder, so X28 then sits under
            // the parent this row names.
            if (parentName != "Fendanex") Directory.Move(Path.Combine(_work, "Fendanex"), parent);
            if (somethingElse) File.WriteAllText(Path.Combine(parent, "readme.txt"), "");

            ProgramRunner.Run("UninstallCleanup.exe", "\"" + Path.Combine(parent, "X28") + "\"", out string output);

            Assert.False(Directory.Exists(Path.Combine(parent, "X28")));
            Assert.Equal(parentStays, Directory.Exists(parent));
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void TheLocationKeyGoesOnlyWhenNothingIsLeftInIt(bool withValue, bool locationStays)
        {
            if (withValue) Set(_location, "Owner", "someone");

            ProgramRunner.Run("UninstallCleanup.exe", "\"" + _product + "\" \"" + _location + "\" X28", out string output);

            Assert.Null(Open(_location + @"\X28"));
            // With no value of its own the location holds only X28, so removing X28 leaves it
            // empty and the program is expected to delete it too.
            Assert.Equal(locationStays, Open(_location) != null);
        }

        [Fact]
        public void WithoutAKeyArgumentTheRegistryIsLeftAlone()
        {
            ProgramRunner.Run("UninstallCleanup.exe", "\"" + _product + "\" \"" + _location + "\"", out string output);

            Assert.False(Directory.Exists(_product));
            Assert.NotNull(Open(_location + @"\X28"));
        }
    }
}
