/*
 * Gives a dialog the material amounts of a transfer item activity document. The
 * contractor-supplied and non-contractor-supplied amounts read and write the document's fields
 * directly, with no checks. The total is read-only. IsReadOnly is only stored, and the setters do
 * not consult it.
 */
using Core.Busi.XactNet;
using Core.Sys;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Model for accessing the TransferItemActivityDoc fields
    /// </summary>
    public class MaterialInfoDialogModel : IModel
    {
        public MaterialInfoDialogModel([NotNull()] TransferItemActivityDoc activityDoc, bool isReadOnly)
        {
            _activityDoc = activityDoc;
            this.IsReadOnly = isReadOnly;
        }

        internal bool IsReadOnly { get; private set; }

        internal double ContractorSuppliedAmount
        {
            get { return _activityDoc.MatCS; }
            set { _activityDoc.MatCS = value; }
        }

        internal double NonContractorSuppliedAmount
        {
            get { return _activityDoc.MatNCS; }
            set { _activityDoc.MatNCS = value; }
        }

        /// <summary>
        /// Has no setter, so the dialog can show MatTotal but cannot change it through this model.
        /// </summary>
        internal double TotalMaterialAmount
        {
            get { return _activityDoc.MatTotal; }
        }

        #region Data
        TransferItemActivityDoc _activityDoc;
        #endregion
    }
}
