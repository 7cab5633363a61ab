/*
 * Holds one installed profile entry: an id, a version, a current flag and an expiration date,
 * which the property setter moves to 23:59:59 of its day. Serialize and Deserialize round-trip the
 * entry as tab-separated text. TestCRC checks a CRC over the four fields, and IsValid later
 * depends on that result.
 */
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
	[DataContract]
	public class InstalledProfileRecord
	{
		private const char SEPARATOR = '\t';

		#region Private Fields
		int			_id;
		private string _version = VersionData.CurrentVersionStoredValue;
		private bool _isCurrent = true;
		XWDateTime	_expirationDate;
		#endregion

		#region Properties
		[DataMember]
		public int ID
		{
			get { return _id; }
			set { _id = value; }
		}

		[DataMember]
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		[DataMember]
		public bool IsCurrent
		{
			get { return _isCurrent; }
			set { _isCurrent = value; }
		}

		[DataMember]
		public XWDateTime ExpirationDate
		{
			get { return _expirationDate; }
			set { _expirationDate = GetRealExpirationDate(value); }
		}

		public bool IsExpired
		{
			get { return Expired(_expirationDate); }
		}

		public int CRC
		{
			get
			{
				// Joins the id, version, flag and the date's tick count; for example, id 5,
				// version "v" and true give "5vTrue" followed by the ticks. Changing a field
				// afterwards leaves CheckCRC stale until TestCRC runs again.
				string value = string.Concat(_id, _version, _isCurrent, _expirationDate.DateTime.Ticks);
				return (int)(CRCClass.GetCRC(value, 0) % int.MaxValue);
			}
		}

		public bool CheckCRC { get; private set; }

		public bool IsValid(bool checkExpiration)
		{
			if (!CheckCRC)
				return false;

			if (checkExpiration && IsExpired)
				return false;

			return true;
		}

		#endregion

		#region Public Methods

		public bool TestCRC(int crc)
		{
			CheckCRC = (crc == CRC);
			return CheckCRC;
		}

		public bool SetExpirationDate(XWDateTime date)
		{
			// Compares dates only, so a different time on the same day reports no change and
			// leaves the stored value as it was.
			bool isChanged = _expirationDate.Date != date.Date;
			if (isChanged)
				ExpirationDate = date;

			return isChanged;
		}

		public static XWDateTime GetRealExpirationDate(XWDateTime expirationDate)
		{
			return new XWDateTime(expirationDate.Year, expirationDate.Month, expirationDate.Day, 23, 59, 59);
		}

		public static bool Expired(XWDateTime expirationDate)
		{
			return GetRealExpirationDate(expirationDate) < new XWDateTime(true);
		}

		public string Serialize()
		{
			return $"{_id}{SEPARATOR}{_version}{SEPARATOR}{_isCurrent}{SEPARATOR}{XWDateTime.ToDb(_expirationDate)}";
		}

		/// <summary>
		/// Text that does not split into exactly four tab-separated fields is ignored, and the
		/// record keeps its values. An unparsable id or flag becomes 0 or false, and the date is
		/// taken as stored, without the 23:59:59 adjustment.
		/// </summary>
		public void Deserialize([Core.Sys.NotNull] string text)
		{
			string[] split = text.Split(SEPARATOR);
			if (split.Length != 4)
				return;

			int.TryParse(split[0], out _id);
			_version = split[1];
			bool.TryParse(split[2], out _isCurrent);
			_expirationDate = XWDateTime.FromDb(split[3]);
		}
	#endregion
	}
}
