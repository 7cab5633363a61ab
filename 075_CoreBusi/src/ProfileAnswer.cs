using Core.Sys;

namespace Core.Busi
{
	/// <summary>
	/// Contains all Profile information that we can use on the UI level.
	/// </summary>
	public class ProfileAnswer
	{
		/// <summary>
		/// Starts empty rather than null, so callers can check Length without a null test.
		/// </summary>
		private string _currentStoredVersion = "";

		/// <summary>
		/// StoredVersion has a key. 
		/// Key is StoredVersion, Display is ActualVersion & Expiration
		/// </summary>
		private string _moveToStoredVersion = "";

		/// <summary>
		/// Key is a stored version; value is the display text for that version with its expiration.
		/// </summary>
		private SysSortedList<string, string> _allowedStoredVersions = new SysSortedList<string, string>();

		private XWDateTime _expirationDate = XWDateTime.MinValue;

		public int ID { get; set; }

		/// <summary>
		/// StoredVersion
		/// </summary>
		public string CurrentStoredVersion
		{
			get { return _currentStoredVersion; }
			set { _currentStoredVersion = value; }
		}

		public string MoveToStoredVersion
		{
			get { return _moveToStoredVersion; }
			set { _moveToStoredVersion = value; }
		}

		public string ProfileName { get; set; }

		/// <summary>
		/// InstalledRE allowed versions.
		/// </summary>
		public SysSortedList<string, string> AllowedStoredVersions
		{
			get { return _allowedStoredVersions;}
			set { _allowedStoredVersions = value; }
		}

		public bool IsNew { get; set; }

		public XWDateTime ExpirationDate
		{
			get { return _expirationDate; }
			set { _expirationDate = value; }
		}
	}
}
