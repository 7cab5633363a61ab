using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Core.Sys.Drawing;
using Core.UI;
using Ixrerio.MP.ProjCalcFormula;
using Ixrerio.MP.VelmeRo.ViewModels;
using Ixrerio.MP.XactNet.InterfaceModel;
using Ixrerio.MP.XactNet.ViewModels;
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
        // forms), and the formula screens' controllers (067) show the images their constants name from the same
        // Resources folder (FormulaBusinessController.GetImageString); WPF finds a pack URI's path, lower-cased, among
        // the assembly's Core.UI.g.resources.
        [Fact]
        public void WindowIconsAndFormulaImagesAreAmongCoreUIResources()
        {
            var assembly = typeof(UIWindowBase).Assembly;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("Core.UI.g.resources")))
            {
                var keys = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();

                Assert.Contains("resources/xm.ico", keys);
                Assert.Contains("resources/xmxp.ico", keys);
                Assert.Contains("resources/xr.ico", keys);
                Assert.Contains("resources/xrxp.ico", keys);
                var images = typeof(FormulaBusinessController<>).Assembly.GetTypes()
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => f.IsLiteral).Select(f => f.GetRawConstantValue() as string)
                    .Where(n => n != null && n.EndsWith(".png", StringComparison.OrdinalIgnoreCase)).ToList();
                Assert.NotEmpty(images);
                Assert.All(images, n => Assert.Contains("resources/" + n.ToLowerInvariant(), keys));
            }
        }

        // The dashboard's XactNet pane (110 XactNetCommunications) shows the boxes and folders that its view model builds,
        // each with its ImagePath, a pack URI (/Assembly;component/path) that WPF looks for in that assembly's g.resources.
        [Fact]
        public void XactNetTreeImagesAreAmongTheirAssemblysResources()
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "XactNetTree-" + Guid.NewGuid().ToString("N"));
            try
            {
                var viewModel = new XactNetCommunicationsViewModel(new XactNetCommunicationsInterfaceModel(ProductDatabase.State(dataPath, "xactnettree")));
                var nodes = viewModel.TreeNodes.Cast<VelmeRoController>().ToList();
                // The tree's template takes each box's SubCategories as its folders.
                nodes.AddRange(nodes.SelectMany(n => (IEnumerable<VelmeRoController>)n.GetType().GetProperty("SubCategories").GetValue(n)).ToList());
                foreach (string[] uri in nodes.Select(n => n.ImagePath.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None)))
                {
                    using (var reader = new ResourceReader(Assembly.Load(uri[0]).GetManifestResourceStream(uri[0] + ".g.resources")))
                        Assert.Contains(uri[1].ToLowerInvariant(), reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
                }
            }
            finally
            {
                if (Directory.Exists(dataPath))
                    Directory.Delete(dataPath, true);
            }
        }
    }
}
