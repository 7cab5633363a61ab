using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Core.Data;
using Core.MP.Model;
using Core.UI.Extended;
using Core.UI.WinForms;
using Ixrerio.Busi.ThirdParty;
using Ixrerio.UI.Global;
using Color = System.Drawing.Color;

namespace Ixrerio.UI.ThirdParty
{
    public class QBCustomersSL : SmartListDialog
    {
        private SmartList3 _smartList;
        private QBListObject[] _custList;
        private QBListObject _customerSel;

        public QBCustomersSL() :
            base(DialogIDEnum.QBCustomersSL)
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        public void Initialize(SmartListModel.SLFlags flags, QBListObject[] custList, QBListObject selectedCustomer)
        {
            _custList = custList;
            _customerSel = selectedCustomer;

            CreateSL(flags);
        }

        private void InitializeComponent()
        {
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(292, 266);
            ImeMode = System.Windows.Forms.ImeMode.NoControl;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "QBCustomersSL";
            Text = "Select a QuickBooks Customer";
            Load += new System.EventHandler(QBCompaniesSL_Load);

        }

        public QBListObject SelectedCustomer
        {
            get
            {
                DataRow[] rowList = CurrentSmartList.GetSelectedRows();
                if (rowList != null && rowList.Length > 0)
                {
                    return (QBListObject) rowList[0]["CustomerObj"];
                }
                return null;
            }
        }

        private void CreateSL(SmartListModel.SLFlags flags)
        {
            SmartListColumn[] sl =
                    {
                        new SmartListColumn("CustomerName", "Customer Name", 160, DataType.String, true),
                        new SmartListColumn("CustomerObj", "", 160, DataType.Object, true, ColumnStyleEnum.Hidden)
                    };

            _smartList = new SmartList3 {UseNewMenuStrips = true};
            _smartList.Initialize(CoreState, SmartListIDEnum.QBCustomers);
            _smartList.Columns = sl;
            ButtonEnum[] buttonList =
                {   
                    ButtonEnum.Delete, ButtonEnum.Edit, ButtonEnum.NewButton, ButtonEnum.Select
                };
            _smartList.RemoveFromButtons(buttonList);
            OptionEnum[] optionList = { OptionEnum.AutoSelectOne,
                                            OptionEnum.AutoUpdate, OptionEnum.AutoWidth,
                                            OptionEnum.ShowColumnFooter,OptionEnum.FilterRow,
                                            OptionEnum.GroupBy };
            _smartList.RemoveFromOptions(optionList);
            _smartList.Flags |= flags | SmartListModel.SLFlags.NoTotalLine;
            _smartList.SLOkButtonClick += _smartList_SLOkButtonClick;

            _smartList.Keys = new int[1];
            _smartList.InitForm(true);
            _smartList.FillTable();
            Add(_smartList, 0, "Quickbooks Companies");
            InitForm();
        }

        private void LoadData()
        {
            _smartList.Clear();

            DataRow selRow = null;
            int len = _custList == null ? 0 : _custList.Length;
            List<DataRow> rowList = new List<DataRow>(len);
            for(int i = 0; i < len; i++)
            {
                QBListObject custObj = _custList[i];

                DataRow row = _smartList.NewRow();
                row["CustomerName"] = custObj.ToString();
                row["CustomerObj"] = custObj;
                rowList.Add(row);

                if(_customerSel != null && custObj.ObjectID == _customerSel.ObjectID)
                {
                    selRow = row;
                }
            }
            _smartList.AddRows(rowList);

            if(selRow != null)
            {
                _smartList.SelectRows(new[] {(string)selRow["CustomerName"]});
            }
        }

        #region Event Handlers
        void _smartList_SLOkButtonClick(object sender, System.EventArgs e)
        {
            _smartList.SLOkButtonClick -= _smartList_SLOkButtonClick;

            DataRow[] rowList = _smartList.GetSelectedRows();
            if(rowList != null && rowList.Length > 0)
            {
                _customerSel = (QBListObject)rowList[0]["CustomerObj"];
            }
            else
            {
                _customerSel = null;
            }
        }
        #endregion

        void QBCompaniesSL_Load(object sender, System.EventArgs e)
        {
            LoadData();
        }
    };
}
