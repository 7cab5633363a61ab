/*
 * Event data naming what triggered a source update, either given directly or mapped from the
 * pressed key.
 */
using System;
using System.Windows.Input;

namespace Core.UI {
	public class UpdateSourceEventArgs : EventArgs {
		public UpdateSourceEventArgs(UpdateSourceFrom from) { UpdatedFrom = from; }

		/// <summary>
		/// Keys other than Return or Tab leave UpdatedFrom at the enum's zero value.
		/// </summary>
		public UpdateSourceEventArgs(Key key) {
			if (key == Key.Return)
				UpdatedFrom = UpdateSourceFrom.EnterKey;
			if (key == Key.Tab)
				UpdatedFrom = UpdateSourceFrom.TabKey;
		}
		public UpdateSourceFrom UpdatedFrom { get; private set; }
	}
}
