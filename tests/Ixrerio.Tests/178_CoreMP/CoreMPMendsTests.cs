/*
 * Drives two dialog presenters without a window. Each test swaps a presenter callback for a lambda
 * that sets a local flag, and calls Initialized. It then checks the flag and DialogResult. The
 * pre-registration test also runs the command of the first button in ButtonList after setting the
 * code.
 */
using Core.Busi.VelmeRo;
using Core.MP.VelmeRo.Model;
using Core.MP.VelmeRo.Presenter;
using Core.MP.XactNet.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    public class CoreMPMendsTests
    {
        // Opened on the security-code route, the dialog takes a typed code on OK without asking for an email.
        [Fact]
        public void PreRegistrationConfirmsTheSecurityCodeRoute()
        {
            var presenter = new PreRegistrationPresenter(
                new PreRegistrationModel(Core.Busi.VelmeRo.ManualRegistrationTypeEnum.SecurityCode, "", "", true));
            bool emailAsked = false;
            // The lambda only sets the flag, so any request for an email while OK runs would leave
            // emailAsked true.
            presenter.EmailIsRequired = () => emailAsked = true;
            presenter.Initialized();
            presenter.SecurityCode = "AB12CD";

            ((Core.Sys.ButtonControllers.ButtonController)presenter.ButtonList.ButtonList[0]).ButtonCommand.Execute(null);

            Assert.False(emailAsked);
            Assert.True(presenter.DialogResult);
            Assert.Equal(Core.Busi.VelmeRo.ManualRegistrationTypeEnum.SecurityCode, presenter.ManualRegistrationType);
        }

        // With products to choose from, the products dialog waits for the user instead of pressing Next itself.
        [Fact]
        public void ProductsDialogWithProductsWaitsForTheUser()
        {
            var controller = new ProductsDialogController(false, "", false, new Core.Data.XactNet.InstallData(),
                                                          new Core.Busi.ManageProfilesData(null), false);
            // One tree node gives the dialog a product to choose from, which is the case this test
            // covers.
            controller.TreeData.NodeItems.Add(new CheckBoxTreeNode(1, "1", "Estimating"));
            var presenter = new ProductsPresenter(new ProductsModel(controller));
            bool messageShown = false;
            presenter.ShowMessage = (yesNo, message, detail, button, onClosed) => messageShown = true;

            presenter.Initialized();

            Assert.False(messageShown);
            // A null DialogResult means the dialog has neither accepted nor cancelled itself.
            Assert.Null(presenter.DialogResult);
        }
    }
}
