/*
 * An exception type that has only a parameterless constructor.
 */
using System;
using System.Windows.Forms;

namespace DevExpress.XtraGrid {
	#region GridExceptions
	public class HideException : Exception {
		public HideException() : base() {
		}
	}
	#endregion
}
