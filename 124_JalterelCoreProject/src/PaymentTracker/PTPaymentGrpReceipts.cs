/*
 * Holds the group receipt rows for one payment position and finds rows with linear scans. Rows are
 * added or updated by receipt ID through the four-argument Add. ContainsRecID and GetRecIDs work
 * on each row's own ReceiptID, while AnyContainsRecID and Get search the IDs grouped under each
 * row.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTPaymentGrpReceipts : List<GrpReceiptRow>
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only through PaymentPosition.
        /// </summary>
        private int _paymentPos;

        public PTPaymentGrpReceipts(int paymentPosition)
        {
            _paymentPos = paymentPosition;
        }

        public int PaymentPosition
        {
            get
            {
                return _paymentPos;
            }
        }


		public bool HasNonRecDep
		{
			get
			{
				foreach (GrpReceiptRow row in this)
				{
					if (row.HasNonRec)
					{
						return true;
					}
				}

				return false;
			}
		}

        public bool ContainsRecID(int recID)
        {
			foreach (GrpReceiptRow row in this)
			{
				if (row.ReceiptID == recID)
				{
					return true;
				}
			}

			return false;
        }

        public bool AnyContainsRecID(int recID)
        {
            foreach (GrpReceiptRow row in this)
            {
                if (row.GroupReceiptIDs.Contains(recID))
                {
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Updates the row with the same ReceiptID in place, or appends a new one, so rows added
		/// only through this overload keep ReceiptIDs unique.
		/// </summary>
		public void Add(int recID, List<int> grpRecIDs, string desc, double amount)
		{
			foreach(GrpReceiptRow row in this)
			{
				if (row.ReceiptID == recID)
				{
					row.Description = desc;
					// Clear then AddRange keeps the row's existing list object and copies the new
					// IDs into it.
					row.GroupReceiptIDs.Clear();
					row.GroupReceiptIDs.AddRange(grpRecIDs);
					row.Amount = amount;

					return;
				}
			}

			GrpReceiptRow recRow = new GrpReceiptRow(recID, grpRecIDs, desc, amount);

			Add(recRow);
		}

		/// <summary>
		/// Matches recID against each row's grouped IDs, not its ReceiptID, and returns the first
		/// match or null.
		/// </summary>
		public GrpReceiptRow Get(int recID)
		{
			foreach (GrpReceiptRow row in this)
			{
				if (row.GroupReceiptIDs.Contains(recID))
				{
					return row;
				}
			}

			return null;
		}

		public List<int> GetRecIDs()
		{
			List<int> ids = new List<int>();

			foreach (GrpReceiptRow row in this)
			{
				ids.Add(row.ReceiptID);
			}

			return ids;
		}

    }
}
