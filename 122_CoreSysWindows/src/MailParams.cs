using System;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
	///-------------------------------------------------------------------------------------------------
	/// <summary>	Mail parameters. </summary>
	///-------------------------------------------------------------------------------------------------
	public class MailParams
	{
		///-------------------------------------------------------------------------------------------------
		/// <summary>	Gets or sets the attachments. </summary>
		/// <value>	The attachments. </value>
		///-------------------------------------------------------------------------------------------------
		public string[] Attachments { get; set; }

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Gets or sets a handle of the window. </summary>
		/// <value>	The win handle. </value>
		///-------------------------------------------------------------------------------------------------
		public IntPtr WinHandle { get; set; }

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Gets or sets a value indicating whether use outlook. </summary>
		/// <value>	true if use outlook, false if not. </value>
		///-------------------------------------------------------------------------------------------------
		public bool UseOutlook { get; set; }

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Gets or sets to addresses to.. </summary>
		/// <value>	to addresses to. </value>
		///-------------------------------------------------------------------------------------------------
		[NotNullAttribute]
		public string[] ToAddresses { get; set; }

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Gets or sets to cc addresses to.. </summary>
		/// <value>	to cc addresses to. </value>
		///-------------------------------------------------------------------------------------------------
		[NotNullAttribute]
		public string[] ToCCAddresses { get; set; }

		private string _subject = string.Empty;

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Gets or sets the subject. </summary>
		/// <value>	The subject. </value>
		///-------------------------------------------------------------------------------------------------
		public string Subject
		{
			get{ return _subject; }
			set{ _subject = value; }
		}

		private string _eMailText = string.Empty;

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Gets or sets the email text. </summary>
		/// <value>	The email. </value>
		///-------------------------------------------------------------------------------------------------
		public string EmailText
		{
			get{ return _eMailText; }
			set{ _eMailText = value; }
		}
	}
}
