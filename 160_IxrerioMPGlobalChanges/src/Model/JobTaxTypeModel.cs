/*
 * Provides the job tax type page: a fixed three-entry list of "don't change" plus the estimate's
 * two sales tax labels. The chosen index is turned into the job type fields of the shared return
 * object.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class JobTaxTypeModel : IModel
    {
        internal Action<string> OnPropertyChange;
 
        
       
        // not-nullList:
        private List<String> _jobTaxTypeList;
        internal List<String> JobTaxTypeList { get { return _jobTaxTypeList; } }
 
        // rest:
        private int _selectedJobTaxTypeIndex;
        /// <summary>
        /// Index into JobTaxTypeList: 0 means no change, 1 and 2 pick the first or second tax
        /// label.
        /// </summary>
        internal int SelectedJobTaxTypeIndex
        {
            get { return _selectedJobTaxTypeIndex; }
            set { _selectedJobTaxTypeIndex = value; OnChange("SelectedJobTaxTypeIndex"); }
        }

        private bool _isVisible;
        internal bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; OnChange("IsVisible"); }
        }



        // Parameters/Uplinks:
        private readonly EstData _estData;
        private readonly GlobalEstChangesReturn _ret;

        public JobTaxTypeModel(EstData estData, GlobalEstChangesReturn ret)
        {
            _estData = estData;
            _ret = ret;

            Init();
        }

        #region private
        private void Init()
        {
            _jobTaxTypeList = new List<String>();
            _jobTaxTypeList.AddRange(new List<String>
            {
                RS.PL_UI_EXT_DONT_CHANGE, 
                _estData.Prm.SalesTaxes.TaxLabel1,
                _estData.Prm.SalesTaxes.TaxLabel2
            });
            // Starts on "don't change"; OnPropertyChange cannot be set yet inside the constructor,
            // so nothing is raised.
            SelectedJobTaxTypeIndex = 0;
        }
        #endregion

        #region handling
        private void OnChange(string propName)
        {
            if (OnPropertyChange != null)
            { OnPropertyChange(propName); }
        }
        #endregion
        #region gui return
        public void FillGlobalEstChangesReturn()
        {
            _ret.JobTaxTypeChanged = (SelectedJobTaxTypeIndex == 0) ? false : true;
            _ret.JobTypeOptionSelected = (SelectedJobTaxTypeIndex == 0) ? GlobalEstChangesReturn.JobTypeOption.DoNotChange : GlobalEstChangesReturn.JobTypeOption.ChangeTo;
            // JobType is the index shifted past the "don't change" entry: index 1 gives 0, index 2
            // gives 1, and index 0 gives -1 together with DoNotChange.
            _ret.JobType = SelectedJobTaxTypeIndex - 1;            
        }
        #endregion
    }
}
