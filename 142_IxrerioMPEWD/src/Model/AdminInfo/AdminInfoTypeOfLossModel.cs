using System;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.AdminInfo
{
    /// <summary>
    /// Edits the file number and the deductible shared across all coverages for one estimate's
    /// admin data.
    /// </summary>
    public class AdminInfoTypeOfLossModel : IInspectionModel
    {
        protected IXm8State _xm8State;
        private readonly CovLossInfoDoc _covLossInfoDoc;
        private double _deductibleValue;
        private string _fileNumber;

        public IXm8State Xm8State
        {
            get { return _xm8State; }
        }

        /// <summary>
        /// Contains the reference to the source estimating data object for this model.
        /// </summary>
        public EstData EstData { get; private set; }

        /// <summary>
        /// Populates ui control values with the correct default values for the given source estimating data object whose type
        /// of loss data is being edited.
        /// </summary>
        /// <param name="estData">
        /// An EstData reference which will provide all the pertinent properties to be displayed and whose corresponding values
        /// will be changed if the user modifies any of the property values within the ui control.
        /// </param>
        public AdminInfoTypeOfLossModel(EstData estData)
        {
            _xm8State = estData.Xm8State;
            EstData = estData;
            // The cached file number lets the setter detect changes without reading the document
            // again.
            _fileNumber = EstData.Adm.FileNumber;
            _covLossInfoDoc = EstData.Adm.CoverageLossInfo;
            LoadData();
        }

        /// <summary>
        /// Loads only data that will be used to populate the control.
        /// </summary>
        /// <remarks>
        /// Any data that is cell or grid bound will be automatically transfered from the data source to the ui target.  This
        /// method is only to load or initialize values that will be used to further manipulate the control like assigning
        /// strings list control contents or setting initial values for custom properties.
        /// </remarks>
        internal void LoadData()
        {
            // Apply deductible to be shared across all coverages allows for only updating one coverage deductible value per claim and
            // will result in all other coverages sharing that value.
            if (_covLossInfoDoc.ApplyDeductibleAcrossAllCoveragesUI)
            {
                // If a coverage has not been added to any of the coverages then there will be no value or "first" in order to determine the deductible
                _covLossInfoDoc.Coverages.SetSharedDeductibleRefIDToFirstCoverage();

                // Grab the dedutible amount of the first coverage by ref id (old jalterel let you do deductible per coverage).
				CoverageDoc coverageDoc;
                if (_covLossInfoDoc.Coverages.GetFirst(false, out coverageDoc)) // Exclude deleted
                {
                    // Goes through the setter, which calls SaveApplyDeductible. Because the value
                    // equals the coverage's own deductible, nothing is written and no audit entry
                    // is made.
                    DeductibleValue = coverageDoc.Deductible;
                }
            }
        }

        /// <summary>
        /// Gets and/or sets the deductible value to be bound to the ui control for "Deductible:".
        /// </summary>
        /// <remarks>
        /// Setting this value applies it to the shared coverage deductible when the deductible is applied across all coverages.
        /// </remarks>
        public double DeductibleValue
        {
            get
            {
                return _deductibleValue;
            }

            set
            {
                _deductibleValue = value;
                // Every assignment is pushed to the shared coverage deductible right away. There
                // is no separate save step.
                SaveApplyDeductible();
            }
        }

        /// <summary>
        /// Gets and/or sets the file number to be bound to the ui control.
        /// </summary>
        /// <remarks>
        /// A changed value is written, trimmed, to the admin data of the estimate.
        /// </remarks>
        public string FileNumber
        {
            get
            {
                return _fileNumber;
            }

            set
            {
                // The comparison uses the untrimmed cached text. For example, "A1 " after "A1"
                // still writes, storing "A1" again. Value must not be null, because Trim is called
                // on it.
                if (_fileNumber != value)
                {
                    EstData.Adm.FileNumber = value.Trim();
                    _fileNumber = value;
                }
            }
        }

        /// <summary>
        /// Saves the current fields back into the binded object
        /// </summary>
        public void SaveApplyDeductible()
        {
            // Apply deductible to be shared across all coverages allows for only updating one coverage deductible value per claim and
            // will result in all other coverages sharing that value.
            if (_covLossInfoDoc.ApplyDeductibleAcrossAllCoveragesUI)
            {
                // If a coverage has not been added to any of the coverages then there will be no value or "first" in order to determine the deductible
                _covLossInfoDoc.Coverages.SetSharedDeductibleRefIDToFirstCoverage();

                // Grab the dedutible amount of the first coverage by ref id (old jalterel let you do deductible per coverage).
				CoverageDoc coverageDoc;
                if (_covLossInfoDoc.Coverages.GetFirst(false, out coverageDoc)) // Exclude deleted
                {
                    // The comparison goes through SysMath.CompareDoubles rather than plain
                    // equality, and the write and audit entry happen only when it reports a
                    // difference, so a repeated save of the same amount records nothing.
                    if (SysMath.CompareDoubles(coverageDoc.Deductible, DeductibleValue) != 0)
                    {
                        coverageDoc.Deductible = DeductibleValue;
                        this.EstData.ProjectAuditTrail(AuditType.Coverage, "1", "", "", "");
                    }
                }
            }
        }
    }
}
