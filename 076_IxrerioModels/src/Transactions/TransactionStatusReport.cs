namespace Ixrerio.Models.Transactions
{
    /// <summary>
    /// Represents a successful server response trapping whether or not transactions
    /// are being processed or not.
    /// </summary>
    public class TransactionStatusReport
    {
        #region Properties
        /// <summary>
        /// The number of transactions in the system right now.
        /// </summary>
        public int TransactionsAvailable
        {
            // Both counts are ints that default to 0, so an unset report cannot be told apart from
            // one reporting none.
            get;
            set;
        }

        /// <summary>
        /// The number of transactions currently in progress.
        /// </summary>
        public int TransactionsInProgress
        {
            get;
            set;
        }
        #endregion
    }
}
