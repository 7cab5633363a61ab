// Written for this project from its caller (FrmMain's Definition command): no part holds the report definition list.
// FrmMain only opens it; it lists the definitions of the report definition table.
using System.Windows.Forms;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.Reporting
{
    internal class RptDefList : Xm8Form
    {
        private ListView _list;
        private Button _btnClose;

        public RptDefList()
        {
            InitializeComponent();
        }

        internal void Initialize(IXm8State xm8State, XfrDelegates xfrDelegates)
        {
            base.Initialize(xm8State);
            foreach (var item in xm8State.CoreTables.ReportDefinition.GetSelectionItems())
                _list.Items.Add(new ListViewItem(new[] { item.Name, item.Desc }));
        }

        private void InitializeComponent()
        {
            _list = new ListView();
            _btnClose = new Button();
            SuspendLayout();
            _list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _list.Location = new System.Drawing.Point(8, 8);
            _list.Size = new System.Drawing.Size(420, 260);
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.Columns.Add(RS.NAME, 160);
            _list.Columns.Add(RS.DESCRIPTION, 240);
            _btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClose.DialogResult = DialogResult.Cancel;
            _btnClose.Location = new System.Drawing.Point(353, 276);
            _btnClose.Size = new System.Drawing.Size(75, 23);
            _btnClose.Text = RS.OK;
            CancelButton = _btnClose;
            ClientSize = new System.Drawing.Size(436, 307);
            Controls.Add(_list);
            Controls.Add(_btnClose);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
