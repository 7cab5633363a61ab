/*
 * Shows an RTF message in a dialog that has a single horizontal OK button. The constructor builds
 * the button list, whose OK controller calls OKClick to set a true dialog result and close the
 * window. The view calls LoadRTFText to push the model's text into a RichTextBox.
 */
using System.Windows.Controls;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.MP.DataTransfer.Model;
using Core.Data;
using Core.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    public class InfoFormPresenter : PresenterDialog<InfoFormModel>
    {
        [NotNull]
        private ButtonListModel _buttonList;
        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            set { _buttonList = value; OnChange("ButtonList"); }
        }

        [NotNull]
        public string RTFText
        {
            get { return _model.Text; }
        }

        [NotNull]
        public string WindowTitle
        {
            get { return _model.Title; }
        }

        public InfoFormPresenter([NotNull] InfoFormModel model)
            : base(model)
        {
            _buttonList = new ButtonListModel();
            _buttonList.CreateButton(new ButtonController(true, RS.OK, OKClick));
            _buttonList.ListOrientation = Orientation.Horizontal;
            OnChange("ButtonList");
        }

        public override void Initialized()
        {
        }

        public void LoadRTFText([NotNull] RichTextBox rtfBox)
        {
            // Encodes the text with the system default code page into a memory stream and loads it
            // as RTF into the box's current selection, replacing whatever that selection holds.
            rtfBox.Selection.Load(new System.IO.MemoryStream(System.Text.Encoding.Default.GetBytes(RTFText)), System.Windows.DataFormats.Rtf);
        }

        internal void OKClick()
        {
            DialogResult = true;
            CloseWindow();
        }
    }
}
