/*
 * Counts how often application features are used, keyed by feature number, an optional profile
 * code and the application version, and turns the counts into text and back. One shared instance
 * is reached through Current. IncrementUsage builds the key and picks one of two counting modes:
 * features in the exception list gain one per call under the inner key "-1", while every other
 * feature is recorded once per managed thread, so its total is the number of distinct threads that
 * used it. UsageCount sums a key's inner entries, ToString and FromString move the data to and
 * from "key=count" lines, and Merge folds another instance's totals in under "-1".
 */
using System;
using System.Text;
using System.Collections.Generic;

using Core.Sys;

namespace Core.Data
{
    public class UsageCounts
    {
        #region members

        /// <summary>
        /// Each member's numeric value, not its name or position, goes into the usage key, so
        /// changing a value moves that feature's counts to a different key; the values are not
        /// contiguous and not in declaration order.
        /// </summary>
        public enum Xm8Features
        {
            NotFound = -2,
            CopyFromProject = 5,
            Disto = 6,
            Feedback = 7,
            ItmTypeDown = 8,
            ItmTypeUp = 9,
            JobView = 10,
            LinAttachmentImg = 11,
            LinAttachmentNote = 12,
            LinAttachmentSound = 13,
            LinAttachmentSoundPlay = 14,
            MsProject = 15,
            PaymentTracker = 16,
            PriceListWriter = 17,
            ProjXmlExportHeader = 18,
            ProjXmlExportCovrSheet = 19,
            ProjXmlExportCoverages = 20,
            ProjXmlExportLineItems = 21,
            ProjXmlExportLineItemBD = 22,
            ProjXmlExportRecapRoom = 23,
            ProjXmlExportRecapCat = 24,
            ProjXmlExportReportTotals = 25,
            ProjReport500To1000Items = 26,
            ProjReport1000To2000Items = 27,
            ProjReport2000PlusItems = 28,
            QuickBooks = 29,
            ReportEditor = 30,
            RttLink = 31,
            RttSearch = 32,
            ViewSatelliteImg = 33,
            SktPhotos = 37,
            WasteAuto = 40,
            WasteManual = 41,
            WorkOrder = 42,
            XactInfoExport = 43,
            XactInfoImport = 44,
            XnMessage = 45,
            Xm8UsageTime = 46,
            SktPlanView = 49,
            SktBreak = 53,
            SktCameraView = 56,
            SktRotate = 57,
            SktWall = 58,
            SktFlipVertical = 59,
            SktFlipHorizontal = 60,
            SktAddVertex = 61,
            SktStairs = 62,
            SktTextAnnotation = 64,
            SktAutoElePlacement = 65,
            SktChangeExteriorWallWidth = 66,
            SktViewLeft = 68,
            SktViewTop = 69,
            SktViewBack = 70,
            SktViewFront = 35,
            SktScale = 71,
            SktInspect = 73,
            SktImportUnderlay = 74,
            SktSaveTemplate = 75,
            SktAddNewSketch = 77,
            SktCalcMode = 81,
            SktShowSearch = 82,
            SktDocPreferences = 83,
            SktRoomUnderStairs = 84,
            SktExportBMP = 85,
            SktSeparateRooms = 86,
            SktShowAnnotations = 87,
            SktFence = 89,
            SktDormer = 91,
            SktZoomDefault = 92,
            SktBearing = 94,
            SktDeck = 96,
            SktFill = 97,
            SktShowFlooringCuts = 98,
            SktSnapLine = 99,
            SktZoomSel = 100,
            SktShowFraming = 101,
            SktShowObjLabels = 102,
            SktOutlineOnly = 103,
            SktShowFlooringCutWindows = 105,
            SktEllipseAnnotation = 106,
            SktRectangleAnnotation = 107,
            SktCovrFloorLayDirection = 108,
            SktMeasurement = 109,
            SktOrient = 110,
            SktRoofHeight = 111,
            SktShowRoofAnnotation = 112,
            SktCombineRooms = 113,
            SktRefLine = 116,
            SktShowGrid = 117,
            SktElevationView = 118,
            SktEditLevel = 119,
            SktArrow = 121,
            SktZoomExtents = 122,
            SktRefPoint = 125,
            SktShowPhotos = 127,
            SktResetDockingToDefault = 130,
            SktToolbarAnnotation = 132,
            SktAerial = 133,
            XAUpdateFromDisk = 136,
            XAConfiguration = 137,
            AutoCreateNewProj = 138,
            ResetDashboardView = 139,
            StatusBar = 140,
            WordTemplateEditor = 141,
            ExcelTemplateEditor = 142,
            PLDuplicateFilterCat = 143,
            PLCompareMerge = 144,
            PLFactorItem = 145,
            PLFactorComponent = 146,
            PLFreqUsedItemsCreatePL = 147,
            PLFreqUsedItemsCreateReport = 148,
            ActivityCalender = 149,
            ModifyLineItemTags = 150,
            ResetWindowPosition = 152,
            ContactManager = 153,
            ChangeLanguage = 154,
            ChangeProfile = 155,
            PLProtection = 156,
            PLSave = 157,
            EstApplyLimits = 158,
            EstCoverageITV = 159,
            EstCoverageReserve = 160,
            EstParamRepairedBy = 161,
            EstParamDefaultTag = 162,
            EstParamLumpSum = 163,
            EstLossRecapValuation = 164,
            EstImagesAnnotate = 166,
            EstImagesAcquire = 167,
            ProjMerge = 168,
            PrintBlankWO = 169,
            ProjReprice = 170,
            MultipleProjReprice = 171,
            ProjInfoRename = 172,
            ProjChangeStatus = 173,
            MultipleProjChangeStatus = 174,
            ApplyProjFilter = 175,
            SaveProjFilter = 176,
            LoadProjFilter = 177,
            CCDataTransfer = 178,
            PLPrint = 179,
            EstMultipleLoanNum = 180,
            EstGroupSetFilter = 181,
            EstSetRoomCoverageDefault = 182,
            EstAssembly = 183,
            EstParamPLFilter = 184,
            EstSketch = 185,
            SktSaveView = 186,
            ProjManImportEstimate = 187,
            ProjManNewSchedule = 188,
            ProjManPrint = 189,
            ValuationMH = 191,
            ValuationBWI = 192,
            ValuationRes = 193,
            ValuationCMC = 194,
            ValuationAB = 195,
            ValuationAgr = 196,
            PLDuplicateFilterItem = 197,
            EstDimensionBay = 198,
            EstDimensionBox = 199,
            EstDimensionCircle = 200,
            EstDimensionClerestory = 201,
            EstDimensionDormer = 202,
            EstDimensionElevation = 203,
            EstDimensionGable = 204,
            EstDimensionGableTie = 205,
            EstDimensionHip = 206,
            EstDimensionIntersect = 207,
            EstDimensionPeaked = 208,
            EstDimensionSloped = 209,
            EstDimensionStairway = 210,
            EstDimensionTrapezoid = 211,
            EstDimensionTray = 212,
            EstDimensionTriangle = 213,
            EstItemReplace = 214,
            EstItemReplaceBy = 215,
            EstItemUpgrade = 216,
            EstItemReplaceDowngrade = 217,
            ContactImpDates = 218,
            ContactDear = 219,
            ContactRelationship = 220,
            ContactPhotos = 221,
            ContactSources = 222,
            ContactStatus = 223,
            ContactGroups = 224,
            MasterBuilder = 225,
            SktExportXAML = 226,
            SktExportDXF = 227,
            SktLoadView = 228,
            SktExportRoof = 229,
            SktImportRoof = 230,
            SktImportRoofAsLines = 231,
            APICreateEstimate = 232,
            APIExportReport = 233,
            SktShowSymbols = 234,
            MBPosting = 235,
            // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
            Calendar = 236,
            // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
            CollabNew = 237,
            // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
            Over500LineItems = 238,
            Over1000LineItems = 239,
            Over2000LineItems = 240,
            // Named by 130, which no version of the enum held; added at the end, no number moved.
            TagNew = 241,
            // Named by 041, which no version of the enum held; added at the end, no number moved.
            Accumulated_Payments = 242,
            // Named by 041, which no version of the enum held; added at the end, no number moved.
            ClockUpdate = 243,
            Tokens = 244,
            // Named by 142 (Ixrerio.MP.EWD: the coverage, salvage and upgrade editors), which no version of the enum held; added at the end, no number moved.
            OpAdmCovEdit = 245,
            FalseApplyCoverageLimits = 246,
            SalvageByAmount = 247,
            Upgrade_Coverage_Dialog = 248,
            // Named by 126 (XV.UI.AsBuilt: the as-built writer opened), which no version of the enum held; added at the end, no number moved.
            XVAsBuilt = 249,
            // Named by 097 (XV.UI.Residential: the residential and condo bare-walls writers opened), which no version of the enum held; added at the end, no number moved.
            ResWriterOpened = 250,
            CndBareWallsWriterOpened = 251,
            // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
            UPDATE_DATA = 250
        }

