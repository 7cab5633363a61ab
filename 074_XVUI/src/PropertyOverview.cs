/*
 * Builds one interview page out of three child sections for owner, property and interview
 * information, and passes each page-level load, save, validate and focus call on to them. All
 * three sections are set up with the same data and writer objects. LoadData takes a snapshot of
 * the client's property and home postal codes after the sections load. SaveData later compares the
 * current codes with that snapshot and sets the writer's zip-change flags, so a LoadData must come
 * before a SaveData for that check to mean anything. A button on the owner section can, after a
 * yes/no prompt, import an associated estimate into all three sections.
 */
using System;
using System.Windows.Forms;
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.XVRes;
using Ixrerio.Busi;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.ProjDoc;
using Core.UI;


namespace XV.UI
{
    public class PropertyOverview : XVWriterChild
    {
        /// <summary>
        /// Shared data object; it is handed to every section and also records which pages were
        /// visited and which page is current.
        /// </summary>
        private readonly XVData _pXVData;
        private readonly XVWriter _pXVWrit;
        private readonly OwnerInformationSection _pOwnerInfoSection;
        private readonly InterviewInformationSection _pInterviewInfoSection;
        private readonly PropertyInfoSection _pPropertyInfoSection;
        /// <summary>
        /// Set to true by the constructor and cleared by the first LoadData call.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// Property postal code as it was at the last SaveZipCodes call. It starts empty and keeps
        /// its old value when the job is not commercial or agricultural, or when there is no
        /// "Property" address.
        /// </summary>
        private string _propertyZip;
        /// <summary>
        /// Home postal code snapshot, filled the same way from the "Home" address.
        /// </summary>
        private string _homeZip;

        /// <summary>
        /// Each section is initialized before it is added to Controls, and only the property
        /// section receives uiSectionID.
        /// </summary>
        public PropertyOverview(XVData xvData, XVWriter xvWrit, int pageID, int uiSectionID)
        {
            this._type = pageID;

            this._pXVData = xvData;
            this._pXVWrit = xvWrit;
            this._firstTime = true;

            // Required to enable double buffering
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            this._pOwnerInfoSection = new OwnerInformationSection();
            this._pOwnerInfoSection.Initialize(this._pXVData, this._pXVWrit);

            this._pPropertyInfoSection = new PropertyInfoSection();
            this._pPropertyInfoSection.Initialize(this._pXVData, this._pXVWrit, uiSectionID);

            this._pInterviewInfoSection = new InterviewInformationSection();
            this._pInterviewInfoSection.Initialize(this._pXVData, this._pXVWrit);

            // Add order does not decide tab order; SetTabOrders below sets it to owner, property,
            // then interview.
            this.Controls.Add(this._pOwnerInfoSection);
            this.Controls.Add(this._pPropertyInfoSection);
            this.Controls.Add(this._pInterviewInfoSection);

            this._propertyZip = "";
            this._homeZip = "";

            this.SetTabOrders();

            // Both handlers are removed again in Dispose, before the owner section is disposed.
            this._pOwnerInfoSection._btnUpdateFromEstimate.Click += new EventHandler(_btnUpdateFromEstimate_Click);
            this._pOwnerInfoSection.ForceSaveSpecial += new VoidDelegate(this.OnForceSaveSpecial);
        }

        #region tab order

        private void SetTabOrders()
        {
            this._pOwnerInfoSection.TabIndex = 0;
            this._pPropertyInfoSection.TabIndex = 1;
            this._pInterviewInfoSection.TabIndex = 2;
        }

        #endregion




        /// <summary>
        /// Order matters here: first mark this page as focused and visited, then load the sections,
        /// then take the postal snapshot, and last set CurrentPage.
        /// </summary>
        public override void LoadData()
        {
            if (this._firstTime)
            {
                this._firstTime = false;
            }

            this._pXVWrit.PutFocusPageID(this.WinID);
            this._pXVData.PutPageVisitedInInterview(this.WinID, true);

            this._pOwnerInfoSection.LoadData();
            this._pInterviewInfoSection.LoadData();
            this._pPropertyInfoSection.LoadData();

            // This snapshot is the baseline that CheckForZipCodeChange compares against during the
            // next SaveData.
            this.SaveZipCodes();

            // Since you have loaded this page, remember the ID for your next save.
            this._pXVData.CurrentPage = this.WinID;
        }
        public override void ClearData()
        {
        }

