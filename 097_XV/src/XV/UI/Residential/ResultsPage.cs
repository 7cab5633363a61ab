/*
 * Presents a Results control as a page: the constructor creates it, initializes it with the data
 * and writer objects, adds it as a child control and hooks its display panel's paint event to draw
 * a border. Load, save, focus, validation and both button calls are passed straight to that
 * control, while clearing does nothing.
 */
using System.Windows.Forms;
using XV;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
    internal class ResultsPage : XVWriterChild, IPage
    {
        private Results _pResults;

        public ResultsPage(XVDataRes xvData, XVWriterRes xvWrit, int resultsPageID)
        {
            _type = resultsPageID;
            _pResults = new Results();
            _pResults.Initialize(xvData, xvWrit);
            this.Controls.Add(_pResults);
            // The border is redrawn on every repaint of the display panel, not just once.
            _pResults.DisplayPanel.Paint += DisplayPanel_Paint;
        }

        void DisplayPanel_Paint(object sender, PaintEventArgs e)
        {
            XVWriterChild.PaintBorderOn(_pResults.DisplayPanel, e);
        }

        public override void LoadData()
        {
            _pResults.LoadData();
        }

        public override void ClearData()
        {
        }

        public override void SaveData(bool clearPicklists)
        {
            _pResults.SaveData(clearPicklists);
        }

        public override void SetFocus()
        {
            _pResults.SetFocus();
        }

        public override PageErrorInfo ValidatePage()
        {
            return _pResults.ValidatePage();
        }

        public void PrintButtonClicked()
        {
            _pResults.HandlePrintButtonClicked();
        }

        public void ModifyACVButtonClicked()
        {
            _pResults.HandleModifyACVButtonClicked();
        }
    }
}
