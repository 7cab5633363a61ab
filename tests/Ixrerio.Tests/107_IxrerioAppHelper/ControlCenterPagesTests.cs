using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Xml.Linq;
using Core.MP.Presenter.UI.Extended;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.MP.VelmeRo.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Control Center pages of jobs 1 (107's project preview, 227's message dialog), 14 and 37 (028's RtfEditorDialogView)
    /// and 24 (047's Gantt chart summary), WPF, which does not run under Mono: each binding of the page is read from its
    /// XAML and looked up on the DataContext its code-behind gives it (WindowBase's presenter, or the presenter Initialize
    /// sets); the editor menus' bindings by ElementName name the commands of the page's RtfEditorControl, whose
    /// properties are read from Core.UI.Extended's metadata (the control's WPF base class does not load under Mono). Each
    /// menu item, button and radio button the user acts on runs something (a command, a handler or a bound tick).
    /// </summary>
    public class ControlCenterPagesTests
    {
        private static List<string> EditorProperties()
        {
            using (var file = new PEReader(File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Core.UI.Extended.dll"))))
            {
                MetadataReader metadata = file.GetMetadataReader();
                TypeDefinition editor = metadata.TypeDefinitions.Select(metadata.GetTypeDefinition).Single(t => metadata.GetString(t.Name) == "RtfEditorControl");
                return editor.GetProperties().Select(p => metadata.GetString(metadata.GetPropertyDefinition(p).Name)).ToList();
            }
        }

        [Theory]
        [InlineData("107_IxrerioAppHelper", "ProjectPreview.xaml", typeof(ProjectPreviewPresenter))]
        [InlineData("227_IxrerioUI", "MessageDlg.xaml", typeof(MessageDlgPresenter))]
        [InlineData("028_CoreUIExtended", "RtfEditorDialogView.xaml", typeof(RtfEditorDialogPresenter))]
        [InlineData("047_IxrerioUIProjMan", "GanttChartSummaryView.xaml", typeof(GanttChartSummaryPresenter))]
        public void EachControlRunsSomethingAndEachBindingNamesAMemberOfThePagesDataContext(string part, string file, Type dataContext)
        {
            XDocument page = EstimateWriterPagesTests.Page(part, file);
            foreach (XElement control in page.Descendants().Where(e => e.Name.LocalName is "RadMenuItem" or "RadButton" or "RadioButton" && !e.HasElements && e.Attribute("IsSeparator") == null))
                Assert.True(control.Attributes().Any(a => a.Name.LocalName is "Command" or "Click" or "Checked" or "IsChecked"), control.ToString());
            List<string> editorProperties = EditorProperties();
            foreach (XAttribute binding in page.Descendants().SelectMany(e => e.Attributes()).Where(a => a.Value.StartsWith("{Binding ") && !a.Value.StartsWith("{Binding ElementName")))
            {
                string name = EstimateWriterPagesTests.BoundMember(binding);
                if (binding.Value.Contains("ElementName"))
                {
                    Assert.Contains(name, editorProperties);
                    continue;
                }
                PropertyInfo member = dataContext.GetProperty(name);
                Assert.True(member != null, binding.Parent.Name.LocalName + "." + binding.Name + " binds " + binding.Value);
                if (binding.Value.Contains("TwoWay") || binding.Name.LocalName is "IsChecked" or "SelectedDate" || binding.Parent.Name.LocalName == "TextBox" && binding.Name.LocalName == "Text")
                    Assert.True(member.SetMethod != null && member.SetMethod.IsPublic, binding.Value + " writes back");
            }
        }
    }
}
