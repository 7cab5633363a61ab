/*
 * Builds one named group of result rows from an XfrData: the name falls back to a bracketed
 * unknown label and gains a failures suffix when any item failed, and each item becomes a row
 * followed by rows for its associated valuation and info items.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
	[SuppressMessage("Microsoft.Design", "CA1020:Avoid namespaces with few types", Justification = "WPF")]
	public class DataTransferResultsGroup
	{
		public DataTransferResultsGroup([NotNull] XfrData xfrData, [NotNull] IXm8State xm8State)
		{
			var name = xfrData.DisplayName;
			if (string.IsNullOrEmpty(name))
				name = string.Format("_{0}_", RS.GLOBAL_UNKNOWN);
			Name = xfrData.AnyFailed
				? string.Format("{0} {1}", name, Core.Data.Res.RS.FAILURES)
				: name;

			Results = new ObservableCollection<DataTransferResultsRow>();
			foreach (var item in xfrData.AllItems)
				AddItem(item, xm8State);
		}

		/// <summary>
		/// Recurses depth-first, so an item's own row comes before the rows of its associated
		/// items; null items are skipped.
		/// </summary>
		private void AddItem([CanBeNull] XfrItem xfrItem, [NotNull] IXm8State xm8State)
		{
			if (xfrItem == null)
				return;
			Results.Add(new DataTransferResultsRow(xfrItem, xm8State));
			if (xfrItem.AssociatedValuation != null)
				AddItem(xfrItem.AssociatedValuation, xm8State);
			if (xfrItem.AssociatedXactInfo != null)
				AddItem(xfrItem.AssociatedXactInfo, xm8State);
		}

		public string Name { get; private set; }
		public ObservableCollection<DataTransferResultsRow> Results { get; private set; }
	}
}
