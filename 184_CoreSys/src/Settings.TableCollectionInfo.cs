/*
 * Holds a table collection's name, who and process fields, load status with the time it last
 * changed, and layout and data version numbers, each with an approved counterpart. Status and time
 * also have text forms, and the time text is read and written with Sys.Settings.DataCultureInfo.
 * Setting LoadStatus stamps the current time. A string-keyed dictionary of these adds deep copying
 * and a comparison that looks only at keys.
 */
using System;

namespace Core.Sys
{
	[Serializable]
	public class TableCollectionInfo
	{
		public enum LoadStatusEnum
		{
			Unknown,
			InProgress,
			Complete,
			// Named by Core.Db.Database's TableManager (a collection loaded from empty settings).
			FromEmpty,
		}
		private LoadStatusEnum _status;
		/// <summary>
		/// String fields start empty rather than null, and Reset puts the ones it clears back to
		/// empty.
		/// </summary>
		private string _name = string.Empty;
		private string _who = string.Empty;
		private int _processID;
		private string _processName = string.Empty;
		private DateTime _when;
		private int _layoutVersion;
		private int _approvedLayoutVersion;
		private int _dataVersion;
		private int _approvedDataVersion;
		private const string _statusUnknown = "";
		private const string _statusInProgress = "InProgress";
		private const string _statusComplete = "Complete";

		public TableCollectionInfo() { }
		/// <summary>
		/// A null info throws NullReferenceException; otherwise all ten fields are copied.
		/// </summary>
		public TableCollectionInfo(TableCollectionInfo info)
		{
			_status = info._status;
			_name = info._name;
			_who = info._who;
			_processID = info._processID;
			_processName = info._processName;
			_when = info._when;
			_layoutVersion = info._layoutVersion;
			_approvedLayoutVersion = info._approvedLayoutVersion;
			_dataVersion = info._dataVersion;
			_approvedDataVersion = info._approvedDataVersion;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Who
		{
			get { return _who; }
			set { _who = value; }
		}

		public int ProcessID
		{
			get { return _processID; }
			set { _processID = value; }
		}

		public string ProcessName
		{
			get { return _processName; }
			set { _processName = value; }
		}

		/// <summary>
		/// FromEmpty has no text of its own: it is written as "" and read back as Unknown, so a
		/// FromEmpty status does not survive a round trip through this property.
		/// </summary>
		internal string LoadStatusText
		{
			get
			{
				string text = _statusUnknown;
				switch (_status)
				{
					case LoadStatusEnum.InProgress: text = _statusInProgress; break;
					case LoadStatusEnum.Complete: text = _statusComplete; break;
				}
				return text;
			}

			// Matching is exact and case-sensitive, and this setter leaves the time alone.
			set
			{
				_status = LoadStatusEnum.Unknown;
				if (value == _statusInProgress) _status = LoadStatusEnum.InProgress;
				else if (value == _statusComplete) _status = LoadStatusEnum.Complete;
			}
		}

		public LoadStatusEnum LoadStatus
		{
			get { return _status; }
			// The time is stamped even when the status does not change.
			set { _status = value; _when = DateTime.Now; }
		}

		internal string WhenText
		{
			get { return _when.ToString(Sys.Settings.DataCultureInfo); }
			set { _when = Convert.ToDateTime(value, Sys.Settings.DataCultureInfo); }
		}

		public DateTime When
		{
			get { return _when; }
		}

		public int LayoutVersion
		{
			get { return _layoutVersion; }
			set { _layoutVersion = value; }
		}

		public int ApprovedLayoutVersion
		{
			get { return _approvedLayoutVersion; }
			set { _approvedLayoutVersion = value; }
		}

		public int DataVersion
		{
			get { return _dataVersion; }
			set { _dataVersion = value; }
		}

		public int ApprovedDataVersion
		{
			get { return _approvedDataVersion; }
			set { _approvedDataVersion = value; }
		}

		/// <summary>
		/// Clears only the status and the who and process fields. The name, the time and all four
		/// version numbers are kept, and the time is not restamped.
		/// </summary>
		public void Reset()
		{
			_status = LoadStatusEnum.Unknown;
			_who = string.Empty;
			_processID = 0;
			_processName = string.Empty;
		}

		/// <summary>
		/// Compares all ten fields, including the exact time.
		/// </summary>
		public static bool Equal(TableCollectionInfo a, TableCollectionInfo b)
		{
			if (null == a) { return b == null; }
			if (null == b) { return false; }
			if (a._status != b._status) { return false; }
			if (a._name != b._name) { return false; }
			if (a._who != b._who) { return false; }
			if (a._processID != b._processID) { return false; }
			if (a._processName != b._processName) { return false; }
			if (a._when != b._when) { return false; }
			if (a._layoutVersion != b._layoutVersion) { return false; }
			if (a._approvedLayoutVersion != b._approvedLayoutVersion) { return false; }
			if (a._dataVersion != b._dataVersion) { return false; }
			if (a._approvedDataVersion != b._approvedDataVersion) { return false; }
			return true;
		}
	}

	public class TableCollectionInfoCollection : System.Collections.Generic.Dictionary<string, TableCollectionInfo>
	{
		public TableCollectionInfoCollection() { }
		public TableCollectionInfoCollection(TableCollectionInfoCollection peer)
		{
			if (null == peer) return;

			foreach (System.Collections.Generic.KeyValuePair<string, TableCollectionInfo> kvp in peer)
			{
				// Each value is copied through the copy constructor, so a null value in the peer
				// throws NullReferenceException.
				Add(kvp.Key, new TableCollectionInfo(kvp.Value));
			}
		}

		/// <summary>
		/// Compares only counts and keys, never the TableCollectionInfo values, so collections with
		/// the same keys but different load states still compare as equal.
		/// </summary>
		public static bool Equal(TableCollectionInfoCollection a, TableCollectionInfoCollection b)
		{
			if (null == a) { return b == null; }
			if (null == b) { return false; }
			if (a.Count != b.Count) { return false; }
			foreach (string key in a.Keys)
			{
				if (!b.ContainsKey(key)) { return false; }
			}
			return true;
		}
	}
}
