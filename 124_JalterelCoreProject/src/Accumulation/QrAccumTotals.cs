/*
 * Three QRAccumAmounts for RCV, depreciation and ACV; each constructor value is split by sign, and
 * Add sums the parts one by one.
 */
namespace Jalterel.Core.Project.Accumulation
{
	public class QRAccumTotals
	{
		public QRAccumAmounts RCV { get; private set; }
		public QRAccumAmounts Depreciation { get; private set; }
		public QRAccumAmounts ACV { get; private set; }

		public QRAccumTotals(double rcv, double depreciation, double acv)
		{
			RCV = new QRAccumAmounts(rcv);
			Depreciation = new QRAccumAmounts(depreciation);
			ACV = new QRAccumAmounts(acv);
		}

		public void Add(QRAccumTotals peer)
		{
			// The peer is only read; its amounts are added into this instance's parts.
			RCV.Add(peer.RCV);
			Depreciation.Add(peer.Depreciation);
			ACV.Add(peer.ACV);
		}
	}
}