        /// <summary>
        /// Ends each "key=count" record, both in the text ToString writes and in the text
        /// FromString reads.
        /// </summary>
        private const char wholeDelim = '\n';
        /// <summary>
        /// Separates a key from its count inside one record; FromString rejects a record that holds
        /// a second one, so a key must not contain this character.
        /// </summary>
        private const char partDelim = '=';

        /// <summary>
        /// Shared instance handed out by Current, created when the type is first used.
        /// </summary>
        private static readonly UsageCounts _current = new UsageCounts();
        /// <summary>
        /// Outer key is "feature|version" or "feature|profile|version"; inner key is "-1" for
        /// per-call, loaded or merged counts, or a managed thread id holding 1 for once-per-thread
        /// counts.
        /// </summary>
        private readonly SysSortedList<string, SysSortedList<string, long>> _usages = new SysSortedList<string, SysSortedList<string, long>>();
        /// <summary>
        /// Features counted on every call rather than once per thread; filled by the static
        /// constructor and only read after that.
        /// </summary>
        private static readonly List<Xm8Features> _exceptionList = new List<Xm8Features>();
        /// <summary>
        /// Lock taken by the private IncrementUsage around each lookup and update of _usages.
        /// </summary>
        private static object _exclusive = new object();
        #endregion

        #region ctors and dtors
        /// <summary>
        /// Runs before any member of the type is used, so the exception list is complete before the
        /// first IncrementUsage checks it; the order of the entries does not matter because the
        /// list is only searched with Contains.
        /// </summary>
        static UsageCounts()
        {
            _exceptionList.Add(Xm8Features.Xm8UsageTime);
            _exceptionList.Add(Xm8Features.XAUpdateFromDisk);
            _exceptionList.Add(Xm8Features.XAConfiguration);
            _exceptionList.Add(Xm8Features.AutoCreateNewProj);
            _exceptionList.Add(Xm8Features.ResetDashboardView);
            _exceptionList.Add(Xm8Features.StatusBar);
            _exceptionList.Add(Xm8Features.WordTemplateEditor);
            _exceptionList.Add(Xm8Features.ExcelTemplateEditor);
            _exceptionList.Add(Xm8Features.ActivityCalender);
            _exceptionList.Add(Xm8Features.ModifyLineItemTags);
            _exceptionList.Add(Xm8Features.ResetWindowPosition);
            _exceptionList.Add(Xm8Features.ContactManager);
            _exceptionList.Add(Xm8Features.ChangeLanguage);
            _exceptionList.Add(Xm8Features.ChangeProfile);
            _exceptionList.Add(Xm8Features.ProjMerge);
            _exceptionList.Add(Xm8Features.PrintBlankWO);
            _exceptionList.Add(Xm8Features.ProjReprice);
            _exceptionList.Add(Xm8Features.MultipleProjReprice);
            _exceptionList.Add(Xm8Features.ProjInfoRename);
            _exceptionList.Add(Xm8Features.ProjChangeStatus);
            _exceptionList.Add(Xm8Features.MultipleProjChangeStatus);
            _exceptionList.Add(Xm8Features.ApplyProjFilter);
            _exceptionList.Add(Xm8Features.SaveProjFilter);
            _exceptionList.Add(Xm8Features.LoadProjFilter);
            _exceptionList.Add(Xm8Features.CCDataTransfer);
            _exceptionList.Add(Xm8Features.Feedback);
        }
        #endregion