        /// <summary>
        /// Picks the section whose exact runtime type matches the writer's FocusSection, so a
        /// subclass of a section type will not match. A null or unmatched FocusSection falls back
        /// to the owner section's SetFocus, and a FocusSection that is not a Control makes the cast
        /// throw.
        /// </summary>
        public override void SetFocus()
        {
            if (this._pXVWrit.FocusSection == null)
            {
                this._pOwnerInfoSection.SetFocus();
                return;
            }

            Control FocusSection = (Control)this._pXVWrit.FocusSection;

            if (FocusSection.GetType() == this._pOwnerInfoSection.GetType())
            {
                this._pOwnerInfoSection.SetFocusControl();
                return;
            }
            else if (FocusSection.GetType() == this._pInterviewInfoSection.GetType())
            {
                this._pInterviewInfoSection.SetFocusControl();
                return;
            }

            else if (FocusSection.GetType() == this._pPropertyInfoSection.GetType())
            {
                this._pPropertyInfoSection.SetFocusControl();
                return;
            }


            this._pOwnerInfoSection.SetFocus();
        }


        /// <summary>
        /// Reloads only the owner and property sections; it does not mark the page visited or
        /// retake the postal snapshot.
        /// </summary>
        public void LoadDataSpecial()
        {
            this._pOwnerInfoSection.LoadData();
            this._pPropertyInfoSection.LoadData();
        }

        /// <summary>
        /// The zip check runs after all three sections have saved, so it reads the client addresses
        /// as they are after the save.
        /// </summary>
        public override void SaveData(bool clearPicklists)
        {
            this._pOwnerInfoSection.SaveData(clearPicklists);
            this._pInterviewInfoSection.SaveData(clearPicklists);
            this._pPropertyInfoSection.SaveData(clearPicklists);

            this.CheckForZipCodeChange();
        }

        /// <summary>
        /// Saves only the owner section, always clears picklists, and skips the zip check.
        /// </summary>
        public void SaveDataSpecial()
        {
            this._pOwnerInfoSection.SaveData(true);
        }

        /// <summary>
        /// Returns true whatever state the page is in.
        /// </summary>
        public bool HandleSpecialCases()
        {
            return true;
        }

        /// <summary>
        /// Loads the interview section's dates and then saves them right away.
        /// </summary>
        public void LoadAndSaveDates(bool clearPicklists)
        {
            this._pInterviewInfoSection.LoadDates();
            this._pInterviewInfoSection.SaveDates(clearPicklists);
        }


        /// <summary>
        /// Runs only for commercial or agricultural jobs and casts EstData to ProjectDoc, so any
        /// other document type throws. Each snapshot field changes only when its matching address
        /// exists.
        /// </summary>
        public void SaveZipCodes()
        {
            if (this._pXVWrit.IsCommercial || this._pXVWrit.IsAgricultural)
            {
                ClientDoc pClientDoc = ((ProjectDoc)this._pXVData.EstData).Client;
                Ixrerio.Data.Contact.AddressesDoc pAddrsDoc = pClientDoc.Addresses;
                Ixrerio.Data.Contact.AddressDoc pAddress;

                if (pAddrsDoc.Get("Property", out pAddress))
                {
                    this._propertyZip = pAddress.Postal;
                }
                if (pAddrsDoc.Get("Home", out pAddress))
                {
                    this._homeZip = pAddress.Postal;
                }
            }
        }


