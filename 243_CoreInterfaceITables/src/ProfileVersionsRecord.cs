/*
 * Profile version entry with an expiry that can be set but not read, and a checksum over ID,
 * version and expiry ticks.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Core.Sys;
	
	#endregion
	
	public class ProfileVersionsRecord
	{
		private int _id;
		
		private string _version;
		
		private XWDateTime _expirationDate;
		
		public int ID
		{
			get { return _id; }
			set { _id = value; }
		}
		
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}
		
		public XWDateTime ExpirationDate
		{
			// Null or empty values are kept as given; any other date is moved to 23:59:59 of the
			// same day, so the stored moment is the last second of that day.
			set { _expirationDate = (value == null || value.IsEmpty) ? value : new XWDateTime(value.Year, value.Month, value.Day, 23, 59, 59, SaveFormat.DateTime); }
		}
		
		public int CRC
		{
			get { return (int)(CRCClass.GetCRC(_id.ToString() + _version + ((_expirationDate == null) ? string.Empty : _expirationDate.DateTime.Ticks.ToString()), 0) % int.MaxValue); }
		}
		
		public bool CheckCRC { get; private set; }
		
		public bool TestCRC(int crc)
		{
			this.CheckCRC = crc == this.CRC;
			
			return this.CheckCRC;
		}
	}
}
