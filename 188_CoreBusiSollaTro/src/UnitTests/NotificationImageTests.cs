/*
 * Checks how NotificationImage renders the same four-byte image, first with fixed and then with
 * maximum sizes, and that its plain text output is empty.
 */
using System;
using NUnit.Framework;

namespace Core.Busi.SollaTro.UnitTests
{
    [TestFixture]
    public class NotificationImageTests
    {
        [Test]
        public void TestSizes()
        {
            // Arrange
            var notificationImage = new NotificationImage(new byte[] { 0, 1, 2, 3 }, "jpg", 0, "alt", "title", true);

            // 20 x 20 html sizing
            notificationImage.Width = "20px";
            notificationImage.Height = "20px";
            // The jpg extension yields an image/jpeg data URI carrying the base64 form of the four
            // input bytes; the fixed size goes on the wrapping div.
            Assert.AreEqual("<div style='width:20px;height:20px;'><img style='width:20px;display:block;' src='data:image/jpeg;base64,AAECAw==' alt='alt' title='title' /></div>", notificationImage.GetHtml());

            // 20 x 20 max sizing
            notificationImage.MaxWidth = "20px";
            notificationImage.MaxHeight = "20px";
            // Once maximum sizes are set, the div shows max-width and max-height instead of the
            // fixed sizes, even though Width and Height are still set.
            Assert.AreEqual("<div style='max-width:20px;max-height:20px;'><img style='width:20px;display:block;' src='data:image/jpeg;base64,AAECAw==' alt='alt' title='title' /></div>", notificationImage.GetHtml());
        }

        [Test]
        public void TestGetPlainText()
        {
            // Arrange
            var notificationImage = new NotificationImage(new byte[] { 0, 1, 2, 3 }, "jpg", 0, "alt", "title", true);

            // We expect an empty string.
            Assert.IsTrue(string.Equals(string.Empty, notificationImage.GetPlainText()));
        }
    }
}
