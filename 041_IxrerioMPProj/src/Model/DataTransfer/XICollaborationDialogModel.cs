/*
 * Holds the estimate data plus an email address and message for a collaboration dialog. EstData
 * can only be set by the constructor, while the address and message start as empty strings rather
 * than null.
 */
using Jalterel.Core.Project.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;

namespace Ixrerio.MP.Proj.Model.DataTransfer
{
	public class XICollaborationDialogModel : IModel
	{
		[NotNull]
		internal EstData EstData
		{
			get { return mEstData; }
			[NotNull]
			private set { mEstData = value; }
		}
		private EstData mEstData;

		[NotNull]
		public string EmailAddress
		{
			get { return mEmailAddress; }
			[NotNull]
			set { mEmailAddress = value; }
		}
		private string mEmailAddress;

		[NotNull]
		public string Message
		{
			get { return mMessage; }
			[NotNull]
			set { mMessage = value; }
		}
		private string mMessage;

		public XICollaborationDialogModel([NotNull] EstData ed)
		{
				EstData = ed;
				EmailAddress = string.Empty;
				Message = string.Empty;
		}

	}
}
