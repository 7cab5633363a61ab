/*
 * Collects room entries keyed by group reference ID, in first-seen order, with a dictionary from
 * ID to list index. Add finds or creates the room for a group and files the group's items in it,
 * optionally only those last modified by a given user. It returns the totals of just the items
 * added in that call.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRRoomList
	{
		private readonly List<QRRoomInfo> _roomInfoList = new List<QRRoomInfo>();
		private readonly Dictionary<int, int> _idToIdxLookup = new Dictionary<int, int>();

		public int Count
		{
			get { return _roomInfoList.Count; }
		}

		public QRAccumTotals Add(QrAccumEstData qrEstData, IQrDataGroupDoc groupDoc, string user = "")
		{
			var totals = new QRAccumTotals(0.0d, 0.0d, 0.0d);

			QRRoomInfo roomInfo;
			var grpID = groupDoc.GroupReferenceID;
			// The room is created even when the user filter later matches none of the group's
			// items.
			if (!GetByGroupID(grpID, out roomInfo))
			{
				// The action type comes from the first group seen with this ID; later groups with
				// the same ID keep it.
				roomInfo = new QRRoomInfo(grpID, groupDoc.DataActionType, qrEstData);
				_roomInfoList.Add(roomInfo);
				_idToIdxLookup.Add(grpID, _roomInfoList.Count - 1);
			}

			// A null or empty user means no filter; otherwise string.Equals makes an exact,
			// case-sensitive match.
			var hasUser = !string.IsNullOrEmpty(user);
			foreach (var item in groupDoc.Items)
			{
				if (hasUser)
				{
					if (string.Equals(item.LastModifiedUser, user))
					{
						totals.Add(roomInfo.Add(item));
					}
				}
				else
				{
					totals.Add(roomInfo.Add(item));
				}
			}
			return totals;
		}

		public bool GetByIndex(int index, out QRRoomInfo roomInfo)
		{
			// Only the upper bound is checked.
			if (index < _roomInfoList.Count)
			{
				roomInfo = _roomInfoList[index];
				return true;
			}
			roomInfo = null;
			return false;
		}

		public bool GetByGroupID(int grpID, out QRRoomInfo roomInfo)
		{
			int idx;
			if (_idToIdxLookup.TryGetValue(grpID, out idx))
			{
				return GetByIndex(idx, out roomInfo);
			}
			roomInfo = null;
			return false;
		}
	}
}
