/*
 * Records what was done about data that already exists and when. ActionText maps the enum to and
 * from stored strings, and any null or unrecognized text becomes Unknown. Setting Action stamps
 * _when with the current time, while setting ActionText does not. WhenText uses the data culture
 * so that the text can be read back.
 */
using System;

namespace Core.Db.Database {
	[Serializable]
	public class DataExistsInfo {
		public enum ActionEnum {
			Unknown, Reset, Use
		}

		private const string _actionUnknown = "";
		private const string _actionReset = "Reset";
		private const string _actionUse = "Use";

		private ActionEnum _action = ActionEnum.Unknown;
		private DateTime _when;

		public DataExistsInfo() {
		}

		/// <summary>
		/// The copy constructor copies the action and time without restamping.
		/// </summary>
		public DataExistsInfo(DataExistsInfo info) {
			_action = info._action;
			_when = info._when;
		}

		internal string ActionText {
			get {
				var s = _actionUnknown;
				switch(_action) {
				case ActionEnum.Reset:
					s = _actionReset;
					break;
				case ActionEnum.Use:
					s = _actionUse;
					break;
				}
				return s;
			}
			set {
				_action = ActionEnum.Unknown;
				if(value != null)
					switch(value) {
					case _actionReset:
						_action = ActionEnum.Reset;
						break;
					case _actionUse:
						_action = ActionEnum.Use;
						break;
					}
			}
		}

		public ActionEnum Action {
			get {
				return _action;
			}
			set {
				_action = value;
				_when = DateTime.Now;
				return;
			}
		}

		internal string WhenText {
			get {
				return _when.ToString(Data.ApplicationData.DataCultureInfo);
			}
			set {
				_when = Convert.ToDateTime(value, Data.ApplicationData.DataCultureInfo);
				return;
			}
		}

		public DateTime When {
			get {
				return _when;
			}
		}
	}
}
