using System.Collections.Generic;
using System.Windows;

namespace Core.Sys.Windows
{
	/// <summary> A message box information passed to the message box dialog. </summary>
	public class MessageBoxInfo
	{
        /// <summary> Gets or sets a list of custom buttons. </summary>
        /// <value>	The custom buttons. </value>
        public List<MessageButtonInfo> CustomButtons { get; set; } = new List<MessageButtonInfo>();

		/// <summary> Gets or sets the closed event. </summary>
		/// <value> The closed event. </value>
		public MessageBoxDialogClosed ClosedEvent { get; set; }

		/// <summary> Gets or sets an information describing the default. </summary>
		/// <value> Information describing the default. </value>
		public DefaultButton? DefButton { get; set; }

		/// <summary> Gets or sets the link text displayed in the dialog. </summary>
		/// <value> The link string. </value>
		public string LinkText { get; set; } = string.Empty;

		/// <summary> Gets or sets the URL. </summary>
		/// <value> The URL. </value>
		public string LinkUrl { get; set; } = string.Empty;

		/// <summary> Gets or sets the owner. </summary>
		/// <value> The owner. </value>
		public UIElement Owner { get; set; }

		/// <summary> Gets or sets the show again text. </summary>
		/// <value> The show again string. </value>
		public string ShowAgainText { get; set; } = string.Empty;

		/// <summary> Gets or sets the title. </summary>
		/// <value> The title. </value>
		public string Title { get; set; } = string.Empty;

		/// <summary> Message box dialog closed. </summary>
		/// <param name="result">			 	The result. </param>
		/// <param name="messageBoxModel">	 	The message box view model. </param>
		public delegate void MessageBoxDialogClosed(Result result, object messageBoxModel);
    }
}
