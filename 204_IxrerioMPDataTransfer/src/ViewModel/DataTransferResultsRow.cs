/*
 * Flattens one XfrItem into display strings for a results row; a null item leaves every property
 * null.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
	public class DataTransferResultsRow
	{
		public DataTransferResultsRow([CanBeNull] XfrItem xfrItem, [NotNull] IXm8State _xm8State)
		{
			if (xfrItem == null)
				return;

			Name = xfrItem.DisplayCode(_xm8State);
			Profile = string.IsNullOrEmpty(xfrItem.ProfileCode)
				? string.Empty
				: _xm8State.CoreTables.ProfileMethods.GetProfileName(xfrItem.ProfileCode);
			Reason = GetReason(xfrItem);
			// Renamed_To stays empty unless the item was renamed, that is, RenamedCode differs
			// from Code.
			Renamed_To = xfrItem.RenamedCode != xfrItem.Code 
				? xfrItem.RenamedCode 
				: string.Empty;
			Connect_Status = XfrData.GetStatusDisplayText(xfrItem.Status);
		}

		/// <summary>
		/// Joins with ": " only when there is already text, so an empty reason plus item 'A' yields
		/// the associated-project label then 'A' with no leading separator.
		/// </summary>
		[NotNull]
		private static string AppendAssociatedItem([NotNull] string reason, [NotNull] string item)
		{
			if (reason.Length > 0)
				reason += ": ";
			return string.Format("{0}{1} '{2}'", reason, RS.DATA_XFR_ASSOCIATED_PROJ, item);
		}

		[NotNull]
		private static string GetReason([NotNull] XfrItem xfrItem)
		{
			var reason = xfrItem.Reason;
			if (xfrItem.AssociatedValuation != null)
				reason = AppendAssociatedItem(reason, xfrItem.AssociatedValuation.Code);
			if (xfrItem.AssociatedXactInfo != null)
				reason = AppendAssociatedItem(reason, xfrItem.AssociatedXactInfo.Code);
			return reason;
		}

		public string Name { get; private set; }
		public string Profile { get; private set; }
		public string Reason { get; private set; }
		public string Renamed_To { get; private set; }
		public string Connect_Status { get; private set; }
	}
}
