/*
 * Drives the main form. Whenever a view is attached or the task's current view changes, it loads a
 * fresh model from the saved registry values and hands it to the view. UploadReport turns the
 * filled-in model into an XML error report and posts it. Each report is first saved to a temp
 * folder, and then every .xml file waiting there is sent, so reports left over from earlier failed
 * sends go out too. The folder and the collected .err files are deleted only when every post got a
 * non-empty reply.
 */
using System.Text;
using MVCSharp.Core;
using MVCSharp.Core.Views;
using MVCSharp.Core.Tasks;
using Core.App.QualityAgent.Models;
using System.IO;
using System;
using Core.Sys;
using Core.Win32;
using System.Management;
using Core.Data;


namespace Core.App.QualityAgent.ApplicationLogic
{
	#region MainViewController

	public class MainViewController : ControllerBase

	{
		public override ITask Task
		{
			get
			{
				return base.Task;
			}

			set
			{
				// The cast requires the task to be a MainTask, and each assignment adds another
				// handler.
				base.Task = value;
				((MainTask)Task).CurrViewChanged += new EventHandler(CurrViewChanged);
			}
		}

		public override IView View
		{
			get
			{
				return base.View;
			}

			set
			{
				base.View = value;
				// Calls the handler directly so the new view gets a model at once instead of
				// waiting for the next navigation; the handler casts View to IMainView.
				this.CurrViewChanged(Task, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Each call builds a new model, so any unsaved name, email or phone in the view is
		/// replaced by the stored values, while Desc and AttachEstimate carry over because they are
		/// static.
		/// </summary>
		void CurrViewChanged(object sender, EventArgs e)
		{
			MainFormModel mainModel = new MainFormModel();
			mainModel.Load();
			((IMainView)View).SetModel(mainModel);
		}

		public void Navigate(string viewName)
		{
			try
			{
				// A view name with no registered view is ignored and the current view stays.
				Task.Navigator.Navigate(viewName);
			}
			catch (MVCSharp.Core.Configuration.Views.ViewInfoNotFoundException)
			{
			}
		}

		/// <summary>
		/// A validation failure is returned before anything is saved or sent. Otherwise Message
		/// holds the server's last reply, or on failure a localized text followed by the last HTTP
		/// status.
		/// </summary>
		public ResponseCode UploadReport(MainFormModel model)
		{
			ResponseCode rc = model.Validate();
			if (!rc.Success)
			{
				return rc;
			}
			// Saving first keeps the contact details for the next Load even if sending fails.
			model.Save();
			ErrorReport errReport = ErrorReport.BuildErrorReport("x.exe", false, model);

			//	All errors are placed in a tmp directory, then they're sent out.
			#region ERROR_REPORT_DIRECTORY

			string PATH_SEGMENT = "FendanexQA";
			string errDir = System.IO.Path.Combine(Paths.SystemTempPath, PATH_SEGMENT);
			if (!Directory.Exists(errDir))
			{
				Directory.CreateDirectory(errDir);
			}
			// A fresh GUID name per report keeps unsent reports from earlier attempts from being
			// overwritten.
			string errReportSaveFName = System.IO.Path.ChangeExtension(Guid.NewGuid().ToString(), ".xml");
			errReportSaveFName = Path.Combine(errDir, errReportSaveFName);
			errReport.Save(errReportSaveFName);

			rc = new ResponseCode();
			System.Net.HttpStatusCode httpStatusCode = System.Net.HttpStatusCode.Unused;			// we'll use this for error messages based on stuff we get back from the endpoints
			bool httpSucceeded = true;
			// Picks up this report and any .xml reports still in the folder from earlier attempts.
			string[] errorReports = Directory.GetFiles(errDir, "*.xml");
			foreach (string errorReport in errorReports)
			{
				string report = File.ReadAllText(errorReport);
				bool attachEstimateSuccessful = false;
				const string boundary = "---------------------------7d01a52118059a";
				string postContent = BuildPostContent(report, model.AttachEstimate, boundary, out attachEstimateSuccessful);
				if (model.AttachEstimate && !attachEstimateSuccessful)
				{
					// AttachEstimate is static, so clearing it switches the remaining files and
					// all later models to the plain form post.
					model.AttachEstimate = false;
				}

				HttpUtils http = new HttpUtils();
				Core.Sys.UrlHelper url = Core.Data.Urls.GetUrlHelper(UrlEnum.SPIDER, BuildProductEnum.None);
				url.Path = "/collector/quality.aspx?culture=" + Cultures.Current;
				string content = null;
				if (model.AttachEstimate)
				{
					http.MultiPartPost(url.ToString(), postContent, boundary, out content);
				}
				else
				{
					http.Post(url.ToString(), postContent, out content);
				}
				httpStatusCode = http.StatusCode;
				rc.Message = content;
				// A null or empty reply counts as failure and stops the loop, leaving this file
				// and the unsent ones for the next upload.
				if (string.IsNullOrEmpty(content))
				{
					httpSucceeded = false;
					break;
				}
				try
				{
					// Each sent file is deleted at once, so a later failure only resends what is
					// left.
					File.Delete(errorReport);
				}
				catch
				{
				}
			}
			if (!httpSucceeded)
			{
				rc.Success = false;
				rc.Message = QAResource.GetStr("UNABLE_TO_CONNECT") + httpStatusCode;
			}
			else
			{
				try
				{
					// errReport.Files lists the .err files embedded in this report; removing them
					// after full success stops them from being sent again.
					Directory.Delete(errDir, true);
				}
				catch
				{
				}
				foreach (string f in errReport.Files)
				{
					try
					{
						File.Delete(f);
					}
					catch
					{
					}
				}
			}
			#endregion

			return rc;
		}

		/// <summary>
		/// Returns one of two bodies. The first is multipart, with the report as base64 in DOC and
		/// the re-packed estimate as base64 in file-upload. The second is a url-encoded
		/// "DOC=&lt;report&gt;" body, used when no estimate is wanted or the estimate cannot be
		/// read. The out flag tells the caller which one was built.
		/// </summary>
		private static string BuildPostContent(string report, bool _attachEstimate, string boundary, out bool attachEstimateSuccessful)
		{
			string postContent = "";
			attachEstimateSuccessful = true;		// set to FALSE if there is an exception opening the estimate.

			if (_attachEstimate)
			{
				postContent += "--" + boundary + "\r\n";
				postContent += "Content-Disposition: form-data; name=\"DOC\"" + "\r\n\r\n";
				postContent += Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(report)) + "\r\n";

				postContent += "--" + boundary + "\r\n";
				postContent += "Content-Disposition: form-data; name=\"file-upload\"; filename=\"doc.zip\"" + "\r\n";
				postContent += "Content-Type: application/x-zip-compressed" + "\r\n\r\n";

				// The registry value names the last opened estimate; null means there is nothing
				// to attach.
				string fileName = Registry.GetRegistryValue("", "LastOpenedEstimate");
				if (fileName != null)
				{
					byte[] buffer;
					if (ExtractXMLFileFromXactDocZip(fileName, out buffer))
					{
						postContent += Convert.ToBase64String(buffer);
						// The closing boundary is written only after the file part has been added.
						postContent += "\r\n--" + boundary + "--";
					}
					else
					{
						attachEstimateSuccessful = false;		// let the caller know that we didn't attach the estimate succesfully
					}
				}
				else
				{
					attachEstimateSuccessful = false;			// let the caller know that we didn't attach the estimate succesfully
				}
			}
			if (!_attachEstimate || !attachEstimateSuccessful)
			{
				// Overwrites any partly built multipart text, so a half-finished body is never
				// returned.
				postContent = string.Format(@"DOC={0}", System.Web.HttpUtility.UrlEncode(report));
			}
			return postContent;
		}

		/// <summary>
		/// Loads the estimate archive, then looks for its main XML under three attachment names in
		/// turn. The entry found is re-packed alone into a new archive, whose bytes go into buffer.
		/// An exception or a missing entry gives false with buffer set to null.
		/// </summary>
		private static bool ExtractXMLFileFromXactDocZip(string filename, out byte[] buffer)
		{
			try
			{
				// open up the doc. this rips out the large XML
				XactDocZip docZip = new XactDocZip(true);
				string msg;
				docZip.Load(File.ReadAllBytes(filename), out msg);
				byte[] estBytes;
				string fileType = "XACTDOC.ZIPXML";
				if (!docZip.GetAttachment(fileType, out estBytes))
				{
					fileType = "XACTDOC.XML.ZIP";
					if (!docZip.GetAttachment(fileType, out estBytes))
					{
						fileType = "XACTDOC.XML";
						docZip.GetAttachment(fileType, out estBytes);
					}
				}
				if (estBytes != null)
				{
					docZip.DeleteFile();		// first delete the old file to free up some space so that the re-save is more likely to succeed
					docZip = new XactDocZip(false);
					docZip.AddAttachment(fileType, estBytes);
					// Save fills buffer with the new archive's bytes, and DeleteFile then removes
					// its working file.
					docZip.Save(out buffer);
					docZip.DeleteFile();
					return true;	// Mission Accomplished!
				}
			}
			catch
			{
			}
			buffer = null;
			return false;
		}
	}

	#endregion
}
