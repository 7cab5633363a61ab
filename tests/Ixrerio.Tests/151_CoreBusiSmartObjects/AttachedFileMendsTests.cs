using System;
using System.IO;
using System.Text;
using Core.Busi.SmartObjects;
using Core.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// A smart object's attachments (AttachedFile): what GetContent gives back, for a file received into a temporary
    /// file (FileReceiveProtocol attaches it by its path) and for an encrypted attachment read both ways.
    /// </summary>
    public class AttachedFileMendsTests
    {
        [Fact]
        public void AReceivedFileIsReadFromWhereItWasReceived()
        {
            string received = Path.Combine(Path.GetTempPath(), "AttachedFileMendsTests-" + Guid.NewGuid().ToString("N") + ".tmp");
            File.WriteAllText(received, "inventory");
            try
            {
                var smartObject = new SmartObject();
                smartObject.AttachDownloadedFile(received, "TXT", 0, 0, 0);
                Assert.Equal("inventory", Encoding.ASCII.GetString(smartObject.Files["TXT"].GetContent(true)));
            }
            finally
            {
                File.Delete(received);
            }
        }

        [Fact]
        public void ReadingAnEncryptedAttachmentDecryptedLeavesItsStoredBytesEncrypted()
        {
            byte[] plain = Encoding.ASCII.GetBytes("claim notes");
            var file = new AttachedFile(plain, "TXT", "TXT", true);
            byte[] stored = file.GetContent(false);
            Assert.NotEqual(plain, stored);

            Assert.Equal(plain, file.GetContent(true));
            // The raw bytes (what an export zips) are still the encrypted ones, and the size is theirs.
            Assert.Equal(stored, file.GetContent(false));
            Assert.Equal(stored.Length, file.Size);
            Assert.Equal(plain, file.GetContent(true));
        }
    }
}
