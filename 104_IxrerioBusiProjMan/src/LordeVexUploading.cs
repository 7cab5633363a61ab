/*
 * Uploads a schedule's Gantt chart PDF and schedule detail PDF into an estimate's documents. The
 * public method loads the chosen estimate into a new EstData, then passes it to one upload helper
 * for each selected PDF. Each helper returns an empty string on success or a localized error
 * message, and the first error ends the run.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjMan
{
	public class LordeVexUploading
	{
		public static string UploadToLordeVex(UploadToXAData uploadData, string pdfFilePath, IXm8State xm8State)
		{
			string sourceDocID = uploadData.SelectedAssignment;
			string sourceProfileCode = uploadData.SelectedProfileCode;
			EstData estData = new EstData(xm8State);
			string sourceFileName;
			// If the select fails, the method returns before any upload and reports the source
			// file name.
			if (!estData.Xm8State.Xm8Tables.Estimate.SelectDoc(sourceProfileCode, sourceDocID, estData, true, out sourceFileName))
			{
				return RS.PROJMAN_COULD_NOT_UPLOAD(sourceFileName);
			}

			string returnStr = string.Empty;
			if (uploadData.IncludeGanttChart)
			{
				returnStr = UploadGanttChart(estData, pdfFilePath);
			}
			// The detail upload runs only when the Gantt chart was not selected or its upload
			// succeeded.
			if (uploadData.IncludeScheduleDetails && string.IsNullOrEmpty(returnStr))
			{
				returnStr = UploadScheduleDetail(estData, uploadData.ScheduleDetailPDF);
			}
			
			return returnStr;
		}

		private static void ChangeProfile([NotNull] IXm8State xm8StateParam, [NotNull] string profileCode)
		{
			if (profileCode != xm8StateParam.ProfileCode)
			{
				string exStr;
				xm8StateParam.ChangeProfile(profileCode, out exStr);
			}
		}

		private static string UploadGanttChart([NotNull] EstData estData, [NotNull] string pdfFilePath)
		{
			string data = pdfFilePath;

			string exStr;
			if (!estData.UploadDocument(data, "Gantt Chart.pdf", null, string.Empty, true, null, "CD", "CD", out exStr))
			{
				return RS.PROJMAN_COULD_NOT_UPLOAD(exStr);
			}
			// The source PDF is deleted only after a successful upload; if the upload fails, the
			// file stays on disk.
			SysFile.SafeDeleteFile(data);
			return string.Empty;
		}

		private static string UploadScheduleDetail([NotNull] EstData estData, byte[] data)
		{
			string exStr;
			if (!estData.UploadDocument(data, "Project Schedule.pdf", null, string.Empty, true, null, "CD", "CD", out exStr))
			{ 
				return RS.PROJMAN_COULD_NOT_UPLOAD(exStr);
			}
			return string.Empty;
		}



	}
}
