/*
 * Presenter for a "new features" slideshow dialog. At construction it reads the feature document
 * stored for the model's version from global data, turns each entry into a page holding an image
 * and an optional more-info target, and selects the first page. Next and previous wrap around the
 * list, and changing the selection also fills the second and third page slots: the second gets the
 * outgoing page and the third the incoming one. The "don't show again" checkbox adds or removes a
 * user record for this user, feature type and version.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.MP;
using Core.MP.Presenter;
using Core.Sys;
using Core.Busi;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using System.Windows.Media.Imaging;
using Core.Interface.ITables;
using Ixrerio.Data;



namespace Ixrerio.MP.Proj.Presenter
{
    public class NewFeaturesPresenter :
         PresenterDialog<NewFeaturesModel>
    {
        /// <summary>
        /// Raised after every real change of SelectedPage; the setter raises no property
        /// notification itself, so a listener can call UpdateImage to refresh the view.
        /// </summary>
        public Action SelectedPageChanged;

        public ICommand SelectNextPage { get; set; }

        public ICommand SelectPreviousPage { get; set; }

        public ICommand MoreInfoCommand { get; set; }


        public NewFeaturesPresenter(NewFeaturesModel model)
            : base(model)
        {
            // Sets the model's Pages through the setter before LoadImages runs, so LoadImages adds
            // to a fresh, empty collection.
            Pages = new System.Collections.ObjectModel.ObservableCollection<SitePage>();

            SelectNextPage = new RelayCommand<object>(SelectNextPageAction);
            SelectPreviousPage = new RelayCommand<object>(SelectPreviousPageAction);
            MoreInfoCommand = new RelayCommand(MoreInfoClicked);
            
            LoadImages();
        }

        public override void Initialized()
        {
           
        }

        public SitePage SelectedPage
        {
            get
            {
                return _model.SelectedPage;
            }
            set
            {
                if (_model.SelectedPage != value)
                {
                    // Runs before the model's value changes, so SecondPage receives the page being
                    // left, or stays unchanged if none is selected.
                    SetSecondPage();

                    _model.SelectedPage = value;

                    // Runs after the change, so ThirdPage receives the page just selected.
                    SetThirdPage();

                    SysAction.RunAction(SelectedPageChanged);
                }
            }
        }

        public SitePage SecondPage
        {
            get
            {
                return _model.SecondPage;
            }
            set
            {
                if (_model.SecondPage != value)
                {
                    _model.SecondPage = value;

                    OnChange(() => SecondPage);
                }
            }
        }

        public SitePage ThirdPage
        {
            get
            {
                return _model.ThirdPage;
            }
            set
            {
                if (_model.ThirdPage != value)
                {
                    _model.ThirdPage = value;

                    OnChange(() => ThirdPage);
                }
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SitePage> Pages
        {
            get
            {
                return _model.Pages;
            }
            set
            {
                _model.Pages = value;
            }
        }

        public string MoreInformationString
        {
            get
            {
                return RS.MORE_INFORMATION;
            }
        }

        public bool IsMoreInfoVisible
        {
            // Depends on SelectedPage, so its change is raised together with SelectedPage in
            // UpdateImage.
            get { return !string.IsNullOrEmpty(SelectedPage.MoreInfo); }
        }

        public string DontShowAgainString
        {
            get { return RS.DONT_SHOW_AGAIN; }
        }

        public bool IsDontShowAgainChecked
        {
            get
            {
                return _model.IsDontShowAgainChecked;
            }
            set
            {
                _model.IsDontShowAgainChecked = value;

                OnChange(() => IsDontShowAgainChecked);

                // Checking adds a user record for this user, type and version if none exists yet;
                // unchecking deletes it. The check before Add stops a second record when the box
                // is ticked again.
                if(_model.IsDontShowAgainChecked)
                {
                    if(!Xm8State.CoreTables.UserData.Exists(Xm8State.UserCode, UserDataType.WhatsNewFeatures, Version))
                        Xm8State.CoreTables.UserData.Add(Xm8State.UserCode, UserDataType.WhatsNewFeatures, Version, string.Empty, null);

                }
                else
                {
                    Xm8State.CoreTables.UserData.Delete(Xm8State.UserCode, UserDataType.WhatsNewFeatures, Version);
                }
            }
        }

        public bool IsDontShowAgainVisible
        {
            // The checkbox is shown only when the dialog opened on its own, not when the user
            // opened it.
            get { return _model.FromAutoLoading; }
        }

        private Ixrerio.Interface.ITables.IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        private string Version
        {
            get { return _model.Version; }
        }

        #region Functions

        /// <summary>
        /// Builds one page per feature entry; if global data has no document for this version, or
        /// its document is null, the empty document gives no pages and SelectedPage becomes null.
        /// </summary>
        private void LoadImages()
        {
            NewFeaturesDoc doc = new NewFeaturesDoc();
            string ver;
            Core.Sys.XactDoc xdoc;

            if (Xm8State.CoreTables.GlobalData.Get(GlobalDataType.WhatsNewFeatures, Version, out ver, out xdoc))
            {
                if (xdoc != null)
                {
                    doc.CloneReferenceFrom(xdoc);
                }
            }


            NewFeatureDoc page;
            // GetFirst reports whether any entry exists, and GetNext moves the reference forward
            // until it returns false, so each entry is visited once.
            if(doc.GetFirst(out page))
            {
                do
                {
                    SitePage Page = new SitePage();
                    Page.MoreInfo = ((NewFeatureDoc)page).MoreInfo;
                    // The entry's image bytes are wrapped in a memory stream and decoded into the
                    // bitmap between BeginInit and EndInit.
                    BitmapImage blah = new BitmapImage();

                    blah.BeginInit();
                    blah.StreamSource = new System.IO.MemoryStream(((NewFeatureDoc)page).Image);
                    blah.EndInit();

                    Page.Image = blah;

                    Pages.Add(Page);

                } while (doc.GetNext(ref page));
            }

            SelectedPage = Pages.FirstOrDefault<SitePage>();

        }

        private void SelectNextPageAction(object param)
        {

            // Wraps to the start: with three pages and index 2 selected, index 3 is not below the
            // count, so the first page is chosen. With no selection, IndexOf gives -1 and index 0
            // is chosen.
            int index = Pages.IndexOf(SelectedPage) + 1;

            if (index >= Pages.Count<SitePage>())
            {
                SelectedPage = Pages.FirstOrDefault<SitePage>();
            }
            else
            {
                SelectedPage = Pages[index];
            }
        }

        private void SelectPreviousPageAction(object param)
        {
            // Wraps to the end: from index 0 the result is -1, so the last page is chosen; with no
            // selection it is -2, which also gives the last page.
            int index = Pages.IndexOf(SelectedPage) - 1;

            if (index <= -1)
            {
                SelectedPage = Pages.LastOrDefault<SitePage>();
            }
            else
            {
                SelectedPage = Pages[index];
            }
        }

        private void SetSecondPage()
        {
            // IndexOf gives -1 when the current page is null or not in Pages, and then SecondPage
            // is left as it was.
            int index = Pages.IndexOf(SelectedPage);

            if (index >= Pages.Count<SitePage>())
            {
                SecondPage = Pages.FirstOrDefault<SitePage>();
            }
            else if (index != -1)
            {
                SecondPage = Pages[index];
            }
        }

        private void SetThirdPage()
        {
            int index = Pages.IndexOf(SelectedPage);

            if (index >= Pages.Count<SitePage>())
            {
                ThirdPage = Pages.FirstOrDefault<SitePage>();
            }
            else if (index != -1)
            {
                ThirdPage = Pages[index];
            }
        }

        /// <summary>
        /// Raises SelectedPage and IsMoreInfoVisible together so the image and the more-info link
        /// refresh at the same time.
        /// </summary>
        public void UpdateImage()
        {

            OnChange(() => SelectedPage);

            OnChange(() => IsMoreInfoVisible);
        }

        private void MoreInfoClicked()
        {
            string AppName;
            // MoreInfo is handed to the system to open with its associated application; the
            // returned application name is not used.
            Core.Sys.App.LaunchAppForFile(SelectedPage.MoreInfo, out AppName);
        }
 
        #endregion

    }
}
