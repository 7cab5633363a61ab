/*
 * Displays a supporting event's code, description and rate in three text boxes, filled entirely by
 * presenter events rather than bindings. For each field the presenter has one event that sets its
 * text and another that makes it read-only or editable. A read-only box gets a transparent
 * background and an editable one a white background, so the user can see which is which. The close
 * button hands the request to the presenter through ClosePressed.
 */
using System;
using System.Windows.Media;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    public class SupportingEventViewWrapper : Core.UI.WindowBase<SupportingEventPresenter, SupportingEventModel>
    {
    }

    /// <summary>
    /// Interaction logic for SupportingEventView.xaml
    /// </summary>
    public partial class SupportingEventView
    {
        #region ctor
        public SupportingEventView()
        {
            InitializeComponent();
            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }
        #endregion ctor

        #region Overriden Methodss
        protected override void OnInitialize(SupportingEventPresenter presenter)
        {
            // All six handlers are attached before base.OnInitialize, so any value the presenter
            // raises during base initialization reaches the text boxes.
            presenter.SetCode += SetCode;
            presenter.SetCodeReadOnly += SetCodeRO;
            presenter.SetDescription += SetDesc;
            presenter.SetDescriptionReadOnly += SetDescRO;
            presenter.SetRate += SetRate;
            presenter.SetRateReadOnly += SetRateRO;
            base.OnInitialize(presenter);
        }
        #endregion Overriden Methodss

        #region Event Listeners
        private void SetCode(string arg)
        {
            _code.Text = arg;
        }
        private void SetDesc(string arg)
        {
            _desc.Text = arg;
        }
        private void SetRate(string arg)
        {
            _rate.Text = arg;
        }
        private void SetCodeRO(bool readOnly)
        {
            AlterTextBoxReadOnly(_code, readOnly);
        }
        private void SetDescRO(bool readOnly)
        {
            AlterTextBoxReadOnly(_desc, readOnly);
        }
        private void SetRateRO(bool readOnly)
        {
            AlterTextBoxReadOnly(_rate, readOnly);
        }
        private void _closeBtn_Click(object sender, EventArgs e)
        {
            _presenter.ClosePressed();
        }
        /// <summary>
        /// Shared by the three read-only handlers. For example, readOnly true gives IsReadOnly true
        /// and a transparent background, while false gives an editable box with a white background.
        /// </summary>
        private static void AlterTextBoxReadOnly(System.Windows.Controls.TextBox box, bool readOnly)
        {
            box.IsReadOnly = readOnly;
            box.Background = readOnly ? Brushes.Transparent : Brushes.White;
        }
        #endregion Event Listeners
    }
}
