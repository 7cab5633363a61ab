/*
 * Dialog for viewing and editing a report's name, description, detail text and permanent flag.
 * Initialize must be called after construction. It stores the template table and read-only flag,
 * disables the inputs when read-only, and hides the permanent checkbox unless permanent templates
 * may be modified. The caller fills the properties, and OK checks the name and description before
 * copying the values to FrmReportEditor and closing.
 */
using Core.Interface.ITables;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Reporting
{
    using System;
    using System.Windows.Forms;
    using Core.Rpt.Data;

    internal partial class FrmInfo : Xm8Form
    {
        private IReportTemplate _templateTable;
        private bool _readOnly = true;
        /// <summary>
        /// Defaults to empty, so unless OrigReportName is set, any non-empty name triggers the
        /// duplicate check on OK.
        /// </summary>
        private string _origReportName = "";

        public FrmInfo() 
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        internal void Initialize(IReportTemplate templateTbl, bool readOnly, IXm8State xm8State)
        {
            base.Initialize(xm8State);

            _templateTable = templateTbl;
            _readOnly = readOnly;

            InfoAccess();

            if (!FrmMain.CanModifyPermanentTemplates)
            {
                checkBox1.Visible = false;
            }
        }

        public string ReportName
        {
            get { return _txtReportName.Text; }
            set { _txtReportName.Text = value; }
        }

        public string OrigReportName
        {
            set { _origReportName = value; }
        }

        public string ReportDesc
        {
            get { return _txtReportDesc.Text; }
            set
            {
                _txtReportDesc.Text = value;
                // Descriptions that start with the resource marker get a translated text for the
                // current culture, and plain ones hide the translated row. value must not be null,
                // because StartsWith is called on it.
                if (value.StartsWith(Report.RESOURCE_CONSTANT))
                {
                    _txtTransDesc.Text = Report.GetDisplayString(value, Xm8State.CultureCode);
                }
                else
                {
                    _txtTransDesc.Visible = false;
                    _lblTransDesc.Visible = false;
                }
            }
        }

        public bool ReportPermanent
        {
            get { return checkBox1.Checked; }
            set { checkBox1.Checked = value; }
        }

        public string DetailDesc
        {
            get { return richTextBox1.Text; }
            set { richTextBox1.Text = value; }
        }

        private void _btnOk_Click(object sender, System.EventArgs e)
        {
            bool valid = false;
            string dummy = "";
            if (!_readOnly && _templateTable != null)
            {
                bool chkDupe = false;

                // The duplicate check runs only when the name differs from OrigReportName, so
                // saving again under the same name is not rejected as a duplicate of itself.
                if (_origReportName.CompareTo(_txtReportName.Text) != 0)
                {
                    chkDupe = true;
                }

                valid = Xm8State.CoreTables.ReportTemplateDoc.ValidateName(_txtReportName.Text, chkDupe, ref dummy);
            }
            else
            {
                // In read-only mode, or with no template table, only the name's form is checked
                // and there is no duplicate lookup.
                valid = ReportTemplateSelectionItem.ValidateName(_txtReportName.Text, ref dummy);
            }

            if (!valid)
            {
                MessageBoxOld.Warning(this, RS.REP_UI_REP_NAME_INVALID);
                _txtReportName.Focus();
                // The designer sets the OK button's DialogResult to OK, so setting None here keeps
                // the dialog open for correction.
                this.DialogResult = DialogResult.None;
                return;
            }

            bool descValid = true;
            try
            {
                // The description is valid only if the resource lookup accepts it once the marker
                // is removed. Any exception counts as invalid.
                string txtToCheck = _txtReportDesc.Text.Replace(Core.Rpt.Data.Report.RESOURCE_CONSTANT, "");
                Core.Rpt.Res.RC.GetStr(txtToCheck);
            }
            catch
            {
                descValid = false;
            }

            if (!descValid)
            {
                MessageBoxOld.Warning(this, "Description is invalid.");
                _txtReportDesc.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }

            // Values are written straight to FrmReportEditor, in read-only mode as well.
            FrmReportEditor.ReportName = _txtReportName.Text;
            FrmReportEditor.SetReportDesc(Xm8State.CultureCode, _txtReportDesc.Text);
            FrmReportEditor.DetailInfo.SetString(Xm8State.CultureCode, richTextBox1.Text);
            FrmReportEditor.Permanent = checkBox1.Checked;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InfoAccess()
        {
            if (_readOnly == true)
            {
                _txtReportName.Enabled = false;
                _txtReportDesc.Enabled = false;
                richTextBox1.ReadOnly = true;
                checkBox1.Enabled = false;
            }
        }

        private void _txtReportName_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            int selStart = tb.SelectionStart;
            // Trims spaces as the user types, then puts the caret back where it was, because
            // setting Text moves it.
            tb.Text = tb.Text.Trim();
            if (tb.SelectionStart > -1)
                tb.SelectionStart = selStart;
        }

        private void _btnCancel_Click_1(object sender, EventArgs e)
        {
            // DialogResult stays Cancel, as set on the button in the designer.
            this.Close();
        }
    }
}
