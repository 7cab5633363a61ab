using System;
using System.Threading.Tasks;
using Ixrerio.Busi.XssCache;
using Xunit;

namespace Ixrerio.Tests
{
    public class BulkDownloadItemsMendsTests
    {
        /// <summary>
        /// Two names that map to the same storage path make a bulk download fail at once; the next bulk download
        /// is not left waiting for it.
        /// </summary>
        [Fact]
        public void ABulkDownloadThatFailsAtOnceDoesNotHoldUpTheNextOne()
        {
            var control = new XssCacheBase.XssCacheControl();
            control.CacheID.Guid = Guid.NewGuid().ToString();
            var items = new BulkDownloadItems(null, control, name => false, null);

            Assert.Throws<ArgumentException>(() => items.BulkDownloadAsync(new[] { "room\\photo.jpg", "room/photo.jpg" }, (name, bytes) => { }, ok => { }));

            bool? done = null;
            var next = Task.Run(() => items.BulkDownloadAsync(new string[0], (name, bytes) => { }, ok => done = ok));
            Assert.True(next.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(done);
        }
    }
}
