/*
 * Backs a help pane that shows six help texts and an image for a keyed topic. LoadImage passes a
 * key to GetPath, which clears the six texts, fills them if it knows the key, and returns a
 * resource path. Load_Image then reads Textbox0 to decide what to show: an empty first text hides
 * the pane, otherwise the path becomes a pack URI and is loaded as a BitmapImage. Every text and
 * image setter writes through to the model and raises a change notification. ShowImage also raises
 * ShowHelpWindowEvent.
 */
using System;
using System.Windows.Media.Imaging;
using Core.Data.Res;
using Core.Sys.Windows;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class ItemPropViewImagingPresenter : PresenterDialog<ItemPropViewImagingModel>
    {
        /// <summary>
        /// Raised from the ShowImage setter with the new value, before the ShowImage change
        /// notification, so listeners react to the pane being shown or hidden.
        /// </summary>
        public event Action<bool> ShowHelpWindowEvent;

        /// <summary>
        /// OnClosing also returns this model flag as its result.
        /// </summary>
        public bool ActuallyClose
        {
            get
            {
                return _model.ActuallyClose;
            }
            set
            {
                _model.ActuallyClose = value;
            }
        }
        public ItemPropertiesModel ParentWindow { get; private set; }
        public BitmapImage ImageToLoad
        {
            get
            {
                return _model.ImageToLoad;
            }
            set
            {
                _model.ImageToLoad = value;
                OnChange("ImageToLoad");
            }
        }

        public bool ShowImage
        {
            get
            {
                return _model.ShowImage;
            }
            set
            {
                _model.ShowImage = value;
                if (ShowHelpWindowEvent != null)
                {
                    ShowHelpWindowEvent(value);
                }
                OnChange("ShowImage");
            }
        }

        /// <summary>
        /// Textbox0 to Textbox5 map to HelpTexts indices 0 to 5, so the model's list must hold at
        /// least six entries or these indexers throw. Load_Image also treats an empty Textbox0 as
        /// "no help for this key".
        /// </summary>
        public string Textbox0
        {
            get
            {
                return _model.HelpTexts[0];
            }
            set
            {
                _model.HelpTexts[0] = value;
                OnChange("Textbox0");
            }
        }

        public string Textbox1
        {
            get
            {
                return _model.HelpTexts[1];
            }
            set
            {
                _model.HelpTexts[1] = value;
                OnChange("Textbox1");
            }
        }

        public string Textbox2
        {
            get
            {
                return _model.HelpTexts[2];
            }
            set
            {
                _model.HelpTexts[2] = value;
                OnChange("Textbox2");
            }
        }

        public string Textbox3
        {
            get
            {
                return _model.HelpTexts[3];
            }
            set
            {
                _model.HelpTexts[3] = value;
                OnChange("Textbox3");
            }
        }

        public string Textbox4
        {
            get
            {
                return _model.HelpTexts[4];
            }
            set
            {
                _model.HelpTexts[4] = value;
                OnChange("Textbox4");
            }
        }

        public string Textbox5
        {
            get
            {
                return _model.HelpTexts[5];
            }
            set
            {
                _model.HelpTexts[5] = value;
                OnChange("Textbox5");
            }
        }

        private const string VALLEY_IMG_LOCATION = "/Ixrerio.UI.EWD;component/Resources/helpImages/valleys_help.png";

        public ItemPropViewImagingPresenter(ItemPropViewImagingModel model) : base(model) { }

        public override void Initialized()
        {

        } // END Initialized() METHOD

        public void ResetModel()
        {
            _model.Reset();
        }

        public void LoadImage(string toLoad)
        {
            Load_Image(toLoad);
        }

        private void Load_Image(string theImage)
        {
            theImage = GetPath(theImage);
            if (Textbox0.Length==0)
            {
                ShowImage = false;
                return;
            }
            theImage = "pack://application:,,," + theImage;
            Uri imgUri = new Uri(theImage);
            ImageToLoad = new BitmapImage(imgUri);

        }

        /// <summary>
        /// "Valleys" is the only key with content, and the match is exact and case-sensitive. Every
        /// call clears all six texts first. An unmatched key leaves them empty and returns an empty
        /// string.
        /// </summary>
        public string GetPath(string toMatch)
        {
            if (toMatch=="Valleys")
            {
                ClearAllHelpTextBoxs();
                Textbox0 = RS.VALLEYS_HELP_0;
                Textbox1 = RS.VALLEYS_HELP_1;
                Textbox2 = RS.VALLEYS_HELP_2;
                Textbox3 = RS.VALLEYS_HELP_3;
                Textbox4 = RS.VALLEYS_HELP_4;
                Textbox5 = RS.VALLEYS_HELP_5;
                return VALLEY_IMG_LOCATION;
            }
            ClearAllHelpTextBoxs();
            return "";
        }

        private void ClearAllHelpTextBoxs()
        {
            Textbox0 = "";
            Textbox1 = "";
            Textbox2 = "";
            Textbox3 = "";
            Textbox4 = "";
            Textbox5 = "";
        }

        /// <summary>
        /// The result is the model's ActuallyClose flag, so closing follows whatever ActuallyClose
        /// was last set to.
        /// </summary>
        public override bool OnClosing()
        {
            return ActuallyClose;
        }
    }
}
