using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers;
using Ixrerio.UI.DataTransfer;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The configuration area of the data transfer window (089's DataTransferConfigView): its ConfigurationTemplatedControl
    /// (a Core.UI.WPF TemplatedControl; here the TemplatedControl itself, as the request form the other one places does
    /// not load under Mono) takes the view model's configuration controller as its data context, and its
    /// ConfigurationTemplateSelector picks the control's template from the controller's destination and action among
    /// the templates of ConfigurationResourceDictionary.xaml, merged into the control's resources (here put there by
    /// hand under the dictionary's keys; WPF does not load the XAML under Mono). The price-list request's template holds
    /// the request form; the other templates' controls are read from the dictionary's XAML and followed on their controllers.
    /// </summary>
    public class ConfigurationTemplateTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ConfigurationTemplateTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>The template of ConfigurationResourceDictionary.xaml under the key.</summary>
        internal static XElement Template(string key)
        {
            return EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "ConfigurationResourceDictionary.xaml").Root.Elements()
                .Single(e => (string)e.Attribute(EstimateWriterPagesTests.Xaml + "Key") == key);
        }

        /// <summary>What the user sets in the template's control of the attribute writes back to the controller's member the attribute binds.</summary>
        private static void Set(XAttribute binding, object controller, object value)
        {
            controller.GetType().GetProperty(EstimateWriterPagesTests.BoundMember(binding)).SetValue(controller, value);
        }

        [Fact]
        public void TheFolderPathAndTheCloudConflictActionAreSetThroughTheirTemplates()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "configurationsettings");
            // A send to a folder (DataTransferConfigViewModel's controller starts at the user's last transfer path): the
            // folder picked in the template's folder editor becomes the transfer's target.
            var folder = new FolderController("", "", null, XfrAction.Send);
            Set(Template("FolderSendTemplate").Descendants().Single(e => e.Name.LocalName == "FolderEditorWPF").Attribute("Directory"), folder, _dataPath);
            Assert.Equal(_dataPath, folder.GetTarget());

            // A send to the cloud is refused until a conflict action is chosen; ticking the template's Overwrite radio
            // (its text the dictionary's Overwrite) lets the check go on to the connection.
            var online = new OnlineSendController(state);
            string message = null;
            online.Validate((valid, text, instances) => message = text);
            Assert.Equal(Ixrerio.Data.Res.RS.DATA_TRANSFER_MUST_SELECT_CONFLICT_ACTION, message);
            XElement overwrite = Template("OnlineSendTemplate").Descendants()
                .Single(e => e.Name.LocalName == "RadioButton" && EstimateWriterPagesTests.BoundMember(e.Attribute("Content")) == "Overwrite");
            Set(overwrite.Attribute("IsChecked"), online, true);
            Assert.Equal(ConflictActionEnum.Overwrite, online.ConflictAction);
            online.Validate((valid, text, instances) => message = text);
            Assert.NotEqual(Ixrerio.Data.Res.RS.DATA_TRANSFER_MUST_SELECT_CONFLICT_ACTION, message);
        }

        [Fact]
        public void ThePriceListRequestGetsTheXactNetReceiveTemplate()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "configurationtemplate");
            var control = new Core.UI.WPF.TemplatedControl();
            foreach (string key in new[] { "FolderSendTemplate", "FolderReceiveTemplate", "FolderDeleteTemplate", "XactNetSendTemplate",
                                           "XactNetReceiveTemplate", "OnlineSendTemplate", "OnlineReceiveTemplate" })
                control.Resources.Add(key, new ControlTemplate());
            // As DataTransferConfigView.xaml sets it.
            control.ControlTemplateSelector = new ConfigurationTemplateSelector();

            // The controller DataTransferConfigViewModel makes for a price-list request (XactNet, retrieve).
            var request = new XactNetPriceListController(new XfrPLRequestPresenter(new XfrPLRequestModel(state)));
            control.DataContext = request;
            Assert.Same(control.Resources["XactNetReceiveTemplate"], control.Template);

            // Another destination and action, another template: a send to a folder.
            control.DataContext = new FolderController("", _dataPath, null, XfrAction.Send);
            Assert.Same(control.Resources["FolderSendTemplate"], control.Template);
        }
    }
}
