using System.Collections;
using System.Linq;
using System.Resources;
using Core.Sys.Drawing;
using Core.UI;
using Xunit;

namespace Ixrerio.Tests
{
    public class ResourcePlaceholderTests
    {
        // The estimate writer's quick-access bar (136 EstimateWriterView.GetDefaultQuickAccess) loads its three images
        // through Core.Data.Res's RC and decodes the bytes.
        [Theory]
        [InlineData("_16.Inspect.png")]
        [InlineData("_16.Images.png")]
        [InlineData("_16.SaveT.png")]
        public void QuickAccessImagesLoadThroughCoreDataResRC(string resourceName)
        {
            byte[] bytes = Core.Data.Res.RC.GetImageResource(resourceName);

            using (var image = XImage.GetImageFromByteArray(bytes))
            {
                Assert.True(image.Width > 0);
            }
        }

        // UIWindowBase's constructor sets the window icon from /Core.UI;component/Resources/xm.ico (xr.ico, and the xp
        // forms); WPF finds a pack URI's path, lower-cased, among the assembly's Core.UI.g.resources.
        [Fact]
        public void WindowIconsAreAmongCoreUIResources()
        {
            var assembly = typeof(UIWindowBase).Assembly;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("Core.UI.g.resources")))
            {
                var keys = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();

                Assert.Contains("resources/xm.ico", keys);
                Assert.Contains("resources/xmxp.ico", keys);
                Assert.Contains("resources/xr.ico", keys);
                Assert.Contains("resources/xrxp.ico", keys);
            }
        }
    }
}
