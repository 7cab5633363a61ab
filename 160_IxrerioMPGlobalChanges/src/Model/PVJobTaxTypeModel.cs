/*
 * Backs the page that sets a job's sales-tax type. It offers the two tax labels from the
 * estimate's sales-tax parameters and shows the current item's type as one of those labels. The
 * selected index goes straight into ChangeItems.NewJobType, so no separate commit step is needed.
 */
using System.Collections.Generic;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.GlobalChanges.Model {
    public class PVJobTaxTypeModel : PVBaseModel {
        public PVJobTaxTypeModel(GlobalEstChangesItems items)
            : base(items) {
            Init();
        }

        private void Init() {
            InitTaxJobTypeList();
        }

        private void InitTaxJobTypeList() {
            // The list is built once at construction: index 0 is TaxLabel1 and index 1 is
            // TaxLabel2, matching the 0/1 values written to NewJobType.
            var jobTaxes = ChangeItems.EstData.Prm.SalesTaxes;
            _jobTaxTypeList = new List<string>();
            _jobTaxTypeList.AddRange(new List<string> {
                                                          jobTaxes.TaxLabel1,
                                                          jobTaxes.TaxLabel2
                                                      });
        }

        internal string OldJobType {
            get { return _oldJobType; }
            set
            {
                _oldJobType = value;
                OnChange("OldJobType");
            }
        }

        internal List<string> JobTaxTypeList {
            get { return _jobTaxTypeList; }
        }

        internal int SelectedJobTaxTypeIndex {
            get { return _selectedJobTaxTypeIndex; }
            set {
                // The value is written to ChangeItems before the change notification, so any
                // listener already sees the updated NewJobType.
                _selectedJobTaxTypeIndex = value;
                JobTaxTypeChanged();
                OnChange("SelectedJobTaxTypeIndex");
            }
        }

        protected override void SetFieldsForCurrentItem()
        {
            base.SetFieldsForCurrentItem();

            var jobTaxes = ChangeItems.EstData.Prm.SalesTaxes;
            // A CurrentJobType of 0 shows TaxLabel1 and any other value shows TaxLabel2; for
            // example 1 or 5 both show TaxLabel2.
            OldJobType = ChangeItems.CurrentJobType == 0 ? jobTaxes.TaxLabel1 : jobTaxes.TaxLabel2;
            // Going through the setter writes the same NewJobType back to ChangeItems and
            // refreshes the bound selection.
            SelectedJobTaxTypeIndex = ChangeItems.NewJobType;
        }

        private void JobTaxTypeChanged() {
            ChangeItems.NewJobType = _selectedJobTaxTypeIndex;
        }

        private string _oldJobType;
        private List<string> _jobTaxTypeList;
        private int _selectedJobTaxTypeIndex;
    }
}
