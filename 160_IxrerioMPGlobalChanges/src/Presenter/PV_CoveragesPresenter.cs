#pragma warning disable 108,114

using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PV_CoveragesPresenter : PVBasePresenter
    {
        public PV_CoveragesPresenter(PV_CoveragesModel model)
            : base(model)
        {
        }

        public string CoverageHeading
        {
            get
            {
                return ((PV_CoveragesModel)(_model)).CoverageHeading;
            }
        }

        public string OldCoverageText
        {
            get
            {
                return ((PV_CoveragesModel)(_model)).OldCoverageText;
            }
        }

        public string OldCoverageValue
        {
            get
            {
                return ((PV_CoveragesModel)(_model)).OldCoverageValue;
            }
        }

        public string NewCoverageText
        {
            get
            {
                return ((PV_CoveragesModel)(_model)).NewCoverageText;
            }
            set
            {
                ((PV_CoveragesModel)(_model)).NewCoverageText = value;
            }
        }

        /// <summary>
        /// The selection is offered both as a row and as an index. The presenter passes each
        /// straight to the model and does not set one from the other.
        /// </summary>
        public CoverageDataRow SelectedCoverage
        {
            get
            {
                return ((PV_CoveragesModel)(_model)).SelectedCoverage;
            }
            set
            {
                ((PV_CoveragesModel)(_model)).SelectedCoverage = value;
            }
        }

        public int SelectedCoverageIndex
        {
            get
            {
                return ((PV_CoveragesModel)(_model)).SelectedCoverageIndex;
            }
            set
            {
                ((PV_CoveragesModel)(_model)).SelectedCoverageIndex = value;
            }
        }

        /// <summary>
        /// This is a plain List, so added or removed rows show only when the view reads this
        /// property again.
        /// </summary>
        public List<CoverageDataRow> CoverageList
        {
            get
            {
                return ((PV_CoveragesModel)(_model)).CoverageList;
            }
        }

    }
}
