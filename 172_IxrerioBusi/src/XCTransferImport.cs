/*
 * Imports an inventory transfer document into the open estimate as a new uniquely named root
 * group. Groups, line items, sublimits and image, sound and note attachments are created in the
 * estimate's own structures. Each attachment file is queued for a server-side copy into the
 * estimate's storage cache, and a batched copy request is sent once the import finishes. The
 * expected order is: InitXssCredentialsAsync completes with true, then ImportFromDoc, then
 * DownloadAttachments. DownloadAttachments waits until the copy has completed and then fetches
 * each copied file. Several fields are shared across these steps: the client, the copy list, the
 * file-name map and the flag recording whether this class opened the storage cache.
 */
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Busi.XCMil;
using Newtonsoft.Json;
using Sketch.CoreInterface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Xss.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using ErrorStatus = Ixrerio.Busi.Transfer.ErrorStatus;
using ItemFlags = Ixrerio.Busi.Transfer.ItemFlags;
using LinInsertSource = Ixrerio.Busi.EstimateData.LinInsertSource;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Holds per-import state, so one instance serves one import; the copy list, file-name map and
    /// external-file-ID counter are never cleared.
    /// </summary>
    public class XCTransferImport
    {
        /// <summary>
        /// Base description for the import root group; numbered variants are tried when an existing
        /// group already uses it.
        /// </summary>
        private const string NAME = "Inventory Import";
        /// <summary>
        /// Progress is reported each time the count of files still outstanding is a multiple of
        /// this value.
        /// </summary>
        private const int DOWNLOAD_UPDATE_PERIOD = 10;
        /// <summary>
        /// Number of digits in uint.MaxValue (10); ProvideNextExtFileID throws after carrying
        /// through more than this many characters.
        /// </summary>
        private readonly int MAX_LENGTH = uint.MaxValue.ToString().Length;

        /// <summary>
        /// Assigned only in InitXssCredentialsAsync, so ImportFromDoc can only send the copy
        /// request after that call has succeeded; otherwise the null client throws inside the try
        /// block and the import returns false.
        /// </summary>
        [NotNull]
        private XactStorageServiceClient _client;

        [NotNull]
        private XCTransferDoc _doc;

        /// <summary>
        /// Supplies the estimate data, price list and translator used throughout the import.
        /// </summary>
        [NotNull]
        private readonly EDPL.EDPL _edpl;

        /// <summary>
        /// Collects one copy request per attachment and is sent as a single batch at the end of
        /// ImportFromDoc.
        /// </summary>
        [NotNull]
        private readonly CopyFilesRequest _filesToCopy = new CopyFilesRequest()
        {
            Files = new List<CopyFileRequest>()
        };

        /// <summary>
        /// Maps each destination path in the cache to the bare file name; DownloadAttachments
        /// fetches each file by its name (the value).
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, string> _fileNames = new Dictionary<string, string>();

        /// <summary>
        /// True when this class opened the attachment cache itself, so this class is responsible
        /// for closing it afterwards.
        /// </summary>
        private bool _hadToInitXSS;
        /// <summary>
        /// Starts unset and is set once the batched copy completes; DownloadAttachments blocks on
        /// it so it never fetches files that have not been copied yet.
        /// </summary>
        private ManualResetEvent _downloadMutex = new ManualResetEvent(false);
        private XssCacheBase.CacheID _cacheId;
        /// <summary>
        /// Cleared by FillInTransferItem as soon as any item has a positive cost.
        /// </summary>
        private bool _allUnpriced = true;

        private bool _abortDownload;
        /// <summary>
        /// Most recent external file ID handed out; it is seeded in ImportFromDoc and advanced by
        /// ProvideNextExtFileID.
        /// </summary>
        private string _nextExtFileID;

        public XCTransferImport([NotNull]EDPL.EDPL edpl)
        {
            _edpl = edpl;
        }

        /// <summary>
        /// Runs on a pool thread, opens the attachment cache if needed, fetches the storage key for
        /// the estimate's profile, and builds the client. It reports success or failure through
        /// onComplete.
        /// </summary>
        public void InitXssCredentialsAsync([NotNull]EstData estData, Action<bool> onComplete)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                // Records the open only when the cache was missing, so cleanup later does not
                // close a cache that other code opened.
                if (estData.AttachmentCache == null)
                {
                    estData.InitXSSCache(true);
                    _hadToInitXSS = true;
                }
                Busi.XssCache.XssCacheBase.GetXssKey(estData.Xm8State, estData.EstimateDoc.Info.ProfileCode, k =>
                {
                    // A null key leaves _client unassigned and reports false.
                    if (k == null)
                    {
                        // Failed to retrieve the credentials
                        Core.Sys.SysAction.RunAction(onComplete, false);
                        return;
                    }

                    // The key ID is built from the profile code, the same value used for the key
                    // lookup.
                    var credentials = new XssCredentials()
                    {
                        Base64Key = k,
                        KeyId = "Ixrerio_" + estData.EstimateDoc.Info.ProfileCode
                    };

                    _client = new XactStorageServiceClient(credentials, XssCacheBase.BaseUrl);
                    Core.Sys.SysAction.RunAction(onComplete, true);
                });
            });
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and returns false if anything throws.
        /// rootGroupID is set before most of the work, so it can already hold the new group ID even
        /// when false is returned.
        /// </summary>
        public bool ImportFromDoc([NotNull]XCTransferDoc xciDoc, out int rootGroupID)
        {
            // The cache ID decides both the destination bucket and the sub-directory that every
            // copied attachment is written to.
            _cacheId = new XssCacheBase.CacheID() { ProfileCode = _edpl.ED.EstimateDoc.Info.ProfileCode, Guid = _edpl.ED.EstimateDoc.Info.ProjectGUID };
            if (!Core.Busi.XCMil.GlobalXCMILSearch.IsInitialized)
            {
                Core.Busi.XCMil.GlobalXCMILSearch.Initialize(_edpl.ED.Xm8State);
            }

            rootGroupID = -1;
            try
            {
                _doc = xciDoc;
                // If the estimate has no contents coverage, FirstOrDefault yields the default
                // pair, so the ID used below is 0.
                var contentsCoverage = _edpl.ED.EstimateDoc.GetCoverageIDsAndTypes().FirstOrDefault(coveragePair => coveragePair.Value == CovBaseType.Contents);

                var contentsCoverageID = contentsCoverage.Key;
                // Sublimits are imported first so that items can later resolve their sublimit
                // coverage by name.
                ImportSublimitsFromDoc(contentsCoverageID);

                IGroupingDoc dummy;
                string importRootGroupDesc = NAME;
                var nameCounter = 1;

                // Finds a free description: "Inventory Import", then "Inventory Import 1",
                // "Inventory Import 2", and so on, until no child of the root has that name.
                while (CollabUtils.GetByDesc(_edpl.ED.EstimateDoc.RootGroup, importRootGroupDesc, out dummy))
                {
                    importRootGroupDesc = string.Format("{0} {1}", NAME, nameCounter++);
                }

                rootGroupID = _edpl.ED.EstimateDoc.GetNextAvailGrpID();
                var importRootGroup = new GroupingDoc()
                {
                    Desc = importRootGroupDesc,
                    Code = SketchClient.GetValidCodeFromName(importRootGroupDesc),
                    ID = rootGroupID,
                    Type = GroupingType.Root,
                    CoverageID = contentsCoverageID,
                    SubcoverageID = 0,
                    Source = GroupingSource.NotSet
                };

                var ed = _edpl.ED;
                // Seeds the counter; because ProvideNextExtFileID increments a non-empty value,
                // the first ID it returns is one past this seed.
                _nextExtFileID = ed.EstimateDoc.GetNextAvailExtFileID();

                // Top-level attachments become project images filed under the new root group, and
                // each one queues a file copy.
                foreach (var attachmentDoc in xciDoc.Attachments)
                {
                    if (attachmentDoc == null)
                    {
                        continue;
                    }

                    var image = new ProjImageDoc()
                    {
                        Desc = string.Format("{0} - {1}", importRootGroupDesc, attachmentDoc.Note),
                        Type = attachmentDoc.Name,
                        GroupID = importRootGroup.ID,
                        DateTaken = attachmentDoc.DateTaken,
                        TakenBy = attachmentDoc.TakenBy,
                        FilterID = importRootGroup.GetFullID(),
                        ID = ed.EstimateDoc.Images.NextAvailableId(),
                    };

                    var fileNameOptions = new CreateAttachmentOptions(ed.Estimate.Info.ProjectGUID);
                    var fileName = image.GetImageFile(fileNameOptions, ProvideNextExtFileID);
                    PrepAttachmentForCopy(fileName, attachmentDoc);
                    ed.EstimateDoc.Images.Items.Add(image);
                }

                // The root group is attached before its children are imported, because
                // ImportGroupFromDoc looks up and attaches child groups under it.
                _edpl.ED.AttachGroup(_edpl.ED.EstimateDoc.RootGroup, importRootGroup);

                // Null entries in the document are skipped here and at every nested level.
                foreach (var group in xciDoc.Inventory.Groups)
                {
                    if (group == null)
                    {
                        continue;
                    }

                    ImportGroupFromDoc(importRootGroup, group);
                }

                if (_allUnpriced)
                {
                    // if all items have 0 as their total cost, leave NewProject as true to make sure that the estimate recalculates upon opening
                    _edpl.ED.NewProject = true;
                }

                // The copy runs asynchronously. Whatever the outcome, its callback releases
                // _downloadMutex so that DownloadAttachments can continue; a failed copy first
                // sets AbortDownload, so the waiting download then stops.
                if (_filesToCopy.Files.Count > 0)
                {
                    ManualResetEvent waitEvent = new ManualResetEvent(false);
                    _client.CopyFilesAsync(_filesToCopy, true, response =>
                    {
                        if (!response.Success)
                        {
                            AbortDownload = true;
                        }

                        // The cache is closed here when this class opened it; DownloadAttachments
                        // reopens it through InitXssCredentialsAsync before fetching.
                        if (_hadToInitXSS)
                        {
                            _edpl.ED.CloseXSSCache();
                        }
                        _downloadMutex.Set();
                        waitEvent.Set();
                    });
                }
                else if (_hadToInitXSS)
                {
                    _edpl.ED.CloseXSSCache();
                    _hadToInitXSS = false;
                }

                // With no attachments there is nothing to download, and setting the flag also
                // closes a cache opened here.
                if (_fileNames.Count == 0)
                {
                    AbortDownload = true;
                }
            }
            catch
            {
                // Closes a cache this class opened before reporting failure.
                if (_hadToInitXSS)
                {
                    _edpl.ED.CloseXSSCache();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the next external file ID by incrementing the trailing digits of the last one,
        /// carrying leftward. For example "A19" becomes "A20", and "A99" wraps to "A00" and then
        /// hits the non-digit, producing "A100".
        /// </summary>
        private string ProvideNextExtFileID()
        {
            // With no value yet, the estimate is asked for its next free ID as is.
            if (String.IsNullOrEmpty(_nextExtFileID))
            {
                _nextExtFileID = _edpl.ED.EstimateDoc.GetNextAvailExtFileID();
            }
            else
            {
                // count tracks how many characters from the right have been processed, for the
                // length limit below.
                int count = 0;
                for (int i = _nextExtFileID.Length - 1; i >= 0; i--)
                {
                    count++;
                    if (Char.IsDigit(_nextExtFileID[i]))
                    {
                        int charValue = int.Parse(_nextExtFileID[i].ToString());
                        if (charValue < 9)
                        {
                            charValue = charValue + 1;
                            _nextExtFileID = _nextExtFileID.Substring(0, i) + charValue + _nextExtFileID.Substring(i + 1);
                            break;
                        }
                        else
                        {
                            charValue = 0;
                            _nextExtFileID = _nextExtFileID.Substring(0, i) + charValue + _nextExtFileID.Substring(i + 1);
                        }
                    }
                    else
                    {
                        // Reached after any trailing 9s have wrapped to 0; a "1" is inserted after
                        // the non-digit and a "0" appended, which adds one digit in total.
                        _nextExtFileID = _nextExtFileID.Substring(0, i + 1) + "1" + _nextExtFileID.Substring(i + 2) + "0";
                        break;
                    }

                    // Only reached after a 9 wraps to 0, so this throws when more than MAX_LENGTH
                    // consecutive trailing 9s are carried.
                    if (count > MAX_LENGTH)
                    {
                        throw new Exception("Too long!");
                    }
                }
            }

            return _nextExtFileID;
        }

        /// <summary>
        /// Set by a failed copy, by an import with no files, or by callers; the download loop
        /// checks it before each fetch and in each callback.
        /// </summary>
        public bool AbortDownload
        {
            get
            {
                return _abortDownload;
            }
            set
            {
                _abortDownload = value;
                // Closing only when setting to true, and clearing the flag afterwards, ensures the
                // cache is closed once rather than on every assignment.
                if (_abortDownload && _hadToInitXSS)
                {
                    _edpl.ED.CloseXSSCache();
                    _hadToInitXSS = false;
                }
            }
        }

        /// <summary>
        /// Fetches every copied file on a pool thread after the copy finishes, reporting progress
        /// as a fraction from 0 to 1. With no files, it reports 1 immediately. If the credentials
        /// cannot be obtained, nothing is fetched and no progress is reported.
        /// </summary>
        public void DownloadAttachments(Action<double> updateProgressCallback = null)
        {
            if (_fileNames.Count > 0)
            {
                ThreadPool.QueueUserWorkItem(state =>
                {
                    // Blocks until the copy callback in ImportFromDoc has signalled.
                    _downloadMutex.WaitOne();

                    ManualResetEvent waitEvent = new ManualResetEvent(false);
                    // Reopens the cache and client, because the copy callback may have closed the
                    // cache it had opened.
                    InitXssCredentialsAsync(_edpl.ED, b =>
                    {
                        if (b)
                        {
                            int total, count;
                            total = count = _fileNames.Count;
                            try
                            {
                                if (AbortDownload)
                                {
                                    // The event must be set before returning, because the finally
                                    // block waits on it and would otherwise block forever.
                                    waitEvent.Set();
                                    return;
                                }

                                foreach (var pair in _fileNames)
                                {
                                    if (AbortDownload)
                                    {
                                        waitEvent.Set();
                                        return;
                                    }

                                    // Fetches are started in sequence but complete asynchronously;
                                    // the finally block waits until the last callback signals.
                                    _edpl.ED.GetAttachment(pair.Value, bytes =>
                                    {
                                        if (!AbortDownload)
                                        {
                                            lock (_fileNames)
                                            {
                                                // The countdown is decremented under a lock because
                                                // callbacks may arrive on different threads; the
                                                // last callback to arrive releases the wait.
                                                if (--count <= 0)
                                                {
                                                    waitEvent.Set();
                                                }

                                                // With 25 files, progress is reported at counts 20,
                                                // 10 and 0, giving 0.2, 0.6 and 1.0.
                                                if (count % DOWNLOAD_UPDATE_PERIOD == 0)
                                                {
                                                    Core.Sys.SysAction.RunAction(updateProgressCallback, 1 - ((double)count / total));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            waitEvent.Set();
                                        }
                                    });
                                }
                            }
                            finally
                            {
                                // Waits for all fetches to finish, or for an abort, before closing
                                // a cache this class opened.
                                waitEvent.WaitOne();
                                if (_hadToInitXSS)
                                {
                                    _edpl.ED.CloseXSSCache();
                                }
                            }
                        }
                    });
                });
            }
            else
            {
                Core.Sys.SysAction.RunAction(updateProgressCallback, 1);
            }
        }

        /// <summary>
        /// Queues a copy from the transfer document's bucket to the estimate cache path, and
        /// records the path-to-name mapping used by DownloadAttachments. Adding the same
        /// destination path twice throws from the dictionary.
        /// </summary>
        private void PrepAttachmentForCopy(string fileName, XCTransferAttachment attachment)
        {
            var path = Path.Combine(_cacheId.SubDirPath, fileName);
            var copyFile = new CopyFileRequest()
            {
                SourceBucket = _doc.XssConfig.XssBucket,
                SourcePath = attachment.XssPath,
                DestinationBucket = _cacheId.BucketName,
                DestinationPath = path
            };
            _filesToCopy.Files.Add(copyFile);
            _fileNames.Add(path, fileName);
        }

        /// <summary>
        /// Adds each document sublimit to the contents coverage unless a sublimit with that name
        /// already exists; existing ones keep their current amounts.
        /// </summary>
        private void ImportSublimitsFromDoc(int contentsCoverageID)
        {
            if (_doc.Sublimits.Count > 0)
            {
                foreach (var sublimit in _doc.Sublimits)
                {
                    // The coverage is looked up again on each pass; with an ID of 0 and no
                    // matching coverage, the access on the next line would throw.
                    var coverage = _edpl.ED.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetByID(contentsCoverageID);
                    var subLimit = coverage.SubLimits.Get(sublimit.Name);
                    if (subLimit == null)
                    {
                        subLimit = new SubLimitDoc()
                        {
                            SingleAmount = sublimit.SingleAmount,
                            AggregateAmount = sublimit.AggregateAmount,
                            ID = _edpl.ED.EstimateDoc.Adm.CoverageLossInfo.Coverages.NextAvailableId(),
                            Feature = sublimit.Name,
                        };

                        coverage.SubLimits.Add(subLimit);
                    }
                }
            }
        }

        /// <summary>
        /// Finds or creates the estimate group for a document group, then recurses into its child
        /// groups, attachments and items. With attach set to false, the parent itself is used as
        /// the target.
        /// </summary>
        private void ImportGroupFromDoc([NotNull] GroupingDoc parent, [NotNull] Group group, bool attach = true)
        {
            int groupID;
            // GroupChildExists returns 0 when no child of the parent has this name, so groups with
            // the same name under the same parent are merged.
            if (attach)
            {
                groupID = _edpl.ED.GroupChildExists(parent, group.Name);
            }
            else
            {
                groupID = parent.ID;
            }

            // A group is created only when no existing one was found.
            if (groupID == 0)
            {
                var newGroupID = _edpl.ED.EstimateDoc.GetNextAvailGrpID();
                var newGroup = new GroupingDoc()
                {
                    ID = newGroupID,
                    Desc = group.Name,
                    Code = SketchClient.GetValidCodeFromName(group.Name),
                };
                // If attaching fails, the parent's ID is used so that the children still have a
                // home.
                if (!_edpl.ED.AttachGroup(parent, newGroup))
                {
                    groupID = parent.ID;  // fall back if attach fails so the children don't get dropped in limbo
                }
                else
                {
                    groupID = newGroup.ID;
                }
            }

            // Looks up the doc for the chosen ID so that nested groups and images can be filed
            // under it.
            GroupingDoc g;
            _edpl.ED.EstimateDoc.Get(groupID, out g);
            foreach (var childGroup in group.Groups)
            {
                if (childGroup == null)
                {
                    continue;
                }

                ImportGroupFromDoc(g, childGroup);
            }

            // Group-level attachments become project images under this group, each queuing a file
            // copy in the same way as the root attachments.
            foreach (var attachmentDoc in group.Attachments)
            {
                if (attachmentDoc == null)
                {
                    continue;
                }
                
                var id = new ProjImageDoc()
                {
                    Desc = string.Format("{0} - {1}", group.Name, attachmentDoc.Note),
                    Type = attachmentDoc.Name,
                    GroupID = g.ID,
                    DateTaken = attachmentDoc.DateTaken,
                    TakenBy = attachmentDoc.TakenBy,
                    FilterID = g.GetFullID(),
                    ID = _edpl.ED.EstimateDoc.Images.NextAvailableId(),
                };

                var fileNameOptions = new CreateAttachmentOptions(_edpl.ED.Estimate.Info.ProjectGUID);
                var fileName = id.GetImageFile(fileNameOptions, ProvideNextExtFileID);
                PrepAttachmentForCopy(fileName, attachmentDoc);
                _edpl.ED.EstimateDoc.Images.Items.Add(id);
            }

            // Items are appended to the resolved group ID, which may be the parent's when creating
            // the group failed.
            foreach (var item in group.Items)
            {
                if (item == null)
                {
                    continue;
                }

                ImportItemFromDoc(item, groupID);
            }
        }

        /// <summary>
        /// Sets the item's sublimit name and resolves its coverage ID under the estimate's contents
        /// coverage.
        /// </summary>
        private void SetTransferItemSublimitFromItem([NotNull] TransferItemDoc destination, [NotNull] XCTransferItem source)
        {
            var contentsCoverage = _edpl.ED.EstimateDoc.GetCoverageIDsAndTypes().FirstOrDefault(coveragePair => coveragePair.Value == CovBaseType.Contents);

            var contentsCoverageID = contentsCoverage.Key;
            // The document item's sublimit name is resolved against the contents coverage ID,
            // which is 0 when the estimate has no contents coverage.
            var sublimitCoverageID = _edpl.ED.GetSubCovID(contentsCoverageID, source.Sublimit);

            destination.SubLimitCoverageName = source.Sublimit;
            destination.KnownSubLimitCoverageID = sublimitCoverageID;
            destination.CoverageBaseType = CovBaseType.Contents;
        }

        /// <summary>
        /// Builds a transfer item from the price list when Cat/Sel match, or as an unpriced
        /// material line otherwise. It then fills in the document values, appends the item to the
        /// group, and adds the item's attachments.
        /// </summary>
        private void ImportItemFromDoc([NotNull] XCTransferItem item, int groupId)
        {
            TransferItemDoc trItem = TransferItemDoc.Create();

            // The lookup is awaited by blocking on Result, so the import stays synchronous on the
            // caller's thread.
            var errorStatus = trItem.GetFromPriceList(trItem.Container, _edpl.PL, item.Cat, item.Sel, "+", ItemFlags.AllowAllCheck | ItemFlags.CheckGroup | ItemFlags.VerifyItemData, LaborEfficienciesType.regular, _edpl.Translator).Result;
            if (errorStatus == ErrorStatus.Success)
            {
                // try to update params
                var activity = trItem.ItemActivities.Items.FirstOrDefault();
                if (activity != null)
                {
                    var assembly = activity.ItemAssemblies.Items.Cast<TransferItemAssemblyDoc>().FirstOrDefault();
                    if (assembly != null)
                    {
                        // For a matched item, the first assembly's unit price is replaced with the
                        // document's material cost.
                        assembly.Component.BaseUnitPrice = item.MaterialCost;
                    }
                }
            }
            else  // unpriced item
            {
                // A failed lookup gets a single "+" activity with one material component, whose
                // code is Cat followed by Sel and whose price is the material cost.
                trItem.Unit = _edpl.ED.EstimateDoc.GetDefaultUnit();

                // add material cost
                var activity = TransferItemActivityDoc.Create();
                activity.Act = "+";
                var assembly = TransferItemAssemblyDoc.Create();
                assembly.DirectYield = 1;
                assembly.Component = new TransferMaterialComponentDoc()
                {
                    Code = item.Cat + item.Sel,
                    Desc = item.Desc,
                    Unit = _edpl.ED.EstimateDoc.GetDefaultUnit(),
                    BaseUnitPrice = item.MaterialCost,
                    Taxable = true,
                };
                activity.ItemAssemblies.AddFromOtherContainer(assembly, assembly.Container, null);
                trItem.ItemActivities.AddFromOtherContainer(activity);
            }

            // Variation defaults are applied before Cat/Sel are overwritten below.
            _edpl.ED.SetVariationDefaults(trItem);

            // An empty Sel falls back to the misc selector; an empty Cat falls back to the
            // user-defined category together with the misc selector.
            if (!String.IsNullOrEmpty(item.Cat))
            {
                trItem.Cat = item.Cat;
                if (!String.IsNullOrEmpty(item.Sel))
                {
                    trItem.Sel = item.Sel;
                }
                else
                {
                    trItem.Sel = _edpl.Translator.GetMiscSelector(_edpl.NonEnglishBasedPL());
                }
            }
            else  // unpriced item
            {
                trItem.Cat = _edpl.ED.Translator.GetUserDefinedCategory(_edpl.ED.EstimateDoc.EmbeddedPL.NonEnglishBased);
                trItem.Sel = _edpl.Translator.GetMiscSelector(_edpl.NonEnglishBasedPL());
            }
            // Blocks until the category doc exists, because MatDist is read from it further down.
            trItem.GetOrCreateCatDoc(trItem.Container, _edpl.PL, _edpl.Translator, _edpl.NonEnglishBasedPL()).Wait();

            // NaN marks an unset life expectancy; the first entry of the category's depreciation
            // list is used instead, when there is one.
            if (double.IsNaN(item.LifeExpectancy))
            {
                // life expectancy wasn't set, attempt to set it to always be deprecated
                using (var semaphore = new ManualResetEvent(false))
                {
                    _edpl.ED.GetDeprListAsync(item.Cat, lifeExpectancyList =>
                    {
                        var first = lifeExpectancyList.FirstOrDefault();
                        if (first != null)
                        {
                            trItem.LifeExpectancy = first.LifeExpectancy;
                        }
                        semaphore.Set();
                    });

                    // Fills in the item while the depreciation lookup runs, then waits for the
                    // lookup so the life expectancy is set before the item is appended.
                    FillInTransferItem(item, trItem);
                    semaphore.WaitOne();
                }
            }
            else
            {
                trItem.LifeExpectancy = item.LifeExpectancy;
                FillInTransferItem(item, trItem);
            }

            // A category with a MatDist of 100 marks the item as repaired by the homeowner.
            if (trItem.GetCatDoc(_edpl.Translator, _edpl.NonEnglishBasedPL()).MatDist == 100)
            {
                trItem.SetRepairedByHomeowner(trItem.Container, _edpl.ED.GetGeneralDataProvider(), _edpl.ED.EstimateDoc, true, false);
            }

            _edpl.ED.Changed = true;

            // The item is appended with a new line ID, which the attachment loop reuses to modify
            // this same line.
            var linId = _edpl.ED.EstimateDoc.GetNextAvailLinID();
            _edpl.ED.LIN_AppendItem(groupId, linId, trItem.ToContainer(), 0);

            // An attachment flagged OriginalDescription only supplies the original item
            // description; the other attachments become separate line items in the same group.
            foreach (var attachment in item.Attachments)
            {
                if (attachment.OriginalDescription)
                {
                    trItem.OriginalItemDesc = attachment.Note;
                    _edpl.ED.LIN_ModifyItemNoPLCheck(linId, trItem.ToContainer(), false, true);
                }
                else
                {
                    ImportAttachmentFromDocItemLevel(_edpl.ED, attachment, groupId, true);
                }
            }
        }

        /// <summary>
        /// Copies the document values onto the transfer item and prices its "+" activity. It also
        /// clears _allUnpriced when a cost is positive and sets the item's sublimit.
        /// </summary>
        private void FillInTransferItem(XCTransferItem item, TransferItemDoc trItem)
        {
            trItem.Act = "+";
            trItem.Age = item.Age;
            trItem.MaxDeprecPercent = 100;
            trItem.Desc = item.Desc;
            trItem.Qty = item.Qty;
            // The invariant culture keeps the decimal point fixed, so a quantity of 2.5 is written
            // as "2.5" regardless of the user's locale.
            trItem.Calc = item.Qty.ToString(CultureInfo.InvariantCulture);
            trItem.DeprecCondition = item.Condition;
            trItem.Deprec = item.Depreciation;
            trItem.DeprecType = item.DeprecType;
            trItem.Recoverable = !item.NonRecoverable;
            trItem.Taxable = !item.Exempt;
            trItem.OriginalVendor = item.OriginalVendor;

            var activity = (TransferItemActivityDoc)trItem.ItemActivities.FindActivityCreateIfNeeded("+");

            // A valid price doc supplies the activity's prices directly; otherwise the material
            // and labor costs are written by hand.
            if (item.PriceDoc.IsValid)
            {
                item.PriceDoc.AssignToActivityDoc(activity);

                if (item.PriceDoc.GetTotalValue() > 0)
                {
                    _allUnpriced = false;
                }
            }
            else if (activity != null)
            {
                // If the activity already has a nonzero MatCS, the material cost replaces it
                // there; otherwise it goes into MatNCS.
                if (!SysMath.IsZero(activity.MatCS))
                {
                    activity.MatCS = item.MaterialCost;
                }
                else
                {
                    activity.MatNCS = item.MaterialCost;
                }

                activity.HomeownerAdjustment = 0;
                activity.SetRepairedByHomeowner(trItem.Container, false);
                activity.LabBase = item.LaborCost;

                // For example, a material cost of 0 and a labor cost of 5 gives 5 > 0, which marks
                // the import as priced.
                if (item.MaterialCost + item.LaborCost > 0)
                {
                    _allUnpriced = false;
                }
            }

            // Items without tags get the estimate's default tags.
            if (string.IsNullOrEmpty(item.Tags))
            {
                trItem.AddDefaultTags(_edpl.ED.EstimateDoc.Prm.Tags);
            }
            else
            {
                trItem.Tags.FromString(item.Tags);
            }

            trItem.MarkedForReplacement = item.IsMarkedForReplacement;
            trItem.SalvageAmount = item.SalvageAmount;
            trItem.SalvageType = item.SalvageType;
            trItem.ReportedCost = item.ReportedCost;
            // An Undefined source is recorded as Imported; both source fields follow this rule.
            trItem.ItemAddedSource = item.ItemAddedSource == SourceEnum.Undefined ? SourceEnum.Imported : item.ItemAddedSource;
            trItem.Source = item.Source == SourceEnum.Undefined ? SourceEnum.Imported : item.Source;
            // The owner is left unchanged when the estimate has no info.
            if (_edpl.ED.EstimateDoc.Info != null)
            {
                trItem.Owner = _edpl.ED.EstimateDoc.Info.User;
            }

            SetTransferItemSublimitFromItem(trItem, item);
        }

        /// <summary>
        /// Appends an image, sound or note line item to the group for one item-level attachment;
        /// image and sound also queue their file for copying. Any other attachment type adds
        /// nothing.
        /// </summary>
        private void ImportAttachmentFromDocItemLevel([NotNull]EstData estData, [NotNull]XCTransferAttachment attachment, int groupId, bool attached)
        {
            TransferItemDoc item = TransferItemDoc.Create();
            var fileNameOptions = new CreateAttachmentOptions(estData.Estimate.Info.ProjectGUID);

            // Each case takes a fresh line ID when appending, so every attachment becomes its own
            // line.
            switch (attachment.Type)
            {
                case XCTransferAttachmentTypeEnum.Image:
                    item.Type = TransferItemType.Image;

                    if (!String.IsNullOrEmpty(attachment.Note))
                    {
                        item.ItemImage.Desc = attachment.Note;
                    }
                    item.Attached = attached;
                    item.ItemImage.Type = attachment.Name;
                    item.ItemImage.DateTaken = attachment.DateTaken;
                    item.ItemImage.TakenBy = attachment.TakenBy;
                    PrepAttachmentForCopy(item.ItemImage.GetImageFile(fileNameOptions, ProvideNextExtFileID), attachment);
                    estData.LIN_AppendItem(groupId, estData.EstimateDoc.GetNextAvailLinID(), item.ToContainer(), 0, LinInsertSource.Add, false);

                    break;
                case XCTransferAttachmentTypeEnum.Sound:
                    item.Type = TransferItemType.Sound;

                    if (!String.IsNullOrEmpty(attachment.Note))
                    {
                        item.ItemSound.Desc = attachment.Note;
                    }
                    item.Attached = attached;
                    item.ItemSound.DateTaken = attachment.DateRecorded;
                    PrepAttachmentForCopy(item.ItemSound.GetSoundFile(fileNameOptions, ProvideNextExtFileID), attachment);
                    estData.LIN_AppendItem(groupId, estData.EstimateDoc.GetNextAvailLinID(), item.ToContainer(), 0, LinInsertSource.Add, false);

                    break;
                // A text attachment has no file, so nothing is queued for copying.
                case XCTransferAttachmentTypeEnum.Text:
                    item.Type = TransferItemType.Note;
                    item.ItemNote.Text = attachment.Note;
                    item.ItemNote.InternalNote = attachment.IsInternal;
                    item.Attached = attached;
                    estData.LIN_AppendItem(groupId, estData.EstimateDoc.GetNextAvailLinID(), item.ToContainer(), 0, LinInsertSource.Add, false);
                    break;
            }
        }
    }
}
