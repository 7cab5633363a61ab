#pragma warning disable 108,114

using System.Collections.Generic;
using Core.Data.Estimation;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PVJobTaxTypePresenter : PVBasePresenter
    {
        public PVJobTaxTypePresenter(PVJobTaxTypeModel model)
            : base(model)
        {
        }

        public string OldJobType
        {
            get
            {
                return ((PVJobTaxTypeModel)(_model)).OldJobType;
            }
        }

        public List<string> JobTaxTypeList
        {
            get
            {
                return ((PVJobTaxTypeModel)(_model)).JobTaxTypeList;
            }
        }

        public int SelectedJobTaxTypeIndex
        {
            get
            {
                return ((PVJobTaxTypeModel)(_model)).SelectedJobTaxTypeIndex;
            }
            // The index is passed on unchecked; no range test against JobTaxTypeList happens here.
            set
            {
                ((PVJobTaxTypeModel)(_model)).SelectedJobTaxTypeIndex = value;
            }
        }

    }
}
