using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

//-----------------------------------------------------------------------------
namespace Jalterel.Core.Project.Accumulation
{
  //===============================================================================
  /// <summary>
  /// Manages a count for each user in a project or room, along with a list of 
  /// rooms associated with a single user.  This class contains the information 
  /// required to build a QuickReport.  It is used in both the project and room 
  /// report building process. 
  /// <para>
  /// Class members are used or set/cleared during the expected order - generally
  /// 1 - cleared, 2 - populated, 3 - calc'ed and set. 
  /// </para>
  /// </summary>
  public class QrUserRoomInfo 
  { 
    /// <summary>
    /// Created on first read of Rooms, so a new instance holds no room list until something asks
    /// for one.
    /// </summary>
    QRRoomList _rooms; 
    QRAccumTotals _totals;
    readonly QrAccumEstData _qrEstData;

    public QrUserRoomInfo(string userName, QrAccumEstData qrEstData)
    {
      UserName = userName;
      _qrEstData = qrEstData;
    }

    public string UserName { get; private set; }

    public QRRoomList Rooms 
    {
      get { return _rooms ?? (_rooms = new QRRoomList()); }
    }

    public QRAccumTotals Totals
    { 
      // Starts at zero on first read; Add folds each group's result into this running total.
      get { return _totals ?? (_totals = new QRAccumTotals(0.0, 0.0, 0.0)); }
    }

    /// <summary>
    /// Returns only this group's totals so the caller can add them to its own tally without
    /// counting earlier groups again.
    /// </summary>
    public QRAccumTotals Add(IQrDataGroupDoc groupDoc, string user)
    {
      var tempTotals = Rooms.Add(_qrEstData, groupDoc, user);
      Totals.Add(tempTotals);
      return tempTotals;
    }
  }

  //-----------------------------------------------------------------------------
  public class QrUserRoomList
  { 
    readonly Dictionary<string, int> _userToIdxLookup = new Dictionary<string, int>();
    readonly List<QrUserRoomInfo> _userRoomInfoList = new List<QrUserRoomInfo>();

    public int Count { get { return _userRoomInfoList.Count; } }

    /// <summary>
    /// Each group is added once per distinct user: a user who modified several items in the group
    /// still contributes the group a single time, so the returned totals never double count it.
    /// </summary>
    public QRAccumTotals Add(QrAccumEstData qrEstData, IQrDataGroupDoc groupDoc)
    {
      var totals = new QRAccumTotals(0, 0, 0);
      var usersUsed = new HashSet<string>();

      foreach (IQrDataItemDoc item in groupDoc.Items)
      {
        var user = item.LastModifiedUser;
        // Items with no last-modified user are skipped and belong to nobody's tally.
        if (!string.IsNullOrEmpty(user))
        {
          QrUserRoomInfo userRoomInfo;
          if (!GetByUserName(user, out userRoomInfo))
          {
            userRoomInfo = new QrUserRoomInfo(user, qrEstData);
            _userRoomInfoList.Add(userRoomInfo);
            // The index stored must be the list position just appended, so Count - 1 has to be
            // read after the Add.
            _userToIdxLookup.Add(user, _userRoomInfoList.Count - 1);
          }
          if (!usersUsed.Contains(user))
          {
            totals.Add(userRoomInfo.Add(groupDoc, user));
            usersUsed.Add(user);
          }
        }
      }
      return totals;
    }

    public bool GetByIndex(int index, out QrUserRoomInfo userRoomInfo)
    {
      if (index >= 0 && index < _userRoomInfoList.Count)
      {
        userRoomInfo = _userRoomInfoList[index];
        return true;
      }
      userRoomInfo = null;
      return false;
    }

    public bool GetByUserName(string userName, out QrUserRoomInfo userRoomInfo)
    {
      int index;
      // Null or empty names never match, which also keeps Dictionary.TryGetValue from throwing on
      // a null key.
      if (!string.IsNullOrEmpty(userName) && _userToIdxLookup.TryGetValue(userName, out index))
      {
        return GetByIndex(index, out userRoomInfo);
      }
      userRoomInfo = null;
      return false;
    }
  }
}
