/*
 * Backs a signature capture dialog. The view binds to label texts, the signer name, the agreement
 * list and the signature image, while the model's SignatureData holds the name, image bytes and
 * commit time. Picking an agreement looks up its signature text in the profile tables and expands
 * its tokens into LicenseText, using a serializer built on first use. Save renders the ink canvas
 * to JPEG bytes, which also stamps the commit time. OK is enabled only once DataChanged is set and
 * a signer name is present.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Print.Model;
using ProfileDataType = Ixrerio.Interface.ITables.ProfileDataType;
using Res = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Print.Presenter
{
   
   public class InsuredSignatureCaptureDialogPresenter : PresenterDialog<InsuredSignatureCaptureModel>
   {
      public string TitleText { get {return Res.SIGNATURE; } }
      public string ImportBtnText { get { return Res.IMPORT; } }
      public string ClearBtnText { get { return Res.CLEAR; } }
      public string CancelBtnText { get { return Res.CANCEL; } }
      public string OkBtnText { get { return Res.GENERIC_OK_BUTTON; } }
      public string SignerLblText { get { return Res.SIGNER; } }

      
      public EstData EstData { get { return _model.EstData; } }
      

      private TextCodeAndDesc _selectedItem;
      private string _licenseText;

      
      /// <summary>
      /// Built lazily by the TokenSerializer property, then reused for every later agreement
      /// selection.
      /// </summary>
      private TokenSerializer _tokenSerializer;

      private TokenSerializer TokenSerializer
      {
         get
         {
            if (_tokenSerializer == null)
            {
               // On first access, project amounts for the estimate are accumulated with empty
               // groups suppressed, and later token conversions reuse this result.
               var projAmounts = new ProjAmounts(EstData, ProjAmountsIgnore.IgnoreAll);
               _tokenSerializer = new TokenSerializer(EstData, projAmounts);
               _tokenSerializer.ProjAmounts.Settings.SuppressEmptyGrps = true;
               _tokenSerializer.AccumulateProjAmounts();
            }
            return _tokenSerializer;
         }
      }

      /// <summary>
      /// Requires DataChanged to be true and a non-empty signer name. When agreement options exist,
      /// one must also be selected: with two options and no selection this is false even with a
      /// name entered.
      /// </summary>
      public bool OkBtnEnabled
      {get{ return _dataChanged && !string.IsNullOrEmpty(SignerNameText) &&
         (!(AgreementOptions.Count > 0) || SelectedItem != null);}}
     
      bool _dataChanged;

      public ObservableCollection<TextCodeAndDesc> AgreementOptions
      {
         get { return _model.AgreementOptions; }
      }

      public TextCodeAndDesc SelectedItem { 
         get{
            return _selectedItem;
         }
         // The agreement text is refreshed before the change notifications, so LicenseText is
         // already current when the bindings react.
         set { _selectedItem = value; 
            UpdateAgreementText();
            OnChange(() => SelectedItem); 
            OnChange(() => OkBtnEnabled);  } }

      public string LicenseText
      {
         get { return _licenseText; }
         set { _licenseText = value; OnChange(()=>LicenseText); }
      }

      public bool SignatureOptionsVisible
      {get
      {
        return AgreementOptions.Count > 0; 
      } }
      public bool DataChanged
      {
         get { return _dataChanged; }
         // Notifies OkBtnEnabled because the OK state depends on this flag.
         set { _dataChanged = value; OnChange(() => OkBtnEnabled); }
      }

      public ICommand ClearCommand { get; private set; }

      public DateTime CommittedOn
      {
         get
         {
            return _model.SignatureData.CommittedOn;
         }
         set
         {
            _model.SignatureData.CommittedOn = value;
         }
      }

      public string SignerNameText
      {
         get { return _model.SignatureData.SignersName; }
         set
         {
            _model.SignatureData.SignersName = value; OnChange(() => OkBtnEnabled);
         }
      }

      public byte[] SignatureByteArray
      {
         get
         {
            return _model.SignatureData.WashedSignatureImage;
         }
         set
         {
            // Setting the bytes, including setting them to null, also stamps CommittedOn with the
            // current local time and makes the view reload SignatureBMP.
            _model.SignatureData.WashedSignatureImage = value;
            CommittedOn = DateTime.Now;
            OnChange(() => SignatureBMP);
         }
      }

      /// <summary>
      /// gets the captured signature, or an empty white background for the signature capture box
      /// </summary>
      public ImageSource SignatureBMP
      {
         get
         {
            // A new BitmapImage is built on each read from the current bytes, so the view shows a
            // change only after SignatureBMP is notified.
            var img = new BitmapImage();

            if (SignatureByteArray != null)
            {
               img.BeginInit();
               img.StreamSource = new MemoryStream(SignatureByteArray);
               img.EndInit();
               return img;
            }
            // pull from resources
            var myAssembly = Assembly.GetExecutingAssembly();
            img.BeginInit();
            img.StreamSource = myAssembly.GetManifestResourceStream("Ixrerio.MP.Print.Presenter.Images._whiteBackground.Image.jpg");
            img.EndInit();
            return img;
         }
      }


      public InsuredSignatureCaptureDialogPresenter([NotNull] InsuredSignatureCaptureModel model) : base(model)
      {
         ClearCommand = new RelayCommand(ClearClicked);
      }

      public override void Initialized()
      {

      }

      public void Save(InkCanvas SignatureCaptureCanvas)
      {
         // Renders the canvas to JPEG and stores it through SignatureByteArray, which also sets
         // CommittedOn.
         SignatureByteArray = GetByteArrayFromInkCanvas(SignatureCaptureCanvas);
      }

      public void ClearClicked()
      {
         // Makes the view reload the image from the currently stored bytes, and clears
         // DataChanged, which disables OK.
         OnChange(() => SignatureBMP);
         DataChanged = false;
      }
      public void CancelClicked()
      {
         DataChanged = false;
         // Clearing the bytes stamps CommittedOn with the current time, so CommittedOn is reset to
         // MinValue only afterwards, as the last step.
         SignatureByteArray = null;
         SignerNameText = "";
         LicenseText = "";
         CommittedOn = DateTime.MinValue;
      }

      public event Action<ImageImportPresenter> ShowImageImportView;

      private ImageImportModel _imageImportModel;


      public void ImportClicked()
      {
         _imageImportModel = new ImageImportModel(_model.Xm8State);

         var imageImportPresenter = new ImageImportPresenter(_imageImportModel);

         // The event is raised without a null check, so a view must subscribe before Import is
         // used.
         ShowImageImportView(imageImportPresenter);
      }

      private void UpdateAgreementText()
      {
         // With no selection, or when the profile lookup fails or returns no definition,
         // LicenseText keeps its previous value.
         if (SelectedItem == null)
            return;
         string txt;
         XactDoc agreementDef;
         // convert token
         string code = SelectedItem.Code;
         if (!EstData.Xm8State.Xm8Tables.ProfileData.Get(Ixrerio.Interface.ITables.ProfileDataTypes.SignatureText, code, out txt, out agreementDef))
            return;
         if (agreementDef == null)
            return;

         // Token expansion runs on the text of a new TextDoc built from the definition, using the
         // shared TokenSerializer.
         var xactDoc = new TextDoc();
         xactDoc.CloneReferenceFrom(agreementDef);

         LicenseText = TokenSerializer.ConvertRtfwTokensToString(xactDoc.Text, null);
      }

      public static byte[] GetByteArrayFromInkCanvas(InkCanvas SignatureCaptureCanvas)
      {
         // backup the real visual layout properties 
         Transform transform = SignatureCaptureCanvas.LayoutTransform;

         // reset the layout transform or the output size will be cropped 
         SignatureCaptureCanvas.LayoutTransform = null;

         // update the layout to get the new actual size 
         Size size = new Size(SignatureCaptureCanvas.Width, SignatureCaptureCanvas.Height);
         // Width and Height must be set explicitly. Auto size (NaN) would make the checked int
         // casts below throw OverflowException. With the transform removed, the canvas is laid out
         // at its own unscaled size.
         SignatureCaptureCanvas.Measure(size);
         SignatureCaptureCanvas.Arrange(new Rect(size));

         // restore the layout transform property (if you are using this scalable canvas in Zoom&Pan apps and you have to modify the corresponding transform matrix) 
         SignatureCaptureCanvas.LayoutTransform = transform;

         // At 96 DPI one pixel equals one device-independent unit, so a 400 by 150 canvas yields a
         // 400 by 150 pixel JPEG.
         RenderTargetBitmap bmpCopied = new RenderTargetBitmap(checked((int)size.Width), checked((int)size.Height), 96, 96, PixelFormats.Default);
         bmpCopied.Render(SignatureCaptureCanvas);
         JpegBitmapEncoder encoder = new JpegBitmapEncoder();
         encoder.Frames.Add(BitmapFrame.Create(bmpCopied));
         using (MemoryStream ms = new MemoryStream())
         {
            encoder.Save(ms);
            return ms.ToArray();
         }
      }
   }
}
