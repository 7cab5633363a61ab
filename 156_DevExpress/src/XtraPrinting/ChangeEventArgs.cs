/*
 * Event arguments carrying an event name and a changeable list of EventInfo entries, which can be
 * looked up by position or by name.
 */
namespace DevExpress.XtraPrinting {
	using System;
	using System.Collections;

	public class ChangeEventArgs : EventArgs {
		private IList infoList;
		private string eventName;
		public string EventName { get { return eventName; } }
		public IList InfoList { get { return infoList; } }
		public EventInfo this[string name] {
			get {
				// Returns the first entry whose Name matches exactly, or null if none matches;
				// every list item must be an EventInfo or the cast throws.
				foreach(object i in infoList) {
					EventInfo ei = (EventInfo)i;
					if(ei.Name.Equals(name))
						return ei;
				}
				return null;
			}
		}
		public EventInfo this[int index] { get { return (EventInfo)infoList[index]; } }
		 public ChangeEventArgs(string eventName) {
			this.eventName = eventName;
			// The list starts empty; callers fill it through InfoList.
			infoList = new ArrayList();
		}

	}
}
