using System;
using Core.Data;

using Core.Data.SollaTro;

using Core.Sys;

using Ixrerio.Data.Res;

using Contact = Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
// The project's sales taxes are the shared ones (the price list's SalesTaxesDoc derives from them).
using SalesTaxesDoc = Ixrerio.Data.ProjPLShared.SalesTaxesDoc;
using Core.Data.Estimation;
using Ixrerio.Data.PLDoc;


namespace Ixrerio.Data.ProjDoc
{
    public partial class ProjectDoc : XactDoc
    {
        public Core.Data.SollaTro.ProjectDoc CollabProject
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
            get
            {
                // The collaboration document is created on first read. Because of that, the setter
                // copies into the existing object through Assign instead of replacing the
                // reference.
                if (_collabProject == null)
                    _collabProject = new Core.Data.SollaTro.ProjectDoc(this);
                return _collabProject;
            }
            set { CollabProject.Assign(value); }
        }

        /// <summary>
        /// Remove any log of cloud project metadata. Used for example in disassociate job.
        /// </summary>
        public void ResetCollabProject()
        {
            // The child is detached from the document tree before the field is cleared. A later
            // read of CollabProject then builds a fresh, empty instance.
            RemoveChild(CollabProject);
            _collabProject = null;
        }

        /// <summary>
        /// True if this proj doc has cloud data. Even if just metadata.
        /// </summary>
        public bool HasCollabProject
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return _collabProject != null || ReadXMLElement(Core.Data.SollaTro.ProjectDoc.TAG_NAME) != null; }
        }

        public void Assign([NotNull]ProjectDoc peer)
        {
            base.Assign(peer);
            // The cached ID counters and the price adjustment cache describe the old contents, so
            // they are cleared after copying the peer. The next ID request then rescans the
            // collections.
            this._lastCmpID = 0;
            this._lastSptID = 0;
            this._priceAdjustmentsDataCache = null;
        }

        /// <summary>
        /// Clear all child document references out to null.
        /// </summary>
        protected override void DestroySubElements()
        {
            _info = null; _adm = null; _prm = null; _contacts = null; _phasesLev = null;
            _rootGroup = null; _jewelryQuote = null; _embPL = null; _projImages = null; _vendorRequests = null;
            _sessionStats = null; _auditEntries = null; _attachments = null; _attachedDocs = null;
            _rootPersonalGroup = null; _XNetInfo = null; _rootPersonalGroup = null; _qbAccounts = null;
            _paymentTracker = null; _estChanges = null; _lmPayment = null; _inspectionAudit = null;
            _setting = null; _projWorkOrders = null; _claimInfo = null; _xactInfo = null;
            _checklist = null; _projReportCols = null; _vendorInvoicesDoc = null; _priceAdjustments = null;
            _bscBestPractices = null; _roofsDoc = null; _previousLossesISO = null; _previousLossesIxrerio = null;
            _MSMImport = null; _qrData = null; _estFilter = null; _regionSettingsDoc = null; _roofs = null; _tagRpt = null;
            _sfPODoc = null; _48HrInsp = null; _xiDownloads = null;
            _sketchUnderlayImages = null; _appraisalFormDoc = null; _testingSnapShots = null; _customItems = null;
            _collabProject = null; _projectSnapshots = null; _gtAdjustment = null; _videos = null;

            // This runs after all the child references are cleared, so the custom data is rebound
            // to this document.
            this.CustomData = this;
        }

        #region Get Elements ( With Less Confusion and Paramater Setting )
        public bool Get(string div, string code, out ComponentDoc doc)
        {
            return Components.GetFirstFromDivAndCode(div, code, out doc);
        }
        /// <summary>
        /// Remove the desired Component.
        /// </summary>		
        /// <returns>True if removed, false if not.</returns>
        public bool RemoveComponent(int id)
        {
            return Components.Remove(id);
        }
        public bool Get(string div, string code, out SuppEventDoc doc)
        {
            return SupportingEvents.Get(div, code, out doc);
        }
        /// <summary>
        /// Remove the desired SuppEvent.
        /// </summary>		
        /// <returns>True if removed, false if not.</returns>
        public bool RemoveSupportingEvent(int id)
        {
            return SupportingEvents.Remove(id);
        }

        /// <summary>
        /// Count the number of Elements With an ID param
        /// </summary>
        /// <returns></returns>
        public int CountElementsWithID()
        {
            return base.CountElementsWithID();
        }


        /// <summary>
        /// Applies the default sketch, line item prefix and print option settings.
        /// </summary>
        public void SetDefaultPrintSettings()
        {
            SketchOptSettings sktOpts = Setting.SktOpts;
            sktOpts.PrintProposedLevImgs = true;
            sktOpts.PrintExistLevImgs = true;
            LINPrefixSetting d = Setting.LinPrefixOpts;
            // An empty replacement prefix is set, and each of the other actions gets its resource
            // string.
            d.PrefixReplace = "";
            d.PrefixRemove = RS.PRINT_UI_REMOVE;
            d.PrefixRAndR = RS.PRINT_UI_RR;
            d.PrefixDAndR = RS.PRINT_UI_DETACH_RESET;
            d.PrefixMaterialOnly = RS.PRINT_UI_MAT_ONLY;
            d.PrefixInstallOnly = RS.PRINT_UI_INSTALL_ONLY;
            d.PrefixRepair = RS.PRINT_UI_REPAIR;

            //default claim reports must be mirrored into default project print options
            if (Info.CompanyType == (int)CompanyType.CLAIM)
            {
                var opts = Setting.PrintOpts;
                opts.ReportName = "CLAIM_REP_FINAL_DRAFT_2T";
                opts.Add(new PrintOptionSelection { Desc = "Trade Summary" });
                opts.Add(new PrintOptionSelection { Desc = "Recap By Room" });
                opts.Add(new PrintOptionSelection { Desc = "Recap By Category" });
                opts.Add(new PrintOptionSelection { Desc = "Images" });
                opts.Add(new PrintOptionSelection { Desc = "Breakdown of Taxes, O&P" });
            }

            else if (Info.ProfileCode == "6F")
            {
                PrintOptionSettings opts = Setting.PrintOpts;

                opts.Add(new PrintOptionSelection { Desc = "Recap By Category" });
            }
        }


        #endregion
        #region Get Line Items, Components, etc ( With Less Confusion and Paramater Setting )
        /// <summary>
        /// Each lookup builds the element ID from the type's prefix followed by the number, for
        /// example the prefix then 12. The out value is always a new instance, even when
        /// GetDocFromID returns false, so callers must check the result.
        /// </summary>
        public bool Get(Int32 id, [NotNull]out GroupingDoc doc)
        {
            string s = GroupingDoc.IDPrefix;
            s += id;
            doc = new GroupingDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out PersonalGroupingDoc doc)
        {
            string s = PersonalGroupingDoc.IDPrefix;
            s += id;
            doc = new PersonalGroupingDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out ItemDoc doc)
        {
            string s = ItemDoc.IDPrefix;
            s += id;
            doc = new ItemDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out SessionDoc doc)
        {
            string s = SessionDoc.IDPrefix;
            s += id;
            doc = new SessionDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out SumItemDoc doc)
        {
            string s = SumItemDoc.IDPrefix;
            s += id;
            doc = new SumItemDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out ComponentDoc doc)
        {
            string s = ComponentDoc.IDPrefix;
            s += id;
            doc = new ComponentDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out SuppEventDoc doc)
        {
            string s = SuppEventDoc.IDPrefix;
            s += id;
            doc = new SuppEventDoc();
            return GetDocFromID(s, doc);
        }

        public bool Get(Int32 id, [NotNull]out CoverageDoc doc)
        {
            // The prefix is read from a new instance here rather than from a static member, so the
            // document is created before the ID string is built.
            doc = new CoverageDoc();
            String s = doc.IDPrefix;
            s += id;
            return GetDocFromID(s, doc);
        }

        public bool Get(Int32 id, [NotNull]out CombinedCoverageDoc doc)
        {
            doc = new CombinedCoverageDoc();
            String s = doc.IDPrefix + id;
            return GetDocFromID(s, doc);
        }

        public bool Get(Int32 id, [NotNull]out PTGroupReceiptDoc doc)
        {
            string s = PTGroupReceiptDoc.IDPrefix;
            s += id;
            doc = new PTGroupReceiptDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out PTItemActDoc doc)
        {
            string s = PTItemActDoc.IDPrefix;
            s += id;
            doc = new PTItemActDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out PTItemDoc doc)
        {
            string s = PTItemDoc.IDPrefix;
            s += id;
            doc = new PTItemDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out PTHeaderDoc doc)
        {
            string s = PTHeaderDoc.IDPrefix;
            s += id;
            doc = new PTHeaderDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out ProjectSnapshotDoc doc)
        {
            string s = ProjectSnapshotDoc.IDPrefix;
            s += id;
            doc = new ProjectSnapshotDoc();
            return GetDocFromID(s, doc);
        }
        public bool Get(Int32 id, [NotNull]out MinimumDoc doc)
        {
            doc = new MinimumDoc();
            return GetDocFromID("MIN" + id, doc);
        }
        public bool Get(Int32 id, [NotNull]out PLFeeDoc doc)
        {
            doc = new PLFeeDoc();
            return GetDocFromID("PLF" + id, doc);
        }
        public bool Get(Int32 id, [NotNull]out PermitFeeDoc doc)
        {
            doc = new PermitFeeDoc();
            return GetDocFromID("PMF" + id, doc);
        }
        #endregion


        public SumItemsDoc SumItems
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return EmbeddedPL.SumItems; }
        }

        [NotNull]
        public SalesTaxesDoc SalesTaxes
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return this.Prm.SalesTaxes; }
        }


        public static string GetDisplayRiskCatAndItem(string riskName)
        {
            switch (riskName)
            {
                case "RISK_CAT_AGGRESSIVE_DOG": return RS.RISK_CAT_AGGRESSIVE_DOG;
                case "RISK_CAT_AKITA": return RS.RISK_CAT_AKITA;
                case "RISK_CAT_AREAS_OF_DISREPAIR": return RS.RISK_CAT_AREAS_OF_DISREPAIR;
                case "RISK_CAT_BROKEN_STEPS_SIDEWALKS": return RS.RISK_CAT_BROKEN_STEPS_SIDEWALKS;
                case "RISK_CAT_BUSINESS_ON_PREMISES": return RS.RISK_CAT_BUSINESS_ON_PREMISES;
                case "RISK_CAT_CHOW": return RS.RISK_CAT_CHOW;
                case "RISK_CAT_CONDITION_OF_OUTBUILDINGS": return RS.RISK_CAT_CONDITION_OF_OUTBUILDINGS;
                case "RISK_CAT_DEBRIS_ON_PREMISES": return RS.RISK_CAT_DEBRIS_ON_PREMISES;
                case "RISK_CAT_DETERIORATED_CONDITION": return RS.RISK_CAT_DETERIORATED_CONDITION;
                case "RISK_CAT_DETERIORATED_SHINGLES": return RS.RISK_CAT_DETERIORATED_SHINGLES;
                case "RISK_CAT_DETERIORATED_SIDING": return RS.RISK_CAT_DETERIORATED_SIDING;
                case "RISK_CAT_DOG_BITE": return RS.RISK_CAT_DOG_BITE;
                case "RISK_CAT_FARM_OUTBUILDING": return RS.RISK_CAT_FARM_OUTBUILDING;
                case "RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL": return RS.RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL;
                case "RISK_CAT_IMPROPER_SHINGLE_INSTALLATION": return RS.RISK_CAT_IMPROPER_SHINGLE_INSTALLATION;
                case "RISK_CAT_IMPROPER_STOVE_INSTALLATION": return RS.RISK_CAT_IMPROPER_STOVE_INSTALLATION;
                case "RISK_CAT_IMPROPER_WIRING_INSTALLATION": return RS.RISK_CAT_IMPROPER_WIRING_INSTALLATION;
                case "RISK_CAT_IN_GARAGE_OUTBUILDING": return RS.RISK_CAT_IN_GARAGE_OUTBUILDING;
                case "RISK_CAT_INELIGIBLE_ANIMALS": return RS.RISK_CAT_INELIGIBLE_ANIMALS;
                case "RISK_CAT_INSURED_NOT_ON_PREMISES": return RS.RISK_CAT_INSURED_NOT_ON_PREMISES;
                case "RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY": return RS.RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY;
                case "RISK_CAT_KNOB_AND_TUBE": return RS.RISK_CAT_KNOB_AND_TUBE;
                case "RISK_CAT_LESS_THAN_100_AMP": return RS.RISK_CAT_LESS_THAN_100_AMP;
                case "RISK_CAT_LIABILITY_EXPOSURE": return RS.RISK_CAT_LIABILITY_EXPOSURE;
                case "RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY": return RS.RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY;
                case "RISK_CAT_MISSING_SHINGLES": return RS.RISK_CAT_MISSING_SHINGLES;
                case "RISK_CAT_MIXTURE_OF_LISTED_BREEDS": return RS.RISK_CAT_MIXTURE_OF_LISTED_BREEDS;
                case "RISK_CAT_NO_HANDRAILS": return RS.RISK_CAT_NO_HANDRAILS;
                case "RISK_CAT_OVERINSURED": return RS.RISK_CAT_OVERINSURED;
                case "RISK_CAT_PEELING_PAINT": return RS.RISK_CAT_PEELING_PAINT;
                case "RISK_CAT_PIT_BULL": return RS.RISK_CAT_PIT_BULL;
                case "RISK_CAT_POLICY_TYPE_COVERAGE": return RS.RISK_CAT_POLICY_TYPE_COVERAGE;
                case "RISK_CAT_POOL_NO_FENCE": return RS.RISK_CAT_POOL_NO_FENCE;
                case "RISK_CAT_PRIMARY_HEAT_SOURCE": return RS.RISK_CAT_PRIMARY_HEAT_SOURCE;
                case "RISK_CAT_PROPERTY_MAINTENANCE": return RS.RISK_CAT_PROPERTY_MAINTENANCE;
                case "RISK_CAT_REPTILE": return RS.RISK_CAT_REPTILE;
                case "RISK_CAT_ROOFING": return RS.RISK_CAT_ROOFING;
                case "RISK_CAT_ROT_MOLD": return RS.RISK_CAT_ROT_MOLD;
                case "RISK_CAT_ROTTWEILER": return RS.RISK_CAT_ROTTWEILER;
                case "RISK_CAT_SOFFIT_CONDITION": return RS.RISK_CAT_SOFFIT_CONDITION;
                case "RISK_CAT_STRUCTURAL": return RS.RISK_CAT_STRUCTURAL;
                case "RISK_CAT_TOTAL_STRUCTURAL_LOSS": return RS.RISK_CAT_TOTAL_STRUCTURAL_LOSS;
                case "RISK_CAT_TRAINED_GUARD_DOG": return RS.RISK_CAT_TRAINED_GUARD_DOG;
                case "RISK_CAT_UNDERINSURED": return RS.RISK_CAT_UNDERINSURED;
                case "RISK_CAT_UNLISTED_SITUATION": return RS.RISK_CAT_UNLISTED_SITUATION;
                case "RISK_CAT_VACANT": return RS.RISK_CAT_VACANT;
                case "RISK_CAT_WIRING": return RS.RISK_CAT_WIRING;
                case "RISK_CAT_WOLF": return RS.RISK_CAT_WOLF;
                case "RISK_CAT_WOOD_BURNER_STOVE": return RS.RISK_CAT_WOOD_BURNER_STOVE;
                // Names that are not listed are returned unchanged, so callers get back the raw
                // key instead of a display string.
                default: return riskName;
            }
        }

        public void RemoveEmptyContactMethods()
        {
            // The client and each contact and company on the project have their empty contact
            // methods removed one by one. Contacts that are not listed here are left as they are.
            Contact.ContactDoc contact = this.Client;
            contact.RemoveEmptyContactMethods();

            ContactsDoc contacts = Contacts;
            contact = contacts.ClaimRep;
            contact.RemoveEmptyContactMethods();

            contact = contacts.Estimator;
            contact.RemoveEmptyContactMethods();

            contact = contacts.PropertyContact;
            contact.RemoveEmptyContactMethods();

            contact = contacts.SalesRep;
            contact.RemoveEmptyContactMethods();

            Contact.CompanyDoc comp = contacts.Contractor;
            comp.RemoveEmptyContactMethods();

            comp = contacts.Reference;
            comp.RemoveEmptyContactMethods();
        }

        /// <summary>
        /// Returns the next avail ID, unless that ID exists in the RootGroup and/or all child nodes 
        /// of the RootGroup Tree
        /// </summary>
        public Int32 NextAvailGrpID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetNextAvailGrpID(true); }
        }
        /// <summary>
        /// Returns the next avail ID, unless that ID exists in the RootGroup and/or all child nodes 
        /// of the RootGroup Tree
        /// </summary>
        public Int32 GetNextAvailGrpID(bool saveToDoc)
        {
            // A positive LastGrpID is probed up to ten steps ahead. If every candidate is taken,
            // or the counter is not positive, RootGroup.NextAvailID decides the ID.
            Int32 retval = Info.LastGrpID;
            if (retval > 0)
                for (int i = 0; i < 10; ++i)
                {
                    ++retval;
                    if (saveToDoc)
                        Info.LastGrpID = retval;
                    GroupingDoc doc;
                    if (Get(retval, out doc) == false)
                        return retval;
                }
            retval = RootGroup.NextAvailID;
            if (saveToDoc)
                Info.LastGrpID = retval;
            return retval;
        }

        /// <summary>
        /// Returns the next avail ID, unless that ID exists in SumItems collection
        /// </summary>
        public Int32 NextAvailSumID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return NextAvailSum(false); }
        }

        /// <summary>
        /// Returns the next avail ID, unless that ID exists in SumItems collection
        /// </summary>
        public Int32 NextAvailSum(bool noChange)
        {
            // The flag is inverted compared with the group and line ID methods: noChange true
            // leaves Info.LastSumID untouched. NextAvailSumID passes false, so reading it advances
            // the stored counter.
            Int32 retval = Info.LastSumID;
            if (retval > 0)
                for (int i = 0; i < 10; ++i)
                {
                    ++retval;
                    if (!noChange)
                        Info.LastSumID = retval;
                    SumItemDoc doc;
                    if (Get(retval, out doc) == false)
                        return retval;
                }
            retval = SumItems.NextAvailID;
            if (!noChange)
                Info.LastSumID = retval;
            return retval;
        }

        /// <summary>
        /// Returns the next avail ID, unless that ID exists in the RootGroup and/or all child nodes 
        /// of the RootGroup Tree
        /// </summary>
        public Int32 NextAvailLinID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // The counter is tried first and is only trusted while positive. At zero or below,
                // the ten-step probe is skipped and the ID comes straight from a scan of the group
                // tree.
                Int32 retval = Info.LastLinID;
                if (retval > 0)
                    for (int i = 0; i < 10; ++i)
                    {
                        ++retval;
                        Info.LastLinID = retval;
                        ItemDoc doc;
                        if (Get(retval, out doc) == false)
                            return retval;
                    }
                // The fallback result is written back as the new counter, so later calls go on
                // from the value the tree scan found.
                retval = RootGroup.NextAvailItemID;
                Info.LastLinID = retval;
                return retval;
            }
        }

        /// <summary>
        /// Returns the next avail ID, unless that ID exists in the RootGroup and/or all child nodes 
        /// of the RootGroup Tree, or optionally does not inc the counter in the info
        /// </summary>
        public Int32 GetNextAvailLinID(bool saveToDoc)
        {
            // With saveToDoc false, Info.LastLinID is never written, so repeated calls can hand
            // out the same ID until something else advances the counter.
            Int32 retval = Info.LastLinID;
            if (retval > 0)
                for (int i = 0; i < 10; ++i)
                {
                    ++retval;
                    if (saveToDoc)
                        Info.LastLinID = retval;
                    ItemDoc doc;
                    if (Get(retval, out doc) == false)
                        return retval;
                }
            retval = RootGroup.NextAvailItemID;
            if (saveToDoc)
                Info.LastLinID = retval;
            return retval;
        }

        int _lastCmpID = 0;
        /// <summary>
        /// Returns the next avail ID, unless that ID exists in the RootGroup and/or all child nodes 
        /// of the RootGroup Tree
        /// </summary>
        public Int32 NextAvailCmpID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // The component counter lives only on this object and is not stored in Info. It
                // starts at zero and is reset to zero by Assign, so the first call after either
                // one always scans Components.NextAvailID.
                if (_lastCmpID > 0)
                    for (int i = 0; i < 10; ++i)
                    {
                        // The field itself is incremented, so IDs found in use stay skipped for
                        // later calls on the same instance.
                        ++_lastCmpID;
                        ComponentDoc doc;
                        if (Get(_lastCmpID, out doc) == false)
                            return _lastCmpID;
                    }
                _lastCmpID = Components.NextAvailID;
                return _lastCmpID;
            }
        }
        int _lastSptID = 0;
        /// <summary>
        /// Returns the next avail ID.
        /// </summary>
        public Int32 NextAvailSptID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // As with components, the counter is held on the instance only. Zero forces a scan
                // of SupportingEvents.NextAvailID.
                if (_lastSptID > 0)
                    for (int i = 0; i < 10; ++i)
                    {
                        ++_lastSptID;
                        SuppEventDoc doc;
                        if (Get(_lastSptID, out doc) == false)
                            return _lastSptID;
                    }
                _lastSptID = SupportingEvents.NextAvailID;
                return _lastSptID;
            }
        }


        /// <summary>
        /// Returns the next avail ItemID, unless that ID exists in the SumItems collection
        /// </summary>
        public Int32 NextAvailLanneraID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // The IDs are scanned afresh on every call and no counter is kept. The result is
                // one more than the largest LanneraID among SumItems, for example 5 when the largest
                // is 4, and 1 when SumItems is empty or every LanneraID is zero or below.
                Int32 retval = 0;
                SumItemDoc sumdoc;
                SumItemsDoc docs = SumItems;
                if (docs.GetFirst(out sumdoc))
                {
                    do
                    {
                        int id = sumdoc.LanneraID;
                        if (id > retval)
                            retval = id;
                    }
                    while (docs.GetNext(ref sumdoc));
                }
                return retval + 1;
            }
        }


        /// <summary>
        /// Remove all the line items.
        /// </summary>
        public void RemoveAllLineItems()
        {
            // The embedded price list line items are cleared first, then the line items throughout
            // the group tree.
            EmbeddedPLDoc epldoc = this.EmbeddedPL;
            epldoc.RemoveAllLineItems();

            GroupingDoc retval = RootGroup;
            retval.RemoveAllLineItems(true);
        }

        /// <summary>
        /// Check for any images in any item.
        /// </summary>		
        /// <returns></returns>
        public bool ItemImagesExist()
        {
            return RootGroup.ItemImagesExist;
        }
        /// <summary>
        /// Log an action in the project audit trail
        /// </summary>		
        /// <param name="type"></param>
        /// <param name="notes"></param>
        /// <param name="userID"></param>
        /// <param name="userName"></param>
        /// <param name="totalEst"></param>
        public void ProjectAuditTrail(AuditType type, string notes, string userID, string userName, double totalEst,
                                      string extra1, string extra2, string extra3)
        {
            AuditEntriesDoc entries = AuditEntries;
            AuditEntryDoc entry = new AuditEntryDoc();

            // The timestamp is taken when the entry is created and saved in twelve-hour date and
            // time format.
            XWDateTime time = new XWDateTime(true, SaveFormat.English);
            entry.Time = time;
            entry.UserID = userID;
            entry.UserName = userName;
            entry.AfterAmt = totalEst;
            entry.Type = type;
            entry.Note = notes;
            entry.Extra1 = extra1;
            entry.Extra2 = extra2;
            entry.Extra3 = extra3;
            // SessionNum is the index of the last session in SessionStats. With an empty
            // SessionStats it is -1.
            entry.SessionNum = this.SessionStats.Count - 1;
            entries.Add(entry);
        }

        public void ProjectAuditTrailOffset(AuditType type, string notes, String userID, string userName,
                                            double offset, [NotNull] String extra1 = "", [NotNull] String extra2 = "",
                                            [NotNull] String extra3 = "")
        {
            AuditEntriesDoc entries = AuditEntries;
            AuditEntryDoc entry = new AuditEntryDoc();
            XWDateTime time = new XWDateTime(true, SaveFormat.English);
            entry.Time = time;
            entry.UserID = userID;
            entry.UserName = userName;
            entry.Type = type;
            entry.Note = notes;
            entry.Extra1 = extra1;
            entry.Extra2 = extra2;
            entry.Extra3 = extra3;
            entry.SessionNum = SessionStats.Count - 1;
            entries.Add(entry);
            // The entry is added to the collection before AfterAmt is computed, so BeforeAmt is
            // read only once the entry is in place. AfterAmt is BeforeAmt plus the offset; for
            // example, a BeforeAmt of 1200 and an offset of -150 give 1050.
            entry.AfterAmt = entry.BeforeAmt + offset;
        }


        public void ProjectAuditTrailFromTo(AuditType type, string from, string to, string userID, string userName,
                                            double totalEst, string notes, [NotNull] String extra1 = "",
                                            [NotNull] String extra2 = "", [NotNull] String extra3 = "")
        {
            AuditEntriesDoc entries = AuditEntries;
            AuditEntryDoc entry = new AuditEntryDoc();
            XWDateTime time = new XWDateTime(true, SaveFormat.English);
            entry.Time = time;
            entry.UserID = userID;
            entry.UserName = userName;
            entry.AfterAmt = totalEst;
            entry.Type = type;
            entry.From = from;
            entry.To = to;
            entry.Note = notes;
            entry.Extra1 = extra1;
            entry.Extra2 = extra2;
            entry.Extra3 = extra3;
            entry.SessionNum = SessionStats.Count - 1;
            entries.Add(entry);
        }

        /// <summary>
        /// Returns the first ItemDoc in any group with that sumID, 
        /// or 0 to return the first in the estimate
        /// </summary>
        public bool GetFirstItemForSum(Int32 sumID, out ItemDoc item)
        {
            return GetFirstItemForSum(sumID, out item, false);
        }

        /// <summary>
        /// Returns the first ItemDoc in any group with that sumID, 
        /// or 0 to return the first in the estimate
        /// </summary>
        public bool GetFirstItemForSum(Int32 sumID, out ItemDoc item, bool onlySalvageItems)
        {
            GroupingDoc grp = RootGroup;
            return GetFirstItemForSum(sumID, grp, out item, onlySalvageItems);
        }

        private static bool GetFirstItemForSum(Int32 sumID, [NotNull]GroupingDoc grp, out ItemDoc item, bool onlySalvageItems)
        {
            //check items and return first, or 
            ItemsDoc items = grp.Items;
            ItemSummaryRefDoc bdref;
            // The walk is depth first: the group's own items come before any child group. A sumID
            // of 0 matches any item that has a summary reference. Items without a summary
            // reference never match.
            if (items.GetFirst(out item))
                do
                {
                    if (item.GetSummaryRef(out bdref))
                        if (sumID == 0 || bdref.SumRef == sumID)
                        {
                            if (!onlySalvageItems)
                                return true;
                            else
                            {
                                var salvage = bdref.SalvageType;
                                // When only salvage items are wanted, only the MOVED, SEPARATE and
                                // SEPARATE_MOVED types count.
                                if (salvage == SalvageType.MOVED || salvage == SalvageType.SEPARATE || salvage == SalvageType.SEPARATE_MOVED)
                                    return true;
                            }
                        }
                }
                while (items.GetNext(ref item));
            //check childs
            GroupingDoc subgrp;
            if (grp.GetFirst(out subgrp))
                do
                {
                    if (GetFirstItemForSum(sumID, subgrp, out item, onlySalvageItems))
                        return true;
                }
                while (grp.GetNext(ref subgrp));
            return false;
        }

        /// <summary>
        /// Returns the next ItemDoc in any group with that sumID, or false if none exist.
        /// </summary>
        public bool GetNextItemForSum(Int32 sumID, [NotNull]ItemDoc prevItem, out ItemDoc nextItem)
        {
            return GetNextItemForSum(sumID, prevItem, out nextItem, false);
        }

        /// <summary>
        /// Returns the next ItemDoc in any group with that sumID
        /// or the first of any sibling group or child group with that sumID
        /// or false if none exist.
        /// </summary>
        public bool GetNextItemForSum(Int32 sumID, [NotNull]ItemDoc prevItem, out ItemDoc nextItem, bool onlySalvageItems)
        {
            nextItem = null;
            //get prev item group
            GroupingDoc grp;
            // An item that is not attached to a group ends the search, and nextItem is left null.
            if (prevItem.GetGroup(out grp) == false)
                return false;

            //check the next item in the group
            ItemsDoc items = grp.Items;
            ItemSummaryRefDoc bdref;
            if (items.GetNext(prevItem, out nextItem))
                do
                {
                    if (nextItem.GetSummaryRef(out bdref))
                        if (sumID == 0 || bdref.SumRef == sumID)
                        {
                            if (!onlySalvageItems)
                                return true;
                            else
                            {
                                var salvage = bdref.SalvageType;
                                if (salvage == SalvageType.MOVED || salvage == SalvageType.SEPARATE || salvage == SalvageType.SEPARATE_MOVED)
                                    return true;
                            }
                        }
                }
                while (items.GetNext(ref nextItem));

            //if not, then we check the child groups
            GroupingDoc subgrp;
            // Once the remaining items in the group are used up, the search moves into the child
            // groups, then into later siblings at each level, climbing through the parents until
            // the root has no parent.
            if (grp.GetFirst(out subgrp))
                do
                {
                    if (GetFirstItemForSum(sumID, subgrp, out nextItem, onlySalvageItems))
                        return true;
                }
                while (grp.GetNext(ref subgrp));

            //if not that check the siblings until we have no more grps.
            //while looking for items in the children
            do
            {
                GroupingDoc sibling;
                if (grp.GetNextSibling(out sibling))
                    do
                    {
                        if (GetFirstItemForSum(sumID, sibling, out nextItem, onlySalvageItems))
                            return true;
                    }
                    while (sibling.GetNextSibling(out sibling));
            }
            while (grp.GetGroupParent(out grp));
            return false;
        }


        /// <summary>
        /// Returns the first item note for a sumref of 0 for all item notes in an estimate
        /// </summary>
        public bool GetFirstItemNoteForSum(Int32 sumID, out ItemNoteDoc note)
        {
            ItemDoc item;
            if (GetFirstItemForSum(sumID, out item))
            {
                // The scan starts from the siblings after the first matching item, so a note on
                // that first item itself is not returned by this path.
                return GetNextItemNote(sumID, item, out note);
            }
            note = null;
            return false;
        }

        /// <summary>
        /// Returns the next item note for a sumref
        /// </summary>
        public bool GetNextItemNoteForSum(Int32 sumID, [NotNull]ItemNoteDoc prevNote, out ItemNoteDoc nextNote)
        {
            ItemDoc item;
            if (prevNote.GetItem(out item))
                return GetNextItemNote(sumID, item, out nextNote);
            nextNote = null;
            return false;
        }

        /// <summary>
        /// Returns the next item note for a sumref
        /// </summary>
        bool GetNextItemNote(Int32 sumID, [NotNull]ItemDoc prevItem, out ItemNoteDoc nextNote)
        {
            // Working copies are taken so that moving through siblings does not move the caller's
            // prevItem reference.
            ItemDoc thisitem = new ItemDoc();
            thisitem.CloneReferenceFrom(prevItem);
            ItemDoc nextitem = new ItemDoc();

            //get the first note of the nextitem
            do
            {
                //get the next sibling of the next item
                nextitem.CloneReferenceFrom(thisitem);
                //if we are not at the last item of the GRP: recurse to find the rest of the grp notes
                ItemDoc sibling;
                // Only attached siblings start the note scan. After the first attached sibling,
                // the loop continues through later siblings without checking them again.
                if (nextitem.GetNextSibling(out sibling) && sibling.Attached)
                    do
                    {
                        nextitem = sibling;
                        if (sibling.GetNote(out nextNote))
                            return true;
                    }
                    while (nextitem.GetNextSibling(out sibling));
            }
            while (GetNextItemForSum(sumID, thisitem, out thisitem));

            nextNote = null;
            return false;
        }

        /// <summary>
        /// Returns THE FIRST image item in this loss, regardless of whether or not it is in a session
        /// or which session it is in.
        /// </summary>		
        /// <param name="image"></param>
        /// <returns></returns>
        public bool GetFirstImageItem(out ItemImageDoc image)
        {
            GroupingDoc grp = RootGroup; //start at the ROOT
            return GetFirstImageItem(grp, out image);
        }

        static bool GetFirstImageItem([NotNull] GroupingDoc grp, out ItemImageDoc image)
        {
            // Image is cleared first so that a failed search, including one with no items at all,
            // returns null.
            image = null;

            //first iterate all items
            ItemsDoc items = grp.Items;
            ItemDoc item;
            // The walk is depth first: a group's items are checked before its child groups, so the
            // first image found follows tree order, whatever its session.
            if (items.GetFirst(out item))
                do
                {
                    if (item.GetImage(out image))
                        return true;
                }
                while (items.GetNext(ref item));
            //next iterate all groups
            GroupingDoc subgrp;
            if (grp.GetFirst(out subgrp))
                do
                {
                    if (GetFirstImageItem(subgrp, out image))
                        return true;
                }
                while (grp.GetNext(ref subgrp));

            return false;
        }
    }

}
