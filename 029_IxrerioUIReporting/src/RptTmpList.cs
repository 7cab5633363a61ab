// Written for this project from its caller (FrmMain's open and insert-template commands): no part holds the template
// list dialog. Only the members FrmMain uses: it lists the report templates of the definition's types for the profile
// and hands back the one chosen.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.Reporting
{
    internal class RptTmpList : Xm8Form
    {
        private ListView _list;
        private Button _btnOk;
        private Button _btnCancel;
        private IReportTemplate _table;
        private string _profile;

        public RptTmpList()
        {
            InitializeComponent();
        }

        public ReportDocExt SelectedDocExt { get; private set; }

        public string SelectedName { get; private set; }

        public bool SelectedPermanent { get; private set; }

        public MultiLangString SelectedDetail { get; private set; }

        public TemplateTypeEnum SelectedType { get; private set; }

        /// <summary>
        /// Lists the templates of the types the definition takes (TemplateInfo's selection, as the settings dialog offers
        /// them) for the profile; the first one of the type chosen last time is selected.
        /// </summary>
        internal void Initialize(DefinitionTypeEnum defType, string profile, string title, bool isOpen, ReportDocExt defDocExt,
            SmartListModel.SLFlags flags, bool allowEstWithVal, IXm8State xm8State, XfrDelegates xfrDelegates,
            TemplateTypeEnum lastType)
        {
            base.Initialize(xm8State);
            Text = title;
            _profile = profile;
            _table = xm8State.CoreTables.ReportTemplate;
            var types = TemplateInfo.LoadTemplateSelection(defType, isOpen, FrmMain.CanModifyPermanentTemplates, allowEstWithVal, xm8State);
            var typeList = new TemplateType().TemplateTypeList;
            foreach (var item in _table.GetSelectionItems(null, profile, types))
            {
                var row = new ListViewItem(new[] { item.Name, item.Desc, typeList.GetDisplayText(item.Type) }) { Tag = item };
                _list.Items.Add(row);
                if (_list.SelectedItems.Count == 0 && item.Type == lastType)
                    row.Selected = true;
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (_list.SelectedItems.Count == 0)
                return;
            var item = (ReportTemplateSelectionItem)_list.SelectedItems[0].Tag;
            var doc = _table.GetReportDoc(item.Name);
            if (doc == null)
                return;
            SelectedDocExt = new ReportDocExt(doc) { Profile = _profile };
            SelectedName = item.Name;
            SelectedPermanent = item.Permanent;
            SelectedDetail = doc.GetNotes();
            SelectedType = item.Type;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            _list = new ListView();
            _btnOk = new Button();
            _btnCancel = new Button();
            SuspendLayout();
            _list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _list.Location = new System.Drawing.Point(8, 8);
            _list.Size = new System.Drawing.Size(520, 300);
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.HideSelection = false;
            _list.MultiSelect = false;
            _list.Columns.Add(RS.NAME, 160);
            _list.Columns.Add(RS.DESCRIPTION, 220);
            _list.Columns.Add(RS.TYPE, 130);
            _list.DoubleClick += Ok_Click;
            _btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnOk.Location = new System.Drawing.Point(372, 316);
            _btnOk.Size = new System.Drawing.Size(75, 23);
            _btnOk.Text = RS.OK;
            _btnOk.Click += Ok_Click;
            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(453, 316);
            _btnCancel.Size = new System.Drawing.Size(75, 23);
            _btnCancel.Text = RS.CANCEL;
            AcceptButton = _btnOk;
            CancelButton = _btnCancel;
            ClientSize = new System.Drawing.Size(536, 347);
            Controls.Add(_list);
            Controls.Add(_btnOk);
            Controls.Add(_btnCancel);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
