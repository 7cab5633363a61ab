/*
 * Entry for one user name, built like a room entry: Add files an item in Categories through the
 * shared QrAccumEstData, adds the returned totals to Totals and hands them back to the caller.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRUserInfo
	{
		private readonly QrAccumEstData _qrEstData;
		private QRCategoryList _cats;
		private QRAccumTotals _totals;

		/// <summary>
		/// Set once by the constructor to the name QRUserList uses as the entry's key.
		/// </summary>
		public string UserName { get; private set; }
		public QRCategoryList Categories
		{
			get { return _cats ?? (_cats = new QRCategoryList()); }
		}

		public QRAccumTotals Totals
		{
			get { return _totals ?? (_totals = new QRAccumTotals(0.0d, 0.0d, 0.0d)); }
		}

		public QRUserInfo(string userName, QrAccumEstData qrEstData)
		{
			UserName = userName;
			_qrEstData = qrEstData;
		}

		public QRAccumTotals Add(IQrDataItemDoc itemDoc)
		{
			var totals = Categories.Add(_qrEstData, itemDoc);
			Totals.Add(totals);
			return totals;
		}
	}
}
