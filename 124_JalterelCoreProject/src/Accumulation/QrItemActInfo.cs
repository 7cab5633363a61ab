/*
 * Copies one activity of a line item: its code, amounts, reason and action type, plus a printable
 * line number.
 */
using System.Diagnostics;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRItemActInfo
	{
		public string LineNumber { get; private set; }
		public string Activity { get; private set; }
		public double RCV { get; private set; }
		public double Depreciation { get; private set; }
		public double ACV { get; private set; }
		public QRDataActionType ActionType { get; private set; }
		public int Reason { get; private set; }

		public QRItemActInfo(IQrDataItemActDoc qrItemAct, int itemLineNum, bool isRemoveAndReplace)
		{
			Activity = qrItemAct.Activity;
			// Remove-and-replace items get a suffix: "a" for activity "-" and "b" for any other
			// activity.
			var lineNumbering = isRemoveAndReplace ? (Activity == "-" ? "a" : "b") : string.Empty;
			// n0 uses the current culture's group separator and no decimals, so 1234 with suffix
			// "a" gives "1,234a" under an English culture.
			LineNumber = itemLineNum.ToString("n0") + lineNumbering;
			RCV = qrItemAct.RCV;
			Depreciation = qrItemAct.Depreciation;
			ACV = qrItemAct.ACV;
			Reason = qrItemAct.Reason;
			ActionType = qrItemAct.DataActionType;
		}
	}
}
