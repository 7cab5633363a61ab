/*
 * Gives a dialog the three labor amounts of a transfer item activity document. Each property reads
 * and writes the document's field directly, so a set changes the shared document at once, with no
 * checks. IsReadOnly is only stored; the setters here do not consult it.
 */
using Core.Busi.XactNet;
using Core.Sys;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Model for accessing the TransferItemActivityDoc fields
    /// </summary>
    public class LaborInfoDialogModel : IModel
    {
        public LaborInfoDialogModel([NotNull()] TransferItemActivityDoc activityDoc, bool isReadOnly)
        {
            _activityDoc = activityDoc;
            this.IsReadOnly = isReadOnly;
        }

        internal bool IsReadOnly { get; private set; }

        /// <summary>
        /// Worker wage maps to LabBase, burden to LabBurden and overhead to LabMarkup.
        /// </summary>
        internal double WorkersWageAmount
        {
            get { return _activityDoc.LabBase; }
            set { _activityDoc.LabBase = value; }
        }

        internal double LaborBurdenAmount
        {
            get { return _activityDoc.LabBurden; }
            set { _activityDoc.LabBurden = value; }
        }

        internal double LaborOverheadAmount
        {
            get { return _activityDoc.LabMarkup; }
            set { _activityDoc.LabMarkup = value; }
        }

        #region Data
        TransferItemActivityDoc _activityDoc;
        #endregion
    }
}
