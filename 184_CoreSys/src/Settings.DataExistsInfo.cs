/*
 * Records an action choice and the time it was made, and gives a text form of each.
 */
using System;

namespace Core.Sys
{
	[Serializable]
	public class DataExistsInfo
	{
		public enum ActionEnum
		{
			Unknown,
			Reset,
			Use,
		}
		private ActionEnum _action;
		private DateTime _when;
		private const string _actionUnknown = "";
		private const string _actionReset = "Reset";
		private const string _actionUse = "Use";

		public DataExistsInfo() { }
		/// <summary>
		/// A null info throws NullReferenceException on the first field read.
		/// </summary>
		public DataExistsInfo(DataExistsInfo info)
		{
			_action = info._action;
			_when = info._when;
		}

		/// <summary>
		/// Unknown reads as the empty string. Setting any text other than exactly "Reset" or "Use",
		/// including "reset", gives Unknown, and unlike Action this setter leaves the time alone.
		/// </summary>
		internal string ActionText
		{
			get
			{
				string text = _actionUnknown;
				switch (_action)
				{
					case ActionEnum.Reset: text = _actionReset; break;
					case ActionEnum.Use: text = _actionUse; break;
				}
				return text;
			}

			set
			{
				_action = ActionEnum.Unknown;
				if (value == _actionReset) _action = ActionEnum.Reset;
				else if (value == _actionUse) _action = ActionEnum.Use;
			}
		}

		public ActionEnum Action
		{
			get { return _action; }
			// Setting the action stamps the current local time, even when the value does not
			// change.
			set { _action = value; _when = DateTime.Now; }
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

		public static bool Equal(DataExistsInfo a, DataExistsInfo b)
		{
			if (null == a) { return b == null; }
			if (null == b) { return false; }
			if (a._action != b._action) { return false; }
			if (a._when != b._when) { return false; }
			return true;
		}
	}
}
