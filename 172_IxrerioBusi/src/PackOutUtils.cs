/*
 * Converts an estimate's grouping tree and line items into a PackOutDoc inventory and imports such
 * a document back into an estimate, moving image and sound files through the Xss storage client.
 * Export fetches a key and a host, stores a client on a PackOutExportParamters object, then walks
 * groupings recursively; items marked Attached become attachments of the preceding exported item,
 * and their uploads run asynchronously and report into the shared EverythingFine flag. Import
 * stores the document in static _doc and uses the static _client, so InitXssCredentialsAsync must
 * complete before any image or sound is imported. Import creates a uniquely named root group, then
 * adds groups, items and attachments, blocking on a ManualResetEvent until each download callback
 * finishes.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Xss.Busi;
using EstimationItemType = Core.Data.Estimation.ItemType;
using GroupingSource = Core.Data.Estimation.GroupingSource;
using GroupingType = Core.Data.Estimation.GroupingType;
using MILUtils = Core.Busi.MILUtils;

namespace Ixrerio.Busi
{
    public class PackOutUtils
    {
        /// <summary>
        /// Base description for the grouping that ImportFromDoc creates; a numeric suffix is
        /// appended while the name is already taken.
        /// </summary>
        private const string NAME = "Inventory Import";
        /// <summary>
        /// Set by ImportFromDoc and read by the attachment download helpers to get the bucket, so
        /// it always reflects the most recently imported document.
        /// </summary>
        private static PackOutDoc _doc;
        /// <summary>
        /// Created once by InitXssCredentialsAsync and reused by every later import; the import
        /// helpers call it without checking for null.
        /// </summary>
        private static XactStorageServiceClient _client;
        /// <summary>
        /// Reports true at once when a client already exists; otherwise it chains the key lookup
        /// and then the host lookup before building the client. The only value ever passed to
        /// onComplete is true.
        /// </summary>
        public static void InitXssCredentialsAsync(EstData estData, Action<bool> onComplete)
        {
            if (_client != null)
            {
                SysAction.RunAction(onComplete, true);
                return;
            }

            var profileCode = estData.Info.ProfileCode;
            XssCacheBase.GetXssKey(profileCode, key =>
            {
                MILUtils.GetXssQueryHostAsync(estData.Xm8State, uri =>
                {
                    var credentials = new XssCredentials
                    {
                        Base64Key = key,
                        KeyId = "Ixrerio_" + estData.Info.ProfileCode
                    };

                    // The field is assigned only inside the innermost callback, so a second call
                    // made before both lookups return still sees null, starts its own lookups, and
                    // the later client replaces the earlier one.
                    _client = new XactStorageServiceClient(credentials, uri);

                    onComplete(true);
                });
            });
        }

        /// <summary>
        /// Performs the same key and host lookups, but the client goes onto the parameters object
        /// rather than the static field. includeNonSalvageable is passed on as
        /// IncludeReplacementItems. When neither cleaning nor replacement items are requested,
        /// onComplete receives an empty document and false.
        /// </summary>
        public static void ExportEstimateToPackOut(EDPL.EDPL edpl, bool includeCleaning, bool includeNonSalvageable, bool cleaningAsSingleSummaryItem, Action<PackOutDoc, bool> onComplete)
        {
            var parameters = new PackOutExportParamters(edpl, includeCleaning, includeNonSalvageable, cleaningAsSingleSummaryItem);
            XssCacheBase.GetXssKey(parameters.EstData.Info.ProfileCode, key =>
            {
                MILUtils.GetXssQueryHostAsync(parameters.EstData.Xm8State, uri =>
                    {
                        parameters.InitializeXSS(key, uri);
                        var packOutDoc = new PackOutDoc();
                        bool success = false;
                        if (parameters.IncludeCleaning || parameters.IncludeReplacementItems)
                        {
                            // IsFromXC tells ImportFromDoc to copy costs, depreciation, tags and
                            // salvage data back, and to merge top-level groups into the import
                            // root instead of creating children for them.
                            packOutDoc.IsFromXC = true;
                            packOutDoc.InsuredInfo.InsuredName = parameters.EstData.Client.Name;
                            packOutDoc.InsuredInfo.ClaimNumber = parameters.EstData.Adm.CoverageLossInfo.Claim;
                            packOutDoc.XssConfig = new Data.XssConfig { XssBucket = parameters.ExportBucket };
                            // The walk itself is synchronous, but attachment uploads finish later,
                            // so this result does not include upload outcomes, which only reach
                            // parameters.EverythingFine.
                            success = ExportGroupingsToPackOut(parameters, packOutDoc.Inventory);
                            // The summary is built after the walk, once every
                            // AddCleaningItemToSummary call has run, so its totals are complete;
                            // it is appended to the first top-level group.
                            if (success && parameters.CleaningAsSummary)
                                packOutDoc.Inventory.Groups[0].Items.Add(parameters.GetCleaningSummaryItem());
                        }

                        // success stays false when neither cleaning nor replacement items were
                        // requested.
                        onComplete(packOutDoc, success);
                    });
            });
        }

        /// <summary>
        /// Looks up grouping 1 and exports it as the single top-level group. If that grouping is
        /// absent, it returns true and root is left unchanged. If the export fails, nothing is
        /// added and false is returned.
        /// </summary>
        public static bool ExportGroupingsToPackOut(PackOutExportParamters parameters, [NotNull] Data.Inventory root)
        {

            GroupingDoc longWinded;
            if (parameters.EstData.Get(1, out longWinded))
            {
                Data.Group group;
                if (!ExportGroupingToPackOut(parameters, longWinded, out group))
                    return false;
                root.Groups.Add(group);
            }

            return true;
        }

        /// <summary>
        /// One instance serves one export: it carries the options, the cleaning-summary
        /// accumulators and the storage client, and it is shared by every recursive call and every
        /// upload callback.
        /// </summary>
        public class PackOutExportParamters
        {
            /// <summary>
            /// Written into PackOutDoc.XssConfig, so the import side downloads from the same bucket
            /// the uploads went to.
            /// </summary>
            public readonly string ExportBucket = "XCExport";
            private const string XSS_EXPORT_ROOT_FOLDER = "InventoryExports";
            /// <summary>
            /// Running totals that only grow, through AddCleaningItemToSummary, and are read by
            /// GetCleaningSummaryItem.
            /// </summary>
            private int _cleaningItemsCount;
            private double _cleaningItemsCost;
            public readonly bool IncludeCleaning;
            public readonly bool IncludeReplacementItems;
            public readonly bool CleaningAsSummary;
            public readonly EstData EstData;
            public readonly EDPL.EDPL EDPL;
            /// <summary>
            /// Sticky failure flag: it starts true and, once false, cannot return to true through
            /// the property setter.
            /// </summary>
            private bool _everythingFine;
            public Xss.Busi.XactStorageServiceClient XSSClient { get; private set; }

            public PackOutExportParamters(EDPL.EDPL edpl, bool includeCleaning, bool includeReplacementItems, bool cleaningAsSummary)
            {
                IncludeCleaning = includeCleaning;
                IncludeReplacementItems = includeReplacementItems;
                // Summary mode requires cleaning to be included; for example, cleaningAsSummary
                // true with includeCleaning false yields false, so no summary item is ever built.
                CleaningAsSummary = cleaningAsSummary && includeCleaning;
                EstData = edpl.ED;
                EDPL = edpl;
                _everythingFine = true;
            }

            /// <summary>
            /// Adds to the cost if the CleaningAsSummary property is true other wise does nothing and returns false.
            /// </summary>
            /// <param name="cost"></param>
            /// <returns></returns>
            public bool AddCleaningItemToSummary(double cost, int count = 1)
            {
                // count defaults to 1, and the export passes only the unit price, so each cleaning
                // line adds one to the count whatever its quantity.
                if (CleaningAsSummary)
                {
                    _cleaningItemsCost += cost;
                    _cleaningItemsCount += count;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Generates a XSS key for the attachment given the S3 name of the attachment
            /// </summary>
            /// <param name="name"></param>
            /// <returns>The partial key name for the s3 location of the uploaded attachment. This value will always return the same.</returns>
            public string GetPackOutAttachemntPath(string name)
            {
                // For example, a project code P1 and the name a.jpg give
                // "InventoryExports/P1/a.jpg". The same string is used both as the upload key and
                // as the attachment's stored XssPath, which keeps the two in agreement.
                return string.Format("{0}/{1}/{2}", XSS_EXPORT_ROOT_FOLDER, EstData.Info.ProjCode, name);
            }

            /// <summary>
            /// The setter ANDs the new value into the current one under a lock, because upload
            /// callbacks may set it from other threads; assigning true never clears an earlier
            /// failure.
            /// </summary>
            public bool EverythingFine
            {
                get { return _everythingFine; }
                set
                {
                    lock (this)
                    {
                        _everythingFine = _everythingFine && value;
                    }
                }
            }



            /// <summary>
            /// Returns a new item doc that is set if this properties CleaningAsSummary is set to true and IncludeCleaning is set to true. 
            /// Contains the sum of all the inventory item labors that where cleaning lines. Also adds a PackOutAttachment to thourougly explain
            /// what this does.
            /// </summary>
            /// <returns></returns>
            public PackOutItem GetCleaningSummaryItem()
            {
                // As an example, three cleaning lines priced 10, 20 and 5 give one item with
                // LaborCost 35, quantity 1, category CGN, selector MISC and the note "Number of
                // items cleaned: 3".
                if (IncludeCleaning && CleaningAsSummary)
                {
                    var item = new PackOutItem();
                    item.Desc = "Summary of Cleaning Costs";
                    item.LaborCost = _cleaningItemsCost;
                    item.Attachments.Add(new PackOutAttachment
                    {
                        Type = PackOutAttachmentTypeEnum.Text,
                        Note = "Number of items cleaned: " + _cleaningItemsCount
                    });
                    item.Cat = "CGN";
                    item.Sel = "MISC";
                    item.Qty = 1d;
                    return item;
                }

                return null;
            }

            /// <summary>
            /// Must run before the grouping walk, because the upload callbacks started during the
            /// walk read XSSClient.
            /// </summary>
            public void InitializeXSS(string key, string uri)
            {
                var credentials = new XssCredentials
                {
                    
                    Base64Key = key,
                    KeyId = "Ixrerio_" + EstData.Info.ProfileCode
                };

                XSSClient = new XactStorageServiceClient(credentials, uri);
            }
        }

        /// <summary>
        /// Fails immediately if an earlier step has already cleared EverythingFine. A level-1
        /// grouping is named after the project code; any other is named by its description. Items
        /// are processed in order, then child groupings recursively. A child whose export fails is
        /// left out, while the parent still returns true.
        /// </summary>
        public static bool ExportGroupingToPackOut(PackOutExportParamters parameters, GroupingDoc current, out Data.Group packOut)
        {
            if (!parameters.EverythingFine)
            {
                packOut = null;
                return false;
            }
            // Holds the result of the most recent non-attached line and is reset to null whenever
            // such a line is skipped or folded into the cleaning summary.
            PackOutItem pkItem = null;
            packOut = new Data.Group();
            packOut.Name = current.Level == 1 ? parameters.EstData.Info.ProjCode : current.Desc;
            foreach (ItemDoc item in current.Items)
            {
                // When pkItem is null, because no line has been exported yet or the preceding line
                // was skipped, an attached item falls to the else branch and is run through
                // ExportItemToPackOutItem like an ordinary line.
                if (item.Attached && pkItem != null)
                {
                    PackOutAttachment attachment = new PackOutAttachment();
                    switch (item.Type)
                    {
                        case ItemType.Note:
                            attachment.Type = PackOutAttachmentTypeEnum.Text;
                            break;

                        case ItemType.Sound:
                            attachment.Type = PackOutAttachmentTypeEnum.Sound;
                            ItemSoundDoc soundDoc = null;
                            item.GetSound(out soundDoc);
                            // The upload is started and not awaited; XssPath is set straight away
                            // from the same path, whether or not the upload later succeeds.
                            parameters.EstData.GetAttachment(soundDoc.GetSoundFile(false), (b) =>
                            {
                                // Assigning through the EverythingFine setter ANDs the result, so
                                // a successful upload cannot undo an earlier failure.
                                parameters.XSSClient.PutFileAsync(parameters.ExportBucket,
                                                      parameters.GetPackOutAttachemntPath(soundDoc.GetSoundFile(false)),
                                                      new MemoryStream(b), result => parameters.EverythingFine = result.Success);
                            });
                            attachment.XssPath = parameters.GetPackOutAttachemntPath(soundDoc.GetSoundFile(false));
                            attachment.DateRecorded = soundDoc.DateTaken;
                            break;

                        case ItemType.Image:
                            attachment.Type = PackOutAttachmentTypeEnum.Image;
                            ItemImageDoc imageDoc = null;
                            item.GetImage(out imageDoc);
                            parameters.EstData.GetAttachment(imageDoc.GetImageFile(false), (b) =>
                            {
                                parameters.XSSClient.PutFileAsync(parameters.ExportBucket, parameters.GetPackOutAttachemntPath(imageDoc.GetImageFile(false)), new MemoryStream(b), result => parameters.EverythingFine = parameters.EverythingFine && result.Success);
                            });
                            attachment.XssPath = parameters.GetPackOutAttachemntPath(imageDoc.GetImageFile(false));
                            attachment.DateTaken = imageDoc.DateTaken;
                            attachment.Name = imageDoc.ExtImageName;
                            attachment.TakenBy = imageDoc.TakenBy;
                            break;
                        default:
                            attachment.Type = PackOutAttachmentTypeEnum.Unknown;
                            break;
                    }
                    // The note text and internal flag are picked up for any attachment type
                    // whenever the item carries a note.
                    ItemNoteDoc noteDoc = null;
                    if (item.GetNote(out noteDoc))
                    {
                        attachment.IsInternal = noteDoc.InternalNote;
                        attachment.Note = noteDoc.Text;
                    }
                    pkItem.Attachments.Add(attachment);

                }
                else
                {
                    // LinFill and Tags are requested so that CopyItemToDoc can read the activity
                    // totals and the tag string.
                    TransferItemDoc transferItem = null;
                    parameters.EstData.GetTransferItem(item, ItemFlags.LinFill |
                                                               ItemFlags.Tags, out transferItem);

                    if (!ExportItemToPackOutItem(parameters, transferItem, out pkItem))
                        return false;
                    // A null pkItem means the line was not exported or was added to the cleaning
                    // summary, so nothing is added to the group.
                    if (pkItem != null)
                        packOut.Items.Add(pkItem);
                }
            }

            GroupingDoc child;
            // Children are visited through GetFirst and GetNext until GetNext returns false.
            if (current.GetFirst(out child))
            {
                do
                {
                    Data.Group packOutChild;
                    if (ExportGroupingToPackOut(parameters, child, out packOutChild))
                    {
                        packOut.Groups.Add(packOutChild);
                    }
                } while (current.GetNext(ref child));
            }

            return true;
        }

        /// <summary>
        /// Only lines with Contents coverage and a non-blank activity are considered. A cleaning
        /// line with IncludeCleaning set is either added to the summary, leaving the item null, or
        /// copied. A cleaning line without IncludeCleaning fails both tests and is skipped. A
        /// non-cleaning line is always copied; IncludeReplacementItems is not checked here. Every
        /// path returns true.
        /// </summary>
        public static bool ExportItemToPackOutItem(PackOutExportParamters paramters, TransferItemDoc item, out PackOutItem packOutItem)
        {
            packOutItem = null;
            // Only lines with Contents coverage and a non-blank activity are exported. Everything else
            // returns true with no item.
            if (item.CoverageBaseType == CovBaseType.Contents && !String.IsNullOrWhiteSpace(item.Act))
            {
                if (IsCleaningItem(item) && paramters.IncludeCleaning)
                {
                    if (paramters.CleaningAsSummary)
                    {

                        // The unit price for the line's own activity is added, and the count
                        // increases by one.
                        paramters.AddCleaningItemToSummary(item.GetUnitPrice(item.Act, 2));
                    }
                    else
                        CopyItemToDoc(item, out packOutItem);
                    return true;

                }
                // The coverage test repeats the outer condition, so in practice only the cleaning
                // check decides here.
                if (!IsCleaningItem(item) && item.CoverageBaseType == CovBaseType.Contents)
                {
                    CopyItemToDoc(item, out packOutItem);
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Labor and material totals are both read from the "+" activity, which ImportItemFromDoc
        /// recreates as "+" when it writes LabBase and MatNCS back.
        /// </summary>
        private static void CopyItemToDoc(TransferItemDoc item, out PackOutItem doc)
        {
            doc = new PackOutItem();
            doc.Use = item.DeprecUse;
            doc.DeprecType = item.DeprecType;
            doc.Depreciation = item.Deprec;
            doc.IsRecoverable = item.Recoverable;
            doc.LaborCost = item.FindActivity("+").GetLabTotal(false);
            doc.MaterialCost = item.FindActivity("+").MatTotal;
            doc.ReportedCost = item.ReportedCost;
            doc.Cat = item.Cat;
            doc.Sel = item.Sel;
            doc.Age = item.Age;
            doc.Desc = item.Desc;
            doc.Qty = item.Qty;
            // Tags are flattened to a string; ImportItemFromDoc restores them with
            // Tags.FromString.
            doc.Tags = item.Tags.ToString();
            doc.IsTaxable = item.Taxable;
            doc.IsMarkedForReplacement = item.MarkedForReplacement;
            doc.SalvageType = item.SalvageType;
            doc.SalvageAmount = item.SalvageAmount;
            // LifeExpectancy is copied only when it is not the default; the import side treats NaN
            // as meaning "keep the default".
            if (!item.LifeExpectancyIsDefault)
                doc.LifeExpectancy = item.LifeExpectancy;

        }

        /// <summary>
        /// A line counts as cleaning when any assembly in any of its activities has a component
        /// whose Div is "L". The search returns at the first match, and non-Contents lines are
        /// never cleaning lines.
        /// </summary>
        private static bool IsCleaningItem(TransferItemDoc item)
        {
            if (item.CoverageBaseType != CovBaseType.Contents)
                return false;
            TransferItemActivitiesDoc activitiesDoc = item.ItemActivities;
            TransferItemActivityDoc activityDoc;
            if (activitiesDoc.GetFirst(out activityDoc))
            {
                do
                {
                    TransferItemAssembliesDoc assembliesDoc = activityDoc.ItemAssemblies;
                    TransferItemAssemblyDoc assemblyDoc;
                    if (assembliesDoc.GetFirst(out assemblyDoc))
                    {
                        do
                        {
                            if (assemblyDoc.Component.Div == "L")
                            {
                                return true;
                            }
                        }
                        while (assembliesDoc.GetNext(ref assemblyDoc));
                    }
                }
                while (activitiesDoc.GetNext(ref activityDoc));
            }
            return false;
        }

        /// <summary>
        /// The attachment cache is opened only when none exists and is closed at the end only in
        /// that case, so a cache the caller already had is left open. The coverage used is the
        /// first one whose type is Contents; when there is none, FirstOrDefault returns a default
        /// pair whose Key is 0.
        /// </summary>
        public static bool ImportFromDoc(EDPL.EDPL edpl, PackOutDoc packOutDoc)
        {
            _doc = packOutDoc;
            var attachementCacheIsNull = edpl.ED.AttachmentCache == null;
            if (attachementCacheIsNull)
                edpl.ED.InitXSSCache(true);

            int coverageId =
                edpl.ED.GetCoverageIDsAndTypes().FirstOrDefault(
                    coveragePair => coveragePair.Value == CovBaseType.Contents).Key;

        

            GroupingDoc xcRoot;
            var importRootName = NAME;
            // The loop runs until a free name is found; for example, if "Inventory Import" and
            // "Inventory Import 1" both exist, i reaches 2 and the root becomes "Inventory Import
            // 2".
            for (int i = 1; CollabUtils.GetByDesc(edpl.ED.RootGroup, importRootName, out xcRoot); i++)
            {
                importRootName = String.Format("{0} {1}", NAME, i);
            }

            var root = new GroupingDoc
            {
                Desc = importRootName,
                Code = SketchClient.GetValidCodeFromName(importRootName),
                ID = edpl.ED.NextAvailGrpID,
                Type = GroupingType.Normal,
                CoverageID = coverageId,
                SubcoverageID = 0,
                Source = GroupingSource.List,
            };
            // The new root is attached directly under the estimate's root group, before any
            // content is added to it.
            edpl.ED.AttachGroup(edpl.ED.RootGroup,root);

            //let us now import the data.
            bool success = true;

            int lineInsertLoc;
            edpl.ED.GetLastItemInGrp(root.ID, out lineInsertLoc);

            // Document-level attachments become project images tied to the new root, with the
            // root's name in their description. Only image attachments succeed.
            foreach (PackOutAttachment image in packOutDoc.Attachments)
            {
                success &= ImportImageFromDocGroupLevel(edpl.ED, image,
                                             importRootName, root.ID);
            }
            foreach (Data.Group child in packOutDoc.Inventory.Groups)
            {
                // Using &= keeps importing the remaining groups after a failure while still
                // reporting false at the end.
                success &= ImportGroupFromDoc(edpl, root, child, packOutDoc.IsFromXC, !packOutDoc.IsFromXC);//If it is from XC then we don't want to attach anthing
            }

            if (attachementCacheIsNull)
                edpl.ED.CloseXSSCache();
            return success;
        }

        /// <summary>
        /// Resolves the target grouping first. With attach set, an existing child of the same name
        /// is reused, or else a new child is created. Without attach, the parent itself is used. If
        /// AttachGroup fails, content falls back to the parent. Nested groups are then imported
        /// with attach at its default of true, so only top-level groups can merge. Group
        /// attachments follow, then items.
        /// </summary>
        public static bool ImportGroupFromDoc(EDPL.EDPL edpl, GroupingDoc parent, Data.Group group, bool isFromXC, bool attach = true)
        {
            bool success = true;
            var existingChildID = 0;
            if (attach)
                existingChildID = edpl.ED.GroupChildExists(parent, group.Name);
            else
                existingChildID = parent.ID;

            // GroupChildExists returns 0 when no child has that name, which is the signal to
            // create one.
            if (existingChildID == 0)
            {
                //doesn't exist add the child to the parent.
                GroupingDoc child = new GroupingDoc()
                {
                    ID = edpl.ED.NextAvailGrpID,
                    Desc = group.Name,
                    Code = SketchClient.GetValidCodeFromName(group.Name)
                };
                if (!edpl.ED.AttachGroup(parent, child))
                    existingChildID = parent.ID;
                else
                    existingChildID = child.ID;
            }
            {
                GroupingDoc existingChild;
                // The resolved grouping becomes the parent for nested groups, so repeated names at
                // the same level are merged rather than duplicated.
                edpl.ED.Get(existingChildID, out existingChild);
                //now we should insert a list of items for the group
                foreach (Data.Group child in group.Groups)
                {
                    success &= ImportGroupFromDoc(edpl, existingChild, child, isFromXC);
                }

                int lineInsertLoc;
                // Starting from the group's current last item makes the imported items append
                // after any existing lines.
                edpl.ED.GetLastItemInGrp(existingChildID, out lineInsertLoc);

                foreach (PackOutAttachment attachment in group.Attachments)
                {
                    success &= ImportImageFromDocGroupLevel(edpl.ED, attachment, group.Name, existingChildID);
                }

                foreach (PackOutItem item in group.Items)
                {
                    var newInsertLoc = ImportItemFromDoc(edpl, item, existingChildID, lineInsertLoc, isFromXC);
                    // ImportItemFromDoc returns the anchor it was given when insertion fails, so
                    // an unchanged location counts as a failure. Each successful item then becomes
                    // the anchor for the next, which keeps the document's order.
                    success &= newInsertLoc != lineInsertLoc;
                    lineInsertLoc = newInsertLoc;
                }
                return success;
            }
        }

        /// <summary>
        /// Builds a line from the price list using the item's category and selector with activity
        /// "+", then overrides fields from the document. It inserts the line after lastItemId and
        /// then chains its attachments after it. It returns the ID of the last line inserted, or
        /// lastItemId unchanged when the main insert fails.
        /// </summary>
        public static int ImportItemFromDoc(EDPL.EDPL edpl, PackOutItem item, int groupId, int lastItemId, bool isFromXC)
        {
            var transferItem = TransferItemDoc.Create();
            //stanard justification is correct if it is from XSS
            transferItem.GetFromPriceList(edpl.PL, item.Cat, item.Sel, "+",
                                                               ItemFlags.UnitPrice | ItemFlags.LaborBurden | ItemFlags.CatData |
                                                               ItemFlags.Calculation,
                                                               LaborEfficienciesType.Standard);
            edpl.ED.SetVariationDefaults(transferItem);
            transferItem.Taxable = item.IsTaxable;
            transferItem.TaxableIsDefault = true;
            // Fallbacks: Cat "CGN" with an empty Sel becomes CGN/MISC, and an empty Cat becomes
            // USR/MISC whatever Sel holds.
            if (!String.IsNullOrEmpty(item.Cat))
            {
                transferItem.Cat = item.Cat;
                if (!String.IsNullOrEmpty(item.Sel))
                    transferItem.Sel = item.Sel;
                else
                {
                    transferItem.Sel = "MISC";
                }
            }
            else
            {
                transferItem.Cat = "USR";
                transferItem.Sel = "MISC";
            }
            transferItem.Act = "+";
            transferItem.Age = item.Age;
            transferItem.MaxDeprecPercent = 100d;
            transferItem.Desc = item.Desc;
            transferItem.Qty = item.Qty;
            // The calculation text is the quantity's string form, for example 2.5 becomes "2.5"
            // under a culture that uses a dot.
            transferItem.Calc = item.Qty.ToString();
            // NaN marks "no life expectancy supplied", so the default flag is kept instead.
            if (!Double.IsNaN(item.LifeExpectancy))
            {
                transferItem.LifeExpectancy = item.LifeExpectancy;
                transferItem.LifeExpectancyIsDefault = false;
            }
            else
            {
                transferItem.LifeExpectancyIsDefault = true;
            }

            // Documents produced by this export carry their cost, depreciation, tag and salvage
            // values, which are restored here; the "+" activity is created if needed and its
            // homeowner adjustment is cleared. Other documents only receive the estimate's default
            // tags.
            if (isFromXC)
            {
                transferItem.DeprecUse = item.Use;
                transferItem.Deprec = item.Depreciation;
                transferItem.DeprecType = item.DeprecType;
                transferItem.Recoverable = item.IsRecoverable;
                TransferItemActivityDoc actitivyDoc;
                actitivyDoc = transferItem.FindActivityCreateIfNeeded("+");
                actitivyDoc.MatNCS = item.MaterialCost;
                actitivyDoc.HomeownerAdjustment = 0.0;
                actitivyDoc.SetRepairedByHomeowner(false);
                actitivyDoc.LabBase = item.LaborCost;
                transferItem.Tags.FromString(item.Tags);
                transferItem.MarkedForReplacement = item.IsMarkedForReplacement;
                transferItem.SalvageAmount = item.SalvageAmount;
                transferItem.SalvageType = item.SalvageType;
                transferItem.ReportedCost = item.ReportedCost;
            }
            else
            {
                transferItem.AddDefaultTags(edpl.ED.Prm.Tags);
            }

            edpl.ED.Changed = true;

            var newInsertLoc = 0;
            // On failure, the original anchor is returned and the item's attachments are not
            // imported.
            if (edpl.ED.LIN_InsertItem(groupId, lastItemId,
                                        edpl.ED.NextAvailLinID, transferItem,
                                        0, LinInsertSource.Standard,
                                        false, false, false, out newInsertLoc))
            {
                // The new line's RefItemID becomes the anchor, so its attachments are inserted
                // directly after it.
                lastItemId = transferItem.RefItemID;
            }
            else
            {
                return lastItemId;
            }

            foreach (PackOutAttachment attachment in item.Attachments)
            {
                // Each successfully inserted attachment becomes the anchor for the next, which
                // keeps attachments in the document's order under their item.
                var i = ImportAttachmentFromDocItemLevel(edpl.ED, attachment, groupId, lastItemId, true);
                if (i != lastItemId)
                    lastItemId = i;
            }

            return lastItemId;

        }

        /// <summary>
        /// Only image attachments are handled; every other type returns false. The file is
        /// downloaded into a temporary file with the static client and the bucket from _doc, and
        /// the call blocks until the callback runs. On success, the bytes are stored and a project
        /// image tied to groupId is added. Any exception returns false.
        /// </summary>
        public static bool ImportImageFromDocGroupLevel(EstData estData, PackOutAttachment attachment, string groupName, int groupId)
        {
            switch (attachment.Type)
            {
                case PackOutAttachmentTypeEnum.Image:

                    FileStream fs = null;
                    try
                    {
                        fs = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite);
                        var imageDoc = new ProjImageDoc
                        {
                            Desc = String.Format("{0} - {1}", groupName, attachment.Note),
                            Type = attachment.Name,
                            GroupID = groupId,
                            DateTaken = attachment.DateTaken,
                            TakenBy = attachment.TakenBy,
                            ID = estData.Images.NextAvailID
                        };
                        // The download reports through a callback, possibly on another thread;
                        // waiting on this event makes result final before the method returns.
                        var semaphore = new ManualResetEvent(false);
                        var result = false;
                        _client.DownloadFileToAsync(_doc.XssConfig.XssBucket, attachment.XssPath, fs, (success) =>
                        {
                            // On failure, no image is added and result stays false, but the event
                            // is still set so the waiting thread is released.
                            if (success)
                            {
                                var b = new Byte[fs.Length];
                                fs.Seek(0, SeekOrigin.Begin);
                                fs.Read(b, 0, ((int)fs.Length));
                                estData.SetAttachmentSync(imageDoc.GetImageFile(true), b);
                                estData.Images.Add(imageDoc);
                                result = true;
                            }
                            semaphore.Set();
                            fs.Close();
                        });
                        semaphore.WaitOne();
                        return result;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }


        /// <summary>
        /// Maps the attachment to an attached image, note or sound line and inserts it after
        /// lastItemId. Image and sound lines are inserted inside the download callback; notes are
        /// inserted directly. The method waits on the event, then returns the new line's RefItemID,
        /// or lastItemId unchanged if nothing was inserted.
        /// </summary>
        public static int ImportAttachmentFromDocItemLevel(EstData estData, PackOutAttachment attachment, int groupId, int lastItemId, bool attached)
        {
            var fs = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite);
            var semaphore = new ManualResetEvent(false);
            var attachmentTrItem = TransferItemDoc.Create();
            switch (attachment.Type)
            {
                case PackOutAttachmentTypeEnum.Image:
                    attachmentTrItem.Type = Jalterel.Core.Project.TransferItemType.Image;
                    if (attachment.Note != null && !String.IsNullOrEmpty(attachment.Note))
                        attachmentTrItem.ItemImage.Desc = attachment.Note;
                    attachmentTrItem.Attached = attached;
                    attachmentTrItem.ItemImage.Type = attachment.Name;
                    attachmentTrItem.ItemImage.DateTaken = attachment.DateTaken;
                    attachmentTrItem.ItemImage.TakenBy = attachment.TakenBy;
                    _client.DownloadFileToAsync(_doc.XssConfig.XssBucket,
                                                                          attachment.XssPath,
                                                                          fs, (success) =>
                                                                          {
                                                                              if (success)
                                                                              {
                                                                                  var b = new Byte[fs.Length];
                                                                                  fs.Seek(0, SeekOrigin.Begin);
                                                                                  fs.Read(b, 0, ((int)fs.Length));
                                                                                  estData.SetAttachmentSync(
                                                                                      attachmentTrItem.ItemImage.
                                                                                          GetImageFile(true), b);
                                                                                  // lastItemId is captured by the callback, so the
                                                                                  // assignment below is visible to the return
                                                                                  // statement once WaitOne has returned.
                                                                                  if (estData.LIN_InsertItemIgnoreSplit(
                                                                                      groupId,
                                                                                      lastItemId,
                                                                                      estData.NextAvailLinID,
                                                                                      attachmentTrItem,
                                                                                      0,
                                                                                      LinInsertSource.Standard,
                                                                                          false))
                                                                                  {
                                                                                      lastItemId =
                                                                                          attachmentTrItem.RefItemID;
                                                                                  }
                                                                                  fs.Close();
                                                                              }
                                                                              semaphore.Set();
                                                                          });
                    break;

                case PackOutAttachmentTypeEnum.Text:
                    attachmentTrItem.Type = Jalterel.Core.Project.TransferItemType.Note;
                    attachmentTrItem.ItemNote.Text = attachment.Note;
                    // Imported notes are always marked internal, whatever IsInternal the
                    // attachment carried.
                    attachmentTrItem.ItemNote.InternalNote = true;
                    attachmentTrItem.Attached = attached;
                    if (estData.LIN_InsertItemIgnoreSplit(
                        groupId,
                        lastItemId,
                        estData.NextAvailLinID,
                        attachmentTrItem,
                        0,
                        LinInsertSource.Standard,
                            false))
                    {
                        lastItemId =
                            attachmentTrItem.RefItemID;
                    }
                    semaphore.Set();
                    break;

                case PackOutAttachmentTypeEnum.Sound:
                    attachmentTrItem.Type = Jalterel.Core.Project.TransferItemType.Sound;
                    if (attachment.Note != null && !String.IsNullOrEmpty(attachment.Note))
                        attachmentTrItem.ItemSound.Desc = attachment.Note;
                    attachmentTrItem.Attached = attached;
                    attachmentTrItem.ItemSound.DateTaken = attachment.DateRecorded;
                    _client.DownloadFileToAsync(_doc.XssConfig.XssBucket,
                                                                          attachment.XssPath,
                                                                          fs, (success) =>
                                                                          {
                                                                              if (success)
                                                                              {
                                                                                  var b = new Byte[fs.Length];
                                                                                  fs.Seek(0, SeekOrigin.Begin);
                                                                                  fs.Read(b, 0, ((int)fs.Length));
                                                                                  estData.SetAttachmentSync(
                                                                                      attachmentTrItem.ItemSound.
                                                                                          GetSoundFile(true), b);
                                                                                  if (estData.LIN_InsertItemIgnoreSplit(
                                                                                      groupId,
                                                                                      lastItemId,
                                                                                      estData.NextAvailLinID,
                                                                                      attachmentTrItem,
                                                                                      0,
                                                                                      LinInsertSource.Standard,
                                                                                      false))
                                                                                  {
                                                                                      lastItemId =
                                                                                          attachmentTrItem.RefItemID;
                                                                                  }
                                                                                  fs.Close();
                                                                              }
                                                                              semaphore.Set();
                                                                          });
                    break;

                default:
                    // Unknown types insert nothing and set the event at once, so WaitOne returns
                    // immediately with lastItemId unchanged.
                    semaphore.Set();
                    break;
            }
            // Blocks until the branch above, or its download callback, has set the event.
            semaphore.WaitOne();
            return lastItemId;
        }

    }
}
