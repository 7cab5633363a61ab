/*
 * Holds the report name, description and detail text shown in an info dialog.
 */
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.Windows;

namespace Ixrerio.MP.Proj.Model.DataTransfer
{
	public class XfrFrmInfoDialogModel : IModel
	{
		[NotNull]
		public string ReportNameText
		{
			get { return mReportNameText; }
			[NotNull]
			set { mReportNameText = value; }
		}

		[NotNull]
		public string ReportDescText
		{
			get { return mReportDescText; }
			[NotNull]
			set
			{
				mReportDescText = value;
			}
		}

		[NotNull]
		public string ReportText
		{
			get { return mReportText; }
			[NotNull]
			set { mReportText = value; }
		}

		/// <summary>
		/// Copies the three strings into the properties; templateTbl is not read here, so null is
		/// accepted.
		/// </summary>
		public void Initialize
			([CanBeNull] IReportTemplate templateTbl, 
			[NotNull] string reportName, 
			[NotNull] string reportDesc, 
			[NotNull] string detailDesc)
		{
			ReportNameText = reportName;
			ReportDescText = reportDesc;
			ReportText = detailDesc;
		}

		#region Created fields

		private string mReportNameText;
		private string mReportDescText;
		private string mReportText;

		#endregion
	}
}
