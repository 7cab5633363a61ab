using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Ixrerio.MP.Proj.Presenter.UI;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The image viewer (100's ImageViewerControlView over 041's ImageViewerControlPresenter). Its folder tree
    /// (100's FolderTreeView, WPF) takes the viewer's DataContext, the presenter. Neither the view nor the presenter is
    /// made under Mono (the presenter's constructor posts to its dispatcher through BeginInvoke(Delegate, object[]),
    /// which Mono's WindowsBase does not implement), so the tree's bindings are read from its XAML and looked up on the
    /// presenter's type.
    /// </summary>
    public class ImageViewerTests
    {
        [Fact]
        public void TheFolderTreeBindsThePresentersFoldersAndFolderCommands()
        {
            XDocument tree = EstimateWriterPagesTests.Page("100_IxrerioUIProj", "FolderTreeView.xaml");
            // The tree's rows, and each row's Add/Edit/Delete buttons (their commands are the tree's DataContext's).
            IEnumerable<XAttribute> bindings = tree.Descendants().Where(e => e.Name.LocalName == "RadTreeView").Select(e => e.Attribute("ItemsSource"))
                .Concat(tree.Descendants().Where(e => e.Name.LocalName == "RadButton").Select(e => e.Attribute("Command")));
            foreach (XAttribute binding in bindings)
            {
                string member = EstimateWriterPagesTests.BoundMember(binding).Replace("DataContext.", "");
                PropertyInfo property = typeof(ImageViewerControlPresenter).GetProperty(member);
                Assert.True(property != null, binding.Parent.Name.LocalName + "." + binding.Name + " binds " + binding.Value);
                Assert.True(typeof(ICommand).IsAssignableFrom(property.PropertyType) || typeof(IEnumerable<Folder>).IsAssignableFrom(property.PropertyType), member);
            }
            Assert.Equal(4, bindings.Count());
        }
    }
}
