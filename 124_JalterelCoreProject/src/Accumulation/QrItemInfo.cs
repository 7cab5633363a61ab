/*
 * Describes one line item: identifiers and text copied from its transfer item, one QRItemActInfo
 * per distinct activity code, and totals summed over those activities. Removed items are described
 * from the original estimate copy held by QrAccumEstData, and others from the current estimate.
 * Per-activity descriptions make the same choice using each activity's action type. Display
 * strings are built by translating and expanding the item text. Quality review notes are gathered
 * lazily from the attached notes that follow the item.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRItemInfo
	{
		/// <summary>
		/// Taken from the QR item, not the transfer item, and it decides which estimate the full
		/// description and the notes come from.
		/// </summary>
		private readonly bool _removed;
		private readonly List<QRItemActInfo> _itemActs = new List<QRItemActInfo>();
		private readonly QrAccumEstData _qrEstData;
		private QRAccumTotals _totals;
		private List<string> _qualityReviewNotes;

		public int LineItemID { get; private set; }
		public int GroupingID { get; private set; }

		public int LineNumber { get; set; }
		public string User { get; set; }
		public string Category { get; set; }
		public string Selector { get; set; }
		public string Description { get; set; }
		public string Calculation { get; private set; }
		public int ActivityCount
		{
			get { return _itemActs.Count; }
		}

		public QRAccumTotals Totals
		{
			get { return _totals ?? (_totals = new QRAccumTotals(0.0d, 0.0d, 0.0d)); }
		}

		public List<string> QualityReviewNotes
		{
			// Computed on first access and cached, so later changes to the estimate are not picked
			// up.
			get { return _qualityReviewNotes ?? (_qualityReviewNotes = GetQualityReviewNotes()); }
		}

		public QRItemInfo(ITransferItemDoc trItem, IQrDataItemDoc qrItem, QrAccumEstData qrEstData)
		{
			_qrEstData = qrEstData;
			_removed = qrItem.Removed;

			User = trItem.User;
			LineItemID = trItem.RefItemID;
			GroupingID = trItem.RefGrpID;
			LineNumber = trItem.LineNumber;
			Category = trItem.Cat;
			Selector = trItem.Sel;
			Description = trItem.Desc;
			Calculation = trItem.Calc;
			// An "&" activity on the transfer item marks remove-and-replace, which gives each
			// activity's line number an a or b suffix.
			var isRemoveAndReplace = trItem.Act == "&";

			foreach (var act in qrItem.Items)
			{
				var actCode = act.Activity;
				// Only the first activity with a given code is kept, and later ones with the same
				// code are ignored, amounts included. For example, activities "-", "+", "-" give
				// two entries, and the totals cover only the first two.
				if (_itemActs.FirstOrDefault(a => a.Activity == actCode) == null)
				{
					_itemActs.Add(new QRItemActInfo(act, LineNumber, isRemoveAndReplace));
					Totals.Add(new QRAccumTotals(act.RCV, act.Depreciation, act.ACV));
				}
			}
		}

		public bool Get(int idx, out QRItemActInfo qrItemActInfo)
		{
			qrItemActInfo = null;

			// Only the upper bound is checked.
			if (idx < ActivityCount)
			{
				qrItemActInfo = _itemActs[idx];
			}

			return qrItemActInfo != null;
		}

		public bool Get(string actCode, out QRItemActInfo qrItemActInfo)
		{
			qrItemActInfo = _itemActs.FirstOrDefault(a => a.Activity == actCode);

			return qrItemActInfo != null;
		}

		public string GetFullDescription()
		{
			// The item as a whole is shown with GetActivityCode, so an item with several
			// activities shows "&".
			return GetFullItemDescription(_removed ? _qrEstData.OriginalEstData : _qrEstData.CurrentEstData, Category, Selector, Description, Calculation, GroupingID, GetActivityCode(), LineNumber.ToString("n0"));
		}

		public string GetFullItemActDescription(QRItemActInfo actInfo)
		{
			return GetFullItemDescription(actInfo.ActionType == QRDataActionType.Removed ? _qrEstData.OriginalEstData : _qrEstData.CurrentEstData, Category, Selector, Description, Calculation, GroupingID, actInfo.Activity, actInfo.LineNumber);
		}

		/// <summary>
		/// The result is the line number, a dot, the translated activity description and the
		/// expanded item description, so line "12a" gives "12a. " followed by those two texts.
		/// </summary>
		private static string GetFullItemDescription(EstDataBase estData, string catCode, string selCode, string itemDesc, string calc, int grpID, string actCode, string lineNum)
		{
			string expandedDesc;

			// ExpandDesc gets the translated item text, the calculation and the grouping ID, with
			// fixed arguments 0.0, DeprecCondition.Average and null.
			estData.ExpandDesc(grpID,
				estData.GetGeneralDataProvider()
					.GetTranslator()
					.ItemDescToDisplay(catCode, selCode, itemDesc, estData.Estimate.EmbeddedPL.NonEnglishBased),
				calc, 0.0, Pricelist.DeprecCondition.Average, null, out expandedDesc);

			var actDesc = estData.GetGeneralDataProvider()
								.GetTranslator()
								.ActDescToDisplay(actCode, Pricelist.Busi.ActivityInfo.GetActivityDescription(actCode));

			return string.Format("{0}. {1} {2}", lineNum, actDesc, expandedDesc);
		}

		public string GetActivityCode()
		{
			// More than one activity yields "&", exactly one yields its code, and none yields "+".
			if (ActivityCount > 1)
			{ return "&"; }
			QRItemActInfo actItemInfo;
			if (Get(0, out actItemInfo))
			{ return actItemInfo.Activity; }
			return "+";
		}

		private List<string> GetQualityReviewNotes()
		{
			// Notes come from the same estimate as the item's full description.
			var estdata = _removed ? _qrEstData.OriginalEstData : _qrEstData.CurrentEstData;
			IItemDoc item;
			IGroupingDoc grp;
            List <string> notes = new List <string>();
			// When the item is not found in that estimate, an empty list is returned and then
			// cached.
			if (!estdata.Estimate.Get(LineItemID, out item, out grp))
				return notes;
			// Scanning starts right after the item and stops at the first item that is not
			// attached, so only the run of attached items directly below it is read.
			var start = grp.Items.Items.IndexOf(item) + 1;
			var subsequentComments = grp.Items.Items.Skip(start);
			foreach (var comment in subsequentComments)
			{
				if (!comment.Attached) break;
				if (comment.Type == ItemDocType.Note)
				{
					var itemNote = comment.ItemNoteDoc;
					if (itemNote != null && itemNote.QualityReviewNote)
					{
						// Each note's text is expanded with its own item ID, then converted to
						// RTF; notes without the QualityReviewNote flag are left out.
						notes.Add(RtfConvert.MleAndHtmlToRtf(estdata.ExpandNote(itemNote.Text, comment.ID)));
					}
				}
			}
			return notes;
		}
	}
}