        /// <summary>
        /// Clears all three writer flags first, then sets them. If the property code differs from
        /// the snapshot, the property code is used. If the property code was cleared, the home code
        /// is used instead. If the property code is unchanged and blank, a changed home code is
        /// used. After this runs, _propertyZip is left trimmed, and it may also be unformatted.
        /// </summary>
        private void CheckForZipCodeChange()
        {
            if (this._pXVWrit.IsCommercial || this._pXVWrit.IsAgricultural)
            {
                ClientDoc pClientDoc = ((ProjectDoc)this._pXVData.EstData).Client;
                Ixrerio.Data.Contact.AddressesDoc pAddrsDoc = pClientDoc.Addresses;
                this._pXVWrit.SetZipCodeChanged(false);
                this._pXVWrit.SetUsePropertyZipCode(false);
                this._pXVWrit.SetUseHomeZipCode(false);

                Ixrerio.Data.Contact.AddressDoc pAddress;
                if (pAddrsDoc.Get("Property", out pAddress))
                {
                    Ixrerio.Data.Contact.AddressDoc Address;

                    string zip = pAddress.Postal;
                    zip = zip.Trim();
                    this._propertyZip = this._propertyZip.Trim();
                    // Example: the snapshot is "12345" and the user types "54321". The flags
                    // become changed and use-property, and the unformatted "54321" is not empty,
                    // so they stay that way.
                    if (zip != this._propertyZip)
                    {
                        // ZipCode change check #1
                        this._pXVWrit.SetZipCodeChanged(true);
                        this._pXVWrit.SetUsePropertyZipCode(true);
                        this._pXVWrit.SetUseHomeZipCode(false);

                        zip = Core.Data.ZipCodeFormatting.Unformatted(zip);
                        // The property code was blanked. Example: the snapshot is "12345", the
                        // field is now empty, and home is "67890". The flags end as changed and
                        // use-home. If home is also empty, all three flags stay false.
                        if (zip.Length == 0)
                        {
                            // ZipCode change check #2
                            this._pXVWrit.SetZipCodeChanged(false);
                            this._pXVWrit.SetUsePropertyZipCode(false);
                            this._pXVWrit.SetUseHomeZipCode(false);

                            if (pAddrsDoc.Get("Home", out Address))
                            {
                                string homeZip = Address.Postal;
                                homeZip = Core.Data.ZipCodeFormatting.Unformatted(homeZip);
                                if (homeZip.Length != 0)
                                {
                                    this._propertyZip = Core.Data.ZipCodeFormatting.Unformatted(this._propertyZip);
                                    if (this._propertyZip.Length != 0)
                                    {
                                        // ZipCode change check #3
                                        this._pXVWrit.SetZipCodeChanged(true);
                                        this._pXVWrit.SetUsePropertyZipCode(false);
                                        this._pXVWrit.SetUseHomeZipCode(true);
                                    }
                                    else
                                    {
                                        // Reached when the old and new property codes both
                                        // unformat to empty but differ as text. The decision then
                                        // rests on whether the home code moved from its snapshot.
                                        if (pAddrsDoc.Get("Home", out Address))
                                        {
                                            string homeZip2 = Address.Postal;

                                            if (homeZip2 != this._homeZip.Trim())
                                            {
                                                // ZipCode change check #4
                                                this._pXVWrit.SetZipCodeChanged(true);
                                                this._pXVWrit.SetUsePropertyZipCode(false);
                                                this._pXVWrit.SetUseHomeZipCode(true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // ZipCode change check #5
                        zip = Core.Data.ZipCodeFormatting.Unformatted(zip);
                        if (zip.Length == 0)
                        {
                            if (pAddrsDoc.Get("Home", out Address))
                            {
                                string homeZip = Address.Postal;
                                homeZip = homeZip.Trim();

                                // Example: property stays blank and home goes from "11111" to
                                // "22222", so the result is changed and use-home. If home went
                                // from "11111" to "", the inner check below turns all three flags
                                // off again.
                                if (homeZip != this._homeZip.Trim())
                                {
                                    // ZipCode change check #6
                                    this._pXVWrit.SetZipCodeChanged(true);
                                    this._pXVWrit.SetUsePropertyZipCode(false);
                                    this._pXVWrit.SetUseHomeZipCode(true);

                                    homeZip = Core.Data.ZipCodeFormatting.Unformatted(homeZip);
                                    if (homeZip.Length == 0)
                                    {
                                        // ZipCode change check #7
                                        this._pXVWrit.SetZipCodeChanged(false);
                                        this._pXVWrit.SetUsePropertyZipCode(false);
                                        this._pXVWrit.SetUseHomeZipCode(false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Validates the owner, property and interview sections in that order for this page's
        /// WinID. Returns null when every section passes; otherwise the first non-null result
        /// collects the later ones.
        /// </summary>
        public override PageErrorInfo ValidatePage()
        {
            PageErrorInfo info = null;

            PageErrorInfo epOwnerInfo = this._pOwnerInfoSection.ValidatePage(this.WinID);
            info = PropertyOverview.AddPageErrorInfo(info, epOwnerInfo);

            PageErrorInfo epPropertyInfo = this._pPropertyInfoSection.ValidatePage(this.WinID);
            info = PropertyOverview.AddPageErrorInfo(info, epPropertyInfo);

            PageErrorInfo epInterviewInfo = this._pInterviewInfoSection.ValidatePage(this.WinID);
            info = PropertyOverview.AddPageErrorInfo(info, epInterviewInfo);

            return info;
        }

        /// <summary>
        /// Example: the results are null, A and B. The first call returns null, the second returns
        /// A, and the third calls A.AddToList(B) and returns A.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if (section != null)
            {
                if (info == null)
                {
                    info = section;
                }
                else
                {
                    info.AddToList(section);
                }
            }
            return info;
        }


        /// <summary>
        /// Does nothing if the user answers No or the writer reports no associated estimate.
        /// Otherwise it imports into all three sections, and nothing is saved here.
        /// </summary>
        private void _btnUpdateFromEstimate_Click(object sender, EventArgs e)
        {
            string msg = XVRS.UPDATE_CLIENT_INFO_IN_XC_PROMPT;
            if (MessageBoxOld.YesNoQuestion(this._pXVWrit, msg) == DialogResult.Yes)
            {
                EstimateDoc estimateDoc;
                if (this._pXVWrit.GetAssociatedEstimate(out estimateDoc))
                {
                    this._pOwnerInfoSection.ImportInfoFromEstimate(estimateDoc);
                    this._pPropertyInfoSection.ImportInfoFromEstimate(estimateDoc);
                    this._pInterviewInfoSection.ImportInfoFromEstimate(estimateDoc);
                }
            }
        }


        /// <summary>
        /// Raised by the owner section and runs a full SaveData without clearing picklists, so the
        /// zip check runs as well.
        /// </summary>
        private void OnForceSaveSpecial()
        {
            this.SaveData(false);
        }
        #region Dispose

        /// <summary>
        /// Handlers are removed before the owner section is disposed. Removing a new delegate to
        /// the same method works because delegates that share a target and method compare equal.
        /// The IsDisposed and Disposing checks keep a section from being disposed twice.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Dispose managed resources
                if( this._pOwnerInfoSection != null )
                {
                    this._pOwnerInfoSection._btnUpdateFromEstimate.Click -= new System.EventHandler(this._btnUpdateFromEstimate_Click);
                    this._pOwnerInfoSection.ForceSaveSpecial -= new VoidDelegate(this.OnForceSaveSpecial);

                    if (this._pOwnerInfoSection.IsDisposed == false && this._pOwnerInfoSection.Disposing == false)
                        this._pOwnerInfoSection.Dispose();
                }

                if (this._pInterviewInfoSection != null)
                    if (this._pInterviewInfoSection.IsDisposed == false && this._pInterviewInfoSection.Disposing == false)
                        this._pInterviewInfoSection.Dispose();

                if (this._pPropertyInfoSection != null)
                    if (this._pPropertyInfoSection.IsDisposed == false && this._pPropertyInfoSection.Disposing == false)
                        this._pPropertyInfoSection.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }	
}
