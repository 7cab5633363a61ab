using ItemsDoc = Ixrerio.Data.ProjDoc.ItemsDoc;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi.SmartObjects;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Trail;
using Sketch.Interface;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// This determines the "trade code" associated with a sum activity based on the tradecodes that are
        /// in the assemblies that this sum references.  It expects that if there are multiple tradecodes in
        /// an sum activity, that there is an associated tradecode in each of the components in that sum activity.  
        /// Only the first component of a sum activity with an associated tradecode will be considered.  
        /// If there are no components with tradecodes, this will return an empty string.  
        /// </summary>
        /// <param name="sumAct">The sum activity about which you'd like the trade code.</param>
        /// <returns>A string with the sum activity's component trade code or string.Empty if there is none.</returns>
        public string GetTradeCodeFromSumActivityDoc([NotNull] SumActivityDoc sumAct)
        {
            // Returns the code of the first component in labor division "L" that the assemblies
            // reference, or "" when there is none.
            SumAssembliesDoc sumAssemblies = sumAct.SumAssemblies;
            SumAssemblyDoc sumAssembly;

            if (sumAssemblies.GetFirst(out sumAssembly))
            {
                do
                {
                    ComponentDoc component;

                    if (Get(sumAssembly.CmpRef, out component) && component.Div == "L")
                        return component.Code;
                } while (sumAssemblies.GetNext(ref sumAssembly));
            }

            return "";
        }

        /// <summary>
        /// This determines the "trade code" associated with a sum activity based on the tradecodes that are
        /// in the assemblies that this sum references.  It expects that if there are multiple tradecodes in
        /// an sum activity, that there is an associated tradecode in each of the components in that sum activity.  
        /// Only the first component of a sum activity with an associated tradecode will be considered.  
        /// If there are no components with tradecodes, this will return an empty string.  
        /// </summary>
        /// <param name="trAct">The sum activity about which you'd like the trade code.</param>
        /// <returns>A string with the sum activity's component trade code or string.Empty if there is none.</returns>
        public string GetTradeCodeFromSumActivityDoc([NotNull] TransferItemActivityDoc trAct)
        {
            TransferItemAssembliesDoc sumAssemblies = trAct.ItemAssemblies;
            TransferItemAssemblyDoc sumAssembly;

            if (sumAssemblies.GetFirst(out sumAssembly))
            {
                do
                {
                    ComponentDoc component;

                    if (Get(sumAssembly.CmpID, out component) && component.Div == "L")
                        return component.Code;
                } while (sumAssemblies.GetNext(ref sumAssembly));
            }

            return "";
        }

        public static double GetComponentUnitPrice([NotNull] ComponentDoc cmp)
        {
            // Labor components are priced with markup and burden; every other division uses its
            // base cost.
            return cmp.Div == "L"
                ? Calculate.Lab(cmp.Base, cmp.LabMarkup, GetLaborBurden(cmp))
                : cmp.Base; //Actual Cost
        }

        public static double GetComponentUnitPrice([NotNull] TransferComponentDoc trCmp)
        {
            var trLabCmp = trCmp as TransferLaborComponentDoc;
            return trLabCmp == null
                ? trCmp.Base
                : Calculate.Lab(trCmp.Base, trCmp.Markup, TransferComponentDoc.ComputeLabBur(trLabCmp));
        }

        public static double GetLaborBurden([NotNull] ComponentDoc cmp)
        {
            double taxLabPctg = cmp.BurdenTaxes.AccumulatedRate;
            return Calculate.CmpLabBrd(cmp.Base, taxLabPctg, cmp.WorkersCompType, cmp.WorkersCompAmount,
                cmp.FringeBenefitsAmount, cmp.FringeBenefitsPercent, cmp.GeneralLiabilityPercent);
        }

        public bool SetCmpChangeRestorePoint(string division)
        {
            // Without a UI exchange no restore point can be saved, and false is returned.
            if (UIExchange == null)
                return false;

            string msg;
            if (division == "L")
                msg = RS.EWD2_MODIFY_LABOR_ON_COMPONENTS;
            else if (division == "H")
                msg = RS.EWD2_MODIFY_HOMEOWNER_LABOR_ON_COMPONENT;
            else
                msg = RS.EWD2_MODIFY_COMPONENT;

            UIExchange.EDCommSaveRestorePoint(msg);
            return true;
        }


        /// <summary>
        /// Use this to access, and potentially expand, the set of groupings selected or marked
        /// in the data controller's "Selected" organization.
        /// </summary>
        [NotNull]
        public GroupMarks EstItemsGroupMarks
        {
            get
            {
                if (_estItemsGroupMarks == null)
                {
                    _estItemsGroupMarks = new GroupMarks();
                    // A grouping of 0 means none is set, so the root is marked instead.
                    var grp = UI.CurrentGrouping;
                    //If the current grouping is undefined, assume it is the root grouping.
                    if (grp == 0)
                        grp = RootGrpID;

                    _estItemsGroupMarks.Mark(grp);
                }

                return _estItemsGroupMarks;
            }
        }

        public int RootGrpID
        {
            get { return RootGroup.ID; }
        }

        public int PersonalRootGrpID
        {
            get { return PersonalRootGroup.ID; }
        }

        /// <summary>
        /// Returns the id of the active grouping.  When no grouping is active,
        /// the value of these properties will be 0;
        /// </summary>
        public int ActiveGrpID { get; set; }

        /// <summary>
        /// Sums a sketch variable over a grouping and, when recurseChildren is set, over all of its
        /// descendants. Only values of type double are added; any other value adds nothing. With
        /// includeSelf false the grouping's own value is skipped; child calls always pass true.
        /// </summary>
        public double GetSketchVariableForGroup(int grpID, [NotNull] string var, bool recurseChildren, bool includeSelf)
        {
            double d = 0.0;

            object value;

            // Only try to include the self variable if it's a sketch grouping.
            if (includeSelf && SketchDocument != null && SketchDocument.IsLevelOrRoof((uint)grpID))
            {
                // When recurseChildren is true and the var is HIP or R we skip computing the variable based 
                // upon the level id because it will potentially be double counting the subrooms.  
                // Instead of including the subroom hips and subroom RSC's we ignore them.

                bool skipLevelHipOrRoof = SketchDocument.IsLevel((uint)grpID) && recurseChildren && (var == "HIP" || var == "R");

                if (!skipLevelHipOrRoof)
                    if (GetVariableValueForGrp(grpID, 0, var, out value, true))
                    {
                        if (value is double)
                            d += (double)value;
                    }
            }

            GroupingDoc grpDoc;
            GroupingDoc child;

            if (recurseChildren && Get(grpID, out grpDoc) &&
                grpDoc.GetFirst(out child))
            {
                do
                {
                    d += GetSketchVariableForGroup(child.ID, var, true, true);
                }
                while (grpDoc.GetNext(ref child));
            }

            return d;
        }

        public bool IsSketchRoom(int grpID)
        {
            GroupingDoc grp;

            if (!Get(grpID, out grp))
                return false;

            return IsSketchRoom(grp);
        }

        public bool IsSketchRoom([NotNull] GroupingDoc grp)
        {
            if (grp.Source == GroupingSource.Sketch)
                return true;
            else
                return false;
        }

        public bool AnyMarkedSketchGroupings([NotNull] GroupMarks marks)
        {
            int[] grpIDs = marks.GetMarkedGrpIDs();
            GroupingDoc owner;

            foreach (int grpID in grpIDs)
                if (Get(grpID, out owner) && IsOrContainsSketchGrouping(owner))
                    return true;

            return false;
        }

        public bool IsOrContainsSketchGrouping([NotNull] GroupingDoc grp)
        {
            if (grp.Source == GroupingSource.List)
            {
                GroupingDoc child;
                if (grp.GetFirst(out child))
                    do
                    {
                        if (IsOrContainsSketchGrouping(child))
                            return true;
                    } while (grp.GetNext(child, out child));

                return false;
            }
            else
                return true;
        }

        public bool IsSketchLevel([NotNull] GroupingDoc grp)
        {
            return SketchDocument != null && SketchDocument.IsLevel((uint)grp.ID);
        }

        /// <summary>
        /// Checks to see if the specified ancestorGrpID is an ancestor of the grpID or is equal to it.
        /// </summary>
        /// <param name="ancestorGrpID">Potential ancestor</param>
        /// <param name="grpID">verified ancestor</param>
        /// <returns>True if there is a relationship, False otherwise</returns>
        public bool IsGrpAncestorOfGrp(int ancestorGrpID, int grpID)
        {
            if (grpID == ancestorGrpID)
                return true;

            GroupingDoc lineage;
            Get(grpID, out lineage);

            GroupingDoc targetGroup = lineage;

            do
            {
                if (!targetGroup.GetGroupParent(out targetGroup))
                    return false;
            }
            while (targetGroup.ID != ancestorGrpID);

            return true;
        }

        /// <summary>
        /// Because Xactnet will not allow an parent grouping to be moved into a child one's directory hierarchy,
        /// we are removing that functionality from anything that uses this check.  An example would be the move/copy
        /// dialog since this is where it was causing a problem.
        /// </summary>
        /// <param name="marks"></param>
        /// <returns></returns>
        public bool UnmarkChildrenOfMarkedGroups([NotNull] GroupMarks marks)
        {
            int[] grpIDs = marks.GetMarkedGrpIDs();
            int length = grpIDs.Length;

            // With at most one mark there can be no child that is also marked.
            if (length <= 1)
                return false;

            List<int> unmarkedList = new List<int>();

            // Groupings already unmarked as the child of an earlier mark are skipped. Returns true
            // if anything was unmarked.
            for (int i = 0; i < length; ++i)
                if (!unmarkedList.Contains(grpIDs[i]))
                    UnmarkGroupings(grpIDs[i], marks, unmarkedList);

            return unmarkedList.Count > 0;
        }

        /// <summary>
        /// Walks every descendant, not only direct children, and unmarks each one that is marked.
        /// </summary>
        private void UnmarkGroupings(int grpID, [NotNull] GroupMarks marks, [NotNull] List<int> unmarked)
        {
            GroupingDoc lineage;
            if (!Get(grpID, out lineage))
                return;

            GroupingDoc targetGroup;
            if (lineage.GetFirst(out targetGroup))
                do
                {
                    int childGrpID = targetGroup.ID;
                    //If this grouping is marked, unmark it and add it to the list of unmarked items.
                    if (marks.IsMarked(childGrpID))
                    {
                        marks.Unmark(childGrpID);
                        unmarked.Add(childGrpID);
                    }
                    UnmarkGroupings(childGrpID, marks, unmarked);
                } while (lineage.GetNext(targetGroup, out targetGroup));
        }

        public int GetGroupingIDForItem(int itemID)
        {
            ItemDoc item;
            GroupingDoc grp;

            if (Get(itemID, out item) && item.GetGroup(out grp))
                return grp.ID;
            else
                return 0;
        }

        public int GetNextIDAfterMarkedGroups([NotNull] GroupMarks marks)
        {
            return GetNextGroupingBranch(GetLastMarked(RootGroup, marks));
        }

        /// <summary>
        /// Searches children from last to first, depth first, and returns the last marked grouping
        /// in tree order. A marked grouping is returned before its own children are looked at.
        /// Returns 0 when nothing is marked.
        /// </summary>
        private static int GetLastMarked([NotNull] GroupingDoc grp, [NotNull] GroupMarks marks)
        {
            if (marks.IsMarked(grp.ID))
                return grp.ID;

            GroupingDoc last;

            if (grp.GetLast(out last))
                do
                {
                    var id = GetLastMarked(last, marks);
                    if (id != 0)
                        return id;
                } while (last.GetPrevSibling(out last));

            return 0;
        }

        /// <summary>
        /// Returns the next sibling of the grouping or of its nearest ancestor that has one. It
        /// falls back to the root when there is none, or when grpID is 0 or unknown.
        /// </summary>
        private int GetNextGroupingBranch(int grpID)
        {
            GroupingDoc next = null;
            GroupingDoc lineage;

            if (!Get(grpID, out lineage))
                return RootGrpID;

            GroupingDoc parent;

            while (lineage.GetGroupParent(out parent))
            {
                if (parent.GetNext(lineage, out next))
                    return next.ID;
                else
                    lineage = parent;
            }

            return RootGrpID;
        }


        /// <summary>
        /// Rewrites the subroom references in each item formula of the grouping. Returns true if at
        /// least one formula changed.
        /// </summary>
        public bool SlideSubroomVariablesForGrp(int grpID, int first, int last, int count)
        {
            bool ret = false;
            GroupingDoc grp;

            if (!Get(grpID, out grp))
                return false;

            ItemsDoc items = grp.Items;
            ItemDoc item;
            string calc;

            if (items.GetFirst(out item))
                do
                {
                    ItemSummaryRefDoc sref;

                    if (item.GetSummaryRef(out sref) && SlideSubroomVariables(sref.Calc, first, last, count, out calc))
                    {
                        sref.Calc = calc;
                        ret = true;
                    }
                } while (items.GetNext(ref item));
            return ret;
        }


        /// <summary>
        /// Renumbers references to subrooms after a subroom is inserted or removed at position
        /// first. A negative delta moves them down.
        /// </summary>
        public void SlideSubrooms(int grpID, int first, int delta)
        {
            GroupingDoc grp;

            if (!Get(grpID, out grp))
                return;

            DimDoc sideDims = grp.Dim;
            // The shift is refused when it would bring the subroom count above 999, the same upper
            // bound passed to SlideSubroomVariablesForGrp below.
            if (sideDims.Count + delta > 999)
                return;

            DimSubroomDoc side;
            if (sideDims.GetFirst(out side))
                do
                {
                    DimMissingWallsDoc missingWalls = side.MissingWalls;
                    DimMissingWallDoc missingWall;

                    if (missingWalls.GetFirst(out missingWall))
                        do
                        {
                            // Only walls that open into another subroom carry an index that must
                            // shift. Exterior openings are left as they are.
                            if (!missingWall.OpensIntoExterior)
                            {
                                int opens = missingWall.OpensInto;
                                // Subrooms numbered at or above first move by delta. For example,
                                // with first=3 and delta=1, a wall opening into subroom 5 now
                                // opens into 6, while one opening into 2 stays.
                                if (opens >= first)
                                {
                                    opens += delta;
                                    missingWall.OpensInto = opens;
                                }
                            }
                        } while (missingWalls.GetNext(ref missingWall));
                } while (sideDims.GetNext(ref side));

            // Variable references in the line item formulas are shifted by the same rule, so the
            // formulas keep pointing at the same subrooms.
            SlideSubroomVariablesForGrp(grpID, first, 999, delta);
        }

        public static void LoadDefaultClaimRep([NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
        {
            var defId = xm8State.ProjDefaults.ClaimRep;
            ContactDoc res;
            if (!string.IsNullOrEmpty(defId) &&
                xm8State.Xm8Tables.Contact.SelectDoc(ContactTypeEnum.ClaimRep, defId, out res))
            {
                var cr = res as ClaimRepDoc;
                if (cr != null)
                {
                    // The default claim rep is used as both the claim rep and the estimator.
                    // Nothing changes when the ID is empty or the contact is not a claim rep.
                    estDoc.Contacts.ClaimRep = cr;
                    estDoc.Contacts.Estimator = cr;
                }
            }
        }

        public static void LoadDefaultReference([NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
        {
            ProjDefaultsDoc defaults = xm8State.ProjDefaults;
            if (defaults.Reference.Length > 0)
            {
                var refDoc = new ReferenceDoc();
                var compTable = xm8State.Xm8Tables.Company;
                // The company table is shared, so Type has to be set right before SelectDoc to
                // pick the kind of company.
                compTable.Type = "Reference";
                if (compTable.SelectDoc(defaults.Reference, ref refDoc))
                    estDoc.Contacts.Reference = refDoc;
            }
        }

        public static void LoadDefaultContractor([NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
        {
            ProjDefaultsDoc defaults = xm8State.ProjDefaults;
            if (defaults.Contractor.Length > 0)
            {
                var contrDoc = new ContractorDoc();
                var compTable = xm8State.Xm8Tables.Company;
                compTable.Type = "Contractor";
                if (compTable.SelectDoc(defaults.Contractor, ref contrDoc))
                    estDoc.Contacts.Contractor = contrDoc;
            }
        }

        //Editor Prefs::Loss Details defaults initialization
        public static void LoadDefaultLossData([NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
        {
            // Assigned estimates keep their own loss details and are not overwritten by the editor
            // defaults.
            if (estDoc.Info.IsAsgn)
                return;

            LossDefaultsDoc defaults = xm8State.ProjDefaults.LossDefaults;

            estDoc.Adm.DateOfLoss = defaults.DateOfLoss;

            estDoc.Adm.CoverageLossInfo.Catastrophe = defaults.CatastropheCode;
            estDoc.Adm.CoverageLossInfo.TOL = new TOLDoc { Code = defaults.TypeOfLoss };
            estDoc.Adm.CoverageLossInfo.CauseOfLoss = defaults.CauseOfLoss;
            estDoc.Adm.CoverageLossInfo.OtherCause = defaults.CauseOfLossTxt;

            // The country comes from the last used one when that preference is on, otherwise from
            // the default loss address.
            var defLossAdress = new AddressDoc(defaults.LossAddress) //shallow copy
            {
                Format = xm8State.IsAvailable(AvailableEnum.AddressFormat) ? AddressFormats.International : AddressFormats.NorthAmerica,
                Type = "Property",
                Country = defaults.UseLastUsedCountryType ? defaults.LastUsedCountry : defaults.LossAddress.Country
            };

            var defPhone = new PhoneDoc
            {
                Type = "Home",
                Format = xm8State.IsGlobalVersion ? PhoneFormats.FreeForm : PhoneFormats.NorthAmerica
            };

            //Add the default address to the loss contact
            estDoc.Contacts.Client.Addresses.Add(defLossAdress);
            //Add the default phone to the loss contact
            estDoc.Contacts.Client.ContactMethods.AddPhone(defPhone);
        }

        public static void FillGroupingDefaultsIfNeeded([NotNull] EstimateDoc doc)
        {
            bool grpInitialized = false;
            GroupingDoc rootGrp = doc.RootGroup;

            var estData = doc as EstData;
            // With multiple coverages available, the root's coverage is set to -2 every time this
            // runs, not only when the root is first set up.
            if (estData != null && estData.Xm8State.IsAvailable(AvailableEnum.MultiCoverages))
                rootGrp.CoverageID = -2;

            // An ID of 0 means the root was never set up. It becomes grouping 1, is made current,
            // and is the only marked grouping.
            if (rootGrp.ID == 0)
            {
                rootGrp.ID = 1;
                rootGrp.Source = GroupingSource.List;
                doc.UI.CurrentGrouping = 1;
                grpInitialized = true;
            }
            else if (doc.UI.CurrentGrouping == 0)
                doc.UI.CurrentGrouping = 1;

            if (grpInitialized)
            {
                var marks = new GroupMarks();
                marks.Mark(1);
                doc.UI.MarkedGroupingMembers = marks.ToString();
            }
        }

        #region static methods

        /// <summary>
        /// Copies an estimate to newProfile/newCode, keeping its attachments, and writes a
        /// Duplicated audit record on the source. Returns false with a reason when the target
        /// equals the source, the profile cannot change, a lock fails or the source cannot be read.
        /// </summary>
        public static bool DuplicateEstimate([NotNull] IXm8State xm8State, string profile, string projCode,
            string newProfile, string newCode, out string reason)
        {
            reason = string.Empty;

            //determining if we are duplicating to the same profile and project code
            if (String.Compare(projCode, newCode, StringComparison.CurrentCultureIgnoreCase) == 0
                && profile == newProfile)
            {
                reason = RS.IDS_ERR_PROJ_DUP_SAME;
                return false;
            }

            // The profile code pieces of the new active assignment key in the admin piece of xm8State are not changed while
            // the estimate is duplicated, this causes the licensing code to mess up later when it create a new active assignment on the new
            // profile while there still is an active assignment for the old profile in the state. Therefor the profile code needs to be changed
            // here.
            if (xm8State.ProfileCode != newProfile && !xm8State.ChangeProfile(newProfile, out reason))
                return false;

            IEstimate estTable = xm8State.Xm8Tables.Estimate;
            IEstimate estTable2 = xm8State.Xm8Tables.Estimate;

            //to get access to this estimate via xm8Tables, it must be locked first (if there were not enough licenses)
            string[] openedBy;
            // An export lock on the source is needed before xm8Tables will load it. From here on,
            // every return path has to unlock profile/projCode again.
            if (!estTable.Lock(profile, projCode, LockTypeEnum.Export, null, out openedBy))
            {
                reason = RS.IDS_ERR_PROJ_COPY_SRC_OPENED(projCode, string.Join(", ", openedBy));
                return false;
            }

            //getting source estimateDoc
            string retrivalErrorMsg;
            var estDoc = new EstData(xm8State);
            if (!estTable.SelectDoc(profile, projCode, estDoc, true, out retrivalErrorMsg))
            {
                reason = RS.IDS_ERR_PROJ_COPY_CANT_FIND_EST((object)projCode);
                estTable.Unlock(profile, projCode);
                return false;
            }

            string xnetCompanyCode = estDoc.XNetInfo.ProfileCompanyCode;
            //create audit record for the old estimate
            estDoc.ProjectAuditTrail(AuditType.Duplicated, projCode, "", "", "");

            // The old project GUID is kept before a new one is assigned, because the attachment
            // files are copied from the source estimate's folder, which is found by the source
            // profile and this GUID.
            string xssGUID = estDoc.Info.ProjectGUID; // Remember this to do the XSS shuffle
            estDoc.Info.ProjCode = newCode;
            estDoc.Info.ProfileCode = newProfile;
            // A new GUID keeps the duplicate's attachment storage apart from the source's, so the
            // two estimates never share one set of files.
            estDoc.Info.ProjectGUID = Guid.NewGuid().ToString();
            estDoc.ResetExternalLinks();

            // The XactNet company code is read before the edits and written back after them, so
            // ResetExternalLinks cannot leave the duplicate without it.
            estDoc.XNetInfo.ProfileCompanyCode = xnetCompanyCode;

            // Attachments are taken out of the archive state before copying, so the duplicate gets
            // every one of them as a normal attachment.
            estDoc.UnsetArchiveForAllAttachments();
            // The attachment cache has to be opened before the copy and closed after it; the copy
            // runs between these two calls.
            estDoc.InitXSSCache(true);
            estDoc.CopyXSSFilesToThisEstData(estDoc, profile, xssGUID);
            estDoc.CloseXSSCache();

            bool updateResult;

            // When the target code already exists, its document is overwritten under a read-write
            // lock. Otherwise the new estimate is created inside a transaction. Both paths release
            // the source lock before returning.
            if (estTable2.Exists(newProfile, newCode))
            {
                if (!estTable2.Lock(newProfile, newCode, LockTypeEnum.Modify, null, out openedBy))
                {
                    reason = RS.IDS_ERR_PROJ_COPY_SRC_OPENED(projCode, string.Join(", ", openedBy));
                    estTable.Unlock(profile, projCode);
                    return false;
                }

                updateResult = estTable2.UpdateDoc(estDoc.Xm8State, newProfile, newCode, estDoc);
                //unlock both estimates
                estTable.Unlock(profile, projCode);
                estTable2.Unlock(newProfile, newCode);
            }
            else
            {
                updateResult = TransactionalEstimateAdmin.DuplicateEstimateWithTransaction(estDoc,
                    profile, projCode);
                estTable.Unlock(profile, projCode);
            }

            return updateResult;
        }

        #endregion

        #region IGroupingCode implementation

        #region GroupingAdmin

        public string IncrementGroupCode(string code)
        {
            string inc = code;
            SysString.IncrementCode(ref inc, 12);
            return inc;
        }

        /// <summary>
        /// Depth search stops as soon as GroupingDoc.MaxDepth is reached, so the result is capped
        /// there and deep trees are not walked in full.
        /// </summary>
        public int MaxDepth([NotNull] GroupingDoc parentGrp)
        {
            int depth = parentGrp.Level;
            if (depth >= GroupingDoc.MaxDepth)
                return depth;

            GroupingDoc child;
            if (parentGrp.GetFirst(out child))
                do
                {
                    depth = Math.Max(depth, MaxDepth(child));

                    if (depth >= GroupingDoc.MaxDepth)
                        return depth;
                } while (parentGrp.GetNext(ref child));
            return depth;
        }

        public int GrpChildExists(int parentID, string code)
        {
            GroupingDoc parent;
            if (!Get(parentID, out parent))
                return 0;

            return GrpChildExists(parent, code);
        }

        public int GrpChildExists([NotNull] GroupingDoc parentDoc, string code)
        {
            GroupingDoc child;
            return parentDoc.GetFromCode(code, out child) ? child.ID : 0;
        }

        /// <summary>
        /// Checks whether any child code of grp is also used by a child of grp's parent. A grouping
        /// with children but no parent counts as true.
        /// </summary>
        public bool GrpChildExists([NotNull] GroupingDoc grp)
        {
            GroupingDoc target;
            if (!grp.GetFirst(out target))
                return false;

            GroupingDoc parent;
            if (!grp.GetGroupParent(out parent))
                return true;

            do
            {
                if (GrpChildExists(parent, target.Code) != 0)
                    return true;
            } while (grp.GetNext(ref target));
            return false;
        }

        public bool MarksAppropriateForStdOps([NotNull] GroupMarks groupMarks, GroupMarks offenders)
        {
            bool ret = true;
            var mcnt = groupMarks.Count;

            for (int i = 0; i < mcnt; ++i)
            {
                int mid = groupMarks[i];
                GroupingDoc grp;
                if (!Get(mid, out grp))
                    return false;

                // A mark is an offender when any of its ancestors is marked too. Without an
                // offenders set, the first one found ends the check. With a set, every offender is
                // collected.
                while (grp.GetGroupParent(out grp))
                {
                    if (groupMarks.IsMarked(grp.ID))
                    {
                        if (offenders != null)
                        {
                            offenders.Mark(mid);
                            ret = false;
                            break;
                        }
                        else
                            return false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Marked IDs are returned in pre-order, the root first, so callers process parents before
        /// their children.
        /// </summary>
        public List<int> GetGrpIDsInPositionOrderFromGroupMarks([NotNull] GroupMarks groupMarks)
        {
            var list = new List<int>();
            GroupingDoc doc;

            if (Get(RootGrpID, out doc))
            {
                if (groupMarks.IsMarked(doc.ID))
                    list.Add(doc.ID);
                GetGrpIDsInPositionOrderFromGroupMarks(doc, groupMarks, ref list);
            }

            return list;
        }

        private static void GetGrpIDsInPositionOrderFromGroupMarks(
            [NotNull] GroupingDoc doc, [NotNull] GroupMarks groupMarks, [NotNull] ref List<int> list)
        {
            GroupingDoc child;
            if (doc.GetFirst(out child))
                do
                {
                    if (groupMarks.IsMarked(child.ID))
                        list.Add(child.ID);
                    GetGrpIDsInPositionOrderFromGroupMarks(child, groupMarks, ref list);
                } while (doc.GetNext(ref child));
        }

        #endregion

        public string GetItemAct([NotNull] ItemDoc item)
        {
            ItemSummaryRefDoc sref;
            if (!item.GetSummaryRef(out sref))
                return null;

            int srefID = sref.SumRef;
            SumItemDoc sumItemDoc;
            return Get(srefID, out sumItemDoc) ? sumItemDoc.Act : null;
        }

        public void AddLineItemsToContainer([NotNull] GroupingDoc grp, [NotNull] TransferContainerDoc tc,
            bool recurse, bool splitRemoveAndReplace, bool pricingItemsOnly,
            bool usedOutsideEstimate, bool initialSettlementOnly)
        {
            ItemsDoc items = grp.Items;
            ItemDoc li;
            ItemFlags flags;
            TransferItemDoc trItem;
            // The flags are worked out once per grouping. UsedOutOfEst is added only when the
            // container leaves the estimate.
            if (items.GetFirst(out li) && li != null)
            {
                //WARNING: this kludge violates encapsulation on the items
                flags = usedOutsideEstimate
                    ? ItemFlags.LinFill | ItemFlags.UsedOutsideEstimate
                    : ItemFlags.LinFill;
                do
                {
                    // Skipped items: with pricingItemsOnly, anything that is not an accumulating
                    // line item; with initialSettlementOnly, items that do not count in initial
                    // settlement; and always, auto-created items that are not Jalterel data.
                    if (pricingItemsOnly && !(li.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef && LIN_DoesItemAccumulate(li.ID)))
                        continue;

                    if (initialSettlementOnly && !LIN_DoesItemAccumulateInInitialSettlement(li))
                        continue;

                    if (li.ItemAutoCreated == ItemAutoCreatedType.NonJalterelData)
                        continue;

                    // With splitRemoveAndReplace, an item whose activity is "&" becomes two
                    // transfer items, a "-" and then a "+", each tied to the same grouping.
                    if (splitRemoveAndReplace && GetItemAct(li) == "&")
                    {
                        trItem = tc.AttachBlankItem();
                        trItem.RefGrpID = grp.ID;
                        trItem.GetFromLinObj(this, li, "-", flags);

                        trItem = tc.AttachBlankItem();
                        trItem.RefGrpID = grp.ID;
                        trItem.GetFromLinObj(this, li, "+", flags);
                    }
                    else
                    {
                        trItem = tc.AttachBlankItem();
                        trItem.RefGrpID = grp.ID;
                        trItem.GetFromLinObj(this, li, null, flags);
                    }

                    //the user level xref
                    if (String.IsNullOrEmpty(tc.UserName))
                        //for the case, when the user ID has been deleted
                        //		the container will have the username of the 1st item in it
                        tc.UserName = li.AddedByUser;

                    trItem.RefGrpID = grp.ID;
                } while (items.GetNext(ref li) && li != null);
            }

            GroupingDoc child;
            if (recurse && grp.GetFirst(out child))
                do
                {
                    AddLineItemsToContainer(child, tc, true, splitRemoveAndReplace, pricingItemsOnly,
                        usedOutsideEstimate, initialSettlementOnly);
                } while (grp.GetNext(ref child));
        }

        public void AddGrpTreeToContainer(int grpID, [NotNull] TransferContainerDoc tc)
        {
            GroupingDoc grp;
            // The root is sent as a copy whose code and description come from the project code, so
            // the stored root grouping is left unchanged.
            if (grpID == RootGrpID)
            {
                GroupingDoc rootGroup;
                if (!Get(grpID, out rootGroup))
                    return;
                grp = new GroupingDoc();
                grp.Assign(rootGroup);
                grp.Code = SketchClient.GetValidCodeFromName(Info.ProjCode);
                grp.Desc = Info.ProjCode;
            }
            else if (!Get(grpID, out grp))
                return;
            tc.Groupings.Add(grp);
            // The whole subtree goes in, with every item and UsedOutOfEst set.
            AddLineItemsToContainer(grp, tc, true, false, false, true, false);
        }

        public bool GetFirstItemInGrp(int grpID, out int linFirstID)
        {
            linFirstID = 0;

            GroupingDoc grp;
            if (!Get(grpID, out grp))
                return false;

            ItemsDoc items = grp.Items;
            ItemDoc li;

            linFirstID = items.GetFirst(out li) ? li.ID : 0;

            return true;
        }

        public bool GetLastItemInGrp(int grpID, out int linLastID)
        {
            linLastID = 0;

            GroupingDoc grp;
            if (!Get(grpID, out grp))
                return false;

            ItemsDoc items = grp.Items;
            ItemDoc li;

            linLastID = items.GetLast(out li) ? li.ID : 0;

            return true;
        }

        /// <summary>
        /// True when the line item objID stands directly in the group grpID.
        /// </summary>
        public bool IsObjectInGroup(int grpID, int objID)
        {
            ItemDoc item;
            return Get(objID, out item) && item.GrpID == grpID;
        }

        /// <summary>
        /// Pre-order step: the first leaf under the first child; otherwise the next sibling, or the
        /// first leaf under it; otherwise the same search from the ancestors. Returns 0 past the
        /// end or for an unknown ID.
        /// </summary>
        public int GetNextGrp(int thisID)
        {
            GroupingDoc grp;

            // Get the document for the grp passed in

            if (!Get(thisID, out grp))
                return 0;

            GroupingDoc child;

            // See if that grp has a child, return the first leaf below the first child if it does

            if (grp.GetFirst(out child))
                // Yes, look for the first leaf below the first child
                return GetNextGrpFromChild(child);

            // Get the siblings of this grouping
            GroupingDoc next;
            if (!grp.GetNextSibling(out next))
                // No siblings, go up a level get those siblings and return that one or its first lowest lead
                return GetNextGrpFromParent(grp);

            GroupingDoc sibChild;

            // See if that sibling grp has a child, if so return the first leaf of that child
            if (next.GetFirst(out sibChild))
                return GetNextGrpFromChild(sibChild);

            // Return the sibling
            return next.ID;
        }

        // private function used for recursion only
        private static int GetNextGrpFromChild([NotNull] GroupingDoc grp)
        {
            GroupingDoc child;
            if (grp.GetFirst(out child))
                return GetNextGrpFromChild(child);

            return grp.ID;
        }

        // Private function user for recursion only
        private static int GetNextGrpFromParent([NotNull] GroupingDoc grp)
        {
            GroupingDoc parent;
            // Get the parent, or return since we are already at the top of the food chain
            if (!grp.GetGroupParent(out parent))
                return 0;

            GroupingDoc next;
            if (!parent.GetNextSibling(out next))
                return GetNextGrpFromParent(parent);

            GroupingDoc sibChild;
            if (next.GetFirst(out sibChild))
                return GetNextGrpFromChild(sibChild);

            return next.ID;
        }

        #endregion
    }
}
