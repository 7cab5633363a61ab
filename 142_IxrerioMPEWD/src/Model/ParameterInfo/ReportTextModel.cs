/*
 * Exposes an estimate's report text settings for editing: the company header name and code, the
 * opening and closing statements, and the policy type. Each property reads and writes the
 * estimate's parameter document on every access rather than keeping a copy. The profile list is
 * only stored for callers and isn't derived from the estimate.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model.ParameterInfo
{
    public class ReportTextModel : IInspectionModel, IModel
    {
        #region Data members

        private List<string> _profiles;
        private EDPL _estDataPricelist;

        #endregion

        #region Constructors

        public ReportTextModel(EDPL estDataPricelist)
            : this(estDataPricelist, false)
        {
        }

        /// <summary>
        /// The estimate data is read at once, so the argument must not be null. State and the text
        /// properties go back through the stored price-list object on each access.
        /// </summary>
        public ReportTextModel(EDPL estDataPricelist, bool isReadOnly)
        {
            _estDataPricelist = estDataPricelist;
            EstData = estDataPricelist.ED;
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Captured once at construction, so replacing the estimate data on the stored object later
        /// isn't reflected here.
        /// </summary>
        public Busi.EstimateData.EstData EstData { get; private set; }

        public List<string> ProfilesAvailableWithModifyCompanyHeader
        {
            get { return _profiles; }
            set { _profiles = value; }
        }

        public Interface.ITables.IXm8State State
        {
            get { return _estDataPricelist.ED.Xm8State; }
        }

        /// <summary>
        /// Settable within the assembly after construction, unlike the other state taken from the
        /// constructor.
        /// </summary>
        public bool IsReadOnly { get; internal set; }

        public string CurrentCompanyHeader
        {
            get { return _estDataPricelist.ED.Prm.CompanyHeader.Name; }
            set { _estDataPricelist.ED.Prm.CompanyHeader.Name = value; }
        }

        /// <summary>
        /// Either accessor may carry null, as its annotations mark, so callers should handle a
        /// missing header code.
        /// </summary>
        public string CurrentCompanyHeaderCode
        {
            [CanBeNull]
            get { return _estDataPricelist.ED.Prm.CompanyHeader.Code; }
            [CanBeNull]
            set { _estDataPricelist.ED.Prm.CompanyHeader.Code = value; }
        }

        public string OpeningStatement
        {
            get { return _estDataPricelist.ED.Prm.OpeningStatement; }
            set { _estDataPricelist.ED.Prm.OpeningStatement = value; }
        }

        public string ClosingStatement
        {
            get { return _estDataPricelist.ED.Prm.ClosingStatement; }
            set { _estDataPricelist.ED.Prm.ClosingStatement = value; }
        }

        public string CurrentPolicyType
        {
            get { return _estDataPricelist.ED.Prm.PolicyType; }
            set { _estDataPricelist.ED.Prm.PolicyType = value; }
        }

        #endregion
    }
}
