/*
 * Backs the adjuster signature editor. It loads the current user's signature document from global
 * data and shows it as a bitmap, or as a bundled white background image when no signature exists.
 * Edits are written back through the model, and ink is turned into JPEG bytes on Save only when
 * DataChanged is set. Each change to the signature or its use-by-default flag calls CheckReqInput.
 * That method hands the rule list to an outside hook, and UpdateFields turns the violations it
 * returns into the error flags, the error text and the border colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.Res;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Low.Model;
using System.Reflection;
using Ixrerio.MP.XactNet;
using ImageImportModel = Ixrerio.MP.Low.Model.ImageImportModel;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter
{
	/// <summary>A presenter for <see cref="SignatureCaptureModel"/>.</summary>
	public class SignatureCapturePresenter : Presenter<SignatureCaptureModel>, IInspectionPresenter
	{
		#region fields
		public string ImportBtnText {get { return RS.IMPORT; }}
		public string ClearBtnText { get { return RS.CLEAR; } }
		public string SaveBtnText { get { return RS.SAVE; } }
		public string CancelBtnText { get { return RS.CANCEL; } }
		public string SubmitBtnText { get { return RS.GENERIC_SUBMIT_BUTTON; } }
		public string SignerLblText { get { return RS.SIGNER; } }
		public string LastUpdatedText { get { return RS.LAST_UPDATED; } }
		public string WarningLabelText { get { return RS.SIGNATURE_CONFIRMATION_NOTICE; } }
		public string UseSignatureCbText { get { return RS.USE_SIGNATURE; } }
		/// <summary>
		/// This class only reads the flag or resets it to false. When it is true, Save(InkCanvas)
		/// re-encodes the canvas and SaveData calls SaveSignatureData instead of saving the model
		/// directly.
		/// </summary>
		public bool DataChanged { get { return _dataChanged; } set { _dataChanged = value; } }
		public IXm8State Xm8State { get { return _model.Xm8State; } }
		public Action SaveSignatureData;
		public Action Close { get; set; }
		private static readonly List<string> Rules = new List<string> { "INSPECT_ADJUSTER_SIGNATURE" };
		/// <summary>
		/// Takes the rule names and a callback for the violations. When it is null, CheckReqInput
		/// clears the errors and releases its guard without validating.
		/// </summary>
		public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }
		private bool _checkingReqInput;
		private bool _dataChanged;
		private string _signatureErrorText;
		private bool _showUseSignatureError;
		private bool _showSignatureEmptyError;

		public string SignatureErrorText
		{
			get { return _signatureErrorText; }
			set
			{
				_signatureErrorText = value;
				OnChange(() => SignatureErrorText);
			}
		}

		public bool ShowErrors { get { return _model.ShowErrors; } }

		public bool ShowUseSignatureError
		{
			// Reads false whenever the model's ShowErrors is off, whatever value was stored.
			get { return ShowErrors && _showUseSignatureError; }
			set
			{
				// A true value is kept only if the signature is not used by default at the moment
				// of setting.
				_showUseSignatureError = value && (!_model._signatureDoc.UseByDefault);
				OnChange(() => ShowUseSignatureError);
			}
		}

		public SolidColorBrush SignatureBorderColor
		{
			get
			{
				// A new brush is created on each read: red while the empty-signature error shows,
				// black otherwise.
				return !ShowSignatureEmptyError ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.Red);
			}
		}

		public bool ShowSignatureEmptyError
		{
			get { return ShowErrors && _showSignatureEmptyError; }
			set
			{
				// A true value is kept only when no signature bytes exist, so setting true after a
				// signature is present stores false.
				_showSignatureEmptyError = value && (_model._signatureDoc.Signature == null);
				OnChange(() => ShowSignatureEmptyError);
				// The border colour is derived from this flag, so it has to be re-announced along
				// with it.
				OnChange(() => SignatureBorderColor);
			}
		}

		public ICommand ClearCommand { get; private set; }

		public XWDateTime LastUpdatedDateTime
		{
			get { return _model._signatureDoc.TimeLastSynced; }
			set
			{
				_model._signatureDoc.TimeLastSynced = value;
				OnChange(() => LastUpdated);
			}
		}

		public string LastUpdated
		{
			get
			{
				// An unset sync time (MinValue) shows as empty text rather than as a formatted
				// minimum date.
				return _model._signatureDoc.TimeLastSynced == XWDateTime.MinValue ? "" : _model._signatureDoc.TimeLastSynced;
			}

		}

		public string SignerNameText
		{
            // A cast to UserSelectionItem, so a user record of any other type throws
            // InvalidCastException.
            get { return ((UserSelectionItem)Xm8State.UserRecord).Name; }
		}

		public byte[] SignatureByteArray
		{
			get
			{
				return _model._signatureDoc.Signature;
			}
			set
			{
				_model._signatureDoc.Signature = value;
				// Re-validates because the empty-signature rule depends on these bytes.
				CheckReqInput();
				OnChange(() => SignatureBMP);
			}
		}

		public bool UseSignature
		{
			get { return _model._signatureDoc.UseByDefault; }
			set
			{
				_model._signatureDoc.UseByDefault = value;
				CheckReqInput();
				OnChange(() => UseSignature);
				OnChange(() => ShowUseSignatureError);
			}
		}

		public ImageSource SignatureBMP
		{
			get
			{
				BitmapImage bmp = new BitmapImage();

				// Stored bytes are decoded from memory. With no bytes, the embedded resource image
				// is loaded instead.
				if (SignatureByteArray != null)
				{
					bmp.BeginInit();
					bmp.StreamSource = new MemoryStream(SignatureByteArray);
					bmp.EndInit();
					return bmp;
				}

				var assembly = Assembly.GetExecutingAssembly();

				bmp.BeginInit();
				bmp.StreamSource = assembly.GetManifestResourceStream("Ixrerio.MP.Proj.ViewModel.Images._whiteBackground.Image.jpg");
				bmp.EndInit();
				return bmp;
			}
		}

		private ImageImportModel _imageImportModel;
		#region events
		/// <summary>Raised when the image import view should be shown.</summary>
		public event Action<ImageImportPresenter> ShowImageImportView;
		#endregion
		#endregion

		#region initialization
		/// <summary>Initializes a new instance of the <see cref="SignatureCapturePresenter"/> class.</summary>
		/// <param name="model">The model to use for this presenter.</param>
		public SignatureCapturePresenter([NotNull] SignatureCaptureModel model)
			: base(model)
		{
			ClearCommand = new RelayCommand(ClearClicked);
			// Called from the constructor, so the signature fetch starts as soon as the presenter
			// exists.
			Initialized();
		}

		public override void Initialized()
		{
			var globalData = Xm8State.CoreTables.GlobalData;
            // Keyed by the current user's Xid, so each user gets a separate signature document.
            globalData.GetAsync(GlobalDataType.SignatureDocument, ((UserSelectionItem)Xm8State.UserRecord).Xid.ToString(), (success, val, signatureData) =>
			{
				// The document loads only when data came back and the call succeeded. Either way,
				// the image, the date and the checkbox are re-announced.
				if (signatureData != null)
				{
					if (success)
					{
						_model._signatureDoc.Load(signatureData, true);	
					}
				}
				
				OnChange(() => SignatureBMP);
				OnChange(() => LastUpdated);
				OnChange(() => UseSignature);
			});
		}
		#endregion
		#region event handling

		public void Save(InkCanvas SignatureCaptureCanvas)
		{
			// The sync time is stamped before saving, so the saved document carries the new time
			// even when the canvas did not change.
			LastUpdatedDateTime = new XWDateTime(true);

			if (DataChanged)
			{
				// Only a changed canvas is re-encoded. Otherwise the bytes already in the document
				// are saved as they are.
				SignatureByteArray = GetByteArrayFromInkCanvas(SignatureCaptureCanvas);
				DataChanged = false;
			}
			
			_model.SaveSignatureDoc();
			OnChange(() => ShowSignatureEmptyError);
		}

		public void Save()
		{
			// Saves without reading any canvas and then re-validates, while Save(InkCanvas) only
			// re-announces the empty-signature flag.
			LastUpdatedDateTime = new XWDateTime(true);
			_model.SaveSignatureDoc();
			CheckReqInput();
		}

		public void ClearClicked()
		{
			// Going through the property starts its own validation pass before the document is
			// cleared. The final CheckReqInput then validates the cleared state.
			UseSignature = false;
			_model.ClearSignatureDoc();
			OnChange(() => ShowSignatureEmptyError);
			OnChange(() => SignatureBMP);
			LastUpdatedDateTime = new XWDateTime(true);
			DataChanged = false;
			CheckReqInput();
		}

		public void ImportClicked()
		{
			_imageImportModel = new ImageImportModel(Xm8State);
			var importPresenter = new ImageImportPresenter(_imageImportModel);
			ShowImageImportView(importPresenter);
		}

		/// <summary>
		/// Renders the canvas at its declared Width and Height into a 96 DPI bitmap and returns it
		/// JPEG-encoded. For example, a 300 by 100 canvas gives a 300 by 100 pixel image. The
		/// layout transform is removed during measure and arrange so that scaling or rotation does
		/// not change the captured size. Under checked, a NaN or out-of-range size throws
		/// OverflowException.
		/// </summary>
		public static byte[] GetByteArrayFromInkCanvas(InkCanvas SignatureCaptureCanvas)
		{
			var layoutTransform = SignatureCaptureCanvas.LayoutTransform;
			// reset current transform (in case it is scaled or rotated)
			SignatureCaptureCanvas.LayoutTransform = null;

			// Get the size of canvas
			Size size = new Size(SignatureCaptureCanvas.Width, SignatureCaptureCanvas.Height);

			// Measure and arrange the surface
			// VERY IMPORTANT
			SignatureCaptureCanvas.Measure(size);
			SignatureCaptureCanvas.Arrange(new Rect(size));

			// restore previously saved layout
			SignatureCaptureCanvas.LayoutTransform = layoutTransform;

			//create a render bitmap and push the surface to it
            RenderTargetBitmap renderBitmap =
            checked(new RenderTargetBitmap(
            (int)size.Width,
            (int)size.Height,
            96d,
            96d,
           PixelFormats.Default));

			renderBitmap.Render(SignatureCaptureCanvas);

			JpegBitmapEncoder jpgEncoder = new JpegBitmapEncoder();
			jpgEncoder.Frames.Add(BitmapFrame.Create(renderBitmap));

			using (MemoryStream ms = new MemoryStream())
			{
				jpgEncoder.Save(ms);
				// ToArray copies the encoded bytes out before the using block disposes the stream.
				return ms.ToArray();
			}
		}
		#endregion
		

		public bool SaveData()
		{
			// The hook is used only when it is set and there are unsaved ink changes. In every
			// other case the model document is saved directly, and true is returned on every path.
			if (SaveSignatureData != null && DataChanged)
			{
				SaveSignatureData();
				DataChanged = false;
			}

			else
			{
				_model.SaveSignatureDoc();
			}

			return true;
		}

		public bool ReloadData()
		{
			CheckReqInput();
			// An empty property name tells bindings that every property may have changed.
			OnChange("");
			return true;
		}


		public void CheckReqInput()
		{
			// Protect against reentrancy issues - can happen when jumping directly to bad field
			if (ShowErrors && !_checkingReqInput)
			{
				// The errors are reset before each check, so stale errors disappear when the
				// callback reports none.
				_checkingReqInput = true;
				ShowSignatureEmptyError = false;
				ShowUseSignatureError = false;
				SignatureErrorText = "";

				if (CheckRequiredInputAsync != null)
				{
					// The guard stays set until UpdateFields runs, so calls made before the
					// callback returns do nothing.
					CheckRequiredInputAsync(Rules, UpdateFields);
				}
				else
				{
					_checkingReqInput = false;
				}
			}
		}

		private void UpdateFields(List<Violation> violations)
		{
			// The check flag is cleared after the loop; a null status ends the loop early.
			foreach (var reqfldStatus in violations.Select(violation=> violation.RequiredFieldStatus))
			{
				if (reqfldStatus == null) break;
				var status = reqfldStatus.InputStatus;
				var desc = RequiredFieldStatus.GetDesc(reqfldStatus, Xm8State);
				var fld = reqfldStatus.Field;
				switch (fld)
				{
					case RequiredField.Siiig: // Siiig is the closest we have to criteria for adjuster signature requirement
						// Any status other than the enum default turns both errors on. The setters
						// still drop each error when a signature exists or when it is used by
						// default.
						ShowSignatureEmptyError = (status != default(Busi.EstimateData.RequiredInputStatus));
						ShowUseSignatureError = (status != default(Busi.EstimateData.RequiredInputStatus));
						SignatureErrorText = desc;
						break;
				}
				
				// Runs once for each violation read before the loop stops, whatever its field.
				ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
			}
			_checkingReqInput = false;
		}
	}
}
