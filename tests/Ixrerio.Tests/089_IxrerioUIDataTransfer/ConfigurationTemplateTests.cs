using System;
using System.IO;
using System.Windows.Controls;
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
    /// hand under the dictionary's keys; the XAML is not read under Mono). The price-list request's template holds the
    /// request form.
    /// </summary>
    public class ConfigurationTemplateTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ConfigurationTemplateTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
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
