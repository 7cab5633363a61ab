/*
 * Checks that ResourceBase finds an embedded resource under its base name and names the full
 * resource it looked for when one is missing.
 */
using System;
using Jalterel.Core.ResourceStrings;
using Xunit;

namespace Ixrerio.Tests
{
    public class ResourceStreamTests
    {
        [Fact]
        public void ResourcesAreFoundUnderTheBaseName()
        {
            // Each resource name is joined to this base name with a dot.
            var rb = new ResourceBase("Jalterel.Core.ResourceStrings.ResxFiles", typeof(RC).Assembly);

            byte[] bytes = rb.GetImageResource("strings.resources");

            // A .resources file starts with its magic number 0xBEEFCACE.
            Assert.Equal(new byte[] { 0xCE, 0xCA, 0xEF, 0xBE }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
            var e = Assert.ThrowsAny<Exception>(() => rb.GetResourceStream("missing.png"));
            // The error message carries the full name that was searched for.
            Assert.Contains("Jalterel.Core.ResourceStrings.ResxFiles.missing.png", e.Message);
        }
    }
}
