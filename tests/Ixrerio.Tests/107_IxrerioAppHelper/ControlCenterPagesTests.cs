using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Xml.Linq;
using Core.MP.Presenter.UI.Extended;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.MP.VelmeRo.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Control Center pages: 107's project preview, 227's message dialog, 028's RtfEditorDialogView
    /// and 047's Gantt chart summary, schedule list, resource list and milestone warnings, WPF, which does not run
    /// under Mono: each binding of the page (commands too) is read from its XAML and looked up on the DataContext its
    /// code-behind gives it (WindowBase's presenter, or the presenter Initialize sets); the editor menus' bindings by
    /// ElementName name the commands of the page's RtfEditorControl, whose properties are read from Core.UI.Extended's
    /// metadata (the control's WPF base class does not load under Mono). Each menu item, button and radio button the user
    /// acts on runs something (a command, a handler or a bound tick).
    /// </summary>
    public class ControlCenterPagesTests
    {
        /// <summary>The names of the properties of the assembly's type, read from its metadata (for types whose WPF base class
        /// does not load under Mono).</summary>
        internal static List<string> MetadataProperties(string assemblyFile, string typeName)
        {
            using (var file = new PEReader(File.OpenRead(assemblyFile)))
            {
                MetadataReader metadata = file.GetMetadataReader();
                TypeDefinition type = metadata.TypeDefinitions.Select(metadata.GetTypeDefinition).Single(t => metadata.GetString(t.Name) == typeName);
                return type.GetProperties().Select(p => metadata.GetString(metadata.GetPropertyDefinition(p).Name)).ToList();
            }
        }

        [Theory]
        [InlineData("107_IxrerioAppHelper", "ProjectPreview.xaml", typeof(ProjectPreviewPresenter))]
        [InlineData("227_IxrerioUI", "MessageDlg.xaml", typeof(MessageDlgPresenter))]
        [InlineData("028_CoreUIExtended", "RtfEditorDialogView.xaml", typeof(RtfEditorDialogPresenter))]
        [InlineData("047_IxrerioUIProjMan", "GanttChartSummaryView.xaml", typeof(GanttChartSummaryPresenter))]
        [InlineData("047_IxrerioUIProjMan", "ScheduleListView.xaml", typeof(ScheduleListPresenter))]
        [InlineData("047_IxrerioUIProjMan", "ResourceListView.xaml", typeof(ResourceListPresenter))]
        [InlineData("047_IxrerioUIProjMan", "MilestoneWarningsView.xaml", typeof(MilestoneWarningsPresenter))]
        public void EachControlRunsSomethingAndEachBindingNamesAMemberOfThePagesDataContext(string part, string file, Type dataContext)
        {
            XDocument page = EstimateWriterPagesTests.Page(part, file);
            foreach (XElement control in page.Descendants().Where(e => e.Name.LocalName is "RadMenuItem" or "RadButton" or "RadioButton" && !e.HasElements && e.Attribute("IsSeparator") == null))
                Assert.True(control.Attributes().Any(a => a.Name.LocalName is "Command" or "Click" or "Checked" or "IsChecked"), control.ToString());
            List<string> editorProperties = MetadataProperties(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Core.UI.Extended.dll"), "RtfEditorControl");
            foreach (XAttribute binding in page.Descendants().SelectMany(e => e.Attributes()).Where(a => a.Value.StartsWith("{Binding ") && !a.Value.StartsWith("{Binding ElementName") && a.Name.LocalName != "DataMemberBinding"))
            {
                string name = EstimateWriterPagesTests.BoundMember(binding);
                if (binding.Value.Contains("ElementName"))
                {
                    Assert.Contains(name, editorProperties);
                    continue;
                }
                PropertyInfo member = dataContext.GetProperty(name);
                Assert.True(member != null, binding.Parent.Name.LocalName + "." + binding.Name + " binds " + binding.Value);
                if (binding.Value.Contains("TwoWay") || binding.Name.LocalName is "IsChecked" or "SelectedDate" or "IsDropDownOpen" || binding.Parent.Name.LocalName == "TextBox" && binding.Name.LocalName == "Text")
                    Assert.True(member.SetMethod != null && member.SetMethod.IsPublic, binding.Value + " writes back");
            }
        }

        [Fact]
        public void TheScheduleListShowsTheValuesAndStatesItsPresenterSets()
        {
            // The schedule's percent complete and baseline date, the baseline labels' and the filters' visibility, a
            // read-only schedule's disabled list and default phase, and the action list that closes once its action runs.
            XDocument page = EstimateWriterPagesTests.Page("047_IxrerioUIProjMan", "ScheduleListView.xaml");
            foreach ((string control, string property, string member) in new[]
            {
                ("_lblPercentCompleteValue", "Content", "PercentCompleteText"), ("_lblDateBaselineSet", "Content", "BaselineSetText"),
                ("_lblDateBaselineSet", "Visibility", "BaselineVisibility"), ("_lblBaselineSet", "Visibility", "BaselineVisibility"),
                ("stkControlsAndFilters", "Visibility", "ControlsFiltersVisibility"), ("_grdScheduleList", "IsEnabled", "FormContentEnabled"),
                ("_cbDefaultPhase", "IsEnabled", "DefaultPhaseFormContentEnabled"), ("_cboAction", "IsDropDownOpen", "ActionDropDownOpen"),
            })
                Assert.Equal(member, EstimateWriterPagesTests.BoundMember(page.Descendants()
                    .Single(e => (string)e.Attribute(EstimateWriterPagesTests.Xaml + "Name") == control).Attribute(property)));
        }

        /// <summary>
        /// Grids that generate no columns show a column's cells through its DataMemberBinding: each names a property of
        /// the grid's row type, the items of the list its ItemsSource binds on the page's DataContext (LaborSummaryListView's
        /// code-behind hands its grid the LaborSummary list itself).
        /// </summary>
        [Theory]
        [InlineData("227_IxrerioUI", "MessageDlg.xaml", typeof(MessageDlgPresenter), typeof(Ixrerio.MP.XactNet.Model.Attachment))]
        [InlineData("047_IxrerioUIProjMan", "ScheduleListView.xaml", typeof(ScheduleListPresenter), typeof(ScheduleListRow))]
        [InlineData("047_IxrerioUIProjMan", "ResourceListView.xaml", typeof(ResourceListPresenter), typeof(ScheduleListResourceRow))]
        [InlineData("047_IxrerioUIProjMan", "CapabilitiesContainerView.xaml", typeof(CapabilitiesContainerPresenter), typeof(CapabilitiesTask))]
        [InlineData("047_IxrerioUIProjMan", "MilestoneWarningsView.xaml", typeof(MilestoneWarningsPresenter), typeof(ScheduleListRow))]
        [InlineData("070_IxrerioUIPaymentTracker", "AdvancePaymentView.xaml", typeof(AdvancePaymentPresenter), typeof(ApRow))]
        [InlineData("100_IxrerioUIProj", "SalesTaxViewDlg.xaml", typeof(SalesTaxViewModel), typeof(SalesTaxItem))]
        [InlineData("149_IxrerioUIEWD", "LaborSummaryListView.xaml", null, typeof(Ixrerio.Busi.EstimateData.LaborSummaryComponent))]
        [InlineData("149_IxrerioUIEWD", "XactContents/InventoryGrid/InventoryGridView.xaml", typeof(InventoryGridViewModel), typeof(InventoryGridRow))]
        [InlineData("149_IxrerioUIEWD", "XactContents/PricingInventoryPane.xaml", typeof(PricingInventoryViewModel), typeof(InventoryGridRow))]
        public void EachGridColumnBindsAPropertyOfItsRows(string part, string file, Type dataContext, Type row)
        {
            XElement grid = EstimateWriterPagesTests.Page(part, file).Descendants().Single(e => e.Name.LocalName == "RadGridView");
            if (dataContext != null)
                Assert.True(typeof(IEnumerable<>).MakeGenericType(row).IsAssignableFrom(dataContext.GetProperty(EstimateWriterPagesTests.BoundMember(grid.Attribute("ItemsSource"))).PropertyType));
            List<XAttribute> columns = grid.Descendants().Select(c => c.Attribute("DataMemberBinding")).Where(a => a != null).ToList();
            Assert.NotEmpty(columns);
            foreach (XAttribute column in columns)
                Assert.True(row.GetProperty(EstimateWriterPagesTests.BoundMember(column)) != null, column.Parent.ToString());
        }
    }
}
