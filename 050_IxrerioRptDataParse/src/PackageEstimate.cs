/*
 * Packages an estimate or a valuation for sending. It saves a stripped copy of the project as an
 * .ARC file in a temp folder, builds the upload reports the profile settings enable (audit, an XML
 * bundle and a PDF bundle) beside it, and queues them as a smart object in the outbox or collect
 * directory. ArchiveEstimate, ArchiveValuation, PackageReferrals, PackageSollaTroReportsToZip and
 * CreateAutoMiniUpdate are the entry points. Each report helper appends to shared comma-separated
 * file and name lists, which ZipReportFiles later pairs by position. Upload settings and report
 * languages load once per instance and are reused, and the culture is switched for each report and
 * restored after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Busi;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse.PaymentTracker;
using Ixrerio.Rpt.DataReports;
using Ixrerio.Rpt.ProjAB;
// Names standing in two imported namespaces, bound where the members this file's callers take them from are.
using SmartObjectTypeEnum = Core.Interface.ITables.SmartObjectTypeEnum;
using WaitIndicator = Core.Sys.WaitIndicator;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using CompanyTypeEnum = Core.Data.CompanyTypeEnum;
using ValuationType = Ixrerio.Data.ProjDoc.ValuationType;
using SysLang = Core.Sys.SysLang;
using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;
using CovBaseType = Ixrerio.Data.CovBaseType;
using ScaledXML = Core.Sys.ScaledXML;

namespace Ixrerio.Rpt.DataParse
{
  /// <summary>
  /// Wraps one EstData for its whole lifetime. Set IsDataCol, DataColAddress, ProgressProvider and
  /// ReplaceAerialImages before calling an entry point, because those members are read while
  /// packaging runs.
  /// </summary>
  public class PackageEstimate
  {
    /// <summary>
    /// Name and description for the QRT report, which CreateEstPDFReports adds for quality-review
    /// assignments. Unlike the other reports, these values come from here and are not looked up in
    /// the upload settings.
    /// </summary>
    private const string RPT_QUALITY_REVIEW_NAME = "QUALITY_REVIEW";
    private const string RPT_QUALITY_REVIEW_DESC = "Reinspection Form";

    /// <summary>
    /// Optional callback. ArchiveEstimateNoWaitIndicator runs it on the cloned estimate after
    /// snapshots are marked and before attachments are removed, so a handler can change images in
    /// the copy that gets archived. When it is null, the step is skipped.
    /// </summary>
    public PackageEstimate.ReplaceAerialImagesHandler ReplaceAerialImages;

    /// <summary>
    /// The estimate being packaged. Most builders read it directly, and several steps write back to
    /// it: the AsgnCode default, GLS defaults, VendorInvoices.DocsHaveChanged, smart object stamps
    /// and XMLChanged.
    /// </summary>
    [NotNull]
    private readonly EstData _estData;
    /// <summary>
    /// Passed unchanged to EstimateDataTxt.Run when the estimate data file is written.
    /// </summary>
    private readonly PriceList _checkPointPL;
    /// <summary>
    /// Optional progress UI; every use is null-checked. SetupProgressProvider disables the parent
    /// window, and callers re-enable it when they finish.
    /// </summary>
    private IProgressProvider _progress;
    /// <summary>
    /// Set through IsFieldEstimate and overwritten by CreateSmartObject from Info.IsFieldAsgn. When
    /// true, the smart object goes to XactNetHome and gets the FLD service type.
    /// </summary>
    private bool _isFieldEstimate;
    /// <summary>
    /// When true, ArchiveEstimate and ArchiveValuation hand off to the DCOL builders. Those
    /// builders write to the collect directory and use DataColAddress as the sender.
    /// </summary>
    private bool _isDataCol;
    private string _dataColAddress;
    /// <summary>
    /// Filled by GetReportLanguages the first time a PDF builder needs it, then reused for the rest
    /// of this instance. Later changes to the settings are not seen.
    /// </summary>
    private List<string> _rptLanguages;
    /// <summary>
    /// Culture saved by BackupCultureAndForceEnglish and put back by RestoreCulture; null when
    /// there is nothing to restore. It holds a single value, so the two calls must pair up and
    /// cannot nest.
    /// </summary>
    private CultureInfo _originalCulture;
    /// <summary>
    /// Upload report settings for the estimate's company type and profile, loaded once by
    /// GetUploadReport. Every Run* query below dereferences it, so GetUploadReport must have
    /// succeeded first.
    /// </summary>
    private UploadReportsDoc _rptsDoc;

    /// <summary>
    /// Only stores its arguments; nothing is loaded until an entry point runs. SmartObjName starts
    /// empty.
    /// </summary>
    public PackageEstimate([NotNull] EstData estData, PriceList checkPointPL)
    {
      this._estData = estData;
      this._checkPointPL = checkPointPL;
      this.SmartObjName = "";
    }

    public bool IsFieldEstimate
    {
      get
      {
        return this._isFieldEstimate;
      }
      set
      {
        this._isFieldEstimate = value;
      }
    }

    public IProgressProvider ProgressProvider
    {
      get
      {
        return this._progress;
      }
      set
      {
        this._progress = value;
      }
    }

    /// <summary>
    /// Message from the latest failure path that set it. No method resets it, so read it only right
    /// after a call returned false. Some false returns leave it unchanged, such as a failed clone
    /// in PackageReferrals or a failed strip save.
    /// </summary>
    public string ErrorMsg { get; private set; }

    public bool IsDataCol
    {
      get
      {
        return this._isDataCol;
      }
      set
      {
        this._isDataCol = value;
      }
    }

    /// <summary>
    /// Used as the sender on DCOL smart objects; this class does not check it.
    /// </summary>
    public string DataColAddress
    {
      get
      {
        return this._dataColAddress;
      }
      set
      {
        this._dataColAddress = value;
      }
    }

    /// <summary>
    /// Stamp of the last smart object made by DCOLCreateSmartObject or DCOLCreateValSmartObject.
    /// The other builders store their stamps on the estimate's Info instead.
    /// </summary>
    public string SmartObjName { get; private set; }

    /// <summary>
    /// Packages the estimate for upload without a wait cursor. It first checks the estimate
    /// (assignments need a check-point price list that exists) and loads the upload settings. Then
    /// it clones and strips the estimate, saves it as the ARC file, builds the upload reports for
    /// assignments or carriers, creates the smart object and deletes the temp folder. Roof-vendor
    /// estimates skip both the checks and the report building.
    /// </summary>
    public bool ArchiveEstimateNoWaitIndicator(bool uploadUpdate)
    {
      ProjectDoc projectDoc = this._estData;
      PrmDoc prm = projectDoc.Prm;
      string checkPointPriceList = prm.CheckPointPriceList;
      bool isAsgn = projectDoc.Info.IsAsgn;
      bool roofVendor = projectDoc.Info.RoofVendor;
      // For roof-vendor estimates GetUploadReport is never called. CreateSmartObject skips its
      // _rptsDoc queries for them as well, because it tests the same RoofVendor flag on
      // _estData.Info.
      if (!roofVendor)
      {
        if (isAsgn)
        {
          // A blank name and a name missing from the price list table fail with the same message.
          if (StringUtils.IsBlank(checkPointPriceList) || !this._estData.Xm8Tables.PriceList.Exists((List<string>) null, checkPointPriceList))
          {
            this.ErrorMsg = RS.CHK_PL_REQUIRED;
            return false;
          }
        }
        if (!this.GetUploadReport())
        {
          this.ErrorMsg = RS.UPLOAD_REPORT_LOAD_FAIL;
          return false;
        }
      }
      // Each call gets a fresh temp directory. The ARC and all report files are built there, and
      // the directory is deleted recursively once the smart object step has run.
      string tempPath = XwFilename.CreateNewTempPath();
      XwFilename tempFilename = XwFilename.GetNewTempFilename(tempPath);
      string reason;
      EstData estDataForZipping;
      // All stripping below works on estDataForZipping, the object that Clone returned. A failed
      // clone passes Clone's reason on as ErrorMsg.
      if (!this._estData.Clone(out estDataForZipping, out reason))
      {
        this.ErrorMsg = reason;
        return false;
      }
      estDataForZipping.DoubleZip = false;
      if (estDataForZipping.ClaimInfo != null)
      {
        ActivitiesDoc activities = estDataForZipping.ClaimInfo.Activities;
        if (activities != null && activities.Count > 0)
        {
          // Activity long descriptions can hold RTF tokens. The serializer, built with project
          // amounts that ignore nothing, turns them into plain strings in the archived copy. Null
          // activities and null descriptions are left alone.
          TokenSerializer tokenSerializer = new TokenSerializer(estDataForZipping, new ProjAmounts(estDataForZipping, ProjAmountsIgnore.IgnoreNone));
          foreach (ActivityDoc activityDoc in activities)
          {
            if (activityDoc != null && activityDoc.LongDescription != null)
              activityDoc.LongDescription = tokenSerializer.ConvertRtfwTokensToString(activityDoc.LongDescription, (string) null);
          }
        }
      }
      if (estDataForZipping.ProjectSnapshots != null)
        estDataForZipping.ProjectSnapshots.MarkCompletedSnapshotAsUploaded();
      if (this.ReplaceAerialImages != null)
        this.ReplaceAerialImages(estDataForZipping);
      estDataForZipping.Attachments.RemoveAll();
      // In the copy, the collaborate, progress lock and roof-vendor flags are cleared along with
      // the vendor invoice change flag. QR assignments also drop their original attached files.
      ProjInfoDoc info = estDataForZipping.Info;
      info.Collaborate = false;
      info.ProgressLock = false;
      info.RoofVendor = false;
      estDataForZipping.VendorInvoices.DocsHaveChanged = false;
      if (estDataForZipping.Info.IsQRAsgn)
        info.OrigAttachedFiles = (byte[]) null;
      // When the address has no XactNetAddressDelimiter, the satellite image is removed and
      // SaveCompressedStripArchived must succeed before going on, and all attachments are marked
      // archived afterwards. With a delimiter, only the XSS conversion runs. Both branches run the
      // same conversion and set XSSVersion to 0 before the save.
      if (-1 == info.XactnetAddr.IndexOf(SmartObject.XactNetAddressDelimiter))
      {
        info.RemoveSatelliteImage();
        if (!estDataForZipping.SaveCompressedStripArchived(string.Empty, false, (string) null))
        {
          // Only the temp file is removed here; ErrorMsg is not set on this path.
          tempFilename.Remove();
          return false;
        }
        estDataForZipping.InitXSSCache(false);
        estDataForZipping.ConvertAwayFromXSS(estDataForZipping, true);
        estDataForZipping.CloseXSSCache();
        estDataForZipping.Info.XSSVersion = 0;
        estDataForZipping.SetArchiveForAllAttachments();
      }
      else
      {
        estDataForZipping.InitXSSCache(false);
        estDataForZipping.ConvertAwayFromXSS(estDataForZipping, true);
        estDataForZipping.CloseXSSCache();
        estDataForZipping.Info.XSSVersion = 0;
      }
      // CorrectedCnt is raised to at least 1 and then incremented. A first upload therefore goes
      // from 0 to 1 to 2, and a count already at 3 becomes 4.
      if (info.CorrectedCnt == 0)
        ++info.CorrectedCnt;
      // The upload time is stamped on the copy before it is saved, so the archive carries it.
      info.DateTimeUpload = new XWDateTime(true, SaveFormat.DateTime);
      ++info.CorrectedCnt;
      estDataForZipping.Save(tempFilename.ToString(), true);
      string archiveFileName;
      // GetArchiveFileName picks a free ESTARC name in tempPath and removes the saved temp file if
      // it fails.
      if (!PackageEstimate.GetArchiveFileName(tempFilename, tempPath, out archiveFileName))
        return false;
      // The four paths share the archive base name and differ only by extension. Their order is a
      // contract: 0 is ARC, 1 AUD, 2 XML and 3 PDF. CreateEstUploadReports, CreateSmartObject and
      // DCOLCreateSmartObject all address the files by these indexes.
      XwFilename zipFile = new XwFilename(archiveFileName, "ARC", tempPath);
      XwFilename filename1 = new XwFilename(archiveFileName, "AUD", tempPath);
      XwFilename filename2 = new XwFilename(archiveFileName, "XML", tempPath);
      XwFilename filename3 = new XwFilename(archiveFileName, "PDF", tempPath);
      System.Collections.Specialized.StringCollection reportFiles = new System.Collections.Specialized.StringCollection()
      {
        zipFile.ToString(),
        filename1.ToString(),
        filename2.ToString(),
        filename3.ToString()
      };
      // The saved estimate becomes the ARC file by copying, and then the temp file is removed.
      File.Copy(tempFilename.ToString(), zipFile.ToString(), true);
      tempFilename.Remove();
      bool flag = true;
      if (!roofVendor)
      {
        // Reports are built only for assignments or when the company type is Carrier, using a
        // ProjAB set up for variation accumulation. If a report fails, no smart object is created.
        if (isAsgn || this._estData.Xm8State.CompanyType == CompanyTypeEnum.Carrier)
        {
          ProjAB.ProjAB projAB = PackageEstimate.CreateProjAB(this._estData, true, false);
          flag = this.CreateEstUploadReports(tempPath, archiveFileName, reportFiles, projAB, uploadUpdate);
        }
      }
      // DataCol mode goes to DCOLCreateSmartObject and everything else to CreateSmartObject. The
      // temp directory is deleted whatever the result.
      if (flag)
        flag = this.IsDataCol ? this.DCOLCreateSmartObject(reportFiles) : this.CreateSmartObject(reportFiles, uploadUpdate);
      Directory.Delete(tempPath, true);
      return flag;
    }

    /// <summary>
    /// Same as ArchiveEstimateNoWaitIndicator, but shows a wait indicator that is disposed when the
    /// call ends, even on an exception.
    /// </summary>
    public bool ArchiveEstimate(bool uploadUpdate)
    {
      using (new WaitIndicator())
        return this.ArchiveEstimateNoWaitIndicator(uploadUpdate);
    }

    /// <summary>
    /// Builds collaboration PDFs in a new temp folder and zips them there into XCCREP.PDF, whose
    /// path goes back in zipFile. fileInfos gets one entry for each report that rendered pages.
    /// Progress shows three steps: the estimate report, the payment tracker reports, then the
    /// contents report.
    /// </summary>
    public bool PackageSollaTroReportsToZip(
      out string zipFile,
      out List<ReportFileInfo> fileInfos)
    {
      fileInfos = new List<ReportFileInfo>();
      if (!this.GetUploadReport())
      {
        this.ErrorMsg = RS.UPLOAD_REPORT_LOAD_FAIL;
        zipFile = string.Empty;
        return false;
      }
      string reportFileDirectory = XwFilename.CreateNewTempPath();
      XwFilename xwFilename = new XwFilename("XCCREP", "PDF", reportFileDirectory);
      zipFile = xwFilename.ToString();
      // The ProjAB is set up for variation accumulation and contents, and its amounts exclude
      // internal notes.
      ProjAB.ProjAB projAB = PackageEstimate.CreateProjAB(this._estData, true, true);
      projAB.ProjAmounts.Settings.ExcludeInternalNotes = true;
      bool enabled = true;
      this.SetupProgressProvider(3, ref enabled);
      if (this._progress != null)
        this._progress.SetAction(RS.CREATING_COLLAB_REPORTS);
      int num = 0;
      // The nullable result has three states. Null means no report has run yet, true means every
      // report so far succeeded, and false stops the rest. Only the first of FIN and RGH that the
      // settings enable is printed.
      bool? nullable = new bool?();
      if (this._progress != null)
        this._progress.SetN(++num);
      string reportName;
      string desc;
      if (this._rptsDoc.RunEstReport("FIN", UploadReportFormat.PDF, out reportName, out desc))
        nullable = new bool?(this.CreateCollabPdfReport(fileInfos, "XCCREP", reportFileDirectory, projAB, reportName, desc, "FIN", false));
      else if (this._rptsDoc.RunEstReport("RGH", UploadReportFormat.PDF, out reportName, out desc))
        nullable = new bool?(this.CreateCollabPdfReport(fileInfos, "XCCREP", reportFileDirectory, projAB, reportName, desc, "RGH", false));
      if (this._progress != null)
        this._progress.SetN(++num);
      // These reports need the PaymentTracker feature and a generated tracker. Each one runs only
      // while the result is still null or true, in the order PTW, PTP, PTD, HDP, EAR.
      if (this._estData.Xm8State.IsAvailable(AvailableEnum.PaymentTracker) && this._estData.PaymentTracker.Generated)
      {
        if (!nullable.HasValue || nullable.Value)
        {
          if (this._rptsDoc.RunEstReport("PTW", UploadReportFormat.PDF, out reportName, out desc))
            nullable = new bool?(this.CreateCollabPdfReport(fileInfos, "XCCREP", reportFileDirectory, projAB, reportName, desc, "PTW", true));
        }
        if (!nullable.HasValue || nullable.Value)
        {
          if (this._rptsDoc.RunEstReport("PTP", UploadReportFormat.PDF, out reportName, out desc))
            nullable = new bool?(this.CreateCollabPdfReport(fileInfos, "XCCREP", reportFileDirectory, projAB, reportName, desc, "PTP", true));
        }
        if (!nullable.HasValue || nullable.Value)
        {
          if (this._rptsDoc.RunEstReport("PTD", UploadReportFormat.PDF, out reportName, out desc))
            nullable = new bool?(this.CreateCollabPTDetailPdfReport(fileInfos, "XCCREP", reportFileDirectory, projAB, reportName, desc));
        }
        if (!nullable.HasValue || nullable.Value)
        {
          if (this._rptsDoc.RunEstReport("HDP", UploadReportFormat.PDF, out reportName, out desc))
            nullable = new bool?(this.CreateCollabPdfReport(fileInfos, "XCCREP", reportFileDirectory, projAB, reportName, desc, "HDP", true));
        }
        if (!nullable.HasValue || nullable.Value)
        {
          if (this._rptsDoc.RunEstReport("EAR", UploadReportFormat.PDF, out reportName, out desc))
            nullable = new bool?(this.CreateCollabPdfReport(fileInfos, "XCCREP", reportFileDirectory, projAB, reportName, desc, "EAR", true));
        }
      }
      if (this._progress != null)
        this._progress.SetN(++num);
      // The contents summary is tried only while nothing has failed and a contents coverage is in
      // use by items.
      if ((!nullable.HasValue || nullable.Value) && this._estData.CoverageTypeInUseByItems(CovBaseType.Contents, true, true, true, true) && this._rptsDoc.RunEstReport("CTS", UploadReportFormat.PDF, out reportName, out desc))
        nullable = new bool?(this.CreateCollabContentsPdfReport(fileInfos, "XCCREP", reportFileDirectory, reportName, desc));
      // Zipping happens only when the result is true and at least one file was produced. Aggregate
      // folds the entries into one whose TempFilename and FileName are comma-joined in the same
      // order, such as paths "a,b" with names "N1,N2", which is the paired form ZipReportFiles
      // expects. If no report ran, the result is null and the method returns false.
      if (nullable.GetValueOrDefault() && fileInfos.Count > 0)
      {
        ReportFileInfo reportFileInfo = fileInfos.Aggregate((aggInfo, currInfo) => new ReportFileInfo()
        {
          TempFilename = string.Format("{0},{1}", aggInfo.TempFilename, currInfo.TempFilename),
          FileName = string.Format("{0},{1}", aggInfo.FileName, currInfo.FileName)
        });
        string reason;
        nullable = new bool?(PackageEstimate.ZipReportFiles(reportFileInfo.TempFilename, xwFilename, reportFileInfo.FileName, "PDF", out reason));
        if (!nullable.GetValueOrDefault())
          this.ErrorMsg = reason;
      }
      // The parent is re-enabled only if SetupProgressProvider disabled it.
      if (enabled && this._progress != null)
        this._progress.EnableParent(true);
      return nullable.GetValueOrDefault();
    }

    /// <summary>
    /// Fails without printing when the target tmpFile.fileExt already exists in profilePath, with
    /// ErrorMsg set by GetReportFileName. Otherwise it prints under a wait indicator through the
    /// static overload.
    /// </summary>
    private bool CreateCollabPdfReport(
      List<ReportFileInfo> fileInfos,
      string tmpFile,
      string profilePath,
      ProjAB.ProjAB projAB,
      string reportCode,
      string desc,
      string fileExt,
      bool forceLandscape)
    {
      XwFilename reportFilename;
      string tmpFile1 = tmpFile;
      if (!this.GetReportFileName(tmpFile1, fileExt, profilePath, out reportFilename))
        return false;
      using (new WaitIndicator())
        return PackageEstimate.CreateCollabPdfReport(fileInfos, projAB, reportCode, desc, fileExt, reportFilename, forceLandscape);
    }

    /// <summary>
    /// Prints one collaboration PDF, with internal notes excluded through the template hook.
    /// Sessions that are not en-US are switched to en-US for the print and back afterwards, so
    /// these reports always come out in US English. A run adds an entry only if it succeeded and
    /// rendered pages. The entry is named by the report code, or by the description when the code
    /// is empty. The method returns true in every case.
    /// </summary>
    private static bool CreateCollabPdfReport(
      List<ReportFileInfo> fileInfos,
      ProjAB.ProjAB projAB,
      string reportCode,
      string desc,
      string fileExt,
      XwFilename reportFilename,
      bool forceLandscape)
    {
      DataPrinter dataPrinter = new DataPrinter(projAB.EstData, PrintFormat.PDF, reportCode, reportFilename.ToString());
      dataPrinter.ConfigureParseTemplate += template =>
      {
        template.ExcludeInternalNotes = true;
      };
      if (forceLandscape)
        dataPrinter.Orientation = PaperOrientation.Landscape;
      // Because && binds tighter than ||, FIN only matters for DefaultIntegratedSketchPDF.
      // NewPrintProcess alone adds the sketch to any report.
      if (projAB.EstData.Xm8State.IsAvailable(AvailableEnum.NewPrintProcess) || projAB.EstData.Xm8State.IsAvailable(AvailableEnum.DefaultIntegratedSketchPDF) && fileExt == "FIN")
        dataPrinter.AddSketch = true;
      CultureInfo currentInfo = Cultures.CurrentInfo;
      string name = currentInfo.Name;
      if (!SysLang.IsEnglishUS(name))
      {
        Cultures.Current = "en-US";
        projAB.Translator.SetCulture("en-US");
        projAB.SetPrefixSettingsBasedOnEstimate();
      }
      // The print engine still gets the session's original culture name, even though
      // Cultures.Current is en-US at this point.
      bool flag = dataPrinter.RunPrintEngine(true, projAB, name);
      if (flag && !dataPrinter.IsPagesRenderedEmpty)
        fileInfos.Add(new ReportFileInfo()
        {
          Code = fileExt,
          FileName = !string.IsNullOrEmpty(reportCode) ? reportCode : desc,
          Desc = dataPrinter.GetReportDesc("en-US"),
          TempFilename = reportFilename.ToString()
        });
      if (!SysLang.IsEnglishUS(name))
      {
        Cultures.CurrentInfo = currentInfo;
        projAB.Translator.SetCulture(name);
      }
      return true;
    }

    /// <summary>
    /// Builds the combined payment details PDF with GetCompletePaymentDetailsPDF, in en-US, and
    /// moves it to the XCCREP.PTD name. An empty result (no payment to print) or a failed merge
    /// adds no entry, and the method still returns true.
    /// </summary>
    private bool CreateCollabPTDetailPdfReport(
      List<ReportFileInfo> fileInfos,
      string tmpFile,
      string profilePath,
      ProjAB.ProjAB projAB,
      string reportCode,
      string desc)
    {
      XwFilename filename;
      if (!this.GetReportFileName(tmpFile, "PTD", profilePath, out filename))
        return false;
      using (new WaitIndicator())
      {
        CultureInfo currentInfo = Cultures.CurrentInfo;
        string name = currentInfo.Name;
        if (!SysLang.IsEnglishUS(name))
        {
          Cultures.Current = "en-US";
          projAB.Translator.SetCulture("en-US");
          projAB.SetPrefixSettingsBasedOnEstimate();
        }
        string retValue;
        if (this.GetCompletePaymentDetailsPDF(out retValue, projAB, name) && retValue.Length != 0)
        {
          File.Move(retValue, filename.ToString());
          fileInfos.Add(new ReportFileInfo()
          {
            Code = "PTD",
            FileName = !string.IsNullOrEmpty(reportCode) ? reportCode : desc,
            Desc = !string.IsNullOrEmpty(desc) ? desc : reportCode,
            TempFilename = filename.ToString()
          });
        }
        if (!SysLang.IsEnglishUS(name))
        {
          Cultures.CurrentInfo = currentInfo;
          projAB.Translator.SetCulture(name);
        }
      }
      return true;
    }

    /// <summary>
    /// Narrows the coverage print filters to contents coverages and turns CoverageSelect on. It
    /// then prints CTS with a contents ProjAB and afterwards restores CoverageSelect and the filter
    /// copy saved before RemoveAll.
    /// </summary>
    private bool CreateCollabContentsPdfReport(
      List<ReportFileInfo> fileInfos,
      string tmpFile,
      string profilePath,
      string reportCode,
      string desc)
    {
      CoverageTypeSetting coverageTypes = this._estData.Setting.CoverageTypes;
      bool coverageSelect = coverageTypes.CoverageSelect;
      CoveragePrintFilters covPrintFilters = new CoveragePrintFilters(coverageTypes.CoveragePrintFilters);
      coverageTypes.CoveragePrintFilters.RemoveAll();
      CoverageDoc coverageDoc;
      // GetFirst and GetNext with true walk the coverage list. Each contents coverage is added by
      // name and type, with its additional-coverage type or None.
      for (this._estData.Adm.CoverageLossInfo.Coverages.GetFirst(true, out coverageDoc); coverageDoc != null; this._estData.Adm.CoverageLossInfo.Coverages.GetNext(true, ref coverageDoc))
      {
        if (coverageDoc.Type == CovBaseType.Contents)
          coverageTypes.CoveragePrintFilters.Add(((BaseCoverageDoc) coverageDoc).Name, coverageDoc.Type, coverageDoc.IsAdditionalCoverage ? coverageDoc.AdditionalCoverageType : AdditionalCovType.None);
      }
      coverageTypes.CoverageSelect = true;
      ProjAB.ProjAB contentsProjAb = PackageEstimate.CreateContentsProjAB(this._estData);
      contentsProjAb.ProjAmounts.Settings.ExcludeInternalNotes = true;
      bool flag = this.CreateCollabPdfReport(fileInfos, tmpFile, profilePath, contentsProjAb, reportCode, desc, "CTS", false);
      coverageTypes.CoverageSelect = coverageSelect;
      coverageTypes.CoveragePrintFilters = covPrintFilters;
      return flag;
    }

    /// <summary>
    /// Finds an unused ESTARC name in tmpPath, creating the folder if needed. If ESTARC.ARC exists,
    /// it tries ESTARC0.ARC, ESTARC1.ARC and so on, with suffixes 0 to 98. For example, when
    /// ESTARC.ARC and ESTARC0.ARC exist, the result is "ESTARC1". The result has no extension, and
    /// tempFile is passed only so it can be removed on failure.
    /// </summary>
    private static bool GetArchiveFileName(
      XwFilename tempFile,
      string tmpPath,
      out string archiveFileName)
    {
      const string baseName = "ESTARC";
      if (!Directory.Exists(tmpPath))
        Directory.CreateDirectory(tmpPath);
      XwFilename xwFilename = new XwFilename(baseName, "ARC", tmpPath);
      int num = 0;
      string namePrefix = baseName;
      for (; File.Exists(xwFilename.ToString()) && num < 99; ++num)
      {
        string suffixText = num.ToString();
        string candidateName = namePrefix + suffixText;
        xwFilename.SetFilename(candidateName);
        xwFilename.SetExtension("ARC");
      }
      if (num > 99)
      {
        tempFile.Remove();
        archiveFileName = string.Empty;
        return false;
      }
      string filename = xwFilename.GetFilename();
      archiveFileName = Path.GetFileNameWithoutExtension(filename);
      return true;
    }

    /// <summary>
    /// For each referral ID on the estimate, finds the matching entry in the referral filter list
    /// and sends a trimmed clone as a referral smart object. It returns false at once if a clone or
    /// an archive name fails. Otherwise the result is that of the last smart object created, or
    /// true if none was.
    /// </summary>
    public bool PackageReferrals(string removeAddr)
    {
      ReferralDoc referralDoc = null;
      ReferralNoteDoc referralNoteDoc = null;
      SumItemDoc sumItemDoc = null;
      bool flag = true;
      using (new WaitIndicator())
      {
        SmartObjectRecord[] recs;
        // Records are read once, with the "O" filter and a one-element type array holding the
        // enum's default member. The same array is used for every referral below.
        this._estData.Xm8State.CoreTables.SmartObject.GetRecs((string) null, new string[1]
        {
          "O"
        }, new SmartObjectTypeEnum[1], out recs);
        ReferralsDoc filter;
        // If the filter list cannot be loaded, nothing is packaged and the method returns true.
        if (ReferralUtils.GetReferralFilterList(this._estData.Xm8Tables, false, out filter))
        {
          List<string> referrals = this._estData.Referrals;
          bool enabled = true;
          int num = 0;
          this.SetupProgressProvider(referrals.Count, ref enabled);
          foreach (string referralID in referrals)
          {
            if (this._progress != null)
              this._progress.SetN(++num);
            // The whole filter list is scanned for every ID, so each filter entry with that ID
            // produces its own package.
            if (filter.GetFirst(out referralDoc))
            {
              do
              {
                if (referralDoc.ID == referralID)
                {
                  if (this._progress != null)
                    this._progress.SetAction(RS.CREATING_REFERRAL_PACKAGE(referralDoc.Receiver));
                  string reason;
                  EstData estDataProject;
                  if (!this._estData.Clone(out estDataProject, out reason))
                    return false;
                  ProjInfoDoc info = estDataProject.Info;
                  info.Status = ProjectStatus.Job;
                  // The referral's own note is sent when one exists for its ID. Otherwise the
                  // assignment notes are sent if IncludeAssnNotes is set, and nothing if not.
                  // Notes is overwritten with the same text and the loss description is cleared.
                  info.CCNotes = !info.ReferralNotes.Get(referralDoc.ID, out referralNoteDoc) ? (info.IncludeAssnNotes ? info.Notes : "") : referralNoteDoc.Note;
                  info.Notes = info.CCNotes;
                  estDataProject.ClaimInfo.LossInfo.DescLossInfo = "";
                  info.IncludeAssnNotes = false;
                  info.ReferralNotes.RemoveAll();
                  info.ReturnCompletedReferral = referralDoc.Return;
                  EDPL edpl = new EDPL(estDataProject, (PriceList) null);
                  KeyList coveragesSelected = new KeyList();
                  KeyList categoriesSelected = new KeyList();
                  if (referralDoc.CoverageSelect)
                    coveragesSelected = referralDoc.GetCoveragesSelected();
                  if (referralDoc.CategorySelect)
                    categoriesSelected = referralDoc.GetCategoriesSelected();
                  TagFilterCollection tags = estDataProject.Setting.PrintFilters.TagFilters;
                  // Items are trimmed only when a coverage or category selection is on or tag
                  // filters exist. An item is removed when its coverage name or category is
                  // outside the selection. If neither removes it, it is removed when DeleteByTag
                  // says the tag filters exclude it.
                  if (referralDoc.CoverageSelect || referralDoc.CategorySelect || tags != null && tags.NumTags > 0)
                  {
                    bool deletedAny = true;
                    // IDs are collected during the walk and deleted after it, so deleting does not
                    // disturb the SumItems iteration. Whole passes repeat until one finds nothing
                    // to delete.
                    while (deletedAny)
                    {
                      List<int> intList = new List<int>();
                      if (estDataProject.SumItems.GetFirst(out sumItemDoc))
                      {
                        do
                        {
                          bool itemDeleted = false;
                          if (referralDoc.CoverageSelect && !coveragesSelected.Contains(estDataProject.GetCovNameFromID(sumItemDoc.CoverageID)) || referralDoc.CategorySelect && !categoriesSelected.Contains(sumItemDoc.Cat))
                          {
                            itemDeleted = true;
                            intList.Add(sumItemDoc.ID);
                          }
                          if (!itemDeleted && tags != null && (tags.NumTags > 0 && this.DeleteByTag(sumItemDoc, tags)))
                            intList.Add(sumItemDoc.ID);
                        }
                        while (estDataProject.SumItems.GetNext(ref sumItemDoc));
                      }
                      for (int index = 0; index < intList.Count; ++index)
                      {
                        int sumItemID = intList[index];
                        edpl.SUM_DeleteItem(sumItemID, (GroupMarks) null);
                      }
                      deletedAny = intList.Count > 0;
                    }
                  }
                  estDataProject.SavbrimeRelInfo();
                  XwFilename tempFilename = XwFilename.GetNewTempFilename();
                  // The copy is flagged as a referral, and its contacted, inspected and entered
                  // dates are reset to MinValue before saving.
                  info.Referral = true;
                  estDataProject.Adm.DateContacted = XWDateTime.MinValue;
                  estDataProject.Adm.DateInspected = XWDateTime.MinValue;
                  estDataProject.Adm.DateEntered = XWDateTime.MinValue;
                  // The ProjectDoc built from the trimmed clone has DoubleZip off and an empty
                  // XactnetAddr. Attachments, the satellite image, attachment archive flags and
                  // aerial billing info are removed before it is saved to a temp file.
                  ProjectDoc projectForZipping = new ProjectDoc(estDataProject)
                  {
                    DoubleZip = false,
                    Info = {
                      XactnetAddr = string.Empty
                    }
                  };
                  projectForZipping.Attachments.RemoveAll();
                  projectForZipping.Info.RemoveSatelliteImage();
                  projectForZipping.UnsetArchiveForAllAttachments();
                  projectForZipping.Info.RemoveAerialBillableInfo();
                  projectForZipping.Save(tempFilename.ToString(), true);
                  // Referrals use the shared Paths.TempPath rather than a fresh folder, and
                  // GetArchiveFileName's suffixing keeps their ARC names apart. Each ARC is
                  // removed once its smart object is created.
                  string tempPath = Paths.TempPath;
                  string archiveFileName;
                  if (!PackageEstimate.GetArchiveFileName(tempFilename, tempPath, out archiveFileName))
                    return false;
                  XwFilename xwFilename = new XwFilename(archiveFileName, "ARC", tempPath);
                  System.Collections.Specialized.StringCollection reportFiles = new System.Collections.Specialized.StringCollection()
                  {
                    xwFilename.ToString()
                  };
                  File.Copy(tempFilename.ToString(), xwFilename.ToString(), true);
                  tempFilename.Remove();
                  // An earlier referral to removeAddr for this transaction is deleted before the
                  // new one is queued.
                  if (!string.IsNullOrEmpty(removeAddr))
                    this.RemoveExistingReferralSmartObjectWithSameAdress(removeAddr, this._estData.XNetInfo.TransactionID, recs);
                  PackageEstimate.CreateProjAB(this._estData, true, false);
                  // ToXNetAddress is passed as referralDirect, so in CreateReferralSmartObject the
                  // network-address test and the direct test get the same value for these calls.
                  flag = this.CreateReferralSmartObject(estDataProject, reportFiles, referralDoc, referralDoc.ToXNetAddress);
                  xwFilename.Remove();
                }
              }
              while (filter.GetNext(ref referralDoc));
            }
          }
          if (enabled && this._progress != null)
            this._progress.EnableParent(true);
        }
      }
      return flag;
    }

    /// <summary>
    /// Deletes at most one record: the first whose ServiceType is "Referral", whose
    /// OrigTransactionID equals transactionID, and whose first recipient matches the trimmed addr,
    /// compared case-insensitively through ToUpper. An empty addr, an empty transaction ID or a
    /// null array does nothing.
    /// </summary>
    private void RemoveExistingReferralSmartObjectWithSameAdress(
      string addr,
      string transactionID,
      SmartObjectRecord[] records)
    {
      if (string.IsNullOrEmpty(addr) || string.IsNullOrEmpty(transactionID))
        return;
      if (records != null)
      {
        foreach (SmartObjectRecord record in records)
        {
          SmartObject smartObject = new SmartObject(record, this._estData.Xm8State.CoreTables);
          if (smartObject.Properties[PropertyID.ServiceType] != null && smartObject.Properties[PropertyID.OrigTransactionID] != null)
          {
            string propertyValue1 = smartObject.Properties[PropertyID.ServiceType].Value;
            string propertyValue2 = smartObject.Properties[PropertyID.OrigTransactionID].Value;
            if (!string.IsNullOrEmpty(propertyValue1) && propertyValue1 == "Referral" && (!string.IsNullOrEmpty(propertyValue2) && propertyValue2 == transactionID) && smartObject.Recipients[0].ToUpper() == addr.Trim().ToUpper())
            {
              this._estData.Xm8State.CoreTables.SmartObject.Delete(record.Stamp);
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Loads _rptsDoc once from the global ProfileSettings data, picking the entry by company type,
    /// profile code and the contents-online flag. Later calls return true at once. A missing
    /// settings record and a missing uploads entry both set PROFILE_SETTINGS_NOT_FOUND and leave
    /// _rptsDoc null, so the next call tries again.
    /// </summary>
    private bool GetUploadReport()
    {
      if (this._rptsDoc == null)
      {
        ProfileSettingsDoc profileSettingsDoc = new ProfileSettingsDoc();
        XactDoc doc;
        if (!this._estData.Xm8State.CoreTables.GlobalData.Get(GlobalDataType.ProfileSettings, out doc) || doc == null)
        {
          this.ErrorMsg = RS.PROFILE_SETTINGS_NOT_FOUND;
          return false;
        }
        profileSettingsDoc.CloneReferenceFrom(doc);
        this._rptsDoc = profileSettingsDoc.UploadsDoc.Get(this._estData.Xm8State.CompanyType, this._estData.Info.ProfileCode, this._estData.Xm8State.IsXactContentsOnline);
        if (this._rptsDoc == null)
        {
          this.ErrorMsg = RS.PROFILE_SETTINGS_NOT_FOUND;
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// True when the transfer item for this sum item is not included by the tag filters. The search
    /// starts at the root group on every call.
    /// </summary>
    private bool DeleteByTag(SumItemDoc sumItem, TagFilterCollection tags)
    {
      return !EstData.IsIncludedInTagFilter(this.GetTransferItem(this._estData.RootGroup, sumItem.ID), tags);
    }

    /// <summary>
    /// Searches depth-first for the transfer item whose RefSumItemID matches. It checks every item
    /// GetAllItems returns for this grouping, then the first leaf's subtree, then the next sibling.
    /// It returns null when nothing matches.
    /// </summary>
    private TransferItemDoc GetTransferItem(
      GroupingDoc groupingDoc,
      int sumItemID)
    {
      Dictionary<int, TransferItemDoc> items = new Dictionary<int, TransferItemDoc>();
      this._estData.GetAllItems(groupingDoc, ref items);
      foreach (int key in items.Keys)
      {
        if (items[key].RefSumItemID == sumItemID)
          return items[key];
      }
      GroupingDoc subGroupingDoc;
      groupingDoc.GetFirstLeaf(out subGroupingDoc);
      if (subGroupingDoc != null)
      {
        TransferItemDoc transferItem = this.GetTransferItem(subGroupingDoc, sumItemID);
        if (transferItem != null)
          return transferItem;
      }
      groupingDoc.GetNextSibling(out subGroupingDoc);
      if (subGroupingDoc != null)
      {
        TransferItemDoc transferItem = this.GetTransferItem(subGroupingDoc, sumItemID);
        if (transferItem != null)
          return transferItem;
      }
      return (TransferItemDoc) null;
    }

    /// <summary>
    /// Prepares the progress UI for numSteps steps, at position 0 with cancel disabled. enabled
    /// receives what EnableParent(false) returns, and callers re-enable the parent only when it is
    /// true. With no provider nothing happens, and enabled keeps the caller's initial true.
    /// </summary>
    private void SetupProgressProvider(int numSteps, ref bool enabled)
    {
      if (this._progress == null)
        return;
      enabled = this._progress.EnableParent(false);
      this._progress.Show();
      this._progress.Initialize("");
      this._progress.DisableCancel();
      this._progress.SetN(0);
      this._progress.SetM(numSteps);
    }

    /// <summary>
    /// Builds a ProjAB that ignores no amounts and lets ParseTemplate.SetUpProjAB configure it. The
    /// two flags are passed in its last two positions, and the other four are true.
    /// </summary>
    private static ProjAB.ProjAB CreateProjAB(
      EstData estData,
      bool accumVariationAB,
      bool isContents)
    {
      ProjAB.ProjAB projAB = new ProjAB.ProjAB(estData, ProjAmountsIgnore.IgnoreNone);
      ParseTemplate.SetUpProjAB(ref projAB, true, true, true, true, accumVariationAB, isContents);
      return projAB;
    }

    /// <summary>
    /// Like CreateProjAB with the contents flag set, except that coverage accumulation is first set
    /// from the estimate and the third setup flag and the variation flag are false.
    /// </summary>
    private static ProjAB.ProjAB CreateContentsProjAB(EstData estData)
    {
      ProjAB.ProjAB projAb = new ProjAB.ProjAB(estData, ProjAmountsIgnore.IgnoreNone);
      projAb.SetCoverageAccumSettingsBasedOnEstimate(true);
      ParseTemplate.SetUpProjAB(ref projAb, true, true, false, true, false, true);
      return projAb;
    }

    /// <summary>
    /// UploadReportLanguages decides the list. "all", in any letter case, takes every report
    /// language code. Any other non-empty value is split on commas as written, so "en-US,fr-CA"
    /// gives two entries. If the list is still empty, it falls back to the primary culture when
    /// that is set and available, otherwise to the default English code, so it is never empty.
    /// </summary>
    private List<string> GetReportLanguages()
    {
      IXm8State xm8State = this._estData.Xm8State;
      List<string> list = new List<string>();
      SystemSettingsDoc systemSettings = xm8State.SystemSettings;
      bool flag = string.Compare(systemSettings.UploadReportLanguages, "all", StringComparison.InvariantCultureIgnoreCase) == 0;
      if (flag)
        list.AddRange(xm8State.LanguageMethods.GetReportLanguages().Select(lang => lang.Code));
      else if (systemSettings.UploadReportLanguages.Length > 0)
        list = systemSettings.UploadReportLanguages.Split(',').ToList();
      if (list.Count == 0)
      {
        string code = xm8State.LanguageMethods.DefaultEnglishRec.Code;
        if (string.IsNullOrEmpty(systemSettings.PrimaryCulture) || !xm8State.IsLanguageAvailable(systemSettings.PrimaryCulture, false))
          list.Add(code);
        else
          list.Add(systemSettings.PrimaryCulture);
      }
      return list;
    }

    /// <summary>
    /// Runs the enabled upload reports in a fixed order (estimate data XML, audit, XML bundle, PDF
    /// bundle) and stops at the first failure. The progress total is the number enabled; with audit
    /// off and the rest on, it is 3. tmpFile is the archive base name and profilePath the temp
    /// folder, so every file lands beside the ARC. The data XML runs first because the XML bundle
    /// picks up its ED2 file.
    /// </summary>
    private bool CreateEstUploadReports(
      string profilePath,
      string tmpFile,
      System.Collections.Specialized.StringCollection reportFiles,
      ProjAB.ProjAB projAB,
      bool inProgressUpload)
    {
      bool enabled = true;
      bool runDataXml = this._rptsDoc.RunDataXML(UploadEstType.Estimate);
      bool runEstAudit = this._rptsDoc.RunEstAudit;
      bool runEstXml = this._rptsDoc.RunEstXML;
      bool runPdf = this._rptsDoc.RunPDF(UploadEstType.Estimate);
      int noSteps = 0;
      int currentStep = 0;
      int countWithDataXml = noSteps + (runDataXml ? 1 : 0);
      int countWithAudit = countWithDataXml + (runEstAudit ? 1 : 0);
      int countWithEstXml = countWithAudit + (runEstXml ? 1 : 0);
      int stepCount = countWithEstXml + (runPdf ? 1 : 0);
      if (stepCount > 0)
        this.SetupProgressProvider(stepCount, ref enabled);
      bool success = true;
      if (runDataXml)
      {
        if (this._progress != null)
        {
          this._progress.SetN(++currentStep);
          this._progress.SetAction(RS.CREATING_ESTIMATE_DATA_REPORT);
        }
        success = this.CreateEstimateDataReportXml(tmpFile, profilePath);
      }
      if (success && runEstAudit)
      {
        if (this._progress != null)
        {
          this._progress.SetN(++currentStep);
          this._progress.SetAction(RS.CREATING_AUDIT_REPORT);
        }
        success = this.CreateEstAuditReport(tmpFile, profilePath);
      }
      if (success && runEstXml)
      {
        if (this._progress != null)
        {
          this._progress.SetN(++currentStep);
          this._progress.SetAction(RS.CREATING_XML_REPORTS);
        }
        // reportFiles[2] and reportFiles[3] are the XML and PDF bundle paths set up by
        // ArchiveEstimateNoWaitIndicator.
        success = this.CreateEstXMLReports(tmpFile, profilePath, new XwFilename(reportFiles[2]), projAB, inProgressUpload);
      }
      if (success && runPdf)
      {
        if (this._progress != null)
        {
          this._progress.SetN(++currentStep);
          this._progress.SetAction(RS.CREATING_PDF_REPORTS);
        }
        success = this.CreateEstPDFReports(tmpFile, profilePath, new XwFilename(reportFiles[3]), projAB, inProgressUpload);
      }
      if (enabled && this._progress != null)
        this._progress.EnableParent(true);
      return success;
    }

    /// <summary>
    /// Creates the outbox smart object for a normal upload from _estData.Info. Its type is
    /// AutoUpdateXact for an update of a Job, otherwise Corrected when CorrectedCnt is above 0,
    /// otherwise Regular. The ARC is always attached, and the audit, XML and PDF files are attached
    /// for non-roof-vendor assignments when their settings are on.
    /// </summary>
    private bool CreateSmartObject(
      System.Collections.Specialized.StringCollection reportFiles,
      bool uploadUpdate)
    {
      ProjInfoDoc info = this._estData.Info;
      // The trimmed address is also written back to Info.
      string xactnetAddr = info.XactnetAddr = info.XactnetAddr.Trim();
      string recipientAddr = xactnetAddr.Trim();
      string asgnCode = info.AsgnCode;
      bool isAsgn = info.IsAsgn;
      this._isFieldEstimate = info.IsFieldAsgn;
      SmartObjectTypeEnum objType;
      if (uploadUpdate && info.Status == ProjectStatus.Job)
        objType = SmartObjectTypeEnum.AutoUpdateXact;
      else
        objType = info.CorrectedCnt > 0 ? SmartObjectTypeEnum.Corrected : SmartObjectTypeEnum.Regular;
      SmartObject smartObject = new SmartObject(objType, this._estData.Xm8State);
      // Field estimates go to XactNetHome and keep recipientAddr. An address containing a space
      // sends to its first token, so "A B" goes to "A", and recipientAddr stays non-empty for the
      // destination choice below. A single address, or XactNetHome when the address is empty,
      // clears recipientAddr, so the destination takes the empty-address value.
      if (this._isFieldEstimate)
        smartObject.Recipients.Add(SmartObject.XactNetHome);
      else if (recipientAddr.IndexOf(' ') != -1)
      {
        string firstAddress = recipientAddr.Split(' ')[0];
        smartObject.Recipients.Add(firstAddress);
      }
      else
      {
        if (recipientAddr.Length != 0)
          smartObject.Recipients.Add(recipientAddr);
        else
          smartObject.Recipients.Add(SmartObject.XactNetHome);
        recipientAddr = "";
      }
      AttachedFiles files = smartObject.Files;
      files.Add(new AttachedFile(reportFiles[0], "ZIP", "001", true, false));
      if (isAsgn && !info.RoofVendor)
      {
        if (this._rptsDoc.RunAudit(UploadEstType.Estimate))
          files.Add(new AttachedFile(reportFiles[1], "AUD", "003", true, false));
        if (this._rptsDoc.RunXML(UploadEstType.Estimate))
          files.Add(new AttachedFile(reportFiles[2], "XML", "004", true, false));
        if (this._rptsDoc.RunPDF(UploadEstType.Estimate))
          files.Add(new AttachedFile(reportFiles[3], "PDF", "006", true, false));
      }
      string assignmentType = info.ProfileCode + "-" + this._estData.Xm8Tables.ProfileName;
      string propertyValue1 = this._estData.Adm.CoverageLossInfo.GetClaimUnformatted(this._estData.Xm8State.IsAvailable(AvailableEnum.UnFormattedClaimCode));
      XNetInfoDoc xnetInfo = this._estData.XNetInfo;
      // Non-assignments send the current DateTime tick count as the claim number instead of the
      // claim code.
      if (!isAsgn)
        propertyValue1 = DateTime.Now.Ticks.ToString();
      PropertyList properties = smartObject.Properties;
      properties.SetValue(PropertyID.ProjCode, info.ProjCode, true);
      properties.SetValue(PropertyID.SourceApplication, "Jalterel", true);
      properties.SetValue(PropertyID.DestinationApplication, recipientAddr.Length == 0 ? "XactCentral" : "Jalterel", true);
      properties.SetValue(PropertyID.AssignmentType, assignmentType, true);
      properties.SetValue(PropertyID.InsuredName, this._estData.Contacts.Client.Name, false);
      properties.SetValue(PropertyID.TransactionID, xnetInfo.TransactionID, false);
      properties.SetValue(PropertyID.TransactionID2, xnetInfo.TransactionID2, false);
      properties.SetValue(PropertyID.ClaimNumber, propertyValue1, false);
      properties.SetValue(PropertyID.CorrectedCnt, info.CorrectedCnt.ToString(), true);
      properties.SetValue(PropertyID.Description, info.ProjCode, true);
      if (this._estData.Xm8State.IsAvailable(AvailableEnum.BranchNumFileNum))
      {
        properties.SetValue(PropertyID.SenderBranch, this._estData.Adm.BranchNumber, true);
        properties.SetValue(PropertyID.SenderFile, this._estData.Adm.FileNumber, true);
      }
      if (this._isFieldEstimate)
        properties.SetValue(PropertyID.ServiceType, "FLD", true);
      // Special1 values are added with Add, so several can sit side by side. They are COLLABORATE
      // for collaborating assignments, QR for QR assignments, and Recipient Change for carrier
      // assignments that have a SystemID and are neither field estimates nor the XCORESTX code.
      if (isAsgn && info.Collaborate)
        properties.Add(new Property(PropertyID.Special1, "COLLABORATE"));
      if (info.IsQRAsgn)
        properties.Add(new Property(PropertyID.Special1, "QR"));
      properties.SetValue(PropertyID.OrderOnlineURL, this._estData.Prm.OrderOnlineURL, false);
      if (this._estData.Xm8State.CompanyType == CompanyTypeEnum.Carrier && isAsgn && info.SystemID.Length != 0 && (!this._isFieldEstimate && asgnCode.CompareTo("XCORESTX") != 0))
        properties.Add(new Property(PropertyID.Special1, "Recipient Change"));
      if (smartObject.Create(DirectoryType.Outbox, this._estData.Xm8Tables.Core))
      {
        // Queued mini and full update objects are deleted first. For an update, the new stamp is
        // stored after that removal, so the new object is not deleted. Otherwise the previous
        // regular object is deleted and its stamp replaced. XMLChanged is set because Info
        // changed.
        this.RemoveAutoUpdateSmartObjects(true);
        if (uploadUpdate)
          info.SmartObjFilenameUpdate = ((SmartObjectSelectionItem) smartObject.Record).Stamp;
        else
        {
          if (info.SmartObjFilename.Length > 0)
            this._estData.Xm8State.CoreTables.SmartObject.Delete(info.SmartObjFilename);
          info.SmartObjFilename = ((SmartObjectSelectionItem) smartObject.Record).Stamp;
        }
        this._estData.XMLChanged = true;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Creates a referral smart object for the trimmed copy estData, taking the address from
    /// _estData and writing it onto estData's Info. The type is InternalReferral for a
    /// network-address referral with ReferralID 0, otherwise Assignment. ServiceType is "Referral"
    /// when the referral is not direct, REFERRAL_DIRECT for a direct one with an ID, and unset
    /// otherwise. Info.SmartObjFilename gets the record's stamp before the Create result is
    /// returned.
    /// </summary>
    public bool CreateReferralSmartObject(
      EstData estData,
      System.Collections.Specialized.StringCollection reportFiles,
      ReferralDoc refDoc,
      bool referralDirect)
    {
      ProjInfoDoc info = estData.Info;
      string xactnetAddr = info.XactnetAddr = this._estData.Info.XactnetAddr.Trim();
      string recipientAddr = xactnetAddr.Trim();
      bool isAsgn = info.IsAsgn;
      SmartObjectTypeEnum objType = SmartObjectTypeEnum.Assignment;
      bool toXnetAddress = refDoc.ToXNetAddress;
      if (toXnetAddress && refDoc.ReferralID == 0)
        objType = SmartObjectTypeEnum.InternalReferral;
      SmartObject smartObject = new SmartObject(objType, estData.Xm8State);
      // The referral's own address is used unless this is a direct referral to a non-network
      // receiver, which goes to FENDANEX_ADDR.
      if (toXnetAddress || !referralDirect)
        smartObject.Recipients.Add(refDoc.XnetAddress);
      else
        smartObject.Recipients.Add(Core.Data.Res.RS.FENDANEX_ADDR);
      if (reportFiles != null)
        smartObject.Files.Add(new AttachedFile(reportFiles[0], "ZIP", "001", true, false));
      string assignmentType = info.ProfileCode + "-" + estData.Xm8Tables.ProfileName;
      string propertyValue1 = estData.Adm.CoverageLossInfo.GetClaimUnformatted(this._estData.Xm8State.IsAvailable(AvailableEnum.UnFormattedClaimCode));
      XNetInfoDoc xnetInfo = estData.XNetInfo;
      string transactionId = xnetInfo.TransactionID;
      // As in CreateSmartObject, non-assignments send a tick count in place of the claim code.
      if (!isAsgn)
        propertyValue1 = DateTime.Now.Ticks.ToString();
      PropertyList properties = smartObject.Properties;
      properties.SetValue(PropertyID.ProjCode, info.ProjCode, true);
      // Source and destination application values are set only for non-network referrals. The
      // destination depends on whether the copied address is empty.
      if (!toXnetAddress)
      {
        properties.SetValue(PropertyID.SourceApplication, "Jalterel", true);
        properties.SetValue(PropertyID.DestinationApplication, recipientAddr.Length == 0 ? "XactCentral" : "Jalterel", true);
      }
      properties.SetValue(PropertyID.AssignmentType, assignmentType, true);
      if (refDoc.ReferralID != 0)
      {
        // A referral with an ID adds a Special1 value starting with CARRIER and the receiver ID,
        // plus the ID as ContractorID.
        properties.Add(new Property(PropertyID.Special1, "CARRIER  " + refDoc.ReceiverID));
        properties.SetValue(PropertyID.ContractorID, refDoc.ReferralID.ToString(), true);
      }
      properties.SetValue(PropertyID.OrigTransactionID, transactionId, false);
      properties.SetValue(PropertyID.ClaimNumber, propertyValue1, false);
      properties.SetValue(PropertyID.Description, info.ProjCode, true);
      if (this._estData.Xm8State.IsAvailable(AvailableEnum.BranchNumFileNum))
      {
        properties.SetValue(PropertyID.SenderBranch, estData.Adm.BranchNumber, true);
        properties.SetValue(PropertyID.SenderFile, estData.Adm.FileNumber, true);
      }
      if (referralDirect)
      {
        if (refDoc.ReferralID != 0)
          properties.SetValue(PropertyID.ServiceType, Core.Data.Res.RS.REFERRAL_DIRECT, true);
      }
      else
        properties.SetValue(PropertyID.ServiceType, "Referral", true);
      if (info.ReturnCompletedReferral)
        properties.Add(new Property(PropertyID.Special1, "Return To Sender"));
      properties.SetValue(PropertyID.OrderOnlineURL, estData.Prm.OrderOnlineURL, false);
      bool flag = smartObject.Create(DirectoryType.Outbox, estData.Xm8Tables.Core);
      info.SmartObjFilename = ((SmartObjectSelectionItem) smartObject.Record).Stamp;
      return flag;
    }

    /// <summary>
    /// Creates a Datacol smart object in the collect directory, sent from DataColAddress to
    /// FendanexHome, with the fixed assignment type "2T". All four files in reportFiles are
    /// attached whatever the settings. The stamp goes to SmartObjName, then the four files are
    /// deleted and true is returned.
    /// </summary>
    private bool DCOLCreateSmartObject(
      System.Collections.Specialized.StringCollection reportFiles)
    {
      string propertyValue1 = this._estData.Adm.CoverageLossInfo.GetClaimUnformatted(this._estData.Xm8State.IsAvailable(AvailableEnum.UnFormattedClaimCode));
      SmartObject smartObject = new SmartObject(SmartObjectTypeEnum.Datacol, this._estData.Xm8State)
      {
        DestinationApplication = "Jalterel"
      };
      AttachedFiles files = smartObject.Files;
      files.Add(new AttachedFile(reportFiles[0], "ZIP", "001", true, false));
      files.Add(new AttachedFile(reportFiles[1], "AUD", "003", true, false));
      files.Add(new AttachedFile(reportFiles[2], "XML", "004", true, false));
      files.Add(new AttachedFile(reportFiles[3], "PDF", "006", true, false));
      PropertyList properties = smartObject.Properties;
      properties.SetValue(PropertyID.AssignmentType, "2T", true);
      properties.SetValue(PropertyID.ClaimNumber, propertyValue1, true);
      properties.SetValue(PropertyID.CorrectedCnt, this._estData.Info.CorrectedCnt.ToString(), true);
      properties.SetValue(PropertyID.Description, this._estData.Info.ProjCode, true);
      properties.SetValue(PropertyID.ProjCode, this._estData.Info.ProjCode, true);
      smartObject.Recipients.Add(SmartObject.FendanexHome);
      smartObject.Sender = this._dataColAddress;
      smartObject.SourceApplication = "Jalterel";
      smartObject.Create(DirectoryType.Collect, this._estData.Xm8Tables.Core);
      this.SmartObjName = ((SmartObjectSelectionItem) smartObject.Record).Stamp;
      File.Delete(reportFiles[0]);
      File.Delete(reportFiles[1]);
      File.Delete(reportFiles[2]);
      File.Delete(reportFiles[3]);
      return true;
    }

    /// <summary>
    /// Writes the inspection audit to tmpFile.AUD in profilePath, which is the reportFiles[1] path.
    /// It fails only when that file already exists.
    /// </summary>
    private bool CreateEstAuditReport(string tmpFile, string profilePath)
    {
      XwFilename filename;
      if (!this.GetReportFileName(tmpFile, "AUD", profilePath, out filename))
        return false;
      using (new WaitIndicator())
        new InspectAuditDoc(this._estData.InspectionAudit).Save(filename.ToString(), false);
      return true;
    }

    /// <summary>
    /// Builds the XML bundle. When data XML is on, the list starts with the ED2 file, whose base
    /// name is the same, so it is the file CreateEstimateDataReportXml wrote. Then come the
    /// variation, rough draft, labor material, RCAT and customer export files, each only if
    /// enabled, and the sketch files except for in-progress uploads. The chain stops at the first
    /// failure, and CombineReportFilesXML zips the list into xmlReportFile.
    /// </summary>
    private bool CreateEstXMLReports(
      string tmpFile,
      string profilePath,
      XwFilename xmlReportFile,
      ProjAB.ProjAB projAB,
      bool inProgressUpload)
    {
      StringBuilder reportFilenames;
      if (this._rptsDoc.RunDataXML(UploadEstType.Estimate))
      {
        XwFilename filename = new XwFilename(xmlReportFile);
        // The ED2 file enters reportFilenames but not reportNames. CombineReportFilesXML builds
        // the zip names itself, so the names gathered here are not used for the XML zip.
        filename.SetExtension("ED2");
        reportFilenames = new StringBuilder(filename.ToString());
      }
      else
        reportFilenames = new StringBuilder();
      StringBuilder reportNames = new StringBuilder();
      bool flag = this.CreateEstVariationReport(tmpFile, profilePath, reportFilenames, reportNames, UploadReportFormat.XML, projAB, false);
      if (flag)
        flag = this.CreateEstRoughDraftReport(tmpFile, profilePath, reportFilenames, reportNames, UploadReportFormat.XML, projAB, false);
      if (flag)
        flag = this.CreateEstLaborMaterialReport(tmpFile, profilePath, reportFilenames, reportNames, UploadReportFormat.XML, projAB, false);
      if (flag)
        flag = this.CreateUploadRCATXML(tmpFile, profilePath, reportFilenames, reportNames);
      if (flag)
        flag = this.CreateCustomerExportXML(tmpFile, profilePath, reportFilenames, reportNames);
      if (flag && !inProgressUpload)
        flag = this.CreatbrimeRelFiles(tmpFile, profilePath, reportFilenames);
      if (flag)
        flag = this.CombineReportFilesXML(reportFilenames, xmlReportFile);
      return flag;
    }

    /// <summary>
    /// Prints every PDF the upload settings enable, in a fixed order, into one comma list of files
    /// and one of names, then zips them into pdfReportFile. Each step runs only while success is
    /// true. Some reports have extra conditions: SUP needs a supplement number above 0, UWC an
    /// answered checklist, VIE roofs, and CHG two snapshots.
    /// </summary>
    private bool CreateEstPDFReports(
      string tmpFile,
      string profilePath,
      XwFilename pdfReportFile,
      ProjAB.ProjAB projAB,
      bool inProgressUpload)
    {
      StringBuilder reportFilenames = new StringBuilder();
      StringBuilder reportNames = new StringBuilder();
      bool success = true;
      if (this._rptsDoc.RunEstVariation(UploadReportFormat.PDF))
        success = this.CreateEstVariationReport(tmpFile, profilePath, reportFilenames, reportNames, UploadReportFormat.PDF, projAB, true);
      if (success && this._rptsDoc.RunEstRoughDraft(UploadReportFormat.PDF))
        success = this.CreateEstRoughDraftReport(tmpFile, profilePath, reportFilenames, reportNames, UploadReportFormat.PDF, projAB, true);
      if (success && this._rptsDoc.RunEstLaborMaterial(UploadReportFormat.PDF))
        success = this.CreateEstLaborMaterialReport(tmpFile, profilePath, reportFilenames, reportNames, UploadReportFormat.PDF, projAB, true);
      if (success && this._rptsDoc.RunEstFinalDraft(UploadReportFormat.PDF))
        success = this.CreateFinalDraftPDF(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, inProgressUpload);
      string reportName;
      string desc;
      if (success && this._rptsDoc.RunEstReport("SCP", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "SCP", desc);
      if (success && this._rptsDoc.RunEstReport("NOT", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "NOT", desc);
      if (success && this._rptsDoc.RunEstReport("STL", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "STL", desc);
      if (success && this._rptsDoc.RunEstReport("GLS", UploadReportFormat.PDF, out reportName, out desc))
      {
        // If the GLS report never ran, the loss recap, statement of loss and defaults are filled
        // in on _estData itself before printing.
        if (!this._estData.ClaimInfo.HasGeneralLossRptRun())
        {
          StatementOfLossCalc.UpdateLossRecapAndSOL(this._estData, projAB.ProjAmounts);
          new GeneralLossDefaultValues(this._estData).SetDefaults();
        }
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "GLS", desc);
      }
      if (success && this._rptsDoc.RunEstReport("LOS", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "LOS", desc);
      string attachedDocFile = null;
      XactDoc attachedDoc = null;
      // SER copies a stored profile document instead of printing one. It does so only when
      // IsBraveBexCATGroup is set, the upload is not in progress, CorrectedCnt is 0 and the
      // attached file exists on disk. It is listed under the SAMPLE_ESTIMATE_REPORT name.
      if (success && this._rptsDoc.RunEstReport("SER", UploadReportFormat.PDF, out reportName, out desc) && (this._estData.XNetInfo.IsBraveBexCATGroup && !inProgressUpload) && (this._estData.Info.CorrectedCnt == 0 && this._estData.Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.AttachedDocument, reportName, out attachedDocFile, out attachedDoc) && File.Exists(attachedDocFile)))
      {
        XwFilename filename = new XwFilename(tmpFile, "SER", profilePath);
        File.Copy(attachedDocFile, filename.ToString(), true);
        if (reportNames.Length != 0)
          reportNames.Append(",");
        reportNames.Append(RS.SAMPLE_ESTIMATE_REPORT);
        if (reportFilenames.Length != 0)
          reportFilenames.Append(",");
        reportFilenames.Append(filename);
      }
      // The payment-tracker ProjAB, built lazily by the first of INS, SUP or an other-report
      // payment-tracker template that needs it, and then shared among them.
      ProjAB.ProjAB projAb1 = (ProjAB.ProjAB) null;
      if (success && this._rptsDoc.RunEstReport("INS", UploadReportFormat.PDF, out reportName, out desc))
      {
        this.GetInfoForEstimatePTReport(inProgressUpload, projAB, out projAb1);
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAb1, true, reportName, "INS", desc);
      }
      if (success && this._rptsDoc.RunEstReport("SUP", UploadReportFormat.PDF, out reportName, out desc))
      {
        if (projAb1 == null)
          this.GetInfoForEstimatePTReport(inProgressUpload, projAB, out projAb1);
        if (projAb1.EstData.PaymentTracker.SupplementNum > 0)
          success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAb1, true, reportName, "SUP", desc);
      }
      if (success && this._rptsDoc.RunEstReport("TAM", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "TAM", desc);
      if (success && this._rptsDoc.RunEstReport("CCR", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "CCR", desc);
      if (success && this._rptsDoc.RunEstReport("PHO", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "PHO", desc);
      UnderwritingChecklistDoc checkListDoc = null;
      if (success && this._rptsDoc.RunEstReport("UWC", UploadReportFormat.PDF, out reportName, out desc) && (this._estData.GetUnderwritingChecklistDoc(out checkListDoc) && this._estData.Checklist.AnyQuestionsAnswered(checkListDoc)))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "UWC", desc);
      // When contents coverage is in use by items, CTA, CTD and CTS share one contents ProjAB, and
      // each is skipped without failing when it is disabled.
      if (success && this._estData.CoverageTypeInUseByItems(CovBaseType.Contents, true, true, true, true))
      {
        ProjAB.ProjAB contentsProjAb = PackageEstimate.CreateContentsProjAB(this._estData);
        success = this.CreateContentsReportPDF("CTA", tmpFile, profilePath, reportFilenames, reportNames, contentsProjAb);
        if (success)
          success = this.CreateContentsReportPDF("CTD", tmpFile, profilePath, reportFilenames, reportNames, contentsProjAb);
        if (success)
          success = this.CreateContentsReportPDF("CTS", tmpFile, profilePath, reportFilenames, reportNames, contentsProjAb);
      }
      // These five need the PaymentTracker feature and a generated tracker.
      // CreatePaymentTrackerPDFReport checks Generated again for the four that go through it.
      if (this._estData.Xm8State.IsAvailable(AvailableEnum.PaymentTracker) && this._estData.PaymentTracker.Generated)
      {
        if (success && this._rptsDoc.RunEstReport("PTW", UploadReportFormat.PDF, out reportName, out desc))
          success = this.CreatePaymentTrackerWSPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, reportName, desc);
        if (success && this._rptsDoc.RunEstReport("PTP", UploadReportFormat.PDF, out reportName, out desc))
          success = this.CreatePaymentTrackerPayPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, reportName, desc);
        if (success && this._rptsDoc.RunEstReport("PTD", UploadReportFormat.PDF, out reportName, out desc))
          success = this.CreatePaymentTrackerDetailPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, desc);
        if (success && this._rptsDoc.RunEstReport("HDP", UploadReportFormat.PDF, out reportName, out desc))
          success = this.CreatePaymentTrackerHDPPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, reportName, desc);
        if (success && this._rptsDoc.RunEstReport("EAR", UploadReportFormat.PDF, out reportName, out desc))
          success = this.CreatePaymentTrackerEARPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, reportName, desc);
      }
      if (success && this._rptsDoc.RunEstReport("XAD", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "XAD", desc);
      // DocsHaveChanged is cleared first, so invoice reports are only rebuilt after the invoices
      // change again.
      if (success && this._estData.Xm8State.IsAvailable(AvailableEnum.VendorInvoices) && this._estData.VendorInvoices.DocsHaveChanged)
      {
        this._estData.VendorInvoices.DocsHaveChanged = false;
        success = this.CreateVendorInvoiceReports(profilePath, tmpFile, reportFilenames, reportNames);
      }
      if (success && this._estData.Xm8State.IsAvailable(AvailableEnum.VendorInvoices) && (this._estData.RoofsDoc.Count > 0 && this._rptsDoc.RunEstReport("VIE", UploadReportFormat.PDF, out reportName, out desc)))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "VIE", desc);
      if (success && this._rptsDoc.RunEstReport("MDI", UploadReportFormat.PDF, out reportName, out desc))
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportName, "MDI", desc);
      ProjectSnapshotDoc firstSnapshot = null;
      ProjectSnapshotDoc secondSnapshot = null;
      EstData firstEstData = null;
      EstData secondEstData = null;
      // CHG compares the two snapshot estimates chosen by GetSnapShotsForUploadingChangeReport. A
      // ProjComparisonAB is accumulated and printed in place of the usual ProjAB.
      if (success && this._rptsDoc.RunEstReport("CHG", UploadReportFormat.PDF, out reportName, out desc) && (this._estData.ProjectSnapshots.GetSnapShotsForUploadingChangeReport(out firstSnapshot, out secondSnapshot) && this._estData.GetSnapshotEstData(firstSnapshot, out firstEstData) && this._estData.GetSnapshotEstData(secondSnapshot, out secondEstData)))
      {
        ProjComparisonAB projComparisonAb = new ProjComparisonAB(firstEstData, secondEstData);
        projComparisonAb.Accumulate();
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projComparisonAb, true, reportName, "CHG", desc);
      }
      if (success && this._estData.Info.IsQRAsgn)
        success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, RPT_QUALITY_REVIEW_NAME, "QRT", RPT_QUALITY_REVIEW_DESC);
      if (success)
      {
        List<UploadReportDoc> otherPdfReports = this._rptsDoc.GetOtherPdfReports();
        if (otherPdfReports != null && otherPdfReports.Count > 0)
        {
          // For a final upload with no generated tracker, a payment-tracker ProjAB built earlier
          // is dropped. Payment-tracker templates below then get one built on updated tracker
          // info.
          if (!inProgressUpload && projAb1 != null && !this._estData.PaymentTracker.Generated)
            projAb1 = (ProjAB.ProjAB) null;
          foreach (UploadReportDoc uploadReportDoc in otherPdfReports)
          {
            ProjAB.ProjAB ab;
            if (this.IsPaymentTrackerEstReport(uploadReportDoc.Name))
            {
              if (projAb1 == null)
                this.GetInfoForEstimatePTReport(inProgressUpload || !this._estData.PaymentTracker.Generated, projAB, out projAb1);
              ab = projAb1;
            }
            else
              ab = projAB;
            // Other reports use the template's ReportType as the file extension, so
            // CreatePdfReport's OTH fallback separates several OTH reports.
            success = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, ab, true, uploadReportDoc.Name, uploadReportDoc.ReportType, uploadReportDoc.Desc);
            if (!success)
              break;
          }
        }
      }
      if (success)
      {
        string reason;
        // Files and names are paired by position, so each builder above adds exactly one name per
        // file it lists.
        success = PackageEstimate.ZipReportFiles(reportFilenames.ToString(), pdfReportFile, reportNames.ToString(), "PDF", out reason);
        if (!success)
          this.ErrorMsg = reason;
      }
      return success;
    }

    /// <summary>
    /// True when the named template exists and its type is PAYMENT_TRACKER; an unknown name gives
    /// false.
    /// </summary>
    private bool IsPaymentTrackerEstReport(string rptName)
    {
      ReportTemplateRec recRet;
      return this._estData.Xm8Tables.Core.ReportTemplate.Get(rptName, out recRet) && ((ReportTemplateSelectionItem) recRet.DocRec).Type == TemplateTypeEnum.PAYMENT_TRACKER;
    }

    /// <summary>
    /// Runs only when the VRML XML report is enabled. It saves the sketch as tmpFile.PDF and each
    /// sketch document as a numbered VRML file, appends them to the list, and records their names
    /// in the ED2 file. If the PDF or VRML target already exists, it fails before writing anything.
    /// </summary>
    private bool CreatbrimeRelFiles(string tmpFile, string profilePath, StringBuilder reportFilenames)
    {
      string reportName1;
      string desc1;
      if (!this._rptsDoc.RunEstReport("VRML", UploadReportFormat.XML, out reportName1, out desc1))
        return true;
      XwFilename pdfFile;
      XwFilename destfile;
      if (!this.GetReportFileName(tmpFile, "PDF", profilePath, out pdfFile) || !this.GetReportFileName(tmpFile, "VRML", profilePath, out destfile))
        return false;
      using (new WaitIndicator())
      {
        // An empty SketchRect is passed as the PDF bounds.
        SketchRect bounds = new SketchRect();
        bool pdfSaved = false;
        if (this._estData.SketchDocument != null)
          pdfSaved = this._estData.SketchDocument.SavePDF(bounds, pdfFile.ToString());
        if (pdfSaved)
        {
          if (reportFilenames.Length != 0)
          {
            reportFilenames.Append(",");
            reportFilenames.Append(pdfFile);
          }
          else
          {
            reportFilenames.Length = 0;
            reportFilenames.Append(pdfFile);
          }
        }
        ScaledXML.Document doc = (ScaledXML.Document) null;
        XMLTag xtag1 = XMLTagStrings.GetTag("SKETCH_PDF");
        XMLTag xtag2 = XMLTagStrings.GetTag("SKETCH_WRL");
        XMLTag xtag3 = XMLTagStrings.GetTag("name");
        XwFilename filename1;
        // Only the path from this call is used: the same ED2 path that CreateEstimateDataReportXml
        // wrote.
        this.GetReportFileName(tmpFile, "ED2", profilePath, out filename1);
        // If the ED2 file exists and reads, its head element gets SKETCH_PDF set to the PDF's file
        // name, but only when the PDF was saved.
        if (new FileInfo(filename1.ToString()).Exists)
        {
          doc = new ScaledXML.Document();
          if (doc.ReadFromFile(filename1.ToString()) && pdfSaved)
          {
            ScaledXML.Element headElement = doc.HeadElement;
            headElement.SetAttributeValue(xtag1, Path.GetFileName(pdfFile.ToString()));
          }
        }
        int sketchDocCount = 0;
        if (this._estData.SketchDocument != null)
          sketchDocCount = this._estData.SketchDocument.DocCount;
        // VRML files are numbered by index between base name and extension, so base ESTARC gives
        // ESTARC0.VRML, ESTARC1.VRML. Each name is also added as a SKETCH_WRL child of the ED2
        // head.
        for (int index = 0; index < sketchDocCount; ++index)
        {
          string path1 = Path.GetFileNameWithoutExtension(destfile.ToString());
          string extension = Path.GetExtension(destfile.ToString());
          string directoryName = Path.GetDirectoryName(destfile.ToString());
          string path2 = directoryName + "\\" + path1 + index + extension;
          this._estData.SketchDocument.SaveVRML(index, path2);
          if (reportFilenames.Length != 0)
          {
            reportFilenames.Append(",");
            reportFilenames.Append(path2);
          }
          else
          {
            reportFilenames.Length = 0;
            reportFilenames.Append(path2);
          }
          if (doc != null)
          {
            ScaledXML.Element headElement = doc.HeadElement;
            ScaledXML.Element element = doc.CreateElement(xtag2);
            element.SetAttributeValue(xtag3, path1 + index + extension);
            headElement.AppendChild(element);
          }
        }
        // Rewrites the ED2 file so the bundle carries the sketch references added above.
        if (doc != null)
          doc.Write(filename1.ToString(), false, true);
      }
      return true;
    }

    /// <summary>
    /// For in-progress uploads, asks ReportUtils for a temporary EstData with updated payment
    /// tracker info and, if anything was updated, builds a new ProjAB on it without variation
    /// accumulation. In every other case the given projAB is reused.
    /// </summary>
    private void GetInfoForEstimatePTReport(
      bool inProgressUpload,
      ProjAB.ProjAB projAB,
      out ProjAB.ProjAB ptRptProjAB)
    {
      if (inProgressUpload)
      {
        bool updatedInfo = false;
        EstData updatedTempEstData = Ixrerio.Busi.ReportUtils.GetTempEstDataWithUpdatedPTInfo(this._estData, ref updatedInfo);
        ptRptProjAB = updatedInfo ? PackageEstimate.CreateProjAB(updatedTempEstData, false, false) : projAB;
      }
      else
        ptRptProjAB = projAB;
    }

    /// <summary>
    /// Same filter narrowing and restore as CreateCollabContentsPdfReport, keyed by the report
    /// code. It returns true without output when that report is disabled.
    /// </summary>
    private bool CreateContentsReportPDF(
      string report,
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB contentsProjAB)
    {
      string reportName;
      string desc;
      if (!this._rptsDoc.RunEstReport(report, UploadReportFormat.PDF, out reportName, out desc))
        return true;
      CoverageTypeSetting coverageTypes = this._estData.Setting.CoverageTypes;
      bool coverageSelect = coverageTypes.CoverageSelect;
      CoveragePrintFilters covPrintFilters = new CoveragePrintFilters(coverageTypes.CoveragePrintFilters);
      coverageTypes.CoveragePrintFilters.RemoveAll();
      CoverageDoc coverageDoc;
      for (this._estData.Adm.CoverageLossInfo.Coverages.GetFirst(true, out coverageDoc); coverageDoc != null; this._estData.Adm.CoverageLossInfo.Coverages.GetNext(true, ref coverageDoc))
      {
        if (coverageDoc.Type == CovBaseType.Contents)
          coverageTypes.CoveragePrintFilters.Add(((BaseCoverageDoc) coverageDoc).Name, coverageDoc.Type, coverageDoc.IsAdditionalCoverage ? coverageDoc.AdditionalCoverageType : AdditionalCovType.None);
      }
      coverageTypes.CoverageSelect = true;
      bool flag = this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, contentsProjAB, true, reportName, report, desc);
      coverageTypes.CoverageSelect = coverageSelect;
      coverageTypes.CoveragePrintFilters = covPrintFilters;
      return flag;
    }

    /// <summary>
    /// Prints the combined payment details once per report language. The first language writes
    /// tmpFile.PTD and later ones PTD1, PTD2 and so on, failing if that file exists. The default
    /// English copy is named rptDesc and others get the code in brackets, such as "rptDesc(fr-CA)".
    /// A language with nothing to print adds nothing, and a failed merge restores the culture and
    /// returns false.
    /// </summary>
    private bool CreatePaymentTrackerDetailPDFReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB projAB,
      string rptDesc)
    {
      XwFilename pdfReportFile;
      if (!this.GetReportFileName(tmpFile, "PTD", profilePath, out pdfReportFile))
        return false;
      using (new WaitIndicator())
      {
        if (this._rptLanguages == null)
          this._rptLanguages = this.GetReportLanguages();
        CultureInfo currentInfo = Cultures.CurrentInfo;
        string name = currentInfo.Name;
        int count = this._rptLanguages.Count;
        for (int index = 0; index < count; ++index)
        {
          if (index > 0)
          {
            pdfReportFile = new XwFilename(tmpFile, "PTD" + index, profilePath);
            if (File.Exists(pdfReportFile.ToString()))
            {
              Cultures.CurrentInfo = currentInfo;
              this.ErrorMsg = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS;
              return false;
            }
          }
          Cultures.Current = this._rptLanguages[index];
          projAB.Translator.SetCulture(this._rptLanguages[index]);
          projAB.SetPrefixSettingsBasedOnEstimate();
          string retValue;
          // The print gets the session's original culture name, not the language being printed.
          if (!this.GetCompletePaymentDetailsPDF(out retValue, projAB, name))
          {
            Cultures.CurrentInfo = currentInfo;
            return false;
          }
          if (retValue.Length != 0)
          {
            if (reportNames.Length != 0)
              reportNames.Append(",");
            if (string.Compare(this._rptLanguages[index], this._estData.Xm8State.LanguageMethods.DefaultEnglishRec.Code, true) == 0)
              reportNames.Append(rptDesc);
            else
              reportNames.Append(rptDesc + "(" + this._rptLanguages[index] + ")");
            File.Move(retValue, pdfReportFile.ToString());
            if (reportFilenames.Length != 0)
              reportFilenames.AppendFormat(",{0}", pdfReportFile);
            else
              reportFilenames.AppendFormat(pdfReportFile.ToString(), new object[0]);
          }
        }
        Cultures.CurrentInfo = currentInfo;
      }
      return true;
    }

    /// <summary>
    /// Collects one PDF per payment and merges them into a new temp .pdf whose path goes into
    /// retValue. Voided payments are skipped, and so are payments whose flags are exactly NPay_LI
    /// when IsBraveBex is set. A payment with a stored PDFReport uses that file; otherwise its
    /// payment report is printed and rendered. It returns true with an empty retValue when nothing
    /// was collected, and false only when the merge fails.
    /// </summary>
    public bool GetCompletePaymentDetailsPDF(
      out string retValue,
      ProjAB.ProjAB projAB,
      string currentUICulture)
    {
      retValue = "";
      List<string> stringList = new List<string>(1);
      PTPaymentsDoc payments = this._estData.PaymentTracker.Payments;
      PTPaymentDoc ptPaymentDoc;
      if (payments.GetFirst(out ptPaymentDoc))
      {
        int num = 0;
        do
        {
          if (!ptPaymentDoc.Voided)
          {
            PTPayTypeFlags paymentFlags = PTInfo.GetPaymentFlags(projAB.PayTrackInfo, ptPaymentDoc.PTPaymentDists.GetCoverageIDList(), ptPaymentDoc, out string _);
            if (paymentFlags != PTPayTypeFlags.NPay_LI || !projAB.PayTrackInfo.IsBraveBex)
            {
              if (ptPaymentDoc.PDFReport == null)
              {
                // num counts every payment, voided ones included, so CurrentPaymentTrackerPayment
                // gives this payment's position while it prints. It stays at the last printed
                // index afterwards.
                this._estData.CurrentPaymentTrackerPayment = num;
                PaperOrientation orientation;
                string paymentRpt = PTReport.GetPaymentRpt(ptPaymentDoc, projAB.PayTrackInfo, out orientation);
                // An empty report name from GetPaymentRpt means the payment is not printed. A
                // render that does not return Ok adds nothing.
                if (paymentRpt.Length != 0)
                {
                  DataPrinter dataPrinter = new DataPrinter(this._estData, PrintFormat.Print, paymentRpt, "")
                  {
                    Orientation = orientation
                  };
                  dataPrinter.RunPrintEngine(true, projAB, LetterHeadEnum.Plain, currentUICulture, true);
                  Report mainResultDoc = dataPrinter.GetMainResultDoc();
                  if (mainResultDoc != null)
                  {
                    List<Report> reports = new List<Report>(1)
                    {
                      mainResultDoc
                    };
                    string reportFile;
                    if (Print.RenderReports(this._estData.Xm8State, reports, PrintFormat.PDF, projAB.Translator.Culture, false, true, (PrintProgressInit) null, (PrintProgressHandler) null, (PrintProgressHandler) null, (SketchImageHandler) null, (SketchImageHandler) null, (List<TopSectionInfo>) null, (string) null, (string) null, out reportFile) == PrintStatus.Ok)
                      stringList.Add(reportFile);
                  }
                }
              }
              else
              {
                string pdfFileFromPdfReport = ptPaymentDoc.GetPDFFileFromPDFReport();
                if (pdfFileFromPdfReport.Length > 0)
                  stringList.Add(pdfFileFromPdfReport);
              }
            }
          }
          ++num;
        }
        while (payments.GetNext(ref ptPaymentDoc));
      }
      if (stringList.Count > 0)
      {
        string str = Paths.GetTempFilename() + ".pdf";
        if (PDFCombine.CombinePDFs(stringList.ToArray(), str))
        {
          retValue = str;
          return true;
        }
        retValue = "";
        return false;
      }
      return true;
    }

    /// <summary>
    /// Switches to ApplicationData.DataCultureInfo for data exports, saving the previous culture,
    /// unless the session is already en-US. The XML writers call it just before writing and
    /// RestoreCulture just after.
    /// </summary>
    private void BackupCultureAndForceEnglish()
    {
      this._originalCulture = (CultureInfo) null;
      if (Cultures.IsEnglishUS)
        return;
      this._originalCulture = Cultures.CurrentInfo;
      Cultures.CurrentInfo = ApplicationData.DataCultureInfo;
    }

    /// <summary>
    /// Restores the saved culture, if there is one, and clears the slot so a later call starts
    /// fresh.
    /// </summary>
    private void RestoreCulture()
    {
      if (this._originalCulture != null)
        Cultures.CurrentInfo = this._originalCulture;
      this._originalCulture = (CultureInfo) null;
    }

    /// <summary>
    /// Checks that tmpFile.EST is free but writes tmpFile.ED2, in the data culture. In
    /// ArchiveEstimate this ED2 is the file CreateEstXMLReports starts its list with; in
    /// ArchiveValuation it is reportFiles[1].
    /// </summary>
    private bool CreateEstimateDataReportXml(string tmpFile, string profilePath)
    {
      XwFilename filename1;
      if (!this.GetReportFileName(tmpFile, "EST", profilePath, out filename1))
        return false;
      using (new WaitIndicator())
      {
        XwFilename filename2 = new XwFilename(filename1);
        filename2.SetExtension("ED2");
        this.BackupCultureAndForceEnglish();
        EstimateDataTxt.Run(this._estData, this._checkPointPL, filename2.ToString());
        this.RestoreCulture();
      }
      return true;
    }

    /// <summary>
    /// Returns true without output when VAR is off for this format. XML output needs
    /// RunEstVariationXML and lists the file under desc. Any other case, including the XML format
    /// with that flag off, prints through CreatePdfReport into the same VAR file.
    /// </summary>
    private bool CreateEstVariationReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      UploadReportFormat format,
      ProjAB.ProjAB projAB,
      bool multLanguages)
    {
      string reportName;
      string desc;
      if (!this._rptsDoc.RunEstReport("VAR", format, out reportName, out desc))
        return true;
      XwFilename reportFile;
      if (!this.GetReportFileName(tmpFile, "VAR", profilePath, out reportFile))
        return false;
      using (new WaitIndicator())
      {
        if (format == UploadReportFormat.XML && this._rptsDoc.RunEstVariationXML)
        {
          this.BackupCultureAndForceEnglish();
          VariationXml.Run(this._estData, reportFile.ToString(), projAB.VariationAmounts);
          this.RestoreCulture();
          if (reportNames.Length != 0)
            reportNames.Append(",");
          reportNames.Append(desc);
          if (reportFilenames.Length != 0)
            reportFilenames.Append(",");
          reportFilenames.Append(reportFile);
        }
        else
          return this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, multLanguages, reportName, "VAR", desc, reportFile);
      }
      return true;
    }

    /// <summary>
    /// For the XML format, writes the SF rough draft XML if enabled, else the generic one if
    /// enabled, else nothing while still returning true. The culture is restored on all three
    /// paths, and the PDF format goes through CreatePdfReport.
    /// </summary>
    private bool CreateEstRoughDraftReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      UploadReportFormat format,
      ProjAB.ProjAB projAB,
      bool multLanguages)
    {
      string reportName;
      string desc;
      if (!this._rptsDoc.RunEstReport("RGH", format, out reportName, out desc))
        return true;
      XwFilename reportFile;
      if (!this.GetReportFileName(tmpFile, "RGH", profilePath, out reportFile))
        return false;
      using (new WaitIndicator())
      {
        if (format == UploadReportFormat.XML)
        {
          this.BackupCultureAndForceEnglish();
          if (this._rptsDoc.RunEstSFRoughDraftXML)
          {
            SFRoughDraftXml roughDraftXml = new SFRoughDraftXml(this._estData);
            roughDraftXml.Run(reportFile.ToString());
          }
          else
          {
            if (this._rptsDoc.RunEstGenRoughDraftXML)
            {
              GenRoughDraftXml roughDraftXml = new GenRoughDraftXml(this._estData, projAB, false, false, (SystemSettingsDoc) null);
              roughDraftXml.Run(reportFile.ToString(), false);
            }
            else
            {
              this.RestoreCulture();
              return true;
            }
          }
          this.RestoreCulture();
          if (reportNames.Length != 0)
            reportNames.Append(",");
          reportNames.Append(desc);
          if (reportFilenames.Length != 0)
            reportFilenames.Append(",");
          reportFilenames.Append(reportFile);
        }
        else
          return this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, multLanguages, reportName, "RGH", desc, reportFile);
      }
      return true;
    }

    /// <summary>
    /// Picks tmpFile.fileExt as the target. If it already exists and fileExt is OTH, it retries
    /// with the report code added to the base name, so ESTARC becomes ESTARC.&lt;code&gt;. The
    /// changed base is also used for the extra language copies. Any other name clash fails with
    /// ErrorMsg set.
    /// </summary>
    private bool CreatePdfReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      IEstDataAB ab,
      bool multLanguages,
      string reportCode,
      string fileExt,
      string engFileName)
    {
      XwFilename reportFilename;
      string tmpFile1 = tmpFile;
      if (!this.GetReportFileName(tmpFile1, fileExt, profilePath, out reportFilename))
      {
        if (!(fileExt == "OTH"))
          return false;
        tmpFile += "." + reportCode;
        if (!this.GetReportFileName(tmpFile, fileExt, profilePath, out reportFilename))
          return false;
      }
      using (new WaitIndicator())
        return this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, ab, multLanguages, reportCode, fileExt, engFileName, reportFilename);
    }

    /// <summary>
    /// Builds the path tmpFile.fileExt inside profilePath and refuses a file that already exists,
    /// setting IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS. The out path is set in both cases.
    /// </summary>
    private bool GetReportFileName(
      string tmpFile,
      string fileExt,
      string profilePath,
      out XwFilename reportFilename)
    {
      reportFilename = new XwFilename(tmpFile, fileExt, profilePath);
      if (File.Exists(reportFilename.ToString()))
      {
        this.ErrorMsg = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Portrait default; forwards with forceLandscape false.
    /// </summary>
    private bool CreatePdfReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      IEstDataAB ab,
      bool multLanguages,
      string reportCode,
      string fileExt,
      string engFileName,
      XwFilename reportFilename)
    {
      return this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, ab, multLanguages, reportCode, fileExt, engFileName, reportFilename, false);
    }

    /// <summary>
    /// Prints reportCode once per report language when multLanguages is set, otherwise once in the
    /// first listed language. The first copy goes to reportFilename and later ones to the extension
    /// plus the index, such as FIN1 and FIN2. With more than one copy, a ProjAB prints the language
    /// disclaimer. Culture and translator are reset to the originals at the end.
    /// </summary>
    private bool CreatePdfReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      IEstDataAB ab,
      bool multLanguages,
      string reportCode,
      string fileExt,
      string engFileName,
      XwFilename reportFilename,
      bool forceLandscape)
    {
      if (this._rptLanguages == null)
        this._rptLanguages = this.GetReportLanguages();
      int num = multLanguages ? this._rptLanguages.Count : 1;
      CultureInfo currentInfo = Cultures.CurrentInfo;
      string name = currentInfo.Name;
      ProjAB.ProjAB projAB = ab as ProjAB.ProjAB;
      if (projAB != null)
        projAB.PrintSFLangDisclaimer = num > 1;
      EstData estData = ab.EstData;
      for (int index = 0; index < num; ++index)
      {
        if (index > 0)
        {
          reportFilename = new XwFilename(tmpFile, fileExt + index, profilePath);
          if (File.Exists(reportFilename.ToString()))
          {
            Cultures.CurrentInfo = currentInfo;
            this.ErrorMsg = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS;
            return false;
          }
        }
        DataPrinter dataPrinter = new DataPrinter(estData, PrintFormat.PDF, reportCode, reportFilename.ToString());
        if (forceLandscape)
          dataPrinter.Orientation = PaperOrientation.Landscape;
        if (estData.Xm8State.IsAvailable(AvailableEnum.NewPrintProcess) || estData.Xm8State.IsAvailable(AvailableEnum.DefaultIntegratedSketchPDF) && fileExt == "FIN")
          dataPrinter.AddSketch = true;
        string cultureName = multLanguages ? this._rptLanguages[index] : this._rptLanguages[0];
        Cultures.Current = cultureName;
        ab.TranslatorCulture = cultureName;
        if (projAB != null)
          projAB.SetPrefixSettingsBasedOnEstimate();
        // The session culture name is passed as the UI culture, while Cultures.Current and the
        // translator use the report language.
        bool flag = dataPrinter.RunPrintEngine(true, ab, LetterHeadEnum.Plain, name, true);
        if (flag && !dataPrinter.IsPagesRenderedEmpty)
        {
          // Only runs that succeed and render pages are listed. The name is engFileName for en-US
          // when it is non-empty, otherwise the printer's description in that culture.
          if (reportNames.Length != 0)
            reportNames.Append(",");
          if (SysLang.IsEnglishUS(cultureName) && engFileName.Length != 0)
            reportNames.Append(engFileName);
          else
            reportNames.Append(dataPrinter.GetReportDesc(cultureName));
          if (reportFilenames.Length != 0)
            reportFilenames.Append(",");
          reportFilenames.Append(reportFilename);
        }
      }
      Cultures.CurrentInfo = currentInfo;
      ab.TranslatorCulture = currentInfo.Name;
      return true;
    }

    /// <summary>
    /// Same shape as the variation builder: returns true when LMR is off, exports LaborMaterialsXml
    /// in the data culture for XML, and prints through CreatePdfReport otherwise.
    /// </summary>
    private bool CreateEstLaborMaterialReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      UploadReportFormat format,
      ProjAB.ProjAB projAB,
      bool multLanguages)
    {
      string reportName;
      string desc;
      if (!this._rptsDoc.RunEstReport("LMR", format, out reportName, out desc))
        return true;
      XwFilename reportFile;
      if (!this.GetReportFileName(tmpFile, "LMR", profilePath, out reportFile))
        return false;
      using (new WaitIndicator())
      {
        if (format == UploadReportFormat.XML)
        {
          this.BackupCultureAndForceEnglish();
          LaborMaterialsXml materialsXml = new LaborMaterialsXml(this._estData);
          materialsXml.ExportXml(reportFile.ToString());
          this.RestoreCulture();
          if (reportNames.Length != 0)
            reportNames.Append(",");
          reportNames.Append(desc);
          if (reportFilenames.Length != 0)
            reportFilenames.Append(",");
          reportFilenames.Append(reportFile);
        }
        else
          return this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, multLanguages, reportName, "LMR", desc, reportFile);
      }
      return true;
    }

    /// <summary>
    /// Writes the RCAT XML in the data culture. The name is appended before the file is written and
    /// the path after, so each list grows by one entry.
    /// </summary>
    private bool CreateUploadRCATXML(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames)
    {
      string reportName;
      string desc;
      if (!this._rptsDoc.RunEstReport("RCT", UploadReportFormat.XML, out reportName, out desc))
        return true;
      XwFilename filename;
      if (!this.GetReportFileName(tmpFile, "RCT", profilePath, out filename))
        return false;
      using (new WaitIndicator())
      {
        if (reportNames.Length != 0)
          reportNames.Append(",");
        reportNames.Append(desc);
        this.BackupCultureAndForceEnglish();
        UploadRCATXml.Run(this._estData, filename.ToString());
        this.RestoreCulture();
      }
      if (reportFilenames.Length != 0)
      {
        reportFilenames.Append(",");
        reportFilenames.Append(filename);
      }
      else
      {
        reportFilenames.Length = 0;
        reportFilenames.Append(filename);
      }
      return true;
    }

    /// <summary>
    /// Same pattern as CreateUploadRCATXML for the customer export XML, which is written in the
    /// data culture.
    /// </summary>
    private bool CreateCustomerExportXML(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames)
    {
      string reportName;
      string desc;
      if (!this._rptsDoc.RunEstReport("XML", UploadReportFormat.XML, out reportName, out desc))
        return true;
      XwFilename reportFile;
      if (!this.GetReportFileName(tmpFile, "XML", profilePath, out reportFile))
        return false;
      using (new WaitIndicator())
      {
        if (reportNames.Length != 0)
          reportNames.Append(",");
        reportNames.Append(desc);
        this.BackupCultureAndForceEnglish();
        new CustomerExportXml(this._estData).Run(reportFile.ToString());
        this.RestoreCulture();
      }
      if (reportFilenames.Length != 0)
      {
        reportFilenames.Append(",");
        reportFilenames.Append(reportFile);
      }
      else
      {
        reportFilenames.Length = 0;
        reportFilenames.Append(reportFile);
      }
      return true;
    }

    /// <summary>
    /// Zips the XML bundle. Each listed file is read as XML and named in the zip by its head
    /// element's name, except .VRML and .PDF files, which keep their file names. Every .JPG in the
    /// bundle's folder is added under its own name. So "X.ED2,X.PDF" plus photo.JPG gives the names
    /// "&lt;root&gt;,X.PDF,photo.JPG". An empty list returns true and creates no zip.
    /// </summary>
    private bool CombineReportFilesXML(StringBuilder reportFilenames, XwFilename estReportFile)
    {
      if (reportFilenames.Length == 0)
        return true;
      StringBuilder stringBuilder1 = new StringBuilder(reportFilenames.ToString());
      // The trailing comma lets PopFirstToken take the last file like the others; the loop ends
      // when the copy is used up.
      stringBuilder1.Append(',');
      StringBuilder stringBuilder2 = new StringBuilder();
      while (stringBuilder1.Length != 0)
      {
        string fileName = StringUtils.PopFirstToken(stringBuilder1, ",");
        ScaledXML.Document document = new ScaledXML.Document();
        document.ReadFromFile(fileName);
        string extension1 = Path.GetExtension(fileName);
        string extension2 = Path.GetFileName(fileName);
        if (string.Compare(extension1, ".VRML", true) == 0 || string.Compare(extension1, ".PDF", true) == 0)
        {
          stringBuilder2.Append(extension2);
          stringBuilder2.Append(",");
        }
        else
        {
          ScaledXML.Element headElement = document.HeadElement;
          if (headElement != null)
          {
            stringBuilder2.Append(headElement.Name);
            stringBuilder2.Append(",");
          }
        }
      }
      string directoryName = Path.GetDirectoryName(estReportFile.ToString());
      string[] files = Directory.GetFiles(directoryName, "*.JPG");
      foreach (string str in files)
      {
        string fileName = Path.GetFileName(str);
        reportFilenames.Append(",");
        reportFilenames.Append(str);
        stringBuilder2.Append(fileName);
        stringBuilder2.Append(",");
      }
      // The trailing comma is trimmed so that Split in ZipReportFiles yields one name per entry
      // added above.
      stringBuilder2 = new StringBuilder(stringBuilder2.ToString().TrimEnd(','));
      string reason;
      bool flag = PackageEstimate.ZipReportFiles(reportFilenames.ToString(), estReportFile, stringBuilder2.ToString(), "XML", out reason);
      if (!flag)
        this.ErrorMsg = reason;
      return flag;
    }

    /// <summary>
    /// For in-progress uploads whose FIN template is a payment-tracker template, prints with a
    /// ProjAB on updated tracker info; otherwise with projAB.
    /// </summary>
    private bool CreateFinalDraftPDF(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB projAB,
      bool multLanguages,
      bool inProgressUpload)
    {
      string reportName;
      string desc;
      if (!this._rptsDoc.RunEstReport("FIN", UploadReportFormat.PDF, out reportName, out desc))
        return true;
      ProjAB.ProjAB projAb;
      if (inProgressUpload && this.IsPaymentTrackerEstReport(reportName))
        this.GetInfoForEstimatePTReport(true, projAB, out projAb);
      else
        projAb = projAB;
      return this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAb, multLanguages, reportName, "FIN", desc);
    }

    /// <summary>
    /// This wrapper and the three below only fix the extension (PTW, HDP, EAR, PTP) before calling
    /// CreatePaymentTrackerPDFReport.
    /// </summary>
    private bool CreatePaymentTrackerWSPDFReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB projAB,
      string rptName,
      string rptDesc)
    {
      return this.CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "PTW", rptDesc);
    }

    private bool CreatePaymentTrackerHDPPDFReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB projAB,
      string rptName,
      string rptDesc)
    {
      return this.CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "HDP", rptDesc);
    }

    private bool CreatePaymentTrackerEARPDFReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB projAB,
      string rptName,
      string rptDesc)
    {
      return this.CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "EAR", rptDesc);
    }

    private bool CreatePaymentTrackerPayPDFReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB projAB,
      string rptName,
      string rptDesc)
    {
      return this.CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "PTP", rptDesc);
    }

    /// <summary>
    /// Returns true without output when the tracker is not generated. Otherwise it prints landscape
    /// in every report language, after checking the first target file is free.
    /// </summary>
    private bool CreatePaymentTrackerPDFReport(
      string tmpFile,
      string profilePath,
      StringBuilder reportFilenames,
      StringBuilder reportNames,
      ProjAB.ProjAB projAB,
      string reportCode,
      string fileExt,
      string engFileName)
    {
      if (!this._estData.PaymentTracker.Generated)
        return true;
      XwFilename reportFilename;
      if (!this.GetReportFileName(tmpFile, fileExt, profilePath, out reportFilename))
        return false;
      using (new WaitIndicator())
        return this.CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportCode, fileExt, engFileName, reportFilename, true);
    }

    /// <summary>
    /// VendorInvoice fills parallel lists of files and names, which are appended in pairs. Its
    /// failure reason becomes ErrorMsg, and fileName is passed on as the base name.
    /// </summary>
    private bool CreateVendorInvoiceReports(
      string profilePath,
      string fileName,
      StringBuilder reportFilenames,
      StringBuilder reportNames)
    {
      using (new WaitIndicator())
      {
        if (this._rptLanguages == null)
          this._rptLanguages = this.GetReportLanguages();
        string filename = fileName;
        List<string> filenames = new List<string>();
        List<string> reportNames1 = new List<string>();
        string reason;
        if (!VendorInvoice.GetCompleteVendorInvoicesPDFs(this._estData, profilePath, filename, filenames, reportNames1, out reason))
        {
          this.ErrorMsg = reason;
          return false;
        }
        for (int index = 0; index < filenames.Count; ++index)
        {
          string str = filenames[index];
          if (reportFilenames.Length != 0)
          {
            reportFilenames.Append(",");
            reportFilenames.Append(str);
          }
          else
            reportFilenames.Append(str);
          string reportThumpDesc = reportNames1[index];
          if (reportNames.Length != 0)
          {
            reportNames.Append(",");
            reportNames.Append(reportThumpDesc);
          }
          else
            reportNames.Append(reportThumpDesc);
        }
      }
      return true;
    }

    /// <summary>
    /// Pairs the comma-separated files with the comma-separated names by position. Each file is
    /// renamed to its name in the same folder, the renamed files that exist go into a zip at
    /// estReportFile, and they are deleted after a successful save. Characters from the IndexOfAny
    /// set become underscores, so "A/B" becomes "A_B". If the save fails, reason is returned and
    /// the files stay.
    /// </summary>
    private static bool ZipReportFiles(
      string reportFilenames,
      XwFilename estReportFile,
      string reportNames,
      string ext,
      out string reason)
    {
      StringBuilder stringBuilder = new StringBuilder(reportFilenames);
      string[] strArray = reportNames.Split(',');
      // The trailing comma lets PopFirstToken take the last path like the others.
      if (stringBuilder.Length > 0)
        stringBuilder.Append(',');
      ZipFile zipFile = new ZipFile(estReportFile.ToString());
      int index1 = 0;
      System.Collections.Specialized.StringCollection stringCollection = new System.Collections.Specialized.StringCollection();
      while (stringBuilder.Length != 0)
      {
        XwFilename xwFilename = new XwFilename(StringUtils.PopFirstToken(stringBuilder, ","));
        string reportName = strArray[index1++];
        int length;
        while ((length = reportName.IndexOfAny("\"<>|+=/;:,?*".ToCharArray())) != -1)
        {
          reportName = reportName.Remove(length, 1);
          reportName = reportName.Insert(length, "_");
        }
        XwFilename file = new XwFilename(xwFilename);
        file.SetFilename(reportName);
        string extension = Path.GetExtension(file.ToString());
        // When the renamed path has no extension, ext is applied. Any existing file at the new
        // name is deleted before the move.
        if (extension.Length == 0)
          file.SetExtension(ext);
        if (xwFilename.ToString() != file.ToString())
        {
          File.Delete(file.ToString());
          File.Move(xwFilename.ToString(), file.ToString());
        }
        if (File.Exists(file.ToString()))
        {
          zipFile.AddFile(file.ToString());
          stringCollection.Add(file.ToString());
        }
      }
      if (!zipFile.Save(out reason))
        return false;
      int count = stringCollection.Count;
      for (int index2 = 0; index2 < count; ++index2)
        File.Delete(stringCollection[index2]);
      return true;
    }

    /// <summary>
    /// Packages a valuation. An empty AsgnCode on _estData is set to XFLDESTX, a ProjectDoc of the
    /// estimate is saved as a VALARC ARC in Paths.TempPath, and the XML and PDF zips are built and
    /// then sent or stored. reportFiles holds the ARC, ED2 and XVR paths, which share one archive
    /// name. GetUploadReport sets ErrorMsg on its failure; a failed strip save does not.
    /// </summary>
    public bool ArchiveValuation()
    {
      if (!this.GetUploadReport())
        return false;
      if (this._estData.Info.AsgnCode.Length == 0)
        this._estData.Info.AsgnCode = "XFLDESTX";
      bool isAsgn = this._estData.Info.IsAsgn;
      XwFilename filename1 = XwFilename.GetNewTempFilename();
      ProjectDoc projectDoc = new ProjectDoc(this._estData);
      projectDoc.Attachments.RemoveAll();
      projectDoc.DoubleZip = false;
      ProjInfoDoc info = projectDoc.Info;
      // Same delimiter rule as the estimate path: without the delimiter, the satellite image goes,
      // the strip save must succeed, and attachments are marked archived.
      if (-1 == info.XactnetAddr.IndexOf(SmartObject.XactNetAddressDelimiter))
      {
        info.RemoveSatelliteImage();
        if (!projectDoc.SaveCompressedStripArchived(string.Empty, false, (string) null))
        {
          filename1.Remove();
          return false;
        }
        projectDoc.SetArchiveForAllAttachments();
      }
      // As for estimates, CorrectedCnt goes from 0 to 1 to 2 on a first upload.
      if (info.CorrectedCnt == 0)
        ++info.CorrectedCnt;
      info.DateTimeUpload = new XWDateTime(true, SaveFormat.DateTime);
      ++info.CorrectedCnt;
      projectDoc.Save(filename1.ToString(), true);
      string tempPath = Paths.TempPath;
      const string archiveBaseName = "VALARC";
      XwFilename filename2 = new XwFilename(archiveBaseName, "ARC", tempPath);
      int num = 0;
      string actualArchiveFilename = archiveBaseName;
      // Same suffix scheme as GetArchiveFileName: VALARC, then VALARC0 up to VALARC98.
      for (; File.Exists(filename2.ToString()) && num < 99; ++num)
      {
        string suffixText = num.ToString();
        actualArchiveFilename = archiveBaseName + suffixText;
        filename2.SetFilename(actualArchiveFilename);
        filename2.SetExtension("ARC");
      }
      string archiveName = actualArchiveFilename;
      if (num > 99)
      {
        filename1.Remove();
        return false;
      }
      XwFilename xwFilename1 = new XwFilename(archiveName, "ARC", tempPath);
      XwFilename xwFilename2 = new XwFilename(archiveName, "ED2", tempPath);
      XwFilename filename3 = new XwFilename(archiveName, "XVR", tempPath);
      System.Collections.Specialized.StringCollection reportFiles = new System.Collections.Specialized.StringCollection()
      {
        xwFilename1.ToString(),
        xwFilename2.ToString(),
        filename3.ToString()
      };
      File.Copy(filename1.ToString(), xwFilename1.ToString(), true);
      filename1.Remove();
      bool flag = this.CreateValuationReports(tempPath, reportFiles, archiveName);
      if (flag)
        flag = this.IsDataCol ? this.DCOLCreateValSmartObject(reportFiles) : (this._estData.Xm8State.CompanyType != CompanyTypeEnum.Carrier || isAsgn ? this.CreateValuationSmartObject(reportFiles) : this.AttachValuationCollectedReports(reportFiles));
      // File.Delete does not throw for a missing file, so these deletes also run after the DCOL
      // path has already removed the files.
      File.Delete(reportFiles[0]);
      File.Delete(reportFiles[1]);
      File.Delete(reportFiles[2]);
      XwFilename filename4 = new XwFilename(archiveName, "XML", tempPath);
      File.Delete(filename4.ToString());
      XwFilename filename5 = new XwFilename(archiveName, "PDF", tempPath);
      File.Delete(filename5.ToString());
      return flag;
    }

    /// <summary>
    /// Runs the valuation data XML and PDF as enabled, with a progress total of up to 2. The ED2 at
    /// reportFiles[1] is zipped into a .XML file of the same base name under the name
    /// EstimateDataReport. The PDF is printed to the XVR path at reportFiles[2] and zipped into a
    /// .PDF under the name Valuation Report.
    /// </summary>
    private bool CreateValuationReports(
      string profilePath,
      System.Collections.Specialized.StringCollection reportFiles,
      string tmpFile)
    {
      bool enabled = true;
      bool runDataXml = this._rptsDoc.RunDataXML(UploadEstType.Valuation);
      bool runPdf = this._rptsDoc.RunPDF(UploadEstType.Valuation);
      int noSteps = 0;
      int currentStep = 0;
      int countWithDataXml = noSteps + (runDataXml ? 1 : 0);
      int stepCount = countWithDataXml + (runPdf ? 1 : 0);
      this.SetupProgressProvider(stepCount, ref enabled);
      bool success = true;
      if (runDataXml)
      {
        if (this._progress != null)
        {
          this._progress.SetN(++currentStep);
          this._progress.SetAction("Creating XML Reports");
        }
        success = this.CreateEstimateDataReportXml(tmpFile, profilePath);
        if (success)
        {
          XwFilename filename = new XwFilename(reportFiles[1]);
          filename.SetExtension("XML");
          string reason;
          success = PackageEstimate.ZipReportFiles(reportFiles[1], filename, "EstimateDataReport", "XML", out reason);
          if (!success)
            this.ErrorMsg = reason;
        }
      }
      if (success && runPdf)
      {
        if (this._progress != null)
        {
          this._progress.SetN(++currentStep);
          this._progress.SetAction("Creating PDF Reports");
        }
        StringBuilder reportNames = new StringBuilder();
        success = this.CreateValuationPdfReport(reportFiles, reportNames);
        if (success)
        {
          XwFilename filename = new XwFilename(reportFiles[2]);
          filename.SetExtension("PDF");
          string reason;
          success = PackageEstimate.ZipReportFiles(reportFiles[2], filename, reportNames.ToString(), "PDF", out reason);
          if (!success)
            this.ErrorMsg = reason;
        }
      }
      if (enabled && this._progress != null)
        this._progress.EnableParent(true);
      return success;
    }

    /// <summary>
    /// Maps ValuationType to a template name; an unlisted type gives an empty name. Profile 9C adds
    /// _9C, so Commercial under 9C gives XV_COMM_REPORT_9C.
    /// </summary>
    private string GetValuationReportName()
    {
      string valuationRptName = string.Empty;
      switch (this._estData.Info.ValuationType)
      {
        case ValuationType.Residential:
          valuationRptName = "XV_REPORT";
          break;
        case ValuationType.Commercial:
          valuationRptName = "XV_COMM_REPORT";
          break;
        case ValuationType.Agricultural:
          valuationRptName = "XV_AGR_REPORT";
          break;
        case ValuationType.CondoAsBuilt:
          valuationRptName = "XV_CAB_REPORT";
          break;
        case ValuationType.CondoBareWallsIn:
          valuationRptName = "XV_CBWI_REPORT";
          break;
        case ValuationType.ManufacturedHome:
          valuationRptName = "XV_MAN_REPORT";
          break;
      }
      if (this._estData.Info.ProfileCode == "9C")
        valuationRptName += "_9C";
      return valuationRptName;
    }

    /// <summary>
    /// Prints the valuation template straight to reportFiles[2] and lists it as Valuation Report;
    /// the method returns true.
    /// </summary>
    private bool CreateValuationPdfReport(
      System.Collections.Specialized.StringCollection reportFiles,
      StringBuilder reportNames)
    {
      using (new WaitIndicator())
      {
        string valuationReportName = this.GetValuationReportName();
        new DataPrinter(this._estData, PrintFormat.PDF, valuationReportName, reportFiles[2]).RunPrintEngine(true);
        if (reportNames.Length != 0)
          reportNames.Append(",");
        reportNames.Append("Valuation Report");
      }
      return true;
    }

    /// <summary>
    /// Reads the whole file into memory and stores it on the estimate as a ProjReportColDoc with
    /// the given name, extension, report ID and time.
    /// </summary>
    private void AttachValuationCollectedReport(
      string filename,
      string reportname,
      string extension,
      int id,
      XWDateTime dt)
    {
      ProjReportColsDoc projReportCols = this._estData.ProjReportCols;
      ProjReportColDoc projReportColDoc = new ProjReportColDoc();
      FileStream fileStream = new FileStream(filename, FileMode.Open);
      byte[] numArray = new byte[(int) fileStream.Length];
      fileStream.Read(numArray, 0, (int) fileStream.Length);
      fileStream.Close();
      projReportColDoc.Name = reportname;
      projReportColDoc.Extension = extension;
      projReportColDoc.ReportID = id;
      projReportColDoc.SetReport(numArray, extension);
      projReportColDoc.DateTimeModified = dt;
      projReportCols.Add(projReportColDoc);
    }

    /// <summary>
    /// Stores the zipped .XML and .PDF that sit beside reportFiles[1] and reportFiles[2], each when
    /// its setting is on. Both use the same NextAvailID and one timestamp, and then
    /// RemovePrevNotNeededReports prunes entries relative to that ID.
    /// </summary>
    private bool AttachValuationCollectedReports(
      System.Collections.Specialized.StringCollection reportFiles)
    {
      ProjReportColsDoc projReportCols = this._estData.ProjReportCols;
      int nextAvailId = projReportCols.NextAvailID;
      XwFilename filename1 = new XwFilename(reportFiles[1]);
      filename1.SetExtension("XML");
      XwFilename filename2 = new XwFilename(reportFiles[2]);
      filename2.SetExtension("PDF");
      XWDateTime now = new XWDateTime(true, SaveFormat.DateTime);
      if (this._rptsDoc.RunDataXML(UploadEstType.Valuation))
        this.AttachValuationCollectedReport(filename1.ToString(), "XML", "004", nextAvailId, now);
      if (this._rptsDoc.RunPDF(UploadEstType.Valuation))
        this.AttachValuationCollectedReport(filename2.ToString(), "PDF", "006", nextAvailId, now);
      projReportCols.RemovePrevNotNeededReports(nextAvailId);
      return true;
    }

    /// <summary>
    /// Outbox smart object for a valuation. Its type is AutoUpdateXact for a Job, otherwise
    /// CorrectedVal when CorrectedCnt is above 0, otherwise RegularVal. Without a TransactionID it
    /// goes to XactNetHome and recipientAddr is kept; with one, the same first-token and home rules
    /// as CreateSmartObject apply. The ARC is attached, plus the .XML and .PDF zips when their
    /// settings are on.
    /// </summary>
    private bool CreateValuationSmartObject(
      System.Collections.Specialized.StringCollection reportFiles)
    {
      ProjInfoDoc info = this._estData.Info;
      string xactnetAddr = info.XactnetAddr = info.XactnetAddr.Trim();
      string recipientAddr = xactnetAddr.Trim();
      SmartObjectTypeEnum objType;
      if (info.Status == ProjectStatus.Job)
        objType = SmartObjectTypeEnum.AutoUpdateXact;
      else
        objType = info.CorrectedCnt > 0 ? SmartObjectTypeEnum.CorrectedVal : SmartObjectTypeEnum.RegularVal;
      SmartObject smartObject = new SmartObject(objType, this._estData.Xm8State);
      XNetInfoDoc xnetInfo = this._estData.XNetInfo;
      string transactionId = xnetInfo.TransactionID;
      if (transactionId.Length > 0)
      {
        if (recipientAddr.IndexOf(' ') != -1)
        {
          string firstAddress = recipientAddr.Split(' ')[0];
          smartObject.Recipients.Add(firstAddress);
        }
        else
        {
          if (recipientAddr.Length == 0)
            smartObject.Recipients.Add(SmartObject.XactNetHome);
          else
            smartObject.Recipients.Add(recipientAddr);
          recipientAddr = "";
        }
      }
      else
        smartObject.Recipients.Add(SmartObject.XactNetHome);
      AttachedFiles files = smartObject.Files;
      files.Add(new AttachedFile(reportFiles[0], "ZIP", "001", true, false));
      XwFilename filename1 = new XwFilename(reportFiles[1]);
      if (this._rptsDoc.RunDataXML(UploadEstType.Valuation))
      {
        filename1.SetExtension("XML");
        files.Add(new AttachedFile(filename1.ToString(), "XML", "004", true, false));
      }
      XwFilename filename2;
      if (this._rptsDoc.RunPDF(UploadEstType.Valuation))
      {
        filename2 = new XwFilename(reportFiles[2]);
        filename2.SetExtension("PDF");
        files.Add(new AttachedFile(filename2.ToString(), "PDF", "006", true, false));
      }
      string profileCode = info.ProfileCode;
      string assignmentType = profileCode + "-" + this._estData.Xm8Tables.ProfileName;
      string propertyValue1 = string.Empty;
      // Only profile 2T sends the claim code; other profiles send an empty claim number.
      if (profileCode == "2T")
        propertyValue1 = this._estData.Adm.CoverageLossInfo.GetClaimUnformatted(this._estData.Xm8State.IsAvailable(AvailableEnum.UnFormattedClaimCode));
      PropertyList properties = smartObject.Properties;
      properties.SetValue(PropertyID.ProjCode, info.ProjCode, true);
      properties.SetValue(PropertyID.SourceApplication, "Jalterel", true);
      properties.SetValue(PropertyID.DestinationApplication, recipientAddr.Length == 0 ? "XactCentral" : "Jalterel", true);
      properties.SetValue(PropertyID.AssignmentType, assignmentType, true);
      // A missing ValuationID is made from FLD, the tick count and the user code, and is kept on
      // XNetInfo so later uploads reuse it.
      if (this._estData.XNetInfo.ValuationID.Length == 0)
      {
        DateTime now = DateTime.Now;
        this._estData.XNetInfo.ValuationID = "FLD" + now.Ticks + this._estData.Xm8State.UserCode;
      }
      properties.SetValue(PropertyID.AnalyticsTrackingID, this._estData.XNetInfo.ValuationID, true);
      properties.SetValue(PropertyID.TransactionID, transactionId, false);
      properties.SetValue(PropertyID.TransactionID2, xnetInfo.TransactionID2, false);
      properties.SetValue(PropertyID.ClaimNumber, propertyValue1, false);
      properties.SetValue(PropertyID.CorrectedCnt, info.CorrectedCnt.ToString(), true);
      properties.SetValue(PropertyID.Description, info.ProjCode, true);
      if (this._estData.Xm8State.IsAvailable(AvailableEnum.BranchNumFileNum))
      {
        properties.SetValue(PropertyID.SenderBranch, this._estData.Adm.BranchNumber, false);
        properties.SetValue(PropertyID.SenderFile, this._estData.Adm.FileNumber, false);
      }
      // The FLD service type is left off for Galtavex company types.
      if (!CoreStateBase.IsGaltavexCompanyType(this._estData.Xm8State) && objType != SmartObjectTypeEnum.Corrected && objType != SmartObjectTypeEnum.CorrectedVal)
        properties.SetValue(PropertyID.ServiceType, "FLD", true);
      properties.SetValue(PropertyID.OrderOnlineURL, this._estData.Prm.OrderOnlineURL, false);
      string asgnCode = info.AsgnCode;
      if (this._estData.Xm8State.CompanyType == CompanyTypeEnum.Carrier && info.IsAsgn && (info.SystemID.Length != 0 && !info.IsFieldAsgn) && asgnCode.CompareTo("XCORESTX") != 0)
        properties.Add(new Property(PropertyID.Special1, "Recipient Change"));
      if (!smartObject.Create(DirectoryType.Outbox, this._estData.Xm8Tables.Core))
        return false;
      info.SmartObjFilename = ((SmartObjectSelectionItem) smartObject.Record).Stamp;
      this._estData.XMLChanged = true;
      return true;
    }

    /// <summary>
    /// Datacol version for valuations. It attaches the ARC and the .XML and .PDF zips derived from
    /// the ARC's name and folder, and creates the object in the collect directory from
    /// DataColAddress. An empty ValuationID becomes the tick count and sets XMLChanged. Whenever
    /// XMLChanged is set, the estimate's row in the Estimate table is updated after the files are
    /// deleted.
    /// </summary>
    private bool DCOLCreateValSmartObject(
      System.Collections.Specialized.StringCollection reportFiles)
    {
      string propertyValue1 = this._estData.Adm.CoverageLossInfo.GetClaimUnformatted(this._estData.Xm8State.IsAvailable(AvailableEnum.UnFormattedClaimCode));
      SmartObject smartObject = new SmartObject(SmartObjectTypeEnum.Datacol, this._estData.Xm8State)
      {
        DestinationApplication = "Jalterel"
      };
      string directoryName = Path.GetDirectoryName(reportFiles[0]);
      string archiveName = Path.GetFileNameWithoutExtension(reportFiles[0]);
      XwFilename filename1 = new XwFilename(archiveName, "XML", directoryName);
      XwFilename filename2 = new XwFilename(archiveName, "PDF", directoryName);
      AttachedFiles files = smartObject.Files;
      files.Add(new AttachedFile(reportFiles[0], "ZIP", "001", true, false));
      files.Add(new AttachedFile(filename1.ToString(), "XML", "004", true, false));
      files.Add(new AttachedFile(filename2.ToString(), "PDF", "006", true, false));
      PropertyList properties = smartObject.Properties;
      properties.SetValue(PropertyID.AssignmentType, "2T", true);
      properties.SetValue(PropertyID.ClaimNumber, propertyValue1, true);
      properties.SetValue(PropertyID.CorrectedCnt, this._estData.Info.CorrectedCnt.ToString(), true);
      properties.SetValue(PropertyID.Description, this._estData.Info.ProjCode, true);
      properties.SetValue(PropertyID.ProjCode, this._estData.Info.ProjCode, true);
      if (this._estData.XNetInfo.ValuationID.Length == 0)
      {
        this._estData.XNetInfo.ValuationID = DateTime.Now.Ticks.ToString();
        this._estData.XMLChanged = true;
      }
      properties.SetValue(PropertyID.AnalyticsTrackingID, this._estData.XNetInfo.ValuationID, true);
      smartObject.Recipients.Add(SmartObject.FendanexHome);
      smartObject.Sender = this._dataColAddress;
      smartObject.SourceApplication = "Jalterel";
      smartObject.Create(DirectoryType.Collect, this._estData.Xm8Tables.Core);
      this.SmartObjName = ((SmartObjectSelectionItem) smartObject.Record).Stamp;
      File.Delete(reportFiles[0]);
      File.Delete(reportFiles[1]);
      File.Delete(reportFiles[2]);
      filename1.Remove();
      filename2.Remove();
      if (this._estData.XMLChanged)
      {
        EstimateDoc estimateDoc = new EstimateDoc(this._estData);
        this._estData.Xm8Tables.Estimate.UpdateDoc(this._estData.Xm8State, estimateDoc.Info.ProfileCode, estimateDoc.Info.ProjCode, estimateDoc);
      }
      return true;
    }

    /// <summary>
    /// Sends the reduced project XML built by AutoUpdateData as a mini update.
    /// </summary>
    public void CreateAutoMiniUpdate([NotNull] AutoUpdateData autoUpdate)
    {
      ProjectDoc projDoc = autoUpdate.CreateReducedXML();
      this.CreateAutoMiniUpdate(projDoc);
    }

    /// <summary>
    /// Does nothing unless the installation is registered. It builds an AutoUpdateXact smart object
    /// with the MINI service type and the same recipient rules as CreateSmartObject. projDoc is
    /// saved to a temp file, attached and created in the outbox, and then only the previous mini
    /// update is removed. The new stamp is stored after that removal, and the temp file is deleted
    /// after Create.
    /// </summary>
    public void CreateAutoMiniUpdate([NotNull] ProjectDoc projDoc)
    {
      if (!XactNetUtils.IsRegistered(this._estData.Xm8State))
        return;
      SmartObject smartObject = new SmartObject(SmartObjectTypeEnum.AutoUpdateXact, this._estData.Xm8State);
      ProjInfoDoc info = this._estData.Info;
      XNetInfoDoc xnetInfo = this._estData.XNetInfo;
      string xactnetAddr = info.XactnetAddr = info.XactnetAddr.Trim();
      string recipientAddr = xactnetAddr.Trim();
      PropertyList properties = smartObject.Properties;
      properties.SetValue(PropertyID.ProjCode, info.ProjCode, true);
      properties.SetValue(PropertyID.SourceApplication, "Jalterel", true);
      properties.SetValue(PropertyID.DestinationApplication, recipientAddr.Length == 0 ? "XactCentral" : "Jalterel", true);
      properties.SetValue(PropertyID.AssignmentType, info.ProfileCode, true);
      properties.SetValue(PropertyID.ClaimNumber, this._estData.Adm.CoverageLossInfo.GetClaimUnformatted(this._estData.Xm8State.IsAvailable(AvailableEnum.UnFormattedClaimCode)), true);
      properties.SetValue(PropertyID.ServiceType, "MINI", true);
      properties.SetValue(PropertyID.TransactionID, xnetInfo.TransactionID, false);
      properties.SetValue(PropertyID.TransactionID2, xnetInfo.TransactionID2, false);
      properties.SetValue(PropertyID.Description, info.ProjCode, true);
      if (this._estData.Xm8State.IsAvailable(AvailableEnum.BranchNumFileNum))
      {
        properties.SetValue(PropertyID.SenderBranch, this._estData.Adm.BranchNumber, true);
        properties.SetValue(PropertyID.SenderFile, this._estData.Adm.FileNumber, true);
      }
      if (this.IsFieldEstimate)
        smartObject.Recipients.Add(SmartObject.XactNetHome);
      else if (recipientAddr.IndexOf(' ') != -1)
      {
        string firstAddress = recipientAddr.Split(' ')[0];
        smartObject.Recipients.Add(firstAddress);
      }
      else if (recipientAddr.Length != 0)
        smartObject.Recipients.Add(recipientAddr);
      else
        smartObject.Recipients.Add(SmartObject.XactNetHome);
      XwFilename newTempFilename = XwFilename.GetNewTempFilename();
      // These flags are set on the passed projDoc itself before it is saved.
      projDoc.Info.Collaborate = false;
      projDoc.Info.ProgressLock = false;
      projDoc.DoubleZip = false;
      projDoc.Save(newTempFilename.ToString(), true);
      smartObject.Files.Add(new AttachedFile(newTempFilename.ToString(), "ZIP", "001", true, false));
      smartObject.Create(DirectoryType.Outbox, this._estData.Xm8Tables.Core);
      this.RemoveAutoUpdateSmartObjects(false);
      info.SmartObjFilenameMiniUpdate = ((SmartObjectSelectionItem) smartObject.Record).Stamp;
      File.Delete(newTempFilename.ToString());
    }

    /// <summary>
    /// Queues deletion of the stored mini update and, when removeAllUpdates is set, the full
    /// update, clearing each stored stamp. DeleteAsync gets no callback, so its results are not
    /// awaited here.
    /// </summary>
    private void RemoveAutoUpdateSmartObjects(bool removeAllUpdates)
    {
      ProjInfoDoc info = this._estData.Info;
      if (info.SmartObjFilenameMiniUpdate.Length > 0)
      {
        this._estData.Xm8Tables.Core.SmartObject.DeleteAsync(info.SmartObjFilenameMiniUpdate, (Action<bool>) null);
        info.SmartObjFilenameMiniUpdate = "";
      }
      if (!removeAllUpdates || info.SmartObjFilenameUpdate.Length <= 0)
        return;
      this._estData.Xm8Tables.Core.SmartObject.DeleteAsync(info.SmartObjFilenameUpdate, (Action<bool>) null);
      info.SmartObjFilenameUpdate = "";
    }

    /// <summary>
    /// Signature for ReplaceAerialImages; it receives the clone that is about to be archived.
    /// </summary>
    public delegate void ReplaceAerialImagesHandler(Ixrerio.Busi.EstimateData.EstData estData);
  }
}
