/*
 * Checks that a project image's mobile image is written into the folder it is given and is looked
 * for only in the folder passed to the check. Two fresh temp folders are used and removed
 * afterwards.
 */
using System.IO;
using Ixrerio.Data.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class MobileImageFileTests
    {
        [Fact]
        public void MobileImageIsWrittenToTheExternalFolderAndFoundOnlyThere()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var other = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(other);
            try
            {
                var image = new ProjImageDoc();
                // Writes three bytes into dir with a null last argument. The annotation check
                // below stays false.
                image.SetMobileImage(dir, new byte[] { 1, 2, 3 }, null);

                Assert.True(image.CanGetMobileImage(dir));
                // The other folder holds no image, so the lookup depends on the folder passed in.
                Assert.False(image.CanGetMobileImage(other));
                Assert.False(image.CanGetMobileAnnotationImage(dir));
            }
            finally
            {
                // Removed in finally so the folders go even when an assert fails.
                Directory.Delete(dir, true);
                Directory.Delete(other, true);
            }
        }
    }
}
