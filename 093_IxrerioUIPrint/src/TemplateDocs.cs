/*
 * Hosts a WPF list of Office templates inside a WinForms ElementHost and lets the user open, print
 * or upload a template filled from the current estimate. Initialize builds the view model from the
 * estimate's profile and client property address, and the view model's selection-count event
 * decides which buttons are enabled. Open and Print both go through ProcessDocument, which
 * extracts the token-replaced template into the temp folder and hands the resulting path to Print.
 * Print either prints a PDF through a preview form or starts the file with a shell verb. Upload
 * replaces tokens for each selected template and uploads the first archive entry with the
 * estimate, while the static UploadCustomReport does a similar upload for any file on disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Print;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Print;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.Print
{
	public class TemplateDocs : PrintFormChild
	{
		/// <summary>
		/// Shell verbs for ProcessStartInfo.Verb; VERB_PRINT also sends PDFs down the preview-form
		/// branch of Print.
		/// </summary>
		private const string VERB_OPEN = "open";
		private const string VERB_PRINT = "print";

		private OfficeTemplatesView _templates;
		private Button buttonUpload;
		private Button buttonPrint;
		private Button buttonOpen;
		/// <summary>
		/// Set while ProcessDocument runs, so a second click, or a list open request, during the
		/// wait is ignored.
		/// </summary>
		private bool _buttonClickInProgress;
		private ElementHost _tdHost;

		/// <summary>
		/// Raised after an upload pass with the Upload button's sender and event args.
		/// </summary>
		internal EventHandler RefreshXactnet;

		public TemplateDocs()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		public void Initialize(PrintForm printForm, [NotNull]EstData estData)
		{
			ProjectData selectedProject = new ProjectData
			{
				ProfileCode = estData.Info.ProfileCode,
				ProfileName = Language.GetTranslatedProfileName(estData.Xm8State.CoreTables.ProfileMethods.GetProfileName(estData.Info.ProfileCode)),
				ProjectName = estData.Info.ProjCode
			};
			// Country followed by state of the client's "Property" address, e.g. "US" + "CA" gives
			// "USCA"; it stays empty when no such address exists.
			string stateCode = string.Empty;
			AddressDoc address;
			if (estData.Contacts.Client.Addresses.Get("Property", out address))
			{
				stateCode = address.Country + address.State;
			}

			_templates = new OfficeTemplatesView();
			// OpenTemplateHandler points at the parameterless buttonView_Click, so opening from
			// the list takes the same path as the Open button.
			OfficeTemplatesViewModel vm = new OfficeTemplatesViewModel(stateCode, true, estData.Xm8State)
			{
				SelectedProject = selectedProject,
				OpenTemplateHandler = buttonView_Click
			};
			_templates.DataContext = vm;
			vm.SelectedTemplatesChanged += OnSelectedTemplatesChanged;

			_tdHost = new ElementHost();
			_tdHost.Dock = DockStyle.Fill;
			_tdHost.Child = _templates;
			_tdHost.Location = new Point(4, 4);
			_tdHost.Size = new Size(477, 288);
			_tdHost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(_tdHost);

			base.Initialize(estData);

			buttonOpen.Visible = true;
			buttonPrint.Visible = true;
			// Upload visibility is taken from _estData after the base initialization has run.
			buttonUpload.Visible = _estData.CanBeUploaded();
		}

		/// <summary>
		/// Open and Print need exactly one selected template; Upload is enabled on a single
		/// selection and left as it is for any other count.
		/// </summary>
		private void OnSelectedTemplatesChanged(int count)
		{
			if (count == 1)
			{
				buttonOpen.Enabled = true;
				buttonPrint.Enabled = true;
				buttonUpload.Enabled = true;
			}
			else
			{
				buttonOpen.Enabled = false;
				buttonPrint.Enabled = false;
			}
		}

		private void InitializeComponent()
		{
			buttonUpload = new Button();
			buttonPrint = new Button();
			buttonOpen = new Button();
			SuspendLayout();

			_btnClose.Location = new Point(325, 308);
			_btnClose.TabIndex = 4;
			// 
			// buttonUpload
			// 
			buttonUpload.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			buttonUpload.Enabled = false;
			buttonUpload.FlatStyle = FlatStyle.System;
			buttonUpload.Location = new Point(165, 308);
			buttonUpload.Name = "buttonUpload";
			buttonUpload.Size = new Size(75, 23);
			buttonUpload.TabIndex = 3;
			buttonUpload.Text = "&Upload";
			buttonUpload.Click += buttonUpload_Click;
			// 
			// buttonPrint
			// 
			buttonPrint.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			buttonPrint.Enabled = false;
			buttonPrint.FlatStyle = FlatStyle.System;
			buttonPrint.Location = new Point(84, 308);
			buttonPrint.Name = "buttonPrint";
			buttonPrint.Size = new Size(75, 23);
			buttonPrint.TabIndex = 2;
			buttonPrint.Text = "&Print...";
			buttonPrint.Click += buttonPrint_Click;
			// 
			// buttonOpen
			// 
			buttonOpen.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			buttonOpen.Enabled = false;
			buttonOpen.FlatStyle = FlatStyle.System;
			buttonOpen.Location = new Point(3, 308);
			buttonOpen.Name = "buttonOpen";
			buttonOpen.Size = new Size(75, 23);
			buttonOpen.TabIndex = 1;
			buttonOpen.Text = "&Open";
			buttonOpen.Click += buttonView_Click;
			// 
			// TemplateDocs
			// 
			Controls.Add(buttonOpen);
			Controls.Add(buttonPrint);
			Controls.Add(buttonUpload);
			Name = "TemplateDocs";
			Size = new Size(484, 334);
			Controls.SetChildIndex(buttonUpload, 0);
			Controls.SetChildIndex(buttonPrint, 0);
			Controls.SetChildIndex(_btnClose, 0);
			Controls.SetChildIndex(buttonOpen, 0);
			ResumeLayout(false);

		}

		/// <summary>
		/// Exposes the inherited close button to other code in this assembly.
		/// </summary>
		internal Button CancelButton
		{
			get { return _btnClose; }
		}

		public void Print(string fileName, string verb)
		{
			// The extension comparison ignores case, so ".pdf" and ".PDF" both take the preview
			// branch, but only with the print verb.
			if (string.Compare(Path.GetExtension(fileName), ".PDF", true) == 0 && verb == VERB_PRINT)
			{
				using (FrmPreview frmPre = new FrmPreview())
				{
					frmPre.Init(Xm8State, fileName, "", true);
					try
					{
						frmPre.PrintAll(true, false);
					}
					catch (Exception ex)
					{
						MessageBoxOld.SeriousErrorNoParent(ex.Message);
					}
				}
			}
			else
			{
				string simpleName = fileName;
				// A rooted fileName, such as the full path ProcessDocument passes, comes back
				// unchanged from Path.Combine; a bare name is placed under the temp folder.
				fileName = Path.Combine(Paths.TempPath, simpleName);
				if (!File.Exists(fileName))
				{
					// Runs once the global template records arrive. It loads each buffer until one
					// whose File equals the bare name, writes its bytes to the temp path and
					// starts it. FileMode.CreateNew throws if that file already exists by then.
					Action<ObservableCollection<byte[]>> action = (collection) =>
					{
						CustomDocumentDoc doc = new CustomDocumentDoc();
						foreach (byte[] buffer in collection)
						{
							doc.Load(buffer, true);
							if (doc.File.Equals(simpleName))
							{
								using (FileStream fs = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write))
								{
									fs.Write(doc.FileBytes, 0, doc.FileBytes.Length);
								}
								try
								{
									ProcessStartInfo startInfo = new ProcessStartInfo(fileName)
									{
										Verb = verb,
										WindowStyle = ProcessWindowStyle.Normal
									};
									Process.Start(startInfo);
								}
								catch (Exception ex)
								{
									MessageBoxOld.SeriousErrorNoParent(ex.Message);
								}
								// Only the first matching record is written and started.
								break;
							}
						}
					};
					var profileDataMethods = _estData.Xm8Tables.GlobalProfileData;
					var template = new GlobalProfileDataType(GlobalProfileDataTypeEnum.Template);
					profileDataMethods.GetAllAsync(template, action);
				}
				else
				{
					ProcessStartInfo startInfo = new ProcessStartInfo(fileName)
					{
						Verb = verb,
						WindowStyle = ProcessWindowStyle.Normal,
					};
					Process.Start(startInfo);
				}
			}
		}

		/// <summary>
		/// Returns false with a reason when the file is missing, a temp copy cannot be cleared, or
		/// the file cannot be read. Token-replacement failures are only logged, and the upload
		/// still goes ahead.
		/// </summary>
		public static bool UploadCustomReport(EstData estData, string customName, string customFullName, out string reason)
		{
			reason = "";
			if (!File.Exists(customFullName))
			{
				reason = RS.PRINT_UI_CD_UPLOAD_FILE_NOT_FOUND;
				return false;
			}
			FileInfo fileCustomDoc = new FileInfo(customFullName);
			bool tempFileCreated = false;

			bool isWord = SysFile.IsWordFileExt(fileCustomDoc.Extension);
			bool isExcel = SysFile.IsExcelFileExt(fileCustomDoc.Extension);
			if (isWord || isExcel)
			{
				// File.Copy without overwrite throws on an existing target, so a leftover temp
				// copy is deleted first.
				string tempCustomDoc = Path.Combine(Paths.TempPath, customName);
				if (File.Exists(tempCustomDoc))
				{
					try
					{
						File.Delete(tempCustomDoc);
					}
					catch
					{
						reason = RS.GLOBAL_CANT_DEL_OPEN_FILE(tempCustomDoc);
						return false;
					}
				}

				Log.WriteLog("Copying Custom Doc To {0}", tempCustomDoc);
				File.Copy(customFullName, tempCustomDoc);
				Log.WriteLog("Custom Doc Copied To {0}", tempCustomDoc);

				if (File.Exists(tempCustomDoc))
				{
					FileInfo fileTemp = new FileInfo(tempCustomDoc);
					tempFileCreated = true;
					// From here on customFullName names the temp copy, and tempFileCreated makes
					// sure it is deleted after the upload.
					customFullName = fileTemp.FullName;
				}

				bool errorHit;
				string templateError = null;
				string templateErrorDetails = null;
				if (isWord)
				{
					Log.WriteLog("Replacing Tokens From Word");
					// CreateFinalDraftOfFile may change the path through ref, so customName is
					// taken again from the new path.
					errorHit = !WordBusi.CreateFinalDraftOfFile(ref customFullName, false, estData, estData.Xm8State, ref templateError, ref templateErrorDetails);
					customName = Path.GetFileName(customFullName);
				}
				else
				{
					Log.WriteLog("Replacing Tokens From Excel");
					errorHit = !ExcelBusi.CreateFinalDraftOfFile(ref customFullName, false, estData, estData.Xm8State, ref templateError, ref templateErrorDetails);
					customName = Path.GetFileName(customFullName);
				}

				if (errorHit)
				{
					Log.WriteLog(string.Format("Custom Word/Excel document uploaded, but Word/Excel failed with error: {0}", templateErrorDetails));
				}
			}

			byte[] customDocBytes = null;
			// Retries any read failure once a second, up to 120 times (about two minutes), keeping
			// the in-use reason while it fails.
			int iTry = 0;
			do
			{
				try
				{
					customDocBytes = File.ReadAllBytes(customFullName);
				}
				catch
				{
					reason = RS.PRINT_UI_CD_UPLOAD_FILE_IN_USE;
					iTry++;
					Thread.Sleep(1000);
					continue;
				}

				break;

			} while (iTry < 120);

			// After 120 failed reads the in-use reason is what the caller sees.
			if (customDocBytes == null)
				return false;

			string docTitle = null;
			if (isWord)
			{
				WordBusi.GetDocumentTitle(customFullName, ref docTitle);
			}

			bool upload = estData.UploadDocument(customDocBytes,
				customName,
				docTitle,
				string.Empty,
				true,
				null,
				"CD",
				"CD",
				ref reason);

			// A failed delete of the temp copy is ignored, so it never changes the upload result.
			if (tempFileCreated)
			{
				try { File.Delete(customFullName); }
				catch { }
			}
			
			return upload;
		}

		/// <summary>
		/// Parameterless overload that matches the view model's OpenTemplateHandler delegate.
		/// </summary>
		private void buttonView_Click()
		{
			buttonView_Click(null, null);
		}

		private void buttonView_Click(object sender, EventArgs e)
		{
			ProcessDocument(VERB_OPEN);
		}

		/// <summary>
		/// Each selected template is token-replaced, read as a zip, and its first entry is uploaded
		/// under the template code. A template that yields no bytes sets a failure reason and the
		/// loop moves on, so only the last reason is shown.
		/// </summary>
		private void buttonUpload_Click(object sender, EventArgs e)
		{
			using (new WaitIndicator())
			{
				var xm8Tables = _estData.Xm8Tables;
				var osvm = _templates.DataContext as OfficeTemplatesViewModel;
				if (osvm.SelectedTemplates.Count > 0)
				{
					bool retVal = true;
					string reason = "";
					foreach (TemplateItem selectedItem in osvm.SelectedTemplates)
					{
						TemplateItem template;
						byte[] bytes;
						GetReplacedTemplateBytes(selectedItem, xm8Tables, out template, out bytes);
						if (bytes == null)
						{
							retVal = false;
							reason = RS.TEMPLATE_DOC_LOST;
							continue;
						}

						XactZip xactZip = new XactZip();
						string error;
						xactZip.Load(bytes, out error);
						string fileName = "";
						byte[] destFileBytes = xactZip.ReadFile(0, ref fileName);
						if (destFileBytes == null)
						{
							retVal = false;
							reason = RS.TEMPLATE_DOC_LOST;
							continue;
						}
						retVal = retVal && _estData.UploadDocument(destFileBytes, template.Code, template.Code, null, true, null, "Template Report", "TR", ref reason);
						string saveReason = "";
						// State is saved after every template, and the save reason is discarded.
						_estData.Xm8State.Save(ref saveReason);
					}

					if (retVal)
					{
						MessageBoxOld.Info(this, RS.PRINT_UI_UPLOAD_COMPLETE);
					}
					else
					{
						MessageBoxOld.Info(this, reason);
					}

					// Copied to a local first so the handler cannot become null between the check
					// and the call.
					EventHandler onRefreshXactnet = RefreshXactnet;
					if (onRefreshXactnet != null)
					{
						onRefreshXactnet(sender, e);
					}
				}
			}
		}

		/// <summary>
		/// Builds one key, global or profile-specific, for the selected template. It returns the
		/// string that ReplaceCollection gives back through its out parameter, which
		/// ProcessDocument shows as the error when bytes comes back null.
		/// </summary>
		private string GetReplacedTemplateBytes(TemplateItem selectedItem, IXm8Tables xm8Tables, out TemplateItem template, out byte[] bytes)
		{
			template = new TemplateItem(_estData.Xm8State.IsGlobalVersion, string.Empty, selectedItem.Profile, selectedItem.Code) { GetProfileNameFromCode = _estData.Xm8State.CoreTables.ProfileMethods.GetProfileName };
			string fileName;
			var templateCollectionReplacer = new TemplateCollectionReplacer(_estData, xm8Tables.ProfileData, xm8Tables.GlobalProfileData);
			List<ProfileDataKey> keys = new List<ProfileDataKey>();
			List<GlobalProfileDataKey> globalKeys = new List<GlobalProfileDataKey>();
			if (selectedItem.IsGlobal)
			{
				globalKeys.Add(new GlobalProfileDataKey(selectedItem.Profile, new GlobalProfileDataType(selectedItem.Type), selectedItem.Code));
			}
			else
			{
				keys.Add(new ProfileDataKey(selectedItem.Profile, new ProfileDataType(ProfileDataTypeEnum.Template, string.Empty), template.Code));
			}
			bytes = templateCollectionReplacer.ReplaceCollection(keys, globalKeys, out fileName);
			return fileName;
		}

		private void buttonPrint_Click(object sender, EventArgs e)
		{
			ProcessDocument(VERB_PRINT);
		}

		/// <summary>
		/// Works only on the first selected template; the flag and the finally block keep it from
		/// re-entering.
		/// </summary>
		private void ProcessDocument(string printVerb)
		{
			if (_buttonClickInProgress)
				return;
			try
			{
				_buttonClickInProgress = true;

				var osvm = _templates.DataContext as OfficeTemplatesViewModel;
				TemplateItem selectedItem = osvm.SelectedTemplates[0] as TemplateItem;
				if (selectedItem != null)
				{

					using (new WaitIndicator())
					{
						string tempName = selectedItem.Code;
						string fileName = selectedItem.Code;
						FileInfo fileInfo = new FileInfo(fileName);
						bool isWord = SysFile.IsWordFileExt(fileInfo.Extension);
						bool isExcel = SysFile.IsExcelFileExt(fileInfo.Extension);
						// This ".pdf" check is case-sensitive, unlike the one in Print. Other
						// extensions skip extraction and pass the bare code to Print, which looks
						// for it under the temp folder.
						if (isWord || isExcel || fileInfo.Extension == ".pdf")
						{
							string tempDoc = Path.Combine(Paths.TempPath, tempName);
							// A stale temp copy is removed so the freshly replaced one is used; if
							// it is locked, the user is told and nothing is opened.
							if (File.Exists(tempDoc))
							{
								try
								{
									File.Delete(tempDoc);
								}
								catch
								{
									MessageBoxOld.Info(this, RS.DATA_TRANS_ITEM_IN_USE(Path.GetFileName(tempDoc)));
									return;
								}
							}
							
							TemplateItem template;
							byte[] templateBytes;
							string error = GetReplacedTemplateBytes(selectedItem, _estData.Xm8Tables, out template, out templateBytes);

							if (templateBytes != null)
							{
								if (!File.Exists(tempDoc))
								{
									// The replaced bytes are an archive. An empty .zip placeholder
									// is created, the archive is unzipped beside it, and the
									// placeholder is deleted. tempDoc then points at the first
									// entry, e.g. code "Letter.docx" gives temp\Letter.zip, then
									// temp\<first entry name>.
									tempDoc = Path.ChangeExtension(tempDoc, ".zip");
									System.IO.FileStream tempFile  = System.IO.File.Create(tempDoc);
									tempFile.Close();

									XactZip xactZip = new XactZip();
									string error2;
									xactZip.Load(templateBytes, out error2);
									xactZip.Unzip(Path.GetDirectoryName(tempDoc), ref error2);
									File.Delete(tempDoc);
									tempDoc = Path.GetDirectoryName(tempDoc) + "\\" + xactZip.CentralHeaderNames[0];
								}
								FileInfo fileTemp = new FileInfo(tempDoc);
								fileName = fileTemp.FullName;
							}
							else
							{
								// Shows and logs the text returned by GetReplacedTemplateBytes;
								// cleanup errors are only logged.
								MessageBoxOld.SeriousErrorNoParent(error);
								Log.WriteLog(error);
								try
								{
									File.Delete(fileName);
								}
								catch(Exception ex)
								{
									Log.LogException(ex);
								}
								return;
							}
						}
						Print(fileName, printVerb);
					}
				}
			}
			finally
			{
				// Cleared on every exit, including the early returns, so the buttons work again.
				_buttonClickInProgress = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// We need to make sure bindings are disconnected from the parent view model, because of how MVVM works when we dispose of the child
			// the binding is still tied up with the parent and it can cause cross-thread exceptions if the binding processes the change
			// after the form is disposed.  We need the bindings clear so that their callbacks do not fire.
			if (disposing)
			{
				if (_templates != null)
				{
					var vm = _templates.DataContext as OfficeTemplatesViewModel;
					if (vm != null)
						vm.SelectedTemplatesChanged -= OnSelectedTemplatesChanged;

					_templates = null;
				}
				if (_tdHost != null)
				{
					// The WPF view is detached from the host before the base class disposes the
					// controls.
					_tdHost.Child = null;
				}
			}

			base.Dispose(disposing);

			// The host is disposed after base.Dispose and only when disposing, then its reference
			// is dropped so it is not disposed twice.
			if ( _tdHost != null)
			{
				if (disposing)
				{
					_tdHost.Dispose();
					_tdHost.Parent = null;
					_tdHost = null;
				}
			}
		}
	}
}
