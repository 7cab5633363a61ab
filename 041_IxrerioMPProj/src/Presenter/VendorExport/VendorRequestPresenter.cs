using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.CustomForms;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.VendorExport;
using Ixrerio.Rpt.DataReports;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
	/// <summary>
	/// Runs the request dialog: builds the custom fields, gathers vendor images, saves the
	/// estimate, sends the request and records it.
	/// </summary>
	public class VendorRequestPresenter : Core.Sys.Windows.PresenterDialog<VendorRequestModel>
	{
		private System.Collections.ObjectModel.ObservableCollection<DynamicFieldDesc> _customFieldDescs;

		private System.Collections.ObjectModel.ObservableCollection<DynamicFieldDesc> _customFieldDescsForExport;

		private List<FileInfo> _attachedFileInfos;

		private List<string> _fieldsFromEstimate;

		private CustomFieldGenerator _customFieldGenerator;

		private Dictionary<string, DynamicFieldDesc> _customFieldsDict;

		private string _vxImageSentText;

		private ICommand _sendCommand;

		public DataMiner DataMiner
		{
			get
			{
				return _model.DataMiner;
			}
			set
			{
				_model.DataMiner = value;
			}
		}

		private Dictionary<string, byte[]> ImageNameAndBytes => _model.ImageNameAndBytes;

		public CustomFieldGenerator CustomFieldGenerator => _customFieldGenerator ?? (_customFieldGenerator = new CustomFieldGenerator(EDPL.ED, VendorDoc, VendorDefaultsDoc));

		public EDPL EDPL => _model.EDPL;

		public EstData EstData => _model.EDPL.ED;

		public Interface.ITables.IXm8State Xm8State => _model.EDPL.ED.Xm8State;

		public string VendorName => _model.VendorName;

		public string TitleText => _model.VendorName;

		public Core.Data.VendorDoc VendorDoc => _model.VendorDoc;

		public VendorDefaultsDoc VendorDefaultsDoc => _model.VendorDefaultsDoc;

		public List<FileInfo> AttachedFileInfos => _attachedFileInfos ?? (_attachedFileInfos = new List<FileInfo>());

		public bool HasCustomFields => CustomFieldDescs.Count > 0;

		public bool ShowDebugButtons => DebugMode.ShowVendorTestOptions;

		public string VxImageSentText
		{
			get
			{
				return _vxImageSentText;
			}
			set
			{
				_vxImageSentText = value;
				OnChange(() => VxImageSentText);
			}
		}

		public bool VxImageTextVisible
		{
			get
			{
				if (ImagesForVendor != null)
				{
					return ImagesForVendor.Items.Count > 0;
				}
				return false;
			}
		}

		public Action OnImportFinish { get; set; }

		public System.Collections.ObjectModel.ObservableCollection<DynamicFieldDesc> CustomFieldDescs => _customFieldDescs ?? (_customFieldDescs = new System.Collections.ObjectModel.ObservableCollection<DynamicFieldDesc>());

		public System.Collections.ObjectModel.ObservableCollection<DynamicFieldDesc> CustomFieldDescsForExport => _customFieldDescsForExport ?? (_customFieldDescsForExport = new System.Collections.ObjectModel.ObservableCollection<DynamicFieldDesc>());

		public Dictionary<string, DynamicFieldDesc> CustomFieldsDict
		{
			get
			{
				return _customFieldsDict ?? (_customFieldsDict = new Dictionary<string, DynamicFieldDesc>());
			}
			set
			{
				_customFieldsDict = value;
			}
		}

		public List<string> FieldsFromEstimate
		{
			get
			{
				return _fieldsFromEstimate ?? (_fieldsFromEstimate = new List<string>());
			}
			set
			{
				_fieldsFromEstimate = value;
			}
		}

		public ICommand SendCommand
		{
			get
			{
				return _sendCommand;
			}
			set
			{
				_sendCommand = value;
				OnChange("SendCommand");
			}
		}

		public ICommand SaveCommand { get; set; }

		public ProjImagesDoc ImagesForVendor = new ProjImagesDoc();

		public event Func<string, string> GetRequestLocation;

		public VendorRequestPresenter(VendorRequestModel model)
			: base(model)
		{
			SaveCommand = new RelayCommand(SaveDefaults);
			DataMiner = new DataMiner(EDPL.ED, VendorDoc);
		}

		public void InitializeFields(Action onComplete)
		{
			// Fields are added only after the generator's async setup completes, and onComplete
			// runs last so callers see the full field list.
			CustomFieldGenerator.InitializeAsyncFields(delegate
			{
				if (VendorDoc.FieldsDoc.GetFirst(out FieldDoc field))
				{
					do
					{
						AddField(field);
					}
					while (VendorDoc.FieldsDoc.GetNext(ref field));
				}
				SysAction.RunAction(onComplete);
			});
		}

		public void AddField(FieldDoc fieldDoc)
		{
			if (fieldDoc == null)
			{
				return;
			}
			DynamicFieldDesc field = CustomFieldGenerator.GetField(fieldDoc);
			if (field != null)
			{
				// Every field is exported, but only fields not taken from the estimate are shown
				// for editing and indexed by path; duplicate or empty paths are not indexed.
				CustomFieldDescsForExport.Add(field);
				if (!field.IsFromEst)
				{
					CustomFieldDescs.Add(field);
					if (!string.IsNullOrEmpty(field.Path) && !CustomFieldsDict.ContainsKey(field.Path))
					{
						CustomFieldsDict.Add(field.Path, field);
						OnChange(string.Empty);
					}
				}
			}
		}

		public override void Initialized()
		{
			InitializeFields(delegate
			{
				// SendCommand is null until fields are loaded, so sending is not possible before
				// then.
				SendCommand = new RelayCommand(delegate
				{
					bool flag = true;
					foreach (DynamicFieldDesc item in CustomFieldDescsForExport)
					{
						string error;
						// An invalid field blocks sending only when it is required.
						if (!item.GetIsValid(out error) && item.IsRequired)
						{
							flag = false;
						}
					}
					// Sending also waits until every matched image has been downloaded; until the
					// counts match, the command does nothing.
					if (flag && ImagesForVendor.Items.Count == ImageNameAndBytes.Count)
					{
						MakeRequestSO();
					}
				});
				if (VendorDefaultsDoc.UseImagesInVendorExchange)
				{
					LoadVendorImages();
				}
			});
		}

		private void LoadVendorImages()
		{
#if false // no estimate in this tree knows the vendor image filter ID (EstData.VendorGroupingFullID)
			foreach (ProjImageDoc item in ((ProjectDoc)EDPL.ED.EstimateDoc).Images.Items)
			{
				// Images tagged for all vendors, or for this vendor by its ID suffix, are
				// attached.
				if (item.FilterID == EstData.VendorGroupingFullID || item.FilterID == EstData.VendorGroupingFullID + VendorDoc.ID)
				{
					ImagesForVendor.Items.Add(item);
					GetAttachment(item);
				}
			}
#endif
		}

		private void GetAttachment(ProjImageDoc imageDoc)
		{
			string imageFile = imageDoc.GetImageFile(false);
			EDPL.ED.GetAttachment(imageFile, delegate(byte[] imageBytes)
			{
				// Bytes are keyed by image type, so two images of the same type would give a
				// duplicate key.
				ImageNameAndBytes.Add(imageDoc.Type + ".jpg", imageBytes);
				string textToSet = string.Empty;
				// Example: with 3 images and 1 downloaded the text reads as retrieving 1 of 3;
				// once all 3 arrive it reports 3 images sent.
				if (ImagesForVendor.Items.Count > ImageNameAndBytes.Count)
				{
					textToSet = RS.RETRIEVING_IMAGE_XOFX(ImageNameAndBytes.Count, ImagesForVendor.Items.Count);
				}
				else if (ImagesForVendor.Items.Count == ImageNameAndBytes.Count)
				{
					textToSet = RS.X_IMAGES_SENT(ImagesForVendor.Items.Count);
				}
				// The download callback may come off the UI thread, so the bound text is set
				// through the dispatcher.
				DispatcherManager.BeginInvoke(delegate
				{
					VxImageSentText = textToSet;
				});
			});
		}

		private void SaveDefaults()
		{
			ShowMessageBox(Core.Sys.Windows.MessageType.Info, "Not Implemented");
			CloseWindow();
		}

		public void AddVendorFields()
		{
			// The vendor field and contact lists are cleared first, so repeated sends do not add
			// entries twice.
			DataMiner.ExchangeDoc.VendorInfoDoc.VendorFieldsDoc.RemoveAll();
			DataMiner.ExchangeDoc.VendorInfoDoc.VendorContactsDoc.RemoveAll();
			foreach (DynamicFieldDesc item in CustomFieldDescsForExport)
			{
				Type type;
				object value = item.GetValue(out type);
				if (value == null)
				{
					continue;
				}
				if (item.IsFromEst)
				{
					// The property address field carries the insured info, which supplies both the
					// loss address and the insured name.
					if (item.Path == "propertyAddress" && item.IsFromEst && type == typeof(InsuredInfoDoc))
					{
						DataMiner.DataSetter(item.Path, (value as InsuredInfoDoc).LossAddressDoc);
						DataMiner.DataSetter("insuredName", (value as InsuredInfoDoc).Name);
					}
					else
					{
						DataMiner.DataSetter(item.Path, value);
					}
				}
				else if (type == typeof(VendorFieldDoc))
				{
					DataMiner.ExchangeDoc.VendorInfoDoc.VendorFieldsDoc.Add((VendorFieldDoc)value);
				}
				else if (type == typeof(VendorContactDoc))
				{
					DataMiner.ExchangeDoc.VendorInfoDoc.VendorContactsDoc.Add((VendorContactDoc)value);
				}
			}
		}

		public event Action SaveFailed;

		public void MakeRequestSO()
		{
#if false // the estimate save this request needs (EstData.SaveFemaDocs, EDPL.SaveEstimate) is not in this tree
			AddVendorFields();
			EstData theEstData = EDPL.ED;
			// Sketch and FEMA data are written into the estimate before saving so the saved
			// estimate includes them.
			theEstData.SavbrimeRelInfo();
			theEstData.SaveFemaDocs();
			// Nothing is sent unless the estimate saves; a failure is reported through SaveFailed
			// and the window stays open.
			if (!EDPL.SaveEstimate(sighSimple: false, forceSaveEvenIfNoChanges: false, out var _))
			{
				this.SaveFailed?.Invoke();
			}
			else
			{
				if (VendorDoc.IncludeSummaryData)
				{
					VendorSummaryXml vendorSummaryXml = new VendorSummaryXml(theEstData, DataMiner.ExchangeDoc.GeneralInfoDoc.VendorCulture);
					DataMiner.ExchangeDoc.SummaryDoc = vendorSummaryXml.Run();
				}
				// Sending runs off the UI thread; the request is recorded and the estimate marked
				// changed only on success, and the window closes either way.
				Task.Run(async delegate
				{
					if (await _model.SendRequestAsync())
					{
						((ProjectDoc)theEstData.EstimateDoc).VendorRequests.Add(new VendorRequestDoc
						{
							GeneralInfoDoc = DataMiner.ExchangeDoc.GeneralInfoDoc,
							TimeCreated = new XWDateTime(DateTime.UtcNow, SaveFormat.Utc)
						});
						theEstData.Changed = true;
					}
					DispatcherManager.BeginInvoke(CloseWindow);
				});
				// In vendor test mode a copy of the exchange doc is written to the location the
				// host supplies, creating its folder first.
				if (DebugMode.ShowVendorTestOptions)
				{
					Func<string, string> getRequestLocation = this.GetRequestLocation;
					if (getRequestLocation != null)
					{
						string text = getRequestLocation(VendorName);
						Directory.CreateDirectory(Path.GetDirectoryName(text));
						DataMiner.ExchangeDoc.Save(text, clearSelectedNodesAtRest: false);
					}
				}
			}
#endif
		}

		public void ImportFinished()
		{
			OnImportFinish?.Invoke();
		}
	}
}
