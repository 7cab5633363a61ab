/*
 * Groups a group's items by the user who last modified them. A QRUserInfo is created the first
 * time each name appears, and a name-to-index dictionary is kept alongside the list. Add returns
 * the summed totals of the items that had a user.
 */
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRUserList
	{
		/// <summary>
		/// With the default comparer, names that differ only in case become separate users.
		/// </summary>
		private readonly Dictionary<string, int> _userToIdxLookup = new Dictionary<string, int>();
		private readonly List<QRUserInfo> _userInfoList = new List<QRUserInfo>();

		public int Count
		{
			get { return _userInfoList.Count; }
		}

		public QRAccumTotals Add(QrAccumEstData qrEstData, IQrDataGroupDoc groupDoc)
		{
			var totals = new QRAccumTotals(0.0d, 0.0d, 0.0d);
			foreach (var itemDoc in groupDoc.Items)
			{
				var user = itemDoc.LastModifiedUser;
				// Items with a null or empty LastModifiedUser are skipped and add nothing to the
				// totals.
				if (!string.IsNullOrEmpty(user))
				{
					QRUserInfo userInfo;
					if (!GetByUserName(user, out userInfo))
					{
						userInfo = new QRUserInfo(user, qrEstData);
						_userInfoList.Add(userInfo);
						_userToIdxLookup.Add(user, _userInfoList.Count - 1);
					}
					totals.Add(userInfo.Add(itemDoc));
				}
			}
			return totals;
		}

		public bool GetByIndex(int index, out QRUserInfo userInfo)
		{
			// Both bounds are checked, so a negative index returns false.
			if ((index >= 0) && (index < _userInfoList.Count))
			{
				userInfo = _userInfoList[index];
				return true;
			}
			userInfo = null;
			return false;
		}

		public bool GetByUserName(string userName, out QRUserInfo userInfo)
		{
			int idx;
			// Null or empty names are rejected before the lookup, since Dictionary throws on a
			// null key.
			if (!string.IsNullOrEmpty(userName) && _userToIdxLookup.TryGetValue(userName, out idx))
			{
				return GetByIndex(idx, out userInfo);
			}
			userInfo = null;
			return false;
		}
	}
}
