/*
 * Moves an estimate's attachments between the document and an XSS cache held by this EstData, and
 * checks whether the estimate can be sent to AltaBex. MakeXSSCache sets up the cache
 * authentication token and opens a cache for a profile and path. The instance methods read and
 * write through the _xssAccessCache field. ConvertToXSS uploads document attachments and marks
 * them as uploaded; ConvertAwayFromXSS and its async form download them and write the bytes back
 * into the document. Missing bytes are replaced by a placeholder resource. CanSendToAltaBex runs
 * four tests that OR flags into one status, which GenerateAltaBexErrorStringFromStatus turns into
 * a message.
 */
using System;
using System.IO;
using Core.Sys;
using Core.Busi;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjDoc;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Data.Res;
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;
using System.Linq;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;

using Res = Ixrerio.Data.Res;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        private static readonly object _renameLock = new object();
        /// <summary>
        /// Tag and file-type pairs passed to GetAttachmentsNotXSSUploaded, so ConvertToXSS uploads
        /// only attachments under these tags; the type is later stored with the upload mark and
        /// picks the placeholder.
        /// </summary>
        private static readonly List<Tuple<string, ExtFileType>> XSS_ATTACHMENT_DOC_TAGS =
            new List<Tuple<string, ExtFileType>>
            {
                Tuple.Create("IMAGE", ExtFileType.Image),
                Tuple.Create("SOUND", ExtFileType.Audio)
            };
        /// <summary>
        /// Tags passed as the exclusion list alongside XSS_ATTACHMENT_DOC_TAGS, so attachments
        /// under them are left out of ConvertToXSS.
        /// </summary>
        private static readonly List<string> XSS_ATTACHMENT_DOC_TAGS_EXCLUDE =
            new List<string> { "SKETCH_UNDERLAY_IMAGES", "PROJECT_INFO" };

        /// <summary>
        /// Pairs a grouping with a transfer item; both properties are settable and start as null.
        /// </summary>
        public class ItemPair
        {
            public GroupingDoc Grouping { get; set; }
            public TransferItemDoc TransferItem { get; set; }
        }

        /// <summary>
        /// Holds the ID of the item that others are attached to, plus a stack of those attached
        /// items; the stack returns them in last-pushed, first-popped order.
        /// </summary>
        private class ItemAttachments
        {
            public readonly int ItemAttachedToID;
            public readonly Stack<TransferItemDoc> AttachedItems = new Stack<TransferItemDoc>();
            public ItemAttachments(int itemAttachedToID)
            {
                ItemAttachedToID = itemAttachedToID;
            }
        }

        #region XSS Handling

        /// <summary>
        /// Returns a new, opened cache that the caller owns and must dispose, as the copy methods
        /// below do with using or Dispose.
        /// </summary>
        public static IXssCache MakeXSSCache(IXm8State state, string profileCode, string xssPath)
        {
            // Builds other than Online set the authentication token on every call, using
            // GetValidProfiles. Online builds set it only once, on the first call while
            // XssCacheBase is not yet initialized, and then use every profile key from
            // ProfileMethods.
            if (BuildType.Online != BuildOnlineEnum.Online)
            {
                string env;
                IniFileRecord.GetXactNetEnvironment(state.CoreTables, out env);
                var validProfiles = state.CoreTables.GetValidProfiles().ToList();
                // New XSS WS now requires a cdKey/environment/profile to access
                XssCacheBase.InitializeAuthenticationToken(IniFileRecord.GetCDKey(state.CoreTables), env, validProfiles);
            }
            else if (!XssCacheBase.IsInitialized)
            {
                string env;
                IniFileRecord.GetXactNetEnvironment(state.CoreTables, out env);
                var validProfiles = (from pair in state.CoreTables.ProfileMethods.GetAllProfiles() select pair.Key).ToList();
                XssCacheBase.InitializeAuthenticationToken(IniFileRecord.GetCDKey(state.CoreTables), env, validProfiles);
            }

            // The factory creates the cache instance; Open then binds it to the profile code and
            // path given.
            IXssCache rtn = XssCacheFactory.Current.CreateXssCache();

            rtn.Open(profileCode, xssPath);

            return rtn;
        }

        /// <summary>
        /// Disposes the current cache and clears the field, so a second call does nothing; the
        /// attachment methods below need the field to be set and fail with a null reference after
        /// this.
        /// </summary>
        public void CloseXSSCache()
        {
            if (_xssAccessCache != null)
            {
                _xssAccessCache.Dispose();
                _xssAccessCache = null;
            }
        }

        /// <summary>
        /// Blocking read through the cache; the copy and convert methods treat a null result as a
        /// missing file.
        /// </summary>
        public byte[] GetAttachmentSync(string filename)
        {
            return _xssAccessCache.GetByteArray(filename);
        }

        /// <summary>
        /// Returns the cache's success flag for the write.
        /// </summary>
        public bool SetAttachmentSync(string filename, byte[] file)
        {
            return _xssAccessCache.PutByteArray(filename, file);
        }

        /// <summary>
        /// onComplete gets the bytes, or null, when the cache finishes the read.
        /// </summary>
        public void GetAttachment(string filename, Action<byte[]> onComplete)
        {
            _xssAccessCache.GetByteArrayAsync(filename, onComplete);
        }

        /// <summary>
        /// Same write as SetAttachmentSync, but the cache's success flag is dropped.
        /// </summary>
        public void SetAttachment(string filename, byte[] file)
        {
            _xssAccessCache.PutByteArray(filename, file);
        }

        /// <summary>
        /// Enables support for replacing attachment markers with the correct XSS attachment base-64 encoded text 
        /// that the receiving software can use.
        /// </summary>
        public void ConvertAwayFromXSSAsync([NotNull] XactDoc doc, [NotNull] Action onComplete, bool onlyNonArchived = false)
        {
            // For each tuple, Item1 is the key handed to MarkAttachmentNotXSSUploaded, Item2 is
            // the cache file name, and Item3 is the file type used for a placeholder.
            List<Tuple<string, string, ExtFileType>> attachmentData = doc.GetAttachmentsXSSUploaded(onlyNonArchived);

            AsyncTask.Begin()
                .ForEach(attachmentData,
                    (attachmentData_, completer) => GetAttachment(attachmentData_.Item2, bytes =>
                    {
                        // A read that comes back null still gets written, as placeholder bytes, so
                        // the marker is always converted.
                        if (bytes == null)
                            bytes = GetXSSPlaceholderForMissingFile(attachmentData_.Item3);
                        doc.MarkAttachmentNotXSSUploaded(attachmentData_.Item1, bytes);
                        completer.Continue();
                    })
                )
                .Next(completer =>
                {
                    // Runs in the step chained after the ForEach, so onComplete follows the
                    // per-item callbacks that call Continue.
                    onComplete.RunAction();
                    completer.CompleteTask();
                })
            .Start();
        }

        /// <summary>
        /// Blocking form of ConvertAwayFromXSSAsync: every uploaded attachment is read in turn and
        /// written back into the document, with placeholder bytes when the cache returns null.
        /// </summary>
        public void ConvertAwayFromXSS([NotNull] XactDoc doc, bool onlyNonArchived = false)
        {
            List<Tuple<string, string, ExtFileType>> attachmentData = doc.GetAttachmentsXSSUploaded(onlyNonArchived);

            foreach (Tuple<string, string, ExtFileType> attachmentMarkers in attachmentData)
            {
                byte[] bytes = GetAttachmentSync(attachmentMarkers.Item2);
                if (bytes == null)
                    bytes = GetXSSPlaceholderForMissingFile(attachmentMarkers.Item3);
                doc.MarkAttachmentNotXSSUploaded(attachmentMarkers.Item1, bytes);
            }
        }


        /// <summary>
        /// Overload for callers that do not need to know whether any attachment was found.
        /// </summary>
        public bool ConvertToXSS([NotNull] XactDoc doc)
        {
            bool dummy;
            return ConvertToXSS(doc, out dummy);
        }


        /// <summary>
        /// Returns false if any cache write failed; changedData is true whenever at least one
        /// attachment needed uploading, even if writes failed.
        /// </summary>
        public bool ConvertToXSS([NotNull] XactDoc doc, out bool changedData)
        {
            bool rtn = true;
            List<Tuple<string, string, ExtFileType>> attachmentData =
                doc.GetAttachmentsNotXSSUploaded(XSS_ATTACHMENT_DOC_TAGS, XSS_ATTACHMENT_DOC_TAGS_EXCLUDE);

            foreach (var attachmentMarkers in attachmentData)
            {
                byte[] bytes = doc.GetAttachment(attachmentMarkers.Item1);
                string destFilename = attachmentMarkers.Item2;
                // An empty or null target name becomes a new GUID string, which is also what gets
                // recorded in the mark below.
                if (String.IsNullOrEmpty(destFilename))
                    destFilename = Guid.NewGuid().ToString();
                if (bytes == null)
                    bytes = GetXSSPlaceholderForMissingFile(attachmentMarkers.Item3);
                // The write is placed before && so it runs for every attachment even after an
                // earlier failure; a single false keeps rtn false, so true, false, true gives
                // false.
                rtn = _xssAccessCache.PutByteArray(destFilename, bytes) && rtn;
                // The attachment is marked as uploaded under destFilename whatever the write
                // returned.
                doc.MarkAttachmentXSSUploaded(attachmentMarkers.Item1, destFilename, attachmentMarkers.Item3);
            }

            // Counts the attachments found, not the writes that succeeded.
            changedData = attachmentData.Count > 0;
            return rtn;
        }

        /// <summary>
        /// This will copy the XSS files from one estimate to another.  This will go through the doc and
        /// find all XSS Attachments.  It will then attempt to get the file from the "oldEstData" using
        /// our normal async method.
        /// </summary>
        /// <param name="docToConvert">The doc we're going to look for XSS Attachments within.</param>
        /// <param name="oldEstData">The estData to use to get the current XSS files from.</param>
        public void CopyXSSFilesToThisEstDataAsync(XactDoc docToConvert, EstData oldEstData, Action onComplete)
        {
            // Files keep the same cache name: bytes read under Item2 from oldEstData are written
            // under Item2 into this cache, and the document is not changed.
            List<Tuple<string, string, ExtFileType>> attachmentData = docToConvert.GetAttachmentsXSSUploaded();

            AsyncTask.Begin()
                .ForEach(attachmentData,
                    (attachmentData_, completer) => oldEstData.GetAttachment(attachmentData_.Item2, bytes =>
                    {
                        if (bytes == null)
                            bytes = GetXSSPlaceholderForMissingFile(attachmentData_.Item3);
                        SetAttachment(attachmentData_.Item2, bytes);
                        completer.Continue();
                    })
                )
                .Next(completer =>
                {
                    onComplete.RunAction();
                    completer.CompleteTask();
                })
            .Start();
        }

        /// <summary>
        /// Same as the overload above, but the source is a temporary cache opened from a profile
        /// and path instead of another EstData.
        /// </summary>
        public void CopyXSSFilesToThisEstDataAsync(XactDoc docToConvert, string oldProfile, string oldXSSPath, Action onComplete)
        {
            List<Tuple<string, string, ExtFileType>> attachmentData = docToConvert.GetAttachmentsXSSUploaded();
            // The temporary cache is opened before the async chain starts and must live until
            // every read has called back.
            IXssCache oldCache = MakeXSSCache(Xm8State, oldProfile, oldXSSPath);

            AsyncTask.Begin()
                .ForEach(attachmentData,
                         (attachmentData_, completer) => oldCache.GetByteArrayAsync(attachmentData_.Item2, bytes =>
                         {
                             if (bytes == null)
                                 bytes = GetXSSPlaceholderForMissingFile(attachmentData_.Item3);
                             SetAttachment(attachmentData_.Item2, bytes);
                             completer.Continue();
                         })
                )
                .Next(completer =>
                {
                    // Disposed only in the final step, after the per-item reads, then onComplete
                    // runs.
                    oldCache.Dispose();
                    onComplete.RunAction();
                    completer.CompleteTask();
                })
            .Start();
        }

        /// <summary>
        /// This will copy the XSS files from one estimate to another.  This will go through the doc and
        /// find all XSS Attachments.  It will then attempt to get the file from the "oldEstData" using
        /// the sync methods
        /// </summary>
        /// <param name="docToConvert">The doc we're going to look for XSS Attachments within.</param>
        /// <param name="oldEstData">The estData to use to get the current XSS files from.</param>
        public void CopyXSSFilesToThisEstData(XactDoc docToConvert, EstData oldEstData)
        {
            List<Tuple<string, string, ExtFileType>> attachmentData = docToConvert.GetAttachmentsXSSUploaded();
            foreach (Tuple<string, string, ExtFileType> attachmentMarkers in attachmentData)
            {
                byte[] bytes = oldEstData.GetAttachmentSync(attachmentMarkers.Item2);
                if (bytes == null)
                    bytes = GetXSSPlaceholderForMissingFile(attachmentMarkers.Item3);
                SetAttachment(attachmentMarkers.Item2, bytes);
            }
        }

        /// <summary>
        /// An empty or null oldXSSPath makes this a no-op; otherwise the temporary cache is
        /// disposed when the using block ends, after all copies.
        /// </summary>
        public void CopyXSSFilesToThisEstData(XactDoc docToConvert, string oldProfile, string oldXSSPath)
        {
            if (!String.IsNullOrEmpty(oldXSSPath))
            {
                using (var oldXssCache = MakeXSSCache(Xm8State, oldProfile, oldXSSPath))
                {
                    List<Tuple<string, string, ExtFileType>> attachmentData = docToConvert.GetAttachmentsXSSUploaded();

                    foreach (Tuple<string, string, ExtFileType> attachmentMarkers in attachmentData)
                    {
                        byte[] bytes = oldXssCache.GetByteArray(attachmentMarkers.Item2);
                        if (bytes == null)
                            bytes = GetXSSPlaceholderForMissingFile(attachmentMarkers.Item3);
                        SetAttachment(attachmentMarkers.Item2, bytes);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns bundled placeholder bytes: an image for Image, a sound for Audio. Any other
        /// type, a null stream or any exception gives an empty array, so callers never receive
        /// null.
        /// </summary>
        private byte[] GetXSSPlaceholderForMissingFile(ExtFileType fileType)
        {
            try
            {
                Stream stream = null;
                // _getResourceStream is called with a relative resource URI and null; a type other
                // than Image or Audio leaves stream null.
                switch (fileType)
                {
                    case ExtFileType.Image:
                        stream = _getResourceStream.RunFunc(new System.Uri("/Ixrerio.UI.EWD;component/Resources/NoImageAvailable.png", UriKind.Relative), null);
                        break;
                    case ExtFileType.Audio:
                        stream = _getResourceStream.RunFunc(new System.Uri("/Ixrerio.UI.EWD;component/Resources/NoSound.mp3", UriKind.Relative), null);
                        break;
                }
                if (stream != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        // Copies the resource into memory so the bytes can be returned as one
                        // array.
                        stream.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
            catch { }
            return new byte[0];
        }

        /// <summary>
        /// With no cache open, onComplete runs at once; otherwise it runs when the SendAndReceive
        /// cleanup calls back, and the cleanup result is ignored.
        /// </summary>
        public void WaitForXSSUploads(Action onComplete)
        {
            if (_xssAccessCache == null)
            {
                onComplete.RunAction();
                return;
            }

            _xssAccessCache.CacheCleanupAsync(XssCleanupType.SendAndReceive, result => onComplete.RunAction());
        }

        /// <summary>
        ///     This is being used to allow estimates to be sent from MES Desktop to MES Mobile more easily and lightly.
        /// </summary>
        public void PrepareForSendingToMobileCloud()
        {
            StripRTFFromEstimate();
        }

        /// <summary>
        /// Converts the opening and closing statements, every item note visited by the note
        /// iterator, and every image description from RTF to plain text, in place.
        /// </summary>
        private void StripRTFFromEstimate()
        {
            Prm.OpeningStatement = RtfParser.PlainTextFromRtf(Prm.OpeningStatement);
            Prm.ClosingStatement = RtfParser.PlainTextFromRtf(Prm.ClosingStatement);

            // The do-while runs only when a first note exists, and GetNextItemNote moves note
            // forward until it returns false; the image loop below works the same way.
            ItemNoteDoc note;
            if (GetFirstItemNote(true, true, out note))
            {
                do
                {
                    note.Text = RtfParser.PlainTextFromRtf(note.Text);
                } while (GetNextItemNote(note, true, true, out note));
            }

            ProjImageDoc img;
            if (Images.GetFirst(out img))
            {
                do
                {
                    img.Desc = RtfParser.PlainTextFromRtf(img.Desc);
                } while (Images.GetNext(ref img));
            }
        }

        /// <summary>
        /// The status starts at SUCCESS and each test ORs in flags without stopping the others, so
        /// one call gathers every reason. The result is true only when the status still equals
        /// SUCCESS.
        /// </summary>
        public bool CanSendToAltaBex(out SEND_TO_ALTABEX_STATUS status)
        {
            status = SEND_TO_ALTABEX_STATUS.SUCCESS;

            this.TestForNonSketchRoomsWithItems(ref status);
            this.TestItemsForUnsupportedFeatures(ref status);
            TestSumItemsForUnsupportedFeatures(ref status);
            this.TestCoverages(ref status);

            return status == SEND_TO_ALTABEX_STATUS.SUCCESS;
        }

        private void TestForNonSketchRoomsWithItems(ref SEND_TO_ALTABEX_STATUS status)
        {
            TestForNonSketchRoomsWithItems(this.RootGroup, ref status);
        }

        /// <summary>
        /// Depth-first search for a non-sketch group that directly holds an item. A Sketch group is
        /// skipped with its whole subtree. The first hit sets the flag and returns, and each child
        /// loop checks the flag before GetNext, so the search stops once the flag is on.
        /// </summary>
        private void TestForNonSketchRoomsWithItems(
            [NotNull]GroupingDoc grpDoc, ref SEND_TO_ALTABEX_STATUS status)
        {
            if (grpDoc.Source == GroupingSource.Sketch)
                return;

            ItemDoc itemDoc;
            // Only whether an item exists matters here, so the first one is enough.
            if (grpDoc.Items.GetFirst(out itemDoc))
            {
                status |= SEND_TO_ALTABEX_STATUS.CONTAINS_NON_SKETCH_ROOM_WITH_ITEM;
                return;
            }

            GroupingDoc grpChildDoc;
            if (grpDoc.GetFirst(out grpChildDoc))
            {
                do
                {
                    TestForNonSketchRoomsWithItems(grpChildDoc, ref status);
                } while (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.CONTAINS_NON_SKETCH_ROOM_WITH_ITEM)==false && grpDoc.GetNext(ref grpChildDoc));
            }
        }

        private void TestItemsForUnsupportedFeatures(ref SEND_TO_ALTABEX_STATUS status)
        {
            TestItemsForUnsupportedFeatures(this.RootGroup, ref status);
        }

        /// <summary>
        /// Unlike the room test, this visits every group, sketch or not, and every item in each, so
        /// all applicable flags are collected.
        /// </summary>
        private static void TestItemsForUnsupportedFeatures(
            [NotNull]GroupingDoc grpDoc, ref SEND_TO_ALTABEX_STATUS status)
        {
            ItemsDoc items = grpDoc.Items;

            ItemDoc itemDoc;
            ItemSummaryRefDoc sumRefDoc;
            if (items.GetFirst(out itemDoc))
            {
                do
                {
                    switch (itemDoc.Type)
                    {
                        case Ixrerio.Data.ProjDoc.ItemType.Image:
                            status |= SEND_TO_ALTABEX_STATUS.IMAGE_TYPE_ITEM;
                            break;
                        case Ixrerio.Data.ProjDoc.ItemType.ITEM_ICON_TEXT:
                        case Ixrerio.Data.ProjDoc.ItemType.Note:
                            // Note and icon-text items are flagged only when not attached.
                            if (!itemDoc.Attached)
                                status |= SEND_TO_ALTABEX_STATUS.UNATTACHED_NOTE;
                            break;
                    }

                    if (itemDoc.Availability != ItemAvailabilityType.Standard)
                        status |= SEND_TO_ALTABEX_STATUS.NON_STANDARD_AVAIL;

                    // Items with a summary reference are flagged when its Calc text contains a
                    // colon; for Calc "A:B", IndexOf returns 1, so the flag is set, while "AB"
                    // gives -1 and no flag.
                    if (itemDoc.GetSummaryRef(out sumRefDoc))
                    {
                        if (sumRefDoc.Calc.IndexOf(':') >= 0)
                            status |= SEND_TO_ALTABEX_STATUS.CALC_XPERT;
                    }
                } while (items.GetNext(ref itemDoc));
            }

            GroupingDoc canvasGrpDoc;
            if (grpDoc.GetFirst(out canvasGrpDoc))
            {
                do
                {
                    TestItemsForUnsupportedFeatures(canvasGrpDoc, ref status);
                } while (grpDoc.GetNext(ref canvasGrpDoc));
            }
        }

        /// <summary>
        /// Checks every summary item: a non-empty PriceNote sets PRICE_NOTE, and a credit item sets
        /// CREDIT_ITEM.
        /// </summary>
        private void TestSumItemsForUnsupportedFeatures(ref SEND_TO_ALTABEX_STATUS status)
        {
            SumItemDoc sumItem;
            if (this.SumItems.GetFirst(out sumItem))
            {
                do
                {
                    if (sumItem.PriceNote.Length > 0)
                        status |= SEND_TO_ALTABEX_STATUS.PRICE_NOTE;

                    if (sumItem.IsCredit)
                        status |= SEND_TO_ALTABEX_STATUS.CREDIT_ITEM;
                } while (this.SumItems.GetNext(ref sumItem));
            }
        }

        private void TestCoverages(ref SEND_TO_ALTABEX_STATUS status)
        {
            CoveragesDoc coverages = this.Adm.CoverageLossInfo.Coverages;

            //only allow include.  Not Credit or FYI items
            CoverageDoc cov;
            if (coverages.GetFirst(true, out cov))
            {
                do
                {
                    // Any sub-limit, or an additional or upgrade coverage, sets a flag; each check
                    // is made on every coverage returned.
                    if (cov.SubLimits.Count > 0)
                        status |= SEND_TO_ALTABEX_STATUS.CONTAINS_SUB_COVERAGE;

                    if (cov.IsAdditionalCoverage || cov.IsAdditionalUpgradeCoverage)
                        status |= SEND_TO_ALTABEX_STATUS.ADDITIONAL_COVERAGE;

                } while (coverages.GetNext(true, ref cov));
            }
        }

        /// <summary>
        /// Adds one resource string per set flag, in fixed order, to the not-supported message.
        /// </summary>
        [NotNull]
        public static string GenerateAltaBexErrorStringFromStatus(SEND_TO_ALTABEX_STATUS status)
        {
            List<string> reasons = new List<string>();

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.CONTAINS_NON_SKETCH_ROOM_WITH_ITEM))
                reasons.Add(Res.RS.XS_SEND_FNS_CONTAINS_NON_SKETCH_ROOM_WITH_ITEM);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.IMAGE_TYPE_ITEM))
                reasons.Add(Res.RS.XS_SEND_FNS_IMAGE_TYPE_ITEM);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.UNATTACHED_NOTE))
                reasons.Add(Res.RS.XS_SEND_FNS_UNATTACHED_NOTE);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.NON_STANDARD_AVAIL))
                reasons.Add(Res.RS.XS_SEND_FNS_CONTAINS_NON_STANDARD_AVAIL);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.CALC_XPERT))
                reasons.Add(Res.RS.XS_SEND_FNS_CONTAINS_CALC_XPERT);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.CONTAINS_SUB_COVERAGE))
                reasons.Add(Res.RS.XS_SEND_FNS_CONTAINS_SUB_COVERAGE);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.ADDITIONAL_COVERAGE))
                reasons.Add(Res.RS.XS_SEND_FNS_CONTAINS_ADDITIONAL_COVERAGE);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.PRICE_NOTE))
                reasons.Add(Res.RS.XS_SEND_FNS_PRICE_NOTE);

            if (SysMath.IsFlagOn((uint)status, (uint)SEND_TO_ALTABEX_STATUS.CREDIT_ITEM))
                reasons.Add(Res.RS.XS_SEND_FNS_CREDIT_ITEM);

            // The reasons are joined as a bulleted list; with IMAGE_TYPE_ITEM and CREDIT_ITEM set,
            // the argument is "\n\n - " + image text + "\n - " + credit text. With no flag set, it
            // is just "\n\n - ".
            return Res.RS.XS_SEND_FEATURES_NOT_SUPPORTED("\n\n - " + String.Join("\n - ", reasons.ToArray()));
        }

        #region IJewelryInformationProvide
        /// <summary>
        /// The explicit interface members forward to the class's own JewelryQuote members, so both
        /// paths read and change the same state.
        /// </summary>
        bool IJewelryInformationProvider.JewelryQuoteDocExists()
        {
            return JewelryQuoteDocExists();
        }



        JewelryQuoteDoc IJewelryInformationProvider.JewelryQuote
        {
            get { return this.JewelryQuote; }
            set { this.JewelryQuote = value; }
        }

        void IJewelryInformationProvider.SetJewelryQuoteDocToNull()
        {
            SetJewelryQuoteDocToNull();
        }
        #endregion

    }
}