        #region public properties

        /// <summary>
        /// Every caller that uses Current reads and updates the same set of counts.
        /// </summary>
        public static UsageCounts Current
        {
            get { return _current; }
        }

        /// <summary>
        /// True when no key has been recorded, loaded or merged; Clear and the first step of
        /// FromString bring it back to true.
        /// </summary>
        public bool IsEmpty
        {
            get { return _usages.Count == 0; }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Builds the key with the profile code when one is given: for StatusBar (140) and profile
        /// "ABC" it is "140|ABC|" plus the version, while a null or empty code gives "140|" plus
        /// the version, the same key the one-argument overload uses.
        /// </summary>
        public void IncrementUsage(Xm8Features feature, string profileCode)
        {
            string fullfeature = string.IsNullOrEmpty(profileCode) ? (int)feature + "|" + ApplicationData.Version : (int)feature + "|" + profileCode + "|" + ApplicationData.Version;

            // Features in the exception list count every call; all others count once per thread.
            if (_exceptionList.Contains(feature))
            {
                IncrementUsage(fullfeature, true);
            }
            else
            {
                IncrementUsage(fullfeature, false);
            }

            
        }

        /// <summary>
        /// Same as the overload above with no profile code, so the key holds only the feature
        /// number and the version.
        /// </summary>
        public void IncrementUsage(Xm8Features feature)
        {
            string fullfeature = (int)feature + "|" + ApplicationData.Version;

            if (_exceptionList.Contains(feature))
            {
                IncrementUsage(fullfeature, true);
            }
            else
            {
                IncrementUsage(fullfeature, false);
            }
        }

        /// <summary>
        /// Updates the inner map for one key under the lock. With everytimeCount set, the "-1"
        /// entry rises by one per call, so three calls give 3. Otherwise the calling thread's id is
        /// added with the value 1 the first time and left alone after that, so two threads calling
        /// five times each give 2.
        /// </summary>
        private void IncrementUsage(string fullfeature, bool everytimeCount)
        {
            lock (_exclusive)
            {

                // "-1" is the per-call slot and is kept only when everytimeCount is true;
                // otherwise the thread id replaces it.
                string threadId = "-1";
                if (everytimeCount == false)
                {
                    threadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                }

                if (everytimeCount)
                {
                    SysSortedList<string, long> list;
                    if (_usages.TryGetValue(fullfeature, out list))
                    {
                        // Every list stored under an exception-list key was created with a "-1"
                        // entry, here, by FromString or by Merge, so the indexer finds it.
                        list["-1"] = list["-1"] + 1;
                        _usages[fullfeature] = list;
                    }
                    else
                    {
                        list = new SysSortedList<string, long>() { { "-1", 1 } };
                        _usages.Add(fullfeature, list);
                    }
                }
                else
                {
                    SysSortedList<string, long> list;
                    if (_usages.TryGetValue(fullfeature, out list))
                    {
                        // A thread already present keeps its 1, so repeat calls on the same thread
                        // do not raise the count. A list loaded by FromString or Merge already
                        // holds "-1", and the thread entry is added beside it.
                        if (!list.ContainsKey(threadId))
                        { 
                            list.Add(threadId, 1);
                            _usages[fullfeature] = list;
                        }
                    }
                    else
                    {
                        list = new SysSortedList<string, long>() { { threadId, 1 } };
                        _usages.Add(fullfeature, list);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same key as IncrementUsage with a profile code, but reads profileCode.Length,
        /// so profileCode must not be null here; an empty code looks up the key without the profile
        /// part.
        /// </summary>
        public long UsageCount(Xm8Features feature, string profileCode)
        {
            string fullfeature = profileCode.Length == 0 ? (int)feature + "|" + ApplicationData.Version : (int)feature  + "|" + profileCode + "|" + ApplicationData.Version;

            return UsageCount(fullfeature);
        }

        public long UsageCount(Xm8Features feature)
        {
            string fullfeature = (int)feature + "|" + ApplicationData.Version;

            return UsageCount(fullfeature);
        }

        /// <summary>
        /// Adds up every inner entry of the key and returns 0 when the key is absent: "-1"=4 plus
        /// thread entries "3"=1 and "7"=1 give 6.
        /// </summary>
        private long UsageCount(string feature)
        {
            long count = 0;
            SysSortedList<string, long> list;
            string fullfeature = feature;
            if (_usages.TryGetValue(fullfeature, out list))
            {
                foreach (KeyValuePair<string, long> kvp in list)
                {
                    count += kvp.Value;
                }
            }

            return count;
        }

        /// <summary>
        /// Writes one "key=count" line per outer key, in the list's index order, taking the count
        /// from the key's first inner entry, Values[0]. The starting capacity allows about 30
        /// characters per line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buf = new StringBuilder(_usages.Count * 30);

            for (int i = 0; i < _usages.Count; ++i)
            {
                buf.AppendFormat("{0}{1}{2}{3}", _usages.Keys[i], partDelim, _usages.Values[i].Values[0], wholeDelim);
            }

            return buf.ToString();
        }

        /// <summary>
        /// Replaces all counts with those parsed from "key=count" lines and stores each one under
        /// "-1": "140|V=3" followed by a newline gives key "140|V" with "-1"=3. Returns false on a
        /// line with no "=", an empty key, a second "=" before the newline, or an empty count; text
        /// after the last newline is ignored, and a non-numeric count makes Convert.ToInt64 throw.
        /// </summary>
        public bool FromString(string text)
        {
            // Clearing first means that after a failed parse only the lines read before the
            // failure remain, not the older counts.
            _usages.Clear();
            int startPos = 0;
            bool delimHit = false;
            string curTag = string.Empty;

            for (int i = 0; i < text.Length; i++)
            {
                switch (text[i])
                {
                    case wholeDelim:
                        if (!delimHit)
                        {
                            return false; // no tag before the value - invalid string
                        }

                        string textCount = text.Substring(startPos, i - startPos);
                        if (textCount.Length == 0)
                        {
                            return false;
                        }
                        SysSortedList<string, long> list = new SysSortedList<string, long>() { { "-1", Convert.ToInt64(textCount) } };
                        _usages.Add(curTag, list);
                        // The next record starts just after the newline, and delimHit is reset so
                        // that record's "=" is accepted.
                        startPos = i + 1;
                        delimHit = false;
                        break;
                    case partDelim:
                        if (delimHit)
                        {
                            return false; // more than 2 items in the string formatted as "xxx=1"
                        }
                        // The key is everything from the start of the text, or from just after the
                        // previous newline, up to this "=".
                        curTag = text.Substring(startPos, i - startPos);
                        if (curTag.Length == 0)
                        {
                            return false; // empty tag - return immediately
                        }
                        startPos = i + 1;
                        delimHit = true;
                        break;
                    // Any other character belongs to a key or a count and is taken later by
                    // Substring.
                    default:
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds another instance's totals into this one, one outer key at a time, and only reads
        /// the other instance. The incoming total is the first inner value when its list has a "-1"
        /// entry, otherwise the sum of its thread entries: thread entries "4"=1 and "9"=1 give 2.
        /// </summary>
        public void Merge(UsageCounts counts)
        {
            for (int num = 0; num < counts._usages.Count; ++num)
            {
                string key = counts._usages.Keys[num];
                SysSortedList<string, long> currentList = counts._usages.Values[num];

                long totalCount = (long) 0;
                if (currentList.ContainsKey("-1"))
                {
                    totalCount = currentList.Values[0];
                }
                else
                {
                    foreach (KeyValuePair<string, long> kvp in currentList)
                    {
                        totalCount += kvp.Value;
                    }
                }


                SysSortedList<string, long> list;
                if (_usages.TryGetValue(key, out list))
                {
                    // A local list holding "-1" gains the total, so "-1"=3 plus 2 gives 5. A local
                    // list holding only thread entries has no "-1", and the incoming total is not
                    // added to it.
                    if (list.ContainsKey("-1"))
                    {
                        list["-1"] = list["-1"] + totalCount;
                        _usages[key] = list;
                    }
                }
                else
                {
                    // New keys get a freshly built list, so this instance never shares an inner
                    // list with counts.
                    list = new SysSortedList<string, long>() { { "-1", totalCount } };
                    _usages.Add(key, list);
                }
            }
        }

        /// <summary>
        /// Drops every key of both counting modes; IsEmpty is true afterwards.
        /// </summary>
        public void Clear()
        {
            _usages.Clear();
        }

        #endregion
    }
}
