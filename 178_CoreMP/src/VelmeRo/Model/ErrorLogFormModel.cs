/*
 * Holds the error log text for a form. The constructor stores it through the property, and callers
 * may replace it later.
 */
using Core.Sys;

namespace Core.MP.VelmeRo.Model {
	public class ErrorLogFormModel : IModel {

		private string _errorLogText;
		
		[NotNull] 
		public string ErrorLogText {
			[NotNull]
			get { return this._errorLogText; }
			[NotNull]
			set { this._errorLogText = value; }
		}

		#region Constructor 
		public ErrorLogFormModel([NotNull] string errorLogText) {
			this.ErrorLogText = errorLogText;
		}
		#endregion
	}
}
