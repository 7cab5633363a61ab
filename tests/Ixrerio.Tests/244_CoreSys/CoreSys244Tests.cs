/*
 * Exercises Core.Sys helpers against the real file system and thread state. Both are restored in
 * finally blocks, so a failed assert leaves nothing behind.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Sys;
using Core.Sys.Extensions;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// What 244_CoreSys adds to Core.Sys: SysDirectory, PathPolice's checks that answer true or
    /// false, ForEachAsync, the culture object of Cultures, and SysFormat's qualified text.
    /// </summary>
    public class CoreSys244Tests
    {
        /// <summary>
        /// A bare file name passes both checks, and a sub-folder path passes only the path check.
        /// Climbing with "..", even after descending, fails both, as does a rooted path. Null
        /// passes both.
        /// </summary>
        [Theory]
        [InlineData(null, true, true)]
        [InlineData("photo1.jpg", true, true)]
        [InlineData("photos/photo1.jpg", true, false)]
        [InlineData("photos\\photo1.jpg", true, false)]
        [InlineData("../photo1.jpg", false, false)]
        [InlineData("a\\..\\..\\photo1.jpg", false, false)]
        [InlineData("/etc/passwd", false, false)]
        public void PathPoliceLetsOnlyRelativeInputBelowTheFolder(string input, bool safePath, bool safeFile)
        {
            Assert.Equal(safePath, PathPolice.IsSafePath(input));
            Assert.Equal(safeFile, PathPolice.IsSafeFileInput(input));
        }

        [Fact]
        public void DirectoryIsCreatedWithItsParentsAndDeletedOnlyWhenAllowed()
        {
            // A unique folder under the temp path keeps repeated or parallel runs apart.
            string root = Path.Combine(Path.GetTempPath(), "sys244-" + Guid.NewGuid().ToString("N"));
            string dir = Path.Combine(root, "a", "b");
            try
            {
                // Both missing levels, a and b, are created.
                SysDirectory.CreateDirectoryIfNotExist(dir, false);
                Assert.True(Directory.Exists(dir));
                File.WriteAllText(Path.Combine(dir, "f.txt"), "x");

                // With false, a folder holding a file is left in place and false is returned. With
                // true the whole tree goes, and deleting the now missing folder again returns
                // false.
                Assert.False(SysDirectory.SafeDeleteDirectory(root, false));
                Assert.True(Directory.Exists(dir));
                Assert.True(SysDirectory.SafeDeleteDirectory(root, true));
                Assert.False(Directory.Exists(root));
                Assert.False(SysDirectory.SafeDeleteDirectory(root, true));
            }
            finally
            {
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ForEachAsyncRunsTheBodyOnceForEveryItem()
        {
            var seen = new ConcurrentBag<int>();
            Enumerable.Range(1, 25).ForEachAsync(async i =>
            {
                await System.Threading.Tasks.Task.Yield();
                seen.Add(i);
            }, 4).Wait();
            // The bag keeps no order, so the items are sorted before comparing; any missed or
            // doubled run would fail.
            Assert.Equal(Enumerable.Range(1, 25), seen.OrderBy(i => i));
        }

        [Fact]
        public void CultureObjectFollowsTheCurrentCulture()
        {
            // Setting Cultures.Current changes the thread's cultures, so both are saved here and
            // put back.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            CultureInfo beforeUI = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Cultures.Current = "fr-FR";
                Assert.Equal("fr-FR", Cultures.CurrentCultureInfo.CurrentCulture.Name);
                Assert.Equal("fr-FR", Cultures.CurrentCultureInfo.CurrentUICulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
                Thread.CurrentThread.CurrentUICulture = beforeUI;
            }
        }

        /// <summary>
        /// A null or empty qualifier leaves the text as it is; otherwise the qualifier is appended
        /// in parentheses after a space.
        /// </summary>
        [Theory]
        [InlineData("Default", null, "Default")]
        [InlineData("Default", "", "Default")]
        [InlineData("NYNY8X", "fr-CA", "NYNY8X (fr-CA)")]
        public void QualifierIsShownInParenthesesWhenGiven(string text, string qualifier, string expected)
        {
            Assert.Equal(expected, SysFormat.TextWithOptionalQualifier(text, qualifier));
        }
    }
}
