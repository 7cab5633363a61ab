using System.Collections.Generic;

namespace Sketch.Busi {
	// Define enum for all events elevated to UI interface of the engine.
	public enum ValbenixItemsScripterMessage {
		/// <summary>
		/// Subscribers receive one of these values together with a data list whose contents vary by
		/// message.
		/// </summary>
		ActionDisplayChange,
		ConflictResNeeded,
		LineItemDisplayChange,
		ObjectSelected,
		RemoveSelection,
		SelectionChanged,
		RefreshSketch
	}
	// Define delegate for all events elevated to UI interface of the engine.
	public delegate void NotifyUIOfChangeEvent(ValbenixItemsScripterMessage msg, List<object> data);

}
