using Xunit;

// Windows Forms under Mono keeps one driver for the whole process: test classes that open windows must not run at
// the same time, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixrerio.Tests
{
    internal static class TestRun
    {
        /// <summary>
        /// Gives Core.Data.Paths a data folder when it has none yet: one folder for the whole run that no test deletes, as
        /// Paths keeps the folders it makes below it (the queue's, the data folder's) for the rest of the process.
        /// </summary>
        internal static void SetDataPathIfUnset()
        {
            if (Core.Data.Paths.GetDataPath() == null)
                Core.Data.Paths.DataPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ixrerio-tests-" + System.Guid.NewGuid().ToString("N"))).FullName;
        }
    }
}
