/*
 * Checks AttachmentTypes.FromExtension: case is ignored, JPG and heic count as images and mp4 as
 * video, while pdf, a dotted ".png" and an empty extension all give Document.
 */
using VALDANOR.Forms.Responses.Data;
using Xunit;

namespace Ixrerio.Tests
{
    public class AttachmentTypesTests
    {
        [Theory]
        [InlineData("JPG", AttachmentType.Image)]
        [InlineData("heic", AttachmentType.Image)]
        [InlineData("mp4", AttachmentType.Video)]
        [InlineData("pdf", AttachmentType.Document)]
        [InlineData(".png", AttachmentType.Document)]
        [InlineData("", AttachmentType.Document)]
        public void ExtensionGivesItsAttachmentType(string extension, AttachmentType expected)
        {
            Assert.Equal(expected, AttachmentTypes.FromExtension(extension));
        }
    }
}
