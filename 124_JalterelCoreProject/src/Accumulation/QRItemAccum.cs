/*
 * Walks every group of the current estimate's QrData and feeds each one into three collections,
 * Rooms, Users and UserRooms, adding the totals each returns into a matching running total. All of
 * them share one QrAccumEstData built from the constructor's estimate, so its lazily built
 * original copy and virtualizors are created once for the whole run. Until Accumulate runs, the
 * properties return empty lists and zero totals.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRItemAccum
	{
		private QRRoomList _rooms;
		private QRUserList _users;
		private QrUserRoomList _userRooms;
		private QRAccumTotals _roomTotals;
		private QRAccumTotals _userTotals;
		private QRAccumTotals _userRoomTotals;
		private readonly QrAccumEstData _qrEstData;

		public bool Accumulated { get; private set; }

		public QRRoomList Rooms
		{
			get { return _rooms ?? (_rooms = new QRRoomList()); }
		}

		public QRUserList Users
		{
			get { return _users ?? (_users = new QRUserList()); }
		}

		public QrUserRoomList UserRooms
		{
			get { return _userRooms ?? (_userRooms = new QrUserRoomList()); }
		}

		public QRAccumTotals RoomTotals
		{
			get { return _roomTotals ?? (_roomTotals = new QRAccumTotals(0.0d, 0.0d, 0.0d)); }
		}

		public QRAccumTotals UserTotals
		{
			get { return _userTotals ?? (_userTotals = new QRAccumTotals(0.0d, 0.0d, 0.0d)); }
		}

		public QRAccumTotals UserRoomTotals
		{
			get { return _userRoomTotals ?? (_userRoomTotals = new QRAccumTotals(0.0d, 0.0d, 0.0d)); }
		}

		public QRItemAccum(EstDataBase estData)
		{
			_qrEstData = new QrAccumEstData(estData);
		}

		public void Accumulate()
		{
			// Totals start from zero on each call, but the three lists are kept, so a repeated
			// call matches groups against entries already recorded.
			_roomTotals = new QRAccumTotals(0.0d, 0.0d, 0.0d);
			_userTotals = new QRAccumTotals(0.0d, 0.0d, 0.0d);
			_userRoomTotals = new QRAccumTotals(0.0d, 0.0d, 0.0d);

			foreach (var qrGroup in _qrEstData.CurrentEstData.Estimate.QrData.Groups.Items)
			{
				_roomTotals.Add(Rooms.Add(_qrEstData, qrGroup));
				_userTotals.Add(Users.Add(_qrEstData, qrGroup));
				_userRoomTotals.Add(UserRooms.Add(_qrEstData, qrGroup));
			}

			// Set only after every group is processed; an exception inside the loop leaves it
			// false.
			Accumulated = true;
		}
	}
}
