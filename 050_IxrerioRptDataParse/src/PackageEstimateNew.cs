/*
 * Packages an estimate and its reports for sending, in several variants: full estimate uploads,
 * referrals, valuations, collaboration report zips and mini updates. Report-producing entry points
 * such as PackageSollaTroReportsToZip and ArchiveValuation first load the profile's upload
 * settings into _rptsDoc through GetUploadReport. Report builders then each write one or more
 * files and push a file path and a display name onto parallel queues. ZipReportFiles renames those
 * files to their display names, zips them and deletes them, and smart objects or estimate
 * attachments carry the results onward. The builders share instance state: the cached report
 * language list, the culture saved while English-only XML is written, the optional progress
 * provider and the package zip document being filled. A builder that returns false stops the chain
 * and leaves its reason in ErrorMsg.
 */
namespace Ixrerio.Rpt.DataParse
{
    using Core.Busi;
    using Core.Busi.SmartObjects;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.NoRes;
    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;
    using Core.Sys.Windows;
    using Core.Sys.XactDocs;
    using ICSharpCode.SharpZipLib.Zip;
    using Newtonsoft.Json;
    using Sketch.CoreInterface;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using Jalterel.Core.Collections;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Pricelist.Extensions;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.AnswerBase;
    using Jalterel.Core.Project.Busi;
    using TagFilterCollection = Jalterel.Core.Project.TagFilterCollection;
    using Jalterel.Core.Project.CustomForms;
    using Jalterel.Core.Project.Extensions;
    using Jalterel.Core.Project.Extensions.ChecklistDoc;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Jalterel.Core.Project.PaymentTracker;
    using Jalterel.Core.Project.ProjDoc;
    using Jalterel.Core.Project.Report;
    using Jalterel.Core.Report;
    using Jalterel.Core.Report.Print;
    using Jalterel.Core.ResourceStrings;
    using Ixrerio.Busi;
    using Ixrerio.Busi.CustomForms;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.ProjDoc.PackageForXn;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.SystemDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Rpt.DataReports;
    using Ixrerio.Rpt.DataParse.PackageEstimateImplementation;

    /// <summary>
    /// The primary is a container class that will package up the estimate into an 
    /// appropriate archive and package files (zip file and customer data file)
    /// </summary>
    public partial class PackageEstimateNew : IArchiveEstimate
    {
        #region Constants
        /// <summary>
        /// Fixed template code and display description for the quality review PDF, which
        /// CreateEstPDFReports adds whenever the estimate is a QR assignment; that report is
        /// rendered in a single language under the QRT extension.
        /// </summary>
        private const string RPT_QUALITY_REVIEW_NAME = "QUALITY_REVIEW";
        private const string RPT_QUALITY_REVIEW_DESC = "Reinspection Form";

        /// <summary>
        /// Attachment type tags for smart object files. Each tag is paired with one of the
        /// three-digit codes below, and the same three-digit code also names the XnPackageZipDoc
        /// that CreateEstUploadReports builds for that report set: 003 with AUD, 004 with XML, 006
        /// with PDF.
        /// </summary>
        private const string ZIP_CONST = "ZIP";
        private const string AUD_CONST = "AUD";
        private const string ARC_CONST = "ARC";
        private const string XML_CONST = "XML";
        private const string PDF_CONST = "PDF";
        /// <summary>
        /// 001 is always paired with the ZIP archive, which is the first file attached whenever a
        /// smart object in this class carries an archive.
        /// </summary>
        private const string ZEROZEROONE_CONST = "001";
        private const string ZEROZEROTHREE_CONST = "003";
        private const string ZEROZEROFOUR_CONST = "004";
        private const string ZEROZEROSIX_CONST = "006";

        #endregion

        #region PRIVATE VARS
        /// <summary>
        /// The est data
        /// </summary>
        [NotNull]
        private readonly EstData _estData;
        /// <summary>
        /// The check point pl
        /// </summary>
        private readonly Ixrerio.Busi.PL.PriceList _checkPointPL;

        /// <summary>
        /// Optional: every use is null-checked, so packaging runs without any progress window when
        /// no provider is assigned.
        /// </summary>
        private IProgressProvider _progress = null;
        /// <summary>
        /// Set through IsFieldEstimate, but CreateSmartObject and SendEstimateToXactnet also
        /// overwrite it from the assignment info; CreateAutoMiniUpdate reads it to choose between
        /// the fixed HOME recipient and the estimate address.
        /// </summary>
        private bool _isFieldEstimate = false;
        /// <summary>
        /// Only used as the Sender of the two DCOL smart objects created in the Sentbox.
        /// </summary>
        private string _dataColAddress;
        /// <summary>
        /// Filled once by GetReportLanguages on first need and reused for every later
        /// multi-language PDF, so a change to the language setting is not seen by the same
        /// instance.
        /// </summary>
        private List<string> _rptLanguages;
        /// <summary>
        /// Single slot for the culture saved by BackupCultureAndForceEnglish until RestoreCulture;
        /// because there is only one slot, the two calls must be paired and not nested, or the
        /// first saved culture is lost.
        /// </summary>
        private System.Globalization.CultureInfo _originalCulture;
        /// <summary>
        /// Receives one XnPackageZipDoc per audit, XML and PDF report set in
        /// CreateEstUploadReports; it is dereferenced there without a null check, so it must be
        /// assigned before that method runs.
        /// </summary>
        private XnPackageDoc _xnPackage;
        /// <summary>
        /// While non-null, AddExtToZip also stores every audit or zipped report file as an estimate
        /// attachment listed under this zip doc. CreateEstUploadReports replaces it for each report
        /// set rather than clearing it.
        /// </summary>
        private XnPackageZipDoc _currentZipDoc = null;

        /// <summary>The upload report document.</summary>
        public UploadReportsDoc _rptsDoc;

        /// <summary>
        /// Runs the optional ReplaceAerialImages hook on the given estimate and returns this
        /// instance, so the swap can be chained in front of an archive call.
        /// </summary>
        public IArchiveEstimate SwapAerialImages(EstData ed)
        {
            ReplaceAerialImages?.Invoke(ed);
            return this;
        }
        /// <summary>
        /// Hook invoked by SwapAerialImages; when it is null no replacement happens and the
        /// estimate is left unchanged.
        /// </summary>
        public System.Action<EstData> ReplaceAerialImages;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageEstimateNew"/> class.
        /// </summary>
        /// <param name="estData">The est data.</param>
        /// <param name="checkPointPL">The check point pl.</param>
        public PackageEstimateNew([NotNull] EstData estData, Ixrerio.Busi.PL.PriceList checkPointPL)
        {
            _estData = estData;
            _checkPointPL = checkPointPL;
            // Starts empty; only DCOLCreateSmartObject and DCOLCreateValSmartObject assign it,
            // with the stamp of the smart object they create.
            SmartObjName = "";
        }

        #region PUBLIC INTERFACE

        #region PROPERTIES
        /// <summary>
        /// Gets or sets a value indicating whether this instance is field estimate.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is field estimate; otherwise, <c>false</c>.
        /// </value>
        public bool IsFieldEstimate
        {
            get { return _isFieldEstimate; }
            set { _isFieldEstimate = value; }
        }

        /// <summary>
        /// Gets or sets the progress provider.
        /// </summary>
        /// <value>
        /// The progress.
        /// </value>
        public IProgressProvider ProgressProvider
        {
            get { return _progress; }
            set { _progress = value; }
        }

        /// <summary>
        /// Gets the error MSG.
        /// </summary>
        /// <value>
        /// The error MSG.
        /// </value>
        public string ErrorMsg
        {
            // Filled by failing helpers (existing temp report file, zip failure, missing profile
            // settings, web errors). ArchiveEstimate and ArchiveValuation(bool) replace an empty
            // value with a generic message on failure and clear it on success.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the data col address.
        /// </summary>
        /// <value>
        /// The data col address.
        /// </value>
        public string DataColAddress
        {
            get { return _dataColAddress; }
            set { _dataColAddress = value; }
        }

        /// <summary>
        /// Gets the name of the smart object.
        /// </summary>
        /// <value>
        /// The name of the smart object.
        /// </value>
        public string SmartObjName { get; private set; }
        #endregion

        /// <summary>
        /// Populate Tokens for Activities in ClaimInfo.Activities based on the updated trading partner TT
        /// definiton.
        /// </summary>
        /// <param name="estData">
        /// The est data.
        /// </param>
        public static void PopulateActivitiesTokens([NotNull] EstData estData)
        {
            // Without claim info there is no activity list to update, so the estimate is left as
            // it is.
            if (estData.EstimateDoc.ClaimInfo == null) return;
            ActivitiesDoc ad = estData.EstimateDoc.ClaimInfo.Activities;
            if (!ad.IsNullOrEmpty())
            {
                // One serializer, built over project amounts for this same estimate and its
                // general data provider, is reused for every activity, so tokens resolve against
                // this estimate's data.
                var ts =
                  new TokenSerializer(estData,
                    new Jalterel.Core.Project.Accumulation.ProjAmounts(estData,
                    ((EstDataBase)estData).GetGeneralDataProvider(), estData.Xm8State.CompanyType, ProjAmountsIgnore.None));

                foreach (ActivityDoc activity in ad)
                {
                    // Descriptions are rewritten in place, replacing RTF tokens with text; null
                    // entries and empty descriptions are skipped.
                    if (activity == null) continue;

                    if (!string.IsNullOrEmpty(activity.LongDescription))
                        activity.LongDescription = ts.ConvertRtfwTokensToString(activity.LongDescription);
                }
            }
        }

        /// <summary>
        /// Builds the populated activities document and returns it.
        /// If there are activities and the est data deep copy succeeds, then it tries to populate the tokens.  
        /// If the operations fail, the original activities document is returned unchanged.
        /// </summary>
        /// <param name="estData">The est data.</param>
        /// <returns>Reference to ClaimInfo.ActivitiesDoc or a populated clone of it or null.</returns>
        public static ActivitiesDoc BuildPopulatedActivitiesDoc([NotNull] EstData estData)
        {
            // Tokens are resolved on a clone because PopulateActivitiesTokens rewrites
            // descriptions in place; this keeps the token text in the caller's estimate. Clone
            // reports failure through its return value, and a failed clone simply falls through to
            // the original collection.
            string reason;
            EstData tempEstData;
            if (estData.EstimateDoc.ClaimInfo.Activities.Count > 0 &&
                (estData.Clone(out tempEstData, out reason)))
            {
                PopulateActivitiesTokens(tempEstData);
                return tempEstData.EstimateDoc.ClaimInfo.Activities;
            }
            return estData.EstimateDoc.ClaimInfo.Activities;
        }


        /// <summary>
        /// Archives the estimate.
        /// </summary>
        /// <param name="uploadUpdate">if set to <c>true</c> [upload update].</param>
        /// <param name="initiatingFromPaymentTracker">A flag when initiating the Send Package process from the PT</param>
        /// <returns>
        /// The error msg if failed
        /// </returns>
        public string ArchiveEstimate(bool uploadUpdate, bool initiatingFromPaymentTracker = false)
        {
            // The wait indicator covers the whole archive run and is disposed by the using block
            // even if the run throws.
            using (new WaitIndicator())
            {
                // A failed run keeps any specific message a helper already set and only falls back
                // to the generic one; success clears it, so callers treat an empty return as
                // success.
                if (!ArchiveEstimateNoWaitIndicator(uploadUpdate, initiatingFromPaymentTracker))
                    ErrorMsg = String.IsNullOrEmpty(ErrorMsg) ? RS.EW2_CANT_PACKAGE_EST : ErrorMsg;
                else
                    ErrorMsg = string.Empty;
            }
            return ErrorMsg;
        }

        /// <summary>
        /// Packages the SollaTro reports to a pdf.
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="fileInfos">The report file infos.</param>
        /// <returns>true if did the work.  Sets error message on error up super if errors</returns>
        public bool PackageSollaTroReportsToZip(out string zipFile, out List<Busi.Collaboration.ReportFileInfo> fileInfos)
        {
            // fileInfos is assigned before the first possible return, so callers can always
            // iterate it.
            fileInfos = new List<Busi.Collaboration.ReportFileInfo>();
            if (!GetUploadReport())
            {
                ErrorMsg = RS.UPLOAD_REPORT_LOAD_FAIL;
                zipFile = string.Empty;
                return false;
            }
            var ok = false;
            // Every report and the zip go into this fresh temp directory; the finally block
            // deletes it unless the method succeeds, so a successful zip and its folder are left
            // for the caller to remove.
            var profilePath = XwFilename.CreateNewTempPath();
            try
            {
                // The zip itself is XCCREP with a PDF extension; each report first uses the same
                // XCCREP base with its report code as extension (for example XCCREP.FIN) before
                // being zipped under its display name.
                var fileN = new XwFilename("XCCREP", PDF_CONST, profilePath);
                zipFile = fileN.ToString();

                // Internal notes are excluded from every collaboration report built on this AB.
                var projAB = CreateProjAB(_estData, true, true);
                projAB.ProjAmounts.Settings.ExcludeInternalNotes = true;

                var parentEnabled = true;
                // Three progress steps: the main estimate report, the payment tracker reports and
                // the contents report.
                SetupProgressProvider(3, out parentEnabled);
                if (_progress != null)
                    _progress.SetAction(RS.CREATING_COLLAB_REPORTS);

                var n = 0;
                // Tri-state outcome: null means no report has been attempted, true that the last
                // attempt succeeded, false that one failed. Every later step checks it, so after a
                // failure the remaining reports and the zip are skipped.
                bool? reportsGenerated = null;
                if (_progress != null) _progress.SetN(++n);
                string tempR, descR;
                // The final draft is preferred; the rough draft runs only when the profile does
                // not configure FIN for PDF. Example: a profile with both configured produces only
                // FIN.
                if (_rptsDoc.RunEstReport("FIN", UploadReportFormat.PDF, out tempR, out descR))
                {
                    reportsGenerated = CreateCollabPdfReport(fileInfos, "XCCREP", profilePath, projAB, tempR, descR, "FIN", false);
                }
                else if (_rptsDoc.RunEstReport("RGH", UploadReportFormat.PDF, out tempR, out descR))
                {
                    reportsGenerated = CreateCollabPdfReport(fileInfos, "XCCREP", profilePath, projAB, tempR, descR, "RGH", false);
                }

                if (_progress != null) _progress.SetN(++n);
                // Payment tracker reports are only added when the payment tracker feature is
                // available and a payment has been made; each one runs only if the profile
                // configures it and nothing before it failed.
                if (_estData.Xm8State.IsAvailable(AvailableEnum.CPASS_PAYMENT_TRACKER) && _estData.EstimateDoc.PaymentTracker.PaymentMade)
                {
                    if (!reportsGenerated.HasValue || reportsGenerated.Value)
                    {
                        if (_rptsDoc.RunEstReport("PTW", UploadReportFormat.PDF, out tempR, out descR))
                        {
                            // Payment tracker reports pass forceLandscape true, so they always
                            // render landscape.
                            reportsGenerated = CreateCollabPdfReport(fileInfos, "XCCREP", profilePath, projAB, tempR, descR, "PTW", true);
                        }
                    }
                    if (!reportsGenerated.HasValue || reportsGenerated.Value)
                    {
                        if (_rptsDoc.RunEstReport("PTP", UploadReportFormat.PDF, out tempR, out descR))
                        {
                            reportsGenerated = CreateCollabPdfReport(fileInfos, "XCCREP", profilePath, projAB, tempR, descR, "PTP", true);
                        }
                    }

                    if (!reportsGenerated.HasValue || reportsGenerated.Value)
                    {
                        if (_rptsDoc.RunEstReport("PTD", UploadReportFormat.PDF, out tempR, out descR))
                        {
                            // The detail report is a merge of per-payment PDFs from
                            // GetCompletePaymentDetailsPDF rather than a single template run.
                            reportsGenerated = CreateCollabPTDetailPdfReport(fileInfos, "XCCREP", profilePath, projAB, tempR, descR);
                        }
                    }

                    if (!reportsGenerated.HasValue || reportsGenerated.Value)
                    {
                        if (_rptsDoc.RunEstReport("HDP", UploadReportFormat.PDF, out tempR, out descR))
                        {
                            reportsGenerated = CreateCollabPdfReport(fileInfos, "XCCREP", profilePath, projAB, tempR, descR, "HDP", true);
                        }
                    }

                    if (!reportsGenerated.HasValue || reportsGenerated.Value)
                    {
                        if (_rptsDoc.RunEstReport("EAR", UploadReportFormat.PDF, out tempR, out descR))
                        {
                            reportsGenerated = CreateCollabPdfReport(fileInfos, "XCCREP", profilePath, projAB, tempR, descR, "EAR", true);
                        }
                    }
                }
                if (_progress != null) _progress.SetN(++n);
                if (!reportsGenerated.HasValue || reportsGenerated.Value)
                {
                    // The contents report runs only when a contents coverage is in use by items
                    // and CTS is configured for PDF.
                    if (_estData.CoverageTypeInUseByItems(CovBaseType.Contents, true, true, true, true) &&
                        _rptsDoc.RunEstReport("CTS", UploadReportFormat.PDF, out tempR, out descR))
                    {
                        reportsGenerated = CreateCollabContentsPdfReport(fileInfos, "XCCREP", profilePath, tempR, descR);
                    }
                }


                // Zipping needs at least one produced file. The two queues keep file paths and
                // display names in the same order because ZipReportFiles pairs them by position.
                if (reportsGenerated == true && fileInfos.Count > 0)
                {
                    var files = new Queue<string>();
                    var names = new Queue<string>();
                    foreach (var info in fileInfos)
                    {
                        files.Enqueue(info.TempFilename);
                        names.Enqueue(info.FileName);
                    }

                    string reason;
                    reportsGenerated = ZipReportFiles(files, fileN, names, "PDF", out reason);
                    if (!reportsGenerated.Value)
                        ErrorMsg = reason;
                }

                // The parent window is re-enabled only if SetupProgressProvider reported it was
                // enabled beforehand.
                if (parentEnabled)
                    if (_progress != null) _progress.EnableParent(true);
                // A null outcome, meaning no report was configured, becomes false, so the temp
                // directory is deleted and false returned.
                ok = reportsGenerated.GetValueOrDefault();
            }
            finally
            {
                // The recursive delete also removes any partly written report files in the
                // directory.
                if (!ok)
                    Directory.Delete(profilePath, true);
            }

            return ok;
        }

        /// <summary>
        /// Creates the collab PDF report.
        /// </summary>
        /// <param name="fileInfos">The file infos.</param>
        /// <param name="tmpFile">The tmp file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="desc">The desc.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <returns>True if did the work, False and sets error message if not</returns>
        private bool CreateCollabPdfReport(List<Busi.Collaboration.ReportFileInfo> fileInfos, string tmpFile, string profilePath, ProjAB projAB, string reportCode, string desc, string fileExt, bool forceLandscape)
        {
            // Fails before rendering when tmpFile with fileExt as extension already exists in
            // profilePath; GetReportFileName then leaves the reason in ErrorMsg.
            XwFilename reportFilename;
            var tempFile = tmpFile;
            if (!GetReportFileName(tempFile, fileExt, profilePath, out reportFilename))
            {
                return false;
            }

            using (new WaitIndicator())
            {
                return CreateCollabPdfReport(fileInfos, projAB, reportCode, desc, fileExt, reportFilename, forceLandscape);
            }
        }

        /// <summary>
        /// Creates the collab PDF report.
        /// </summary>
        /// <param name="fileInfos">The file infos.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="desc">The desc.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <param name="reportFilename">The report filename.</param>
        /// <returns>True if did the work, False and sets error message if not</returns>
        private static bool CreateCollabPdfReport(List<Busi.Collaboration.ReportFileInfo> fileInfos, ProjAB projAB, string reportCode, string desc, string fileExt, XwFilename reportFilename, bool forceLandscape)
        {
            // Renders one report in US English whatever the user's culture, excluding internal
            // notes, and records it in fileInfos only when the engine reports success and rendered
            // pages.
            var rptForm = new DataPrinter(Cultures.CurrentCultureInfo, projAB.EstData, PrintFormat.PDF, reportCode, reportFilename.ToString(), false);
            // The handler runs when the print engine configures its parse template, so the setting
            // applies to this render only.
            rptForm.ConfigureParseTemplate += (template) =>
            {
                template.ExcludeInternalNotes = true;
            };
            if (forceLandscape)
                rptForm.Orientation = PaperOrientation.Landscape;

            // A sketch is added when collaboration images are enabled, or when sketch-in-report is
            // enabled and this is the final draft (FIN). Example: with only the sketch option on,
            // RGH gets no sketch but FIN does.
            if (projAB.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.XCOLLABORATION_IMAGES)
                ||
                (projAB.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.XCOLLABORATION_REPORT_SKETCH) && fileExt == "FIN"))
                rptForm.AddSketch = true;

            // For a non-US-English user, culture, translator and prefix settings are switched to
            // en-US for rendering and switched back afterwards; for an en-US user nothing is
            // changed either way.
            var oldCulture = Cultures.CurrentInfo;
            var culture = oldCulture.Name;
            if (!SysLang.IsEnglishUS(culture))
            {
                Cultures.Current = "en-US";
                projAB.Translator.SetCulture("en-US", null);
                projAB.SetPrefixSettingsBasedOnEstimate();
            }

            // The original culture name is still passed to the engine as its UI culture argument.
            var ret = rptForm.RunPrintEngine(true, projAB, culture, new Busi.CustomForms.FormsDataFactory(), PdfPageSize.FromStaticApplicationRegion());
            if (ret && !rptForm.IsPagesRenderedEmpty)
            {
                // FileName falls back to desc when reportCode is empty; Desc is always the
                // report's English description.
                var collabDoc = new Busi.Collaboration.ReportFileInfo()
                {
                    Code = fileExt,
                    FileName = !String.IsNullOrEmpty(reportCode) ? reportCode : desc,
                    Desc = rptForm.GetReportDesc("en-US"),
                    TempFilename = reportFilename.ToString(),
                };
                fileInfos.Add(collabDoc);
            }

            if (!SysLang.IsEnglishUS(culture))
            {
                Cultures.CurrentInfo = oldCulture;
                projAB.Translator.SetCulture(culture, null);
            }

            return true;
        }

        /// <summary>
        /// Creates the collab PT detail PDF report.
        /// </summary>
        /// <param name="fileInfos">The file infos.</param>
        /// <param name="tmpFile">The tmp file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="desc">The desc.</param>
        /// <returns>True if did the work, False and sets error message if not</returns>
        private bool CreateCollabPTDetailPdfReport(List<Busi.Collaboration.ReportFileInfo> fileInfos, string tmpFile, string profilePath, ProjAB projAB, string reportCode, string desc)
        {
            // Same file-name guard as the other collaboration reports, with PTD as the extension.
            XwFilename filename;
            if (!GetReportFileName(tmpFile, "PTD", profilePath, out filename))
            {
                return false;
            }

            using (new WaitIndicator())
            {
                var oldCulture = Cultures.CurrentInfo;
                var culture = oldCulture.Name;
                if (!SysLang.IsEnglishUS(culture))
                {
                    Cultures.Current = "en-US";
                    projAB.Translator.SetCulture("en-US", null);
                    projAB.SetPrefixSettingsBasedOnEstimate();
                }

                string reportFilename;

                // GetCompletePaymentDetailsPDF yields an empty name when no payment produced a
                // PDF; then nothing is added and the method still reports success.
                var ret = GetCompletePaymentDetailsPDF(out reportFilename, projAB, culture);
                if (ret && reportFilename.Length > 0)
                {
                    // The merged temp PDF is moved, not copied, into the collaboration folder
                    // under XCCREP.PTD.
                    System.IO.File.Move(reportFilename, filename.ToString());
                    var reportDoc = new Busi.Collaboration.ReportFileInfo()
                    {
                        Code = "PTD",
                        FileName = !String.IsNullOrEmpty(reportCode) ? reportCode : desc,
                        Desc = !String.IsNullOrEmpty(desc) ? desc : reportCode,
                        TempFilename = filename.ToString(),
                    };
                    fileInfos.Add(reportDoc);
                }

                if (!SysLang.IsEnglishUS(culture))
                {
                    Cultures.CurrentInfo = oldCulture;
                    projAB.Translator.SetCulture(culture, null);
                }
            }

            return true;
        }

        /// <summary>
        /// Creates the collab contents PDF report.
        /// </summary>
        /// <param name="fileInfos">The file infos.</param>
        /// <param name="tmpFile">The tmp file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="desc">The desc.</param>
        /// <returns>True if did the work, False and sets error message if not</returns>
        private bool CreateCollabContentsPdfReport(List<Busi.Collaboration.ReportFileInfo> fileInfos, string tmpFile, string profilePath, string reportCode, string desc)
        {
            // Temporarily narrows the estimate's coverage print filters to contents coverages and
            // turns coverage selection on, renders CTS with a contents AB, then assigns the saved
            // flag and filters back. Example: with coverages A (contents) and B (another type),
            // only A is in the filter while the report renders.
            var coverageSetting = _estData.EstimateDoc.Setting.CoverageTypes;

            bool oldcoverageSelect = coverageSetting.CoverageSelect;
            // A new filter collection is built from the current filters before RemoveAll clears
            // the live one; that saved collection is assigned back afterwards.
            CoveragePrintFilters oldFilters = new CoveragePrintFilters(coverageSetting.CoveragePrintFilters);

            coverageSetting.CoveragePrintFilters.RemoveAll();
            foreach (ICoverageDoc cov in _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList(true))
            {
                if (cov.Type == CovBaseType.Contents)
                {
                    // Additional coverages keep their additional coverage type; ordinary ones are
                    // tagged OriginalCov.
                    coverageSetting.CoveragePrintFilters.Add(cov.Name, cov.Type, cov.IsAdditionalCoverage() ? cov.AdditionalCoverageType : AdditionalCovType.OriginalCov);
                }
            }
            coverageSetting.CoverageSelect = true;

            // Internal notes are excluded here as in the other collaboration reports.
            var contentstProjAB = CreateContentsProjAB(_estData);
            contentstProjAB.ProjAmounts.Settings.ExcludeInternalNotes = true;

            var rpt1OK = CreateCollabPdfReport(fileInfos, tmpFile, profilePath, contentstProjAB, reportCode, desc, "CTS", false);

            coverageSetting.CoverageSelect = oldcoverageSelect;
            coverageSetting.CoveragePrintFilters = oldFilters;
            return rpt1OK;
        }

        /// <summary>
        /// Gets the name of the archive file.
        /// </summary>
        /// <param name="tempFile">The temp file.</param>
        /// <param name="tmpPath">The TMP path.</param>
        /// <param name="archiveFileName">The archive file name.</param>
        /// <returns>True if found filename, False if number exceeded 99</returns>
        private static bool GetArchiveFileName(XwFilename tempFile, string tmpPath, out string archiveFileName)
        {
            // Finds a free archive name in tmpPath, creating the folder if needed: ESTARC.ARC
            // first, then ESTARC0.ARC, ESTARC1.ARC and so on, at most 99 numbered names. Only the
            // base name without extension is returned, for example ESTARC0 when ESTARC.ARC already
            // exists.
            var fileBase = "ESTARC";
            if (!Directory.Exists(tmpPath))
                Directory.CreateDirectory(tmpPath);
            var tempFileName = new XwFilename(fileBase, ARC_CONST, tmpPath);
            var counter = 0;
            var sFile = fileBase;
            // counter is appended before it is incremented, so the first numbered candidate is
            // ESTARC0 and the last tried is ESTARC98.
            while (System.IO.File.Exists(tempFileName.ToString()) && counter < 99)
            {
                var sCount = counter.ToString();
                fileBase = sFile;
                fileBase += sCount;
                tempFileName.SetFilename(fileBase);
                tempFileName.SetExtension(ARC_CONST);

                counter++;
            }
            if (counter > 99)
            {
                tempFile.Remove();
                archiveFileName = string.Empty;
                return false;
            }
            var archiveFile = tempFileName.GetFilename();

            archiveFileName = System.IO.Path.GetFileNameWithoutExtension(archiveFile);
            return true;
        }

        /// <summary>
        /// Packages the estimate referrals.
        /// </summary>
        /// <param name="removeAddr">The remove address.</param>
        /// <param name="referralsDoc">The referrals document.</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        public bool PackageReferrals(string removeAddr, ReferralsDoc referralsDoc = null)
        {
            // Smart object records matching the "O" filter and Unknown type are loaded once; every
            // referral package receives the same array for
            // RemoveExistingReferralSmartObjectWithSameAdress.
            using (new WaitIndicator())
            {
                var ok = true;
                SmartObjectRecord[] records;
                _estData.Xm8State.CoreTables.SmartObject.GetRecs(null, new string[] { "O" }, new SmartObjectTypeEnum[] { SmartObjectTypeEnum.Unknown }, out records);
                ReferralsDoc referrals;
                var parentEnabled = true;
                ReferralDoc refDoc;
                var n = 0;
                // With an explicit referrals document every referral in it is packaged and a
                // failed package does not stop the loop; otherwise the estimate's selected
                // referral IDs are matched against the filter list.
                if (referralsDoc != null)
                {
                    referrals = referralsDoc;
                    SetupProgressProvider(referrals.Count, out parentEnabled);
                    if (referrals.GetFirst(out refDoc))
                        do
                        {
                            if (_progress != null)
                                _progress.SetN(++n);

                            CreateReferralPackage(refDoc, removeAddr, records);
                        } while (referrals.GetNext(ref refDoc));
                }
                else
                {
                    var result = ReferralUtils.GetReferralFilterList(_estData.Xm8Tables, false, out referrals);

                    // When the filter list cannot be built nothing is packaged and true is
                    // returned.
                    if (!result)
                        return ok;
                    var referralsToSend = _estData.Referrals;
                    SetupProgressProvider(referralsToSend.Count, out parentEnabled);
                    bool bResult;
                    foreach (var referral in referralsToSend)
                    {
                        if (_progress != null)
                            _progress.SetN(++n);

                        // Each referral ID from the estimate is looked up by scanning the whole
                        // filter list; the first failed package ends the method with false.
                        if (referrals.GetFirst(out refDoc))
                            do
                            {
                                // In a do-while, continue jumps to the while condition, so GetNext
                                // still advances past entries with a different ID.
                                if (refDoc.ID != referral) continue;

                                bResult = CreateReferralPackage(refDoc, removeAddr, records);
                                if (bResult != true)
                                    return false;
                            } while (referrals.GetNext(ref refDoc));
                    }
                }
                // The parent window is re-enabled only if it was enabled before progress setup.
                if (parentEnabled)
                    if (_progress != null) _progress.EnableParent(true);

                return ok;
            }
        }

        /// <summary>
        /// Creates the referral package.
        /// </summary>
        /// <param name="refDoc">The reference document.</param>
        /// <param name="removeAddr">The remove addr.</param>
        /// <param name="records">The records.</param>
        /// <returns>true if did the work.  Sets error message on error up super if errors.</returns>
        private bool CreateReferralPackage(ReferralDoc refDoc, string removeAddr, SmartObjectRecord[] records)
        {
            // Builds a filtered clone of the estimate, saves it as a project archive with dates,
            // attachments, satellite image and aerial billing data removed, moves it to the next
            // free ESTARC name, optionally removes an earlier referral smart object to removeAddr,
            // and creates the new referral smart object. Both temporary files are deleted in
            // finally blocks whatever the outcome.
            var clone = CreateCloneEstimateForReferralPackage(refDoc);
            if (clone == null) return false;

            var ok = true;

            var refProj = clone.EstimateDoc.Info;
            var guzzle = XwFilename.GetNewTempFilename();
            try
            {
                // Contacted, inspected and entered dates are reset to XWDateTime.MinValue on the
                // clone only; the instance's estimate keeps its dates.
                refProj.Referral = true;
                clone.EstimateDoc.Adm.DateContacted = XWDateTime.MinValue;
                clone.EstimateDoc.Adm.DateInspected = XWDateTime.MinValue;
                clone.EstimateDoc.Adm.DateEntered = XWDateTime.MinValue;

                // The saved project carries no address; DoubleZip is off and its attachment list
                // is cleared before the satellite image and billing data are removed.
                var refDocMsg = new ProjectDoc(clone.EstimateDoc)
                {
                    DoubleZip = false,
                    Info = { XactnetAddr = string.Empty }
                };
                // this is needed for the removeattaches
                refDocMsg.Attachments.Items.Clear();
                refDocMsg.Info.RemoveSatelliteImage();
                refDocMsg.UnsetArchiveForAllAttachments();
                refDocMsg.Info.RemoveAerialBillableInfo();
                // The archive is written to the temp file first and only renamed to the ESTARC
                // name once that name is found.
                refDocMsg.Save(guzzle.ToString(), true);

                var tmpPath = Paths.TempPath;
                string fileBase;
                // get the next available file
                if (!GetArchiveFileName(guzzle, tmpPath, out fileBase))
                    return false;
                // This file is the ZIP attachment of the referral smart object and is deleted as
                // soon as the object has been created.
                var filename = new XwFilename(fileBase, ARC_CONST, tmpPath);
                var estimateFiles = new StringCollection {filename.ToString()};
                SysFile.SafeMoveFile(guzzle.ToString(), filename.ToString());

                try
                {
                    if (!string.IsNullOrEmpty(removeAddr))
                    {
                        RemoveExistingReferralSmartObjectWithSameAdress(removeAddr,
                          _estData.EstimateDoc.XNetInfo.TransactionID,
                          records);
                    }

                    CreateProjAB(_estData, true, false);

                    // The referral's ToXNetAddress flag is passed as referralDirect; together with
                    // ReferralID it decides recipient, type and Error_Group.
                    ok = CreateReferralSmartObject(clone, estimateFiles, refDoc, refDoc.ToXNetAddress);
                }
                finally
                {
                    SysFile.SafeDeleteFile(filename.ToString());
                }
            }
            finally
            {
                // remove it
                SysFile.SafeDeleteFile(guzzle.ToString());
            }

            return ok;
        }

        /// <summary>
        /// Creates the clone estimate for referral package.
        /// </summary>
        /// <param name="refDoc">The reference document.</param>
        /// <returns></returns>
        private EstData CreateCloneEstimateForReferralPackage(ReferralDoc refDoc)
        {
            // Returns null when cloning fails; CreateReferralPackage treats that as a failed
            // package.
            if (_progress != null)
                _progress.SetAction(RS.CREATING_REFERRAL_PACKAGE(refDoc.Receiver));

            string reason;
            EstData clone;
            if (!_estData.Clone(out clone, out reason))
                return null;

            var refInfoDoc = clone.EstimateDoc.Info;
            // The clone is marked as a Job before its notes are chosen.
            refInfoDoc.Status = ProjectStatus.Job;

            ReferralNoteDoc referralNoteDoc;

            // Notes come from the referral note stored under this referral's ID; without one, the
            // assignment notes are used if IncludeAssnNotes is set, else empty text. The chosen
            // text replaces both CCNotes and Notes, and the loss description and every referral
            // note are cleared on the clone.
            if (refInfoDoc.ReferralNotes.Get(refDoc.ID, out referralNoteDoc))
            {
                refInfoDoc.CCNotes = referralNoteDoc.Note;
            }
            else
            {
                refInfoDoc.CCNotes = refInfoDoc.IncludeAssnNotes ? clone.EstimateDoc.Info.Notes : "";
            }
            refInfoDoc.Notes = refInfoDoc.CCNotes;
            clone.EstimateDoc.ClaimInfo.LossInfo.DescLossInfo = "";
            refInfoDoc.IncludeAssnNotes = false;
            refInfoDoc.ReferralNotes.RemoveAll();
            refInfoDoc.ReturnCompletedReferral = refDoc.Return;
            // Deleting items goes through this price list object over the clone, so only the clone
            // loses items.
            var localPL = new Ixrerio.Busi.EDPL.EDPL(clone, null);

            // get keys select in referral
            var coverageKeys = new KeyList();
            // Empty key lists mean no coverage or category filtering; they are only filled when
            // the referral selects coverages or categories.
            var category = new KeyList();
            if (refDoc.CoverageSelect)
            {
                coverageKeys = refDoc.GetCoveragesSelected();
            }
            if (refDoc.CategorySelect)
            {
                category = refDoc.GetCategoriesSelected();
            }

            // Filter items based on selected coverage from Referrals List
            // Filter items that do not make it through the tag filter in the selected profile
            var tags = clone.EstimateDoc.Setting.PrintFilters.TagFilters;
            // && binds tighter than ||, so this reads: coverage selection, or category selection,
            // or a non-empty tag filter.
            if (refDoc.CoverageSelect || refDoc.CategorySelect || tags != null && tags.Items.Count > 0)
            {
                var recheck = true;
                // Items are collected in one pass and deleted after it, so the item list is never
                // changed while it is being enumerated; passes repeat until one deletes nothing.
                while (recheck)
                {
                    var deletedList = new List<int>();
                    foreach (var sumItem in clone.EstimateDoc.EmbeddedPL.SumItems.Items)
                    {
                        var delete = false;
                        // An item is dropped when its coverage name is not among the selected
                        // coverages or its category is not among the selected categories; only
                        // items that survive this test are checked against the tag filter.
                        if (refDoc.CoverageSelect && !coverageKeys.Contains(clone.GetCovNameFromID(sumItem.CoverageID, false))
                          ||
                          refDoc.CategorySelect && !category.Contains(sumItem.Cat))
                        {
                            delete = true;
                            deletedList.Add(sumItem.ID);
                        }
                        if (!delete && tags != null && tags.Items.Count > 0 && DeleteByTag(sumItem, tags))
                        {
                            deletedList.Add(sumItem.ID);
                        }
                    }
                    for (var i = 0; i < deletedList.Count; i++)
                    {
                        var item = deletedList[i];
                        localPL.SUM_DeleteItem(item, null);
                    }
                    recheck = deletedList.Count > 0;
                }
            }

            clone.SavbrimeRelInfo();
            return clone;
        }

        /// <summary>
        /// Removes the existing referral smart object with same adress.
        /// </summary>
        /// <param name="addr">The address.</param>
        /// <param name="transactionID">The transaction identifier.</param>
        /// <param name="records">The records.</param>
        private void RemoveExistingReferralSmartObjectWithSameAdress(string addr, string transactionID, SmartObjectRecord[] records)
        {
            if (string.IsNullOrEmpty(addr) || string.IsNullOrEmpty(transactionID)) return;

            if (records != null)
            {
                foreach (var rec in records)
                {
                    var so = new SmartObject(rec, _estData.Xm8State.CoreTables, true);
                    // A record matches only if UsersProperty1 is the literal "Referral",
                    // UsersProperty2 equals the estimate's transaction ID, and its first recipient
                    // equals addr trimmed, compared upper-cased; only the first match is deleted.
                    // Example: addr " abc.home " matches recipient "ABC.HOME".
                    if (so.Properties[PropertyID.UsersProperty1] != null && so.Properties[PropertyID.UsersProperty2] != null)
                    {

                        string propID = so.Properties[PropertyID.UsersProperty1].Value;
                        string propXID = so.Properties[PropertyID.UsersProperty2].Value;

                        if (!string.IsNullOrEmpty(propID) && propID == "Referral") // Important! This is not the CC referral ID... it indictes if the SO is a referral.
                            if (!string.IsNullOrEmpty(propXID) && propXID == transactionID)
                                if (so.Recipients[0].ToUpper() == addr.Trim().ToUpper())
                                {
                                    _estData.Xm8State.CoreTables.SmartObject.Delete(rec.Stamp);
                                    return;
                                }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the upload report.
        /// </summary>
        /// <returns>true if did the work.  Sets error message on error up super if errors</returns>
        private bool GetUploadReport()
        {
            // ie: not already set
            if (_rptsDoc == null)
            {
                // The profile settings come from global data; without them, or without an uploads
                // entry, ErrorMsg is set and false returned. The uploads entry is chosen by the
                // upload-queue feature flag, the estimate's profile code and whether the contents
                // module is online.
                ProfileSettingsDoc profileSettingsDoc = new ProfileSettingsDoc();
                {
                    XactDoc xactDoc;
                    if (!_estData.Xm8State.CoreTables.GlobalData.Get(GlobalDataType.XactContentsProfileSettings, out xactDoc) ||
                      xactDoc == null)
                    {
                        ErrorMsg = RS.PROFILE_SETTINGS_NOT_FOUND;
                        return false;
                    }

                    profileSettingsDoc.CloneReferenceFrom(xactDoc);
                }
                _rptsDoc = profileSettingsDoc.UploadsDoc.Get(_estData.Xm8State.IsAvailable(AvailableEnum.UploadUseQueue_EstimateFiles)
                  , _estData.EstimateDoc.Info.ProfileCode
                  , _estData.Xm8State.IsXactContentsOnline);

                if (_rptsDoc == null)
                {
                    ErrorMsg = RS.PROFILE_SETTINGS_NOT_FOUND;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Deletes the by tag.
        /// </summary>
        /// <param name="sumItem">The sum item.</param>
        /// <param name="tags">The tags.</param>
        /// <returns>
        ///   <c>true</c> if [is included in tag filter] [the specified tag filters]; otherwise, <c>false</c>.
        /// </returns>
        private bool DeleteByTag(ISumItemDoc sumItem, TagFilterCollection tags)
        {
            // The transfer item is looked up in this instance's estimate tree by sum item ID, and
            // the item is deleted when that transfer item fails the tag filter.
            var transferItem = GetTransferItem(_estData.EstimateDoc.RootGroup, sumItem.ID);
            return !EstDataBase.IsIncludedInTagFilter(transferItem, tags);
        }

        /// <summary>
        /// Gets the transfer item.
        /// </summary>
        /// <param name="groupingDoc">The grouping document.</param>
        /// <param name="sumItemID">The sum item ID.</param>
        /// <returns></returns>
        private Busi.Transfer.TransferItemDoc GetTransferItem(GroupingDoc groupingDoc, int sumItemID)
        {
            // Collects every item GetAllItems reaches from this group and returns the first whose
            // RefSumItemID matches; if none does, it searches the first leaf group and then the
            // next sibling recursively, returning null when all of them fail.
            var transferItems = new Dictionary<int, Busi.Transfer.TransferItemDoc>();
            _estData.GetAllItems(groupingDoc, ref transferItems);
            foreach (var key in transferItems.Keys)
            {
                if (transferItems[key].RefSumItemID == sumItemID)
                    return transferItems[key];
            }

            GroupingDoc refGroup;
            groupingDoc.GetFirstLeaf(out refGroup);
            if (refGroup != null)
            {
                var item = GetTransferItem(refGroup, sumItemID);
                if (item != null)
                    return item;
            }

            groupingDoc.GetNextSibling(ref refGroup);
            if (refGroup != null)
            {
                var item = GetTransferItem(refGroup, sumItemID);
                if (item != null)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Setups the progress provider.
        /// </summary>
        /// <param name="numSteps">The number steps.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void SetupProgressProvider(int numSteps, out bool enabled)
        {
            // enabled receives what EnableParent(false) returns, and callers call
            // EnableParent(true) later only when it is true. Without a provider it stays false and
            // nothing is shown. Progress runs from 0 up to numSteps with cancel disabled.
            enabled = false;
            if (_progress != null)
            {
                enabled = _progress.EnableParent(false);
                _progress.Show();
                _progress.Initialize("");
                _progress.DisableCancel();
                _progress.SetN(0);
                _progress.SetM(numSteps);
            }
        }


        /// <summary>
        /// Creates the proj ab.
        /// </summary>
        /// <param name="estData">The est data.</param>
        /// <param name="accumVariationAB">if set to <c>true</c> [accum variation ab].</param>
        /// <param name="isContents">if set to <c>true</c> [is contents].</param>
        /// <returns></returns>
        private static ProjAB CreateProjAB(EstDataBase estData, bool accumVariationAB, bool isContents)
        {
            // Builds an AB over the estimate in the current culture; accumVariationAB and
            // isContents are passed as SetUpProjAB's sixth and seventh flags, while the other five
            // flags are true.
            var projAB = new ProjAB(Cultures.CurrentCultureInfo, estData, ProjAmountsIgnore.None, new FormsDataFactory());
            ParseTemplate.SetUpProjAB(ref projAB, true, true, true, true, true, accumVariationAB, isContents);
            return projAB;
        }

        /// <summary>
        /// Contents variant: coverage accumulation is set from the estimate before setup, and
        /// SetUpProjAB gets false for the third flag and for variation accumulation and true for
        /// contents.
        /// </summary>
        private static ProjAB CreateContentsProjAB(EstData estData)
        {
            var projAB = new ProjAB(Cultures.CurrentCultureInfo, estData, ProjAmountsIgnore.None, new FormsDataFactory());
            projAB.SetCoverageAccumSettingsBasedOnEstimate(true);
            ParseTemplate.SetUpProjAB(ref projAB, true, true, false, true, true, false, true);
            return projAB;
        }

        /// <summary>
        /// Gets the report languages.
        /// </summary>
        /// <returns></returns>
        private List<string> GetReportLanguages()
        {
            // Upload languages come from the system setting: "all", in any case, takes every
            // report language code; otherwise the comma-separated list is split as written. An
            // empty result falls back to the primary culture when set and available, else the
            // default English code. Example: "en-US,fr-CA" gives two entries; an empty setting
            // with an unavailable primary culture gives only the default English code.
            var tables = _estData.Xm8State;
            var langs = new List<string>();
            var settings = tables.SystemSettings;

            var bAll = string.Compare(settings.UploadReportLanguages, "all", StringComparison.InvariantCultureIgnoreCase) == 0;

            if (bAll)
            {
                langs.AddRange(tables.LanguageMethods.GetReportLanguages().Select(lang => lang.Code).ToArray());
            }
            else if (settings.UploadReportLanguages.Length > 0)
            {
                langs = settings.UploadReportLanguages.Split(',').ToList();
            }
            if (langs.Count == 0)
            {
                var dft = tables.LanguageMethods.DefaultEnglishRec.Code;

                if (string.IsNullOrEmpty(settings.PrimaryCulture) || !tables.IsLanguageAvailable(settings.PrimaryCulture, false))
                {
                    langs.Add(dft);
                }
                else
                {
                    langs.Add(settings.PrimaryCulture);
                }
            }

            return langs;
        }

        /// <summary>
        /// Creates the est upload reports.
        /// </summary>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="reportFiles">The report files.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="inProgressUpload">if set to <c>true</c> [in progress upload].</param>
        /// <param name="initiatedFromPaymentTracker">if set to <c>true</c> [initiated from payment tracker].</param>
        /// <returns>true if did the work.  Sets error message on error up super if errors.</returns>
        private bool CreateEstUploadReports(string profilePath, string tmpFile, StringCollection reportFiles, ProjAB projAB, bool inProgressUpload, bool initiatedFromPaymentTracker = false)
        {
            // Job status marks an auto-correction upload, in which only the estimate data report
            // is produced; audit, XML and PDF sets are all skipped.
            var progressEnabled = true;
            var isAutoCorrection = _estData.EstimateDoc.Info.Status == ProjectStatus.Job;

            // Each flag comes from the profile's uploads settings, and the progress step count
            // covers every enabled flag.
            var doEstimateDataReport = _rptsDoc.RunDataXML(UploadEstType.EST);
            var doAuditReport = _rptsDoc.RunEstAudit;
            var doXMLReport = _rptsDoc.RunEstXML;
            var doPdfReport = _rptsDoc.RunPDF(UploadEstType.EST);

            var numSteps = 0;
            var step = 0;
            numSteps += doEstimateDataReport ? 1 : 0;
            numSteps += doAuditReport ? 1 : 0;
            numSteps += doXMLReport ? 1 : 0;
            numSteps += doPdfReport ? 1 : 0;
            if (numSteps > 0)
            {
                SetupProgressProvider(numSteps, out progressEnabled);
            }

            var result = true;

            if (doEstimateDataReport)
            {
                if (_progress != null)
                {
                    _progress.SetN(++step);
                    _progress.SetAction(RS.CREATING_ESTIMATE_DATA_REPORT);
                }
                result = CreateEstimateDataReportXml(tmpFile, profilePath);
            }

            if (result && doAuditReport && !isAutoCorrection)
            {
                if (_progress != null)
                {
                    _progress.SetN(++step); _progress.SetAction(RS.CREATING_AUDIT_REPORT);
                }
                // Each report set gets its own zip doc named by its three-digit code. AddExtToZip
                // fills it while the set's files are written, and it is added to the package when
                // the set finishes, even if the set failed.
                _currentZipDoc = new XnPackageZipDoc { Name = ZEROZEROTHREE_CONST };
                result = CreateEstAuditReport(tmpFile, profilePath);
                _xnPackage.PackageZips.Items.Add(_currentZipDoc);
            }

            if (result && doXMLReport && !isAutoCorrection)
            {
                if (_progress != null)
                {
                    _progress.SetN(++step); _progress.SetAction(RS.CREATING_XML_REPORTS);
                }
                _currentZipDoc = new XnPackageZipDoc { Name = ZEROZEROFOUR_CONST };
                // reportFiles is indexed by position: [2] is the XML set's target zip and [3] the
                // PDF set's, so the caller must supply at least four entries.
                result = CreateEstXMLReports(tmpFile, profilePath, new XwFilename(reportFiles[2]), projAB, inProgressUpload);
                _xnPackage.PackageZips.Items.Add(_currentZipDoc);
            }

            if (result && doPdfReport && !isAutoCorrection)
            {
                if (_progress != null)
                {
                    _progress.SetN(++step); _progress.SetAction(RS.CREATING_PDF_REPORTS);
                }
                _currentZipDoc = new XnPackageZipDoc { Name = ZEROZEROSIX_CONST };
                result = CreateEstPDFReports(tmpFile, profilePath, new XwFilename(reportFiles[3]), projAB, inProgressUpload, initiatedFromPaymentTracker);
                _xnPackage.PackageZips.Items.Add(_currentZipDoc);
            }

            if (progressEnabled)
                if (_progress != null) _progress.EnableParent(true);

            return result;
        }

        /// <summary>
        /// Sends the estimate to xactnet.
        /// </summary>
        /// <param name="estData">The est data.</param>
        /// <param name="baseUrl">The base URL.</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors
        /// </returns>
        private bool SendEstimateToXactnet(EstData estData, string baseUrl)
        {
            // Posts the estimate XML, as base64 of its UTF-8 bytes inside a JSON request, to the
            // claims completion path under baseUrl, and reports success when the response body is
            // non-empty. A WebException puts its message into ErrorMsg and returns false. As a
            // side effect it refreshes _isFieldEstimate.
            var estimateDoc = estData.EstimateDoc;
            var info = estimateDoc.Info;
            _isFieldEstimate = info.IsFieldAsgn();
            var asgnCode = info.AsgnCode;
            var xactnetAsgn = info.IsAsgn();
            // Non-assignment estimates use the current tick count as claim number, so each send
            // carries a distinct value.
            var claim = xactnetAsgn
              ? estimateDoc.Adm.CoverageLossInfo.GetClaimUnformatted(estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber_CAP_XX_1000))
              : DateTime.Now.Ticks.ToString();

            var xEstimateRaw = (estimateDoc.GetDOMAndExtFiles().ToString());
            var xEstimateBytes = Encoding.UTF8.GetBytes(xEstimateRaw);

            var xEstimate = Convert.ToBase64String(xEstimateBytes, 0, xEstimateBytes.Length);
            // RecipientChange holds only for CompanyTypeEnum.Galtavex on an assignment with a
            // system ID that is not a field assignment and whose code is not XCORESTX;
            // CreateSmartObject and CreateValuationSmartObject apply the same test.
            var recipientChange = estData.Xm8State.CompanyType == CompanyTypeEnum.Galtavex
              && xactnetAsgn
              && info.SystemID.Length > 0
              && !_isFieldEstimate
              && asgnCode.CompareTo("XCORESTX") != 0;

            using (var client = new WebClient())
            {
                var completeRequest = new CompleteEstimateRequest
                {
                    EstimateXml = xEstimate,
                    FromXnAddress = SmartObject.GetCurrentUsersAddress(estData.Xm8State, true),
                    Profile = info.ProfileCode,
                    ClaimNumber = claim,
                    RecipientChange = recipientChange,
                    FromXidNumber = estData.Xm8State.UserRecord.Xid,
                    FromUser = estData.Xm8State.UserRecord.Code
                };

                var jsonObject = JsonConvert.SerializeObject(completeRequest);
                client.Headers.Add(HttpRequestHeader.ContentType, "application/json");

                // The transaction ID in the path is TransactionID, or TransactionID2 when the
                // first is empty.
                var reqUrl = $"{baseUrl}/ixrerio/claims/{(!string.IsNullOrEmpty(estimateDoc.XNetInfo.TransactionID) ? estimateDoc.XNetInfo.TransactionID : estimateDoc.XNetInfo.TransactionID2)}/complete";

                try
                {
                    var result = client.UploadString(new Uri(reqUrl), "POST", jsonObject);
                    var strResult = result.ToString();
                    return !string.IsNullOrEmpty(strResult);
                }
                catch (WebException exp)
                {
                    if (!string.IsNullOrEmpty(exp.Message))
                        this.ErrorMsg = exp.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates the smart object.
        /// </summary>
        /// <param name="reportFiles">The report files.</param>
        /// <param name="uploadUpdate">if set to <c>true</c> [upload update].</param>
        /// <returns>true if did the work.  Sets error message on error up super if errors.</returns>
        private bool CreateSmartObject(StringCollection reportFiles, bool uploadUpdate)
        {
            // Creates the outgoing estimate smart object: type, recipient, attachments and
            // properties come from the estimate info, and on success older smart objects are
            // removed and the new stamp is stored on the info. The trimmed address is written back
            // to info.XactnetAddr.
            var info = _estData.EstimateDoc.Info;
            var addr = info.XactnetAddr = info.XactnetAddr.Trim();
            addr = addr.Trim();
            var asgnCode = info.AsgnCode;
            var xactnetAsgn = info.IsAsgn();
            _isFieldEstimate = info.IsFieldAsgn();

            SmartObjectTypeEnum soType;
            // Examples: an upload update of a Job gives the first-estimate Corcon type; otherwise
            // CorrectedCnt 0 gives OutgoingEstimate and CorrectedCnt 2 gives
            // OutgoingCorrectedEstimate.
            if (uploadUpdate && info.Status == ProjectStatus.Job)
                soType = SmartObjectTypeEnum.OutgoingFirstEstimateCorcon;
            else
                soType = info.CorrectedCnt > 0 ? SmartObjectTypeEnum.OutgoingCorrectedEstimate : SmartObjectTypeEnum.OutgoingEstimate;

            var so = new SmartObject(soType, _estData.Xm8State);

            // Field estimates always go to the fixed HOME recipient; the address then still
            // decides Source, since addr is not cleared on this path.
            if (_isFieldEstimate)
            {
                so.Recipients.Add("XACTNET.HOME");
            }
            else
            {
                // An address containing a space is sent to its first word, for example "ABC DEF"
                // goes to "ABC". In that case addr is kept, so Source becomes "Jalterel".
                if (addr.IndexOf(' ') != -1)
                {
                    var add = addr.Split(' ')[0];
                    so.Recipients.Add(add);
                }
                else
                {
                    if (addr.Length > 0)
                        so.Recipients.Add(addr);
                    else
                        so.Recipients.Add("XACTNET.HOME");
                    addr = "";
                }
            }

            var attaches = so.Files;
            // The archive is always attached. Audit, XML and PDF sets from reportFiles[1], [2] and
            // [3] are attached only for assignments that are neither roof vendor nor Job, each
            // when the profile enables it.
            attaches.Add(new AttachedFile(reportFiles[0], ZIP_CONST, ZEROZEROONE_CONST, true, false));
            if (xactnetAsgn && !info.RoofVendor && info.Status != ProjectStatus.Job)
            {
                if (_rptsDoc.RunAudit(UploadEstType.EST))
                    attaches.Add(new AttachedFile(reportFiles[1], AUD_CONST, ZEROZEROTHREE_CONST, true, false));
                if (_rptsDoc.RunXML(UploadEstType.EST))
                    attaches.Add(new AttachedFile(reportFiles[2], XML_CONST, ZEROZEROFOUR_CONST, true, false));
                if (_rptsDoc.RunPDF(UploadEstType.EST))
                    attaches.Add(new AttachedFile(reportFiles[3], PDF_CONST, ZEROZEROSIX_CONST, true, false));
            }

            var claim = _estData.EstimateDoc.Adm.CoverageLossInfo.GetClaimUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber_CAP_XX_1000));
            var xnetInfo = _estData.EstimateDoc.XNetInfo;
            // As in SendEstimateToXactnet, a non-assignment uses the current tick count as claim
            // contract ID.
            if (!xactnetAsgn)
                claim = DateTime.Now.Ticks.ToString();

            var props = so.Properties;
            props.SetValue(PropertyID.ClaimNumber, info.ProjCode);
            props.SetValue(PropertyID.Application, "Jalterel");
            props.SetValue(PropertyID.Source, (addr.Length == 0) ? "XactCentral" : "Jalterel");
            props.Profile = info.ProfileCode;
            props.SetValue(PropertyID.InsuredClaimantLast, _estData.EstimateDoc.Contacts.Client.Name, false);
            props.SetValue(PropertyID.TransactionID, xnetInfo.TransactionID, false);
            props.SetValue(PropertyID.PrivateUsersProperty4, xnetInfo.TransactionID2, false);
            props.SetValue(PropertyID.ClaimContractID, claim, false);
            props.SetValue(PropertyID.CorrectedCnt, info.CorrectedCnt.ToString());
            props.SetValue(PropertyID.PropertyRefID, info.ProjCode);
            if (_estData.Xm8State.IsAvailable(AvailableEnum.CLIENT_UNIQUE_ADMIN_ID))
            {
                props.SetValue(PropertyID.RIBranch, _estData.EstimateDoc.Adm.BranchNumber);
                props.SetValue(PropertyID.RIFileNumber, _estData.EstimateDoc.Adm.FileNumber);
            }
            if (_isFieldEstimate)
                props.SetValue(PropertyID.Error_Group, "FLD");
            // OutgoingStatus is added, not set, for collaborate, QR and recipient change in turn.
            if (xactnetAsgn && info.Collaborate)
                props.Add(new Property(PropertyID.OutgoingStatus, "COLLABORATE"));
            if (info.IsQRAsgn())
                props.Add(new Property(PropertyID.OutgoingStatus, "QR"));
            props.SetValue(PropertyID.OrderOnlineURL, _estData.EstimateDoc.Prm.OrderOnlineURL, false);

            if (_estData.Xm8State.CompanyType == CompanyTypeEnum.Galtavex && xactnetAsgn &&
              info.SystemID.Length > 0 && !_isFieldEstimate && asgnCode.CompareTo("XCORESTX") != 0)
            {
                props.Add(new Property(PropertyID.OutgoingStatus, "Recipient Change"));
            }

            if (so.Create(DirectoryType.Outbox, _estData.Xm8Tables.Core))
            {
                // Old smart objects are removed before the new stamp is stored, so the new object
                // is not among those deleted: a full upload removes main, update and mini objects,
                // while an upload update keeps the main one.
                RemoveSmartObjects(!uploadUpdate, true, true);

                if (uploadUpdate)
                    info.SmartObjFilenameUpdate = so.Record.Stamp;
                else
                    info.SmartObjFilename = so.Record.Stamp;

                _estData.EstimateDoc.XMLChanged = true;//Set the XMLChanged Flag so changes to info record are saved.

                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the referral smart object.
        /// </summary>
        /// <param name="estData">The est data.</param>
        /// <param name="reportFiles">The report files.</param>
        /// <param name="refDoc">The reference document.</param>
        /// <param name="referralDirect">if set to <c>true</c> [referral direct].</param>
        /// <returns></returns>
        public bool CreateReferralSmartObject(EstData estData, StringCollection reportFiles, ReferralDoc refDoc, bool referralDirect)
        {
            // estData is the referral clone while _estData is this instance's estimate: the
            // clone's address is overwritten with the instance's trimmed address, and feature
            // checks read the instance's state.
            var info = estData.EstimateDoc.Info;
            var addr = info.XactnetAddr = _estData.EstimateDoc.Info.XactnetAddr.Trim();
            addr = addr.Trim();
            var xactnetAsgn = info.IsAsgn();

            // The type stays Unknown except for a referral to an external address with ReferralID
            // 0, which gets OutgoingReferralToCCExternal.
            SmartObjectTypeEnum soType = SmartObjectTypeEnum.Unknown;
            var toXnAddress = refDoc.ToXNetAddress;
            if (toXnAddress)
            {
                if (refDoc.ReferralID == 0)
                    soType = SmartObjectTypeEnum.OutgoingReferralToCCExternal;
            }

            var so = new SmartObject(soType, estData.Xm8State);
            // The referral's own address is used when sending to an external address or when not
            // direct; a direct referral to neither goes to the fixed FENDANEX_ADDR.
            if (toXnAddress || referralDirect == false)
            {
                so.Recipients.Add(refDoc.XnetAddress);
            }
            else
            {
                so.Recipients.Add(Core.Data.Res.RS.FENDANEX_ADDR);//Referral Direct to Carrier
            }

            if (reportFiles != null)
            {
                so.Files.Add(new AttachedFile(reportFiles[0], ZIP_CONST, ZEROZEROONE_CONST, true, false));
            }

            var claim = estData.EstimateDoc.Adm.CoverageLossInfo.GetClaimUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber_CAP_XX_1000));
            var xnetInfo = estData.EstimateDoc.XNetInfo;
            var trid1 = xnetInfo.TransactionID;
            if (!xactnetAsgn)
                claim = DateTime.Now.Ticks.ToString();

            var props = so.Properties;
            props.SetValue(PropertyID.ClaimNumber, info.ProjCode);
            // Application and Source are only set when not sending to an external address.
            if (!toXnAddress)
            {
                props.SetValue(PropertyID.Application, "Jalterel");
                props.SetValue(PropertyID.Source, (addr.Length == 0) ? "XactCentral" : "Jalterel");
            }

            props.Profile = info.ProfileCode;
            // A nonzero ReferralID adds a CARRIER status followed by two spaces and the receiver
            // ID, and stores the ID as file indicator. Example: receiver ID 12 gives "CARRIER
            // 12".
            if (refDoc.ReferralID != 0)
            {
                props.Add(new Property(PropertyID.OutgoingStatus, $"CARRIER  {refDoc.ReceiverID}"));
                props.SetValue(PropertyID.ORFileIndicator, refDoc.ReferralID.ToString());
            }
            props.SetValue(PropertyID.UsersProperty2, trid1, false);
            props.SetValue(PropertyID.ClaimContractID, claim, false);
            props.SetValue(PropertyID.PropertyRefID, info.ProjCode);
            if (_estData.Xm8State.IsAvailable(AvailableEnum.CLIENT_UNIQUE_ADMIN_ID))
            {
                props.SetValue(PropertyID.RIBranch, estData.EstimateDoc.Adm.BranchNumber);
                props.SetValue(PropertyID.RIFileNumber, estData.EstimateDoc.Adm.FileNumber);
            }
            // Error_Group is REFERRAL_DIRECT for a direct referral with an ID, left unset for a
            // direct one without an ID, and "Referral" otherwise.
            if (referralDirect)
            {
                if (refDoc.ReferralID != 0)
                {
                    props.SetValue(PropertyID.Error_Group, Core.Data.Res.RS.REFERRAL_DIRECT);//Referral Direct to Adjuster
                }
            }
            else
            {
                props.SetValue(PropertyID.Error_Group, "Referral");  //Referral to Adjuster
            }
            if (info.ReturnCompletedReferral)
                props.Add(new Property(PropertyID.OutgoingStatus, "Return To Sender"));//Return Completed Referral to Sender
            props.SetValue(PropertyID.OrderOnlineURL, estData.EstimateDoc.Prm.OrderOnlineURL, false);

            // The stamp is stored on the clone's info whether or not Create succeeded; the return
            // value carries the outcome.
            var createOk = so.Create(DirectoryType.Outbox, estData.Xm8Tables.Core);
            info.SmartObjFilename = so.Record.Stamp;
            return createOk;
        }

        /// <summary>
        /// Create smart object for collaboration.
        /// </summary>
        /// <param name="reportFiles"></param>
        /// <returns></returns>
        private bool DCOLCreateSmartObject(StringCollection reportFiles)
        {
            // Creates the collaboration smart object in the Sentbox, addressed to the fixed
            // collaboration recipient from DataColAddress with profile 2T, carrying the archive
            // and the three report sets from reportFiles[0] to [3]; SmartObjName receives its
            // stamp.
            var claim = _estData.EstimateDoc.Adm.CoverageLossInfo.GetClaimUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber_CAP_XX_1000));
            var so = new SmartObject(SmartObjectTypeEnum.From_Busn, _estData.Xm8State)
            {
                DestinationApplication = "Jalterel"
            };
            var attaches = so.Files;
            attaches.Add(new AttachedFile(reportFiles[0], ZIP_CONST, ZEROZEROONE_CONST, true, false));
            attaches.Add(new AttachedFile(reportFiles[1], AUD_CONST, ZEROZEROTHREE_CONST, true, false));
            attaches.Add(new AttachedFile(reportFiles[2], XML_CONST, ZEROZEROFOUR_CONST, true, false));
            attaches.Add(new AttachedFile(reportFiles[3], PDF_CONST, ZEROZEROSIX_CONST, true, false));

            var props = so.Properties;
            props.Profile = "2T";
            props.SetValue(PropertyID.ClaimContractID, claim);
            props.SetValue(PropertyID.CorrectedCnt, _estData.EstimateDoc.Info.CorrectedCnt.ToString());
            props.SetValue(PropertyID.PropertyRefID, _estData.EstimateDoc.Info.ProjCode);
            props.SetValue(PropertyID.ClaimNumber, _estData.EstimateDoc.Info.ProjCode);

            so.Recipients.Add("FENDANEX.HOME");
            so.Sender = _dataColAddress;
            so.SourceApplication = "Jalterel";

            so.Create(DirectoryType.Sentbox, _estData.Xm8Tables.Core);
            SmartObjName = so.Record.Stamp;
            // we do not need these because we put them in a smart object
            File.Delete(reportFiles[0]);
            File.Delete(reportFiles[1]);
            File.Delete(reportFiles[2]);
            File.Delete(reportFiles[3]);
            return true;
        }

        /// <summary>
        /// Creates the est audit report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <returns>true if did the work.  Sets error message on error up super if errors.</returns>
        private bool CreateEstAuditReport(string tmpFile, string profilePath)
        {
            // Writes the inspection audit data to tmpFile.AUD in profilePath and, while a package
            // zip doc is active, stores it as an estimate attachment as well.
            XwFilename auditFilename;
            if (!GetReportFileName(tmpFile, AUD_CONST, profilePath, out auditFilename))
            {
                return false;
            }

            using (new WaitIndicator())
            {
                var inspectionDoc = new InspectAuditDoc(_estData.EstimateDoc.InspectionAudit);
                inspectionDoc.Save(auditFilename.ToString(), false);
                if (_currentZipDoc != null)
                    AddExtToZip(auditFilename.ToString());
            }

            return true;
        }

        /// <summary>
        /// Creates the est XML reports.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="xmlReportFile">The XML report file.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="inProgressUpload">if set to <c>true</c> [in progress upload].</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateEstXMLReports(string tmpFile, string profilePath, XwFilename xmlReportFile, ProjAB projAB, bool inProgressUpload)
        {
            // Fixed order: ED2 data file when enabled, variation, rough draft, labor and material,
            // RCAT, customer export, custom forms, sketch files; then all are zipped into
            // xmlReportFile. The first failure skips the rest, including the zip.
            var filenames = new Queue<string>();
            if (_rptsDoc.RunDataXML(UploadEstType.EST))
            {
                // The data file is expected at xmlReportFile's path with an ED2 extension. The
                // names queue built below is not passed on: CombineReportFilesXML derives every
                // entry name itself.
                var xFn = new XwFilename(xmlReportFile);
                xFn.SetExtension("ED2");
                filenames.Enqueue(xFn.ToString());
            }
            var names = new Queue<string>();
            //Don't flag the Variation report to use the XML estimate data parser that it
            //is running and don't add the XML tags to the variation report.
            var result = CreateEstVariationReport(tmpFile, profilePath, filenames, names, UploadReportFormat.XML, projAB, false);

            if (result)
                result = CreateEstRoughDraftReport(tmpFile, profilePath, filenames, names, UploadReportFormat.XML, projAB, false);

            if (result)
                result = CreateEstLaborMaterialReport(tmpFile, profilePath, filenames, names, UploadReportFormat.XML, projAB, false);

            if (result)
                result = CreateUploadRCATXML(tmpFile, profilePath, filenames, names);

            if (result)
                result = CreateCustomerExportXML(tmpFile, profilePath, filenames, names);

            if (result)
                result = CreateCustomForms(tmpFile, profilePath, filenames, names, UploadReportFormat.XML, projAB, false);

            // Sketch files are skipped for in-progress uploads. They come after the ED2 file
            // exists and before the combine step because CreatbrimeRelFiles edits that file.
            if (result && !inProgressUpload)
                result = CreatbrimeRelFiles(tmpFile, profilePath, filenames);

            if (result)
                result = CombineReportFilesXML(filenames, xmlReportFile);

            return result;
        }

        /// <summary>
        /// Creates the est PDF reports.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="pdfReportFile">The PDF report file.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="inProgressUpload">if set to <c>true</c> [in progress upload].</param>
        /// <param name="initiatedFromPaymentTracker">if set to <c>true</c> [initiated from PT].</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateEstPDFReports(string tmpFile, string profilePath, XwFilename pdfReportFile, ProjAB projAB, bool inProgressUpload, bool initiatedFromPaymentTracker = false)
        {
            // Builds each configured PDF report in a fixed order into shared queues of files and
            // display names, stopping at the first failure, then zips them into pdfReportFile.
            // Reports built on payment tracker data use ptProjAB, created on first need by
            // GetInfoForEstimatePTReport.
            var filenames = new Queue<string>();
            var names = new Queue<string>();
            var result = true;
            if (_rptsDoc.RunEstVariation(UploadReportFormat.PDF))
                result = CreateEstVariationReport(tmpFile, profilePath, filenames, names, UploadReportFormat.PDF, projAB, true);

            if (result && _rptsDoc.RunEstRoughDraft(UploadReportFormat.PDF))
                result = CreateEstRoughDraftReport(tmpFile, profilePath, filenames, names, UploadReportFormat.PDF, projAB, true);

            if (result && _rptsDoc.RunEstLaborMaterial(UploadReportFormat.PDF))
                result = CreateEstLaborMaterialReport(tmpFile, profilePath, filenames, names, UploadReportFormat.PDF, projAB, true);

            if (result && _rptsDoc.RunEstFinalDraft(UploadReportFormat.PDF))
                result = CreateFinalDraftPDF(tmpFile, profilePath, filenames, names, projAB, true, inProgressUpload);

            string tempR, descR;
            if (result && _rptsDoc.RunEstReport("SCP", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "SCP", descR);

            if (result && _rptsDoc.RunEstReport("NOT", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "NOT", descR);

            if (result && _rptsDoc.RunEstReport("STL", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "STL", descR);

            if (result && _rptsDoc.RunEstReport("GLS", UploadReportFormat.PDF, out tempR, out descR))
            {
                // If the general loss report has not run yet, the loss recap, statement of loss
                // and general loss defaults are computed first so the report has data to show.
                if (!_estData.EstimateDoc.ClaimInfo.HasGeneralLossRptRun())
                {
                    StatementOfLossCalc.UpdateLossRecapAndSOL(_estData, projAB.ProjAmounts);
                    var glDefaults = new GeneralLossDefaultValues(_estData);
                    glDefaults.SetDefaults();
                }

                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "GLS", descR);
            }

            if (result && _rptsDoc.RunEstReport("LOS", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "LOS", descR);

            if (result && _rptsDoc.RunEstReport("SER", UploadReportFormat.PDF, out tempR, out descR))
            {
                // The sample estimate report is a stored attachment copied as is, only when the
                // group test passes, the upload is not in progress and CorrectedCnt is 0; this
                // block never changes result.
                if (_estData.EstimateDoc.XNetInfo.GetIsBraveBexCATGroup())
                {
                    if (inProgressUpload == false)
                    {
                        if (_estData.EstimateDoc.Info.CorrectedCnt == 0)//Only add on estimate, not supplemenent
                        {
                            string fullTempFile;
                            XactDoc XFileRec;
                            if (_estData.Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.AttachedDocument, tempR,
                                out fullTempFile, out XFileRec))
                            {
                                if (System.IO.File.Exists(fullTempFile))
                                {
                                    var serFile = new XwFilename(tmpFile, "SER", profilePath);
                                    System.IO.File.Copy(fullTempFile, serFile.ToString(), true);
                                    names.Enqueue(RS.SAMPLE_ESTIMATE_REPORT);
                                    filenames.Enqueue(serFile.ToString());
                                }
                            }
                        }
                    }
                }
            }

            ProjAB ptProjAB = null;
            if (result && _rptsDoc.RunEstReport("INS", UploadReportFormat.PDF, out tempR, out descR))
            {
                // INS uses the payment tracker AB, which for an in-progress upload may be built
                // over a temporary estimate with updated payment data.
                GetInfoForEstimatePTReport(inProgressUpload, projAB, out ptProjAB);
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, ptProjAB, true, tempR, "INS", descR);
            }

            if (result && _rptsDoc.RunEstReport("SUP", UploadReportFormat.PDF, out tempR, out descR))
            {
                if (ptProjAB == null)
                    GetInfoForEstimatePTReport(inProgressUpload, projAB, out ptProjAB);

                // SUP is only produced once the payment tracker has a supplement number above
                // zero.
                if (ptProjAB.EstData.Estimate.PaymentTracker.SupplementNum > 0)
                    result = CreatePdfReport(tmpFile, profilePath, filenames, names, ptProjAB, true, tempR, "SUP", descR);

            }
            if (result && _rptsDoc.RunEstReport("TAM", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "TAM", descR);

            if (result && _rptsDoc.RunEstReport("CCR", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "CCR", descR);

            if (result && _rptsDoc.RunEstReport("PHO", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "PHO", descR);

            if (result && _rptsDoc.RunEstReport("UWC", UploadReportFormat.PDF, out tempR, out descR))
            {
                var ucClDoc = _estData.GetGeneralDataProvider().GetUnderwritingChecklistDoc(_estData.EstimateDoc.Info.ProjType);
                if (ucClDoc != null)
                {
                    if (_estData.EstimateDoc.Checklist.AnyQuestionsAnswered(ucClDoc))
                        result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "UWC", descR);
                }
            }

            if (result && _rptsDoc.RunCustomForms(UploadReportFormat.PDF) &&
              !String.IsNullOrEmpty(_estData.EstimateDoc.CustomFormsInfo.XmlText))
            {
                result = CreateCustomForms(tmpFile, profilePath, filenames, names, UploadReportFormat.PDF, projAB, true);
            }

            // Same filter swap as CreateCollabContentsPdfReport: CTA, CTD and CTS render with
            // contents-only coverage filters, then the saved selection flag and filters are
            // assigned back.
            if (result && _estData.CoverageTypeInUseByItems(CovBaseType.Contents, true, true, true, true))
            {
                var coverageSetting = _estData.EstimateDoc.Setting.CoverageTypes;
                bool oldcoverageSelect = coverageSetting.CoverageSelect;
                CoveragePrintFilters oldFilters = new CoveragePrintFilters(coverageSetting.CoveragePrintFilters);

                coverageSetting.CoveragePrintFilters.RemoveAll();
                foreach (ICoverageDoc cov in _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList(true))
                {
                    if (cov.Type == CovBaseType.Contents)
                    {
                        coverageSetting.CoveragePrintFilters.Add(cov.Name, cov.Type, cov.IsAdditionalCoverage() ? cov.AdditionalCoverageType : AdditionalCovType.OriginalCov);
                    }
                }
                coverageSetting.CoverageSelect = true;

                var contentstProjAB = CreateContentsProjAB(_estData);
                result = CreateContentsReportPDF("CTA", tmpFile, profilePath, filenames, names, contentstProjAB);
                if (result)
                    result = CreateContentsReportPDF("CTD", tmpFile, profilePath, filenames, names, contentstProjAB);
                if (result)
                    result = CreateContentsReportPDF("CTS", tmpFile, profilePath, filenames, names, contentstProjAB);

                coverageSetting.CoverageSelect = oldcoverageSelect;
                coverageSetting.CoveragePrintFilters = oldFilters;
            }

            if (_estData.Xm8State.IsAvailable(AvailableEnum.CPASS_PAYMENT_TRACKER) && _estData.EstimateDoc.PaymentTracker.PaymentMade)
            {
                var isGaltavex = _estData.Xm8State.CompanyType == CompanyTypeEnum.Galtavex;

                // For CompanyTypeEnum.Galtavex, PTW only runs when the upload starts from the
                // payment tracker; EAR also needs a coverage passing AnyCovHasRCBEstRem, and PAO
                // an item with an approved override. Other company types run each configured
                // report.
                if (result && _rptsDoc.RunEstReport("PTW", UploadReportFormat.PDF, out tempR, out descR) && (!isGaltavex || initiatedFromPaymentTracker == true))
                    result = CreatePaymentTrackerWSPDFReport(tmpFile, profilePath, filenames, names, projAB, tempR, descR);

                if (result && _rptsDoc.RunEstReport("PTP", UploadReportFormat.PDF, out tempR, out descR))
                    result = CreatePaymentTrackerPayPDFReport(tmpFile, profilePath, filenames, names, projAB, tempR, descR);

                if (result && _rptsDoc.RunEstReport("PTD", UploadReportFormat.PDF, out tempR, out descR))
                    result = CreatePaymentTrackerDetailPDFReport(tmpFile, profilePath, filenames, names, projAB, descR);

                if (result && _rptsDoc.RunEstReport("HDP", UploadReportFormat.PDF, out tempR, out descR))
                    result = CreatePaymentTrackerHDPPDFReport(tmpFile, profilePath, filenames, names, projAB, tempR, descR);

                if (result && _rptsDoc.RunEstReport("EAR", UploadReportFormat.PDF, out tempR, out descR))
                {
                    if (!isGaltavex || (initiatedFromPaymentTracker == true && projAB.PayTrackInfo.AnyCovHasRCBEstRem()))
                    {
                        result = CreatePaymentTrackerEARPDFReport(tmpFile, profilePath, filenames, names, projAB, tempR, descR);
                    }
                }

                if (result && _rptsDoc.RunEstReport("PAO", UploadReportFormat.PDF, out tempR, out descR))
                {
                    if (!isGaltavex || projAB.PayTrackInfo.AnyItemHasApprovedOverride())
                    {
                        result = CreatePaymentTrackerAOPDFReport(tmpFile, profilePath, filenames, names, projAB, tempR, descR);
                    }
                }
            }

            if (result && _rptsDoc.RunEstReport("XAD", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "XAD", descR);

            if (result && _estData.Xm8State.IsAvailable(AvailableEnum.VENDOR_INVOICE)
              && _estData.EstimateDoc.VendorInvoices.DocsHaveChanged)
            {
                // The changed flag is cleared before the reports are built, so invoices are only
                // repackaged after they change again.
                _estData.EstimateDoc.VendorInvoices.DocsHaveChanged = false;
                result = CreateVendorInvoiceReports(profilePath, tmpFile, filenames, names);
            }

            if (result && _estData.Xm8State.IsAvailable(AvailableEnum.VENDOR_INVOICE)
              && _estData.EstimateDoc.RoofsDoc.Items.Count > 0
              && _rptsDoc.RunEstReport("VIE", UploadReportFormat.PDF, out tempR, out descR))
            {
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "VIE", descR);
            }

            if (result && _rptsDoc.RunEstReport("MDI", UploadReportFormat.PDF, out tempR, out descR))
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, tempR, "MDI", descR);

            if (result && _rptsDoc.RunEstReport("CHG", UploadReportFormat.PDF, out tempR, out descR))
            {
                IProjectSnapshotDoc doc1 = null, doc2 = null;
                EstData doc1est = null, doc2est = null;

                // The change report compares the two snapshots chosen for upload through a
                // comparison AB; without two usable snapshots it is skipped with result unchanged.
                if (_estData.EstimateDoc.ProjectSnapshots.GetSnapShotsForUploadingChangeReport(ref doc1, ref doc2))
                {
                    if (_estData.GetSnapshotEstData(doc1, ref doc1est) && _estData.GetSnapshotEstData(doc2, ref doc2est))
                    {
                        var comparisonAB = new ProjComparisonAB(Cultures.CurrentCultureInfo, doc1est, doc2est, new FormsDataFactory(), null);
                        comparisonAB.Accumulate();
                        result = CreatePdfReport(tmpFile, profilePath, filenames, names,
                          comparisonAB,
                          true, tempR, "CHG", descR);
                    }
                }
            }

            // Quality review uses the fixed template and description constants, in one language
            // and with no payment tracker AB.
            if (result && _estData.EstimateDoc.Info.IsQRAsgn())
                result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB, true, RPT_QUALITY_REVIEW_NAME, "QRT", RPT_QUALITY_REVIEW_DESC, false);

            if (result)
            {
                var otherPdfReports = _rptsDoc.GetOtherPdfReports();
                if (otherPdfReports != null && otherPdfReports.Count > 0)
                {
                    // When not in progress and the payment tracker has not been generated, a
                    // ptProjAB built earlier is dropped, so one for these reports is rebuilt
                    // through the updated-data path.
                    if (!inProgressUpload && ptProjAB != null && _estData.EstimateDoc.PaymentTracker.Generated == false)
                        ptProjAB = null;

                    foreach (var urpt in otherPdfReports)
                    {
                        ProjAB projAB2;
                        if (IsPaymentTrackerEstReport(urpt.Name))
                        {
                            if (ptProjAB == null)
                                this.GetInfoForEstimatePTReport(inProgressUpload || (_estData.EstimateDoc.PaymentTracker.Generated == false), projAB, out ptProjAB);

                            projAB2 = ptProjAB;
                        }
                        else
                        {
                            projAB2 = projAB;
                        }
                        // Each extra report uses its configured name, type and description; the
                        // first failure stops the loop.
                        result = CreatePdfReport(tmpFile, profilePath, filenames, names, projAB2, true, urpt.Name, urpt.ReportType, urpt.Desc);
                        if (result == false)
                            break;
                    }
                }
            }

            if (result)
            {
                string reason;
                // The PDF set uses the queued names as entry names, with PDF as the default
                // extension.
                result = ZipReportFiles(filenames, pdfReportFile, names, PDF_CONST, out reason);
                if (!result)
                    this.ErrorMsg = reason;
            }

            return result;
        }

        /// <summary>
        /// Generates the name for custom form PDF.
        /// </summary>
        /// <param name="formDescription">The form description.</param>
        /// <param name="formType">Type of the form.</param>
        /// <param name="id">The identifier.</param>
        /// <returns>Generated name</returns>
        public static string GenerateNameForCustomFormPDF(string formDescription, string formType, string id)
        {
            // A type containing UC in any case gives the fixed checklist name; otherwise the name
            // is CF, description and id. Examples: type "uc1" gives "Underwriting Checklist";
            // description "ROOF" with id "7" gives "CF ROOF_7"; a null description gives "CF".
            if (formType != null && Regex.IsMatch(formType, "UC", RegexOptions.IgnoreCase))
                return "Underwriting Checklist";

            return formDescription == null
                    ? "CF"
                    : "CF" + " " + formDescription + "_" + id;
        }

        /// <summary>
        /// Determines whether report for given report name is payment tracker type.
        /// </summary>
        /// <param name="rptName">Name of the RPT.</param>
        /// <returns></returns>
        private bool IsPaymentTrackerEstReport(string rptName)
        {
            // True only when a report template with that name exists and is of the EstPTReports
            // type.
            ReportTemplateRec recTem;
            var exists = _estData.Xm8Tables.Core.ReportTemplate.Get(rptName, out recTem);
            return exists && recTem.DocRec.Type == TemplateTypeEnum.EstPTReports;
        }

        /// <summary>
        /// Creates the sketch files.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <returns></returns>
        private bool CreatbrimeRelFiles(string tmpFile, string profilePath, Queue<string> reportFilenames)
        {
            // Runs only when the profile configures VRML in XML format. Saves the sketch PDF and
            // one VRML file per sketch document, queues them, and records their names in the ED2
            // file's root, as a SKETCH_PDF attribute and one SKETCH_WRL element per file, so later
            // readers of the package can find them.
            string tempR, descR;

            if (!_rptsDoc.RunEstReport("VRML", UploadReportFormat.XML, out tempR, out descR))
                return true;

            XwFilename pdfFile, wrlFile;
            // Both target names must be free; an existing file fails the step with its reason in
            // ErrorMsg.
            if (!GetReportFileName(tmpFile, PDF_CONST, profilePath, out pdfFile) || !GetReportFileName(tmpFile, "VRML", profilePath, out wrlFile))
                return false;

            using (new WaitIndicator())
            {
                SketchRect sketchRect = new SketchRect();

                bool isSavedPDF = false;

                if (_estData.SketchDocument != null)
                    isSavedPDF = _estData.SketchDocument.SavePDF(sketchRect, pdfFile.ToString());

                if (isSavedPDF)
                    reportFilenames.Enqueue(pdfFile.ToString());

                Core.Sys.ScaledXML.Document doc = null;

                var tagPDF = Core.Sys.ScaledXML.XMLTagStrings.GetTag("SKETCH_PDF");
                var tagWRL = Core.Sys.ScaledXML.XMLTagStrings.GetTag("SKETCH_WRL");
                var tagName = Core.Sys.ScaledXML.XMLTagStrings.GetTag("name");

                XwFilename xw;
                // The ED2 path uses the same tmpFile base in profilePath; if it does not exist,
                // sketch files are still written but not recorded.
                GetReportFileName(tmpFile, "ED2", profilePath, out xw);
                var fileInfoEstData = new System.IO.FileInfo(xw.ToString());

                if (fileInfoEstData.Exists)
                {
                    doc = new Core.Sys.ScaledXML.Document();
                    if (doc.ReadFromFile(xw.ToString()) && isSavedPDF)
                    {
                        var root = doc.HeadElement;
                        root.SetAttributeValue(tagPDF, System.IO.Path.GetFileName(pdfFile.ToString()));
                    }
                }

                int numSketchDocs = 0;

                if (_estData.SketchDocument != null)
                    numSketchDocs = _estData.SketchDocument.DocCount;

                for (int i = 0; i < numSketchDocs; i++)
                {
                    string file = System.IO.Path.GetFileNameWithoutExtension(wrlFile.ToString());
                    string ext = System.IO.Path.GetExtension(wrlFile.ToString());
                    string dir = System.IO.Path.GetDirectoryName(wrlFile.ToString());

                    // Numbered names: base X.VRML in folder D gives D\X0.VRML, D\X1.VRML and so
                    // on; the unnumbered base name is never written.
                    string currentWrlFilename = $@"{dir}\{file}{i}{ext}";
                    _estData.SketchDocument.SaveVRML(i, currentWrlFilename);
                    reportFilenames.Enqueue(currentWrlFilename);

                    if (doc != null)
                    {
                        // we also need to record the subsequent wrl files in _estData xml so they can be processed
                        // downstream
                        var root = doc.HeadElement;
                        var elem = doc.CreateElement(tagWRL);
                        elem.SetAttributeValue(tagName, file + i + ext);
                        root.AppendChild(elem);
                    }
                }

                // The ED2 file is only rewritten when it was found and read.
                if (doc != null)
                    doc.Write(xw.ToString(), false, true);
            }
            return true;
        }

        /// <summary>Gets the information for estimate pt report.</summary>
        /// <param name="inProgressUpload">if set to <c>true</c> [in progress upload].</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="ptRptProjAB">The PT RPT proj ab.</param>
        private void GetInfoForEstimatePTReport(bool inProgressUpload, ProjAB projAB, out ProjAB ptRptProjAB)
        {
            // For an in-progress upload, a temporary estimate with updated payment tracker data is
            // built and a separate AB created only when that data differs; otherwise, and for any
            // other upload, the given AB is returned.
            if (inProgressUpload)
            {
                bool pymtTrackerDataForRptDifferent = false;
                var estData = Jalterel.Core.Project.Report.ReportUtils.GetTempEstDataWithUpdatedPTInfo<EstData>(_estData, ref pymtTrackerDataForRptDifferent);
                if (pymtTrackerDataForRptDifferent)
                    ptRptProjAB = CreateProjAB(estData, false, false);
                else
                    ptRptProjAB = projAB;
            }
            else
                ptRptProjAB = projAB;
        }

        /// <summary>
        /// Creates the contents report.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="contentsProjAB">The contents proj ab.</param>
        /// <returns></returns>
        private bool CreateContentsReportPDF(string report, string tmpFile, string profilePath, Queue<string> reportFilenames,
          Queue<string> reportNames, ProjAB contentsProjAB)
        {
            string tempR, descR;
            // A report not configured in PDF is skipped with success and nothing queued.
            if (!_rptsDoc.RunEstReport(report, UploadReportFormat.PDF, out tempR, out descR))
                return true;

            var ok = CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, contentsProjAB, true, tempR, report, descR);
            return ok;
        }

        /// <summary>Creates the payment tracker detail PDF report.</summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="rptDesc">The RPT desc.</param>
        /// <returns>True if did the work, False and sets error message if not</returns>
        private bool CreatePaymentTrackerDetailPDFReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames, ProjAB projAB, string rptDesc)
        {
            // One merged payment PDF per report language: the first uses tmpFile.PTD, later ones
            // PTD1, PTD2 and so on, each failing if already present. Example: languages en-US and
            // fr-CA with rptDesc "Details" give names "Details" and "Details(fr-CA)" when en-US is
            // the default English code.
            XwFilename fn;
            if (!GetReportFileName(tmpFile, "PTD", profilePath, out fn))
            {
                return false;
            }

            using (new WaitIndicator())
            {
                if (_rptLanguages == null)
                {
                    _rptLanguages = GetReportLanguages();
                }
                var cnt = _rptLanguages.Count;
                var oldTmpl = Cultures.CurrentInfo;
                var curUICulture = oldTmpl.Name;
                for (var i = 0; i < cnt; i++)
                {
                    if (i > 0)
                    {
                        fn = new XwFilename(tmpFile, "PTD" + (i), profilePath);
                        if (System.IO.File.Exists(fn.ToString()))
                        {
                            // The culture is restored on each early return as well as at the end.
                            Cultures.CurrentInfo = oldTmpl;
                            ErrorMsg = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS(fn.ToString());
                            return false;
                        }
                    }

                    Cultures.Current = _rptLanguages[i];
                    projAB.Translator.SetCulture(_rptLanguages[i], null);
                    projAB.SetPrefixSettingsBasedOnEstimate();
                    string reportFilename;

                    var reportSuccess = GetCompletePaymentDetailsPDF(out reportFilename, projAB, curUICulture);
                    if (!reportSuccess)
                    {
                        Cultures.CurrentInfo = oldTmpl;
                        return false;
                    }

                    // An empty name means no payment produced a PDF in this language, so nothing
                    // is queued for it.
                    if (reportFilename.Length > 0)
                    {
                        var reportName = string.Compare(_rptLanguages[i], _estData.Xm8State.LanguageMethods.DefaultEnglishRec.Code, true) == 0
                          ? rptDesc
                          : rptDesc + "(" + _rptLanguages[i] + ")";
                        reportNames.Enqueue(reportName);
                        System.IO.File.Move(reportFilename, fn.ToString());
                        reportFilenames.Enqueue(fn.ToString());
                    }
                }
                Cultures.CurrentInfo = oldTmpl;
            }
            return true;
        }

        /// <summary>Gets the complete payment details PDF.</summary>
        /// <param name="retValue">The return value.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="currentUICulture">The current UI culture.</param>
        /// <returns>True if did the work, False and sets error message if not</returns>
        public bool GetCompletePaymentDetailsPDF(out string retValue, ProjAB projAB, string currentUICulture)
        {
            retValue = "";
            var PaymentTrackerPDFs = new List<string>(1);

            // Opens the attachment cache when none exists and closes it at the end only if it was
            // opened here.
            bool closeXSS = false;
            if (((EstData)projAB.EstData).AttachmentCache == null)
            {
                ((EstDataBase)((EstData)projAB.EstData)).InitXSSCache(true);
                closeXSS = true;
            }

            // paymentNumber is the position in Payments.Items, counted for voided and skipped
            // payments too, and is handed to the estimate as CurrentPaymentTrackerPayment before a
            // report is generated. Example: payments [voided, active] give the active one index 1.
            int paymentNumber = 0;

            foreach (IPTPaymentDoc ptPayment in _estData.EstimateDoc.PaymentTracker.Payments.Items)
            {
                if (!ptPayment.Voided)
                {
                    string customPullText = null;
                    PTPayTypeFlags Flags = PTInfo.GetPaymentFlags(projAB.PayTrackInfo, ptPayment.PTPaymentDists.GetCoverageIDList(), ptPayment, ref customPullText);
                    // With IsBraveBex payment data, a payment whose flags are exactly
                    // CODepSatisfied is left out of the merge.
                    if (Flags == PTPayTypeFlags.CODepSatisfied && projAB.PayTrackInfo.IsBraveBex)
                    {
                        paymentNumber++;
                        continue;
                    }

                    // A payment without a stored PDF is rendered now from its payment report
                    // query; one with a stored PDF has that attachment read and extracted to a
                    // file.
                    var filename = ptPayment.GetPDFReportFilename(false, new CreateAttachmentOptions(projAB.EstData.Estimate.Info.ProjectGUID) { Extension = "pdf" });
                    if (String.IsNullOrEmpty(filename))
                    {
                        _estData.CurrentPaymentTrackerPayment = paymentNumber;
                        PaperOrientation finalRptFormat = default(PaperOrientation);
                        var strQuery = Jalterel.Core.Report.PaymentTracker.PTReport.GetPaymentRpt(ptPayment, projAB.PayTrackInfo, ref finalRptFormat);
                        if (strQuery.Length > 0)
                        {
                            var RptForm = new DataPrinter(Cultures.CurrentCultureInfo, _estData, default(PrintFormat), strQuery, "", false);
                            RptForm.Orientation = finalRptFormat;
                            RptForm.RunPrintEngine(true, projAB, null, LetterHeadEnum.Portrait, currentUICulture, true, new FormsDataFactory(), PdfPageSize.FromStaticApplicationRegion());
                            var mainResult = RptForm.GetMainResultDoc();
                            if (mainResult != null)
                            {
                                List<Jalterel.Core.Report.Report> reports = new List<Jalterel.Core.Report.Report>(1);
                                reports.Add(mainResult);
                                string retpath = null;
                                PrintStatus printRes = Jalterel.Core.Report.Print.Print.RenderReports(Cultures.CurrentCultureInfo, _estData.GetGeneralDataProvider(), reports, PrintFormat.PDF, projAB.Translator.Culture, true, null, null, null, null, null, null, ref retpath, PdfPageSize.FromStaticApplicationRegion());
                                if (printRes == PrintStatus.Success)
                                {
                                    PaymentTrackerPDFs.Add(retpath);
                                }
                            }
                        }
                    }
                    else
                    {
                        byte[] reportBytes = projAB.EstData.GetAttachmentSync(filename);
                        var path = Ixrerio.Data.PDFReport.GetPDFFileFromPDFReport(reportBytes);
                        if (path.Length > 0)
                        {
                            PaymentTrackerPDFs.Add(path);
                        }
                    }
                }
                paymentNumber++;
            }
            if (closeXSS)
            {
                ((EstDataBase)((EstData)projAB.EstData)).CloseXSSCache();
            }

            // Collected PDFs are merged into a new temp file whose path is returned; with none,
            // the result is true and retValue stays empty, which callers test by its length.
            if (PaymentTrackerPDFs.Count > 0)
            {
                string retpath = Paths.GetTempFilename() + ".pdf";
                if (Core.Rpt.Print.PDFCombine.CombinePDFs(PaymentTrackerPDFs.ToArray(), retpath))
                {
                    retValue = retpath;
                    return true;
                }
                retValue = "";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Backups the culture and force english.
        /// </summary>
        private void BackupCultureAndForceEnglish()
        {
            // When the current culture is not US English, it is saved and the application data
            // culture set; otherwise nothing is saved, so RestoreCulture leaves the culture alone.
            _originalCulture = null;
            if (!Cultures.IsEnglishUS)
            {
                _originalCulture = Cultures.CurrentInfo;
                Cultures.CurrentInfo = ApplicationData.DataCultureInfo;
            }
        }

        /// <summary>
        /// Restores the culture.
        /// </summary>
        private void RestoreCulture()
        {
            // The slot is cleared afterwards, so a second restore does nothing.
            if (_originalCulture != null)
            {
                Cultures.CurrentInfo = _originalCulture;
            }
            _originalCulture = null;
        }

        /// <summary>
        /// Creates the estimate data report XML.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateEstimateDataReportXml(string tmpFile, string profilePath)
        {
            // The guard checks tmpFile.EST, but the data report is written to tmpFile.ED2 in
            // profilePath, under the data culture, from the estimate and the checkpoint price
            // list.
            XwFilename fn;
            if (!GetReportFileName(tmpFile, "EST", profilePath, out fn))
            {
                return false;
            }

            using (new WaitIndicator())
            {
                var edFn = new XwFilename(fn);
                edFn.SetExtension("ED2");

                BackupCultureAndForceEnglish();
                EstimateDataTxt.Run(_estData, _checkPointPL, edFn.ToString());
                RestoreCulture();
            }

            return true;
        }

        /// <summary>
        /// Creates the est variation report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="format">The format.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateEstVariationReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames,
          UploadReportFormat format, ProjAB projAB, bool multLanguages)
        {
            // Not configured means success with nothing queued. The XML variation file is only
            // written when format is XML and RunEstVariationXML is set; every other case goes
            // through CreatePdfReport with the already reserved tmpFile.VAR name.
            string tempR, descR;
            if (!_rptsDoc.RunEstReport("VAR", format, out tempR, out descR))
                return true;

            XwFilename fn;
            if (!GetReportFileName(tmpFile, "VAR", profilePath, out fn))
                return false;

            bool result = true;
            using (new WaitIndicator())
            {
                if (format == UploadReportFormat.XML && _rptsDoc.RunEstVariationXML)
                {
                    BackupCultureAndForceEnglish();
                    VariationXml.Run(_estData, fn.ToString(), projAB.VariationAmounts);
                    RestoreCulture();

                    reportNames.Enqueue(descR);
                    reportFilenames.Enqueue(fn.ToString());
                }
                else
                {
                        result = CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, multLanguages, tempR, "VAR", descR, fn);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the custom forms.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="format">The format.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <returns></returns>
        private bool CreateCustomForms(string tmpFile, string profilePath, Queue<string> reportFilenames,
          Queue<string> reportNames, UploadReportFormat format, ProjAB projAB, bool multLanguages)
        {
            // Skipped with success unless CFR is configured for this format and the estimate has
            // custom form XML text.
            string tempR, descR;
            if (!_rptsDoc.RunEstReport("CFR", format, out tempR, out descR)
              || String.IsNullOrEmpty(_estData.EstimateDoc.CustomFormsInfo.XmlText))
                return true;

            XwFilename fn;
            bool result = true;
            using (new WaitIndicator())
            {
                if (format == UploadReportFormat.XML)
                {
                    BackupCultureAndForceEnglish();
                    if (!GetReportFileName(tmpFile, "CFR", profilePath, out fn))
                    {
                        result = false;
                        return result;
                    }

                    // The XML branch saves the custom forms XML text to tmpFile.CFR and queues it
                    // under its own file name.
                    var doc = new Core.Sys.ScaledXML.Document();
                    doc.ReadFromString(_estData.EstimateDoc.CustomFormsInfo.XmlText, false);
                    var xmlDoc = new XactDoc(doc);
                    xmlDoc.Save(fn.ToString(), false);

                    reportNames.Enqueue(Path.GetFileNameWithoutExtension(fn.ToString()));
                    reportFilenames.Enqueue(fn.ToString());
                    RestoreCulture();
                }
                else
                {
                    result = true;
                    // loop through the custom forms, turning on one at a time to print for multiple pdfs
                    foreach (CustomFormInfoGeneric form in projAB.CustomForms)
                    {
                        // Exactly one form has PrintMe set during each render; isCustomForm true
                        // keeps CreatePdfReport from switching all forms back on. pdfName replaces
                        // tmpFile, so each form's file name comes from its generated name.
                        form.PrintMe = true;
                        foreach (CustomFormInfoGeneric formOff in projAB.CustomForms)
                            if (formOff.IdAsString != form.IdAsString)
                                formOff.PrintMe = false;

                        String pdfName = form.IsJson ?
                                        GenerateNameForCustomFormPDF(form.Title.ToUpper(), null, form.IdAsString) :
                                        GenerateNameForCustomFormPDF(form.XmlForm.Description.ToUpper(), form.XmlForm.Type, form.IdAsString);
                        // &= keeps rendering the remaining forms after a failure, while the
                        // overall result stays false.
                        result &= (CreatePdfReport(pdfName, profilePath, reportFilenames, reportNames, projAB, true, tempR, "CFR", descR, true));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the est rough draft report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="format">The format.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <returns></returns>
        private bool CreateEstRoughDraftReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames,
          UploadReportFormat format, ProjAB projAB, bool multLanguages)
        {
            // XML rough draft: the SF variant when enabled, else the generic one plus any
            // secondary-language copies, else nothing is written and success returned. The PDF
            // path renders into the reserved tmpFile.RGH name, possibly in several languages.
            string tempR, descR;
            if (!_rptsDoc.RunEstReport("RGH", format, out tempR, out descR))
                return true;

            XwFilename fn;
            if (!GetReportFileName(tmpFile, "RGH", profilePath, out fn))
                return false;


            bool result = true;
            using (new WaitIndicator())
            {
                if (format == UploadReportFormat.XML)
                {
                    BackupCultureAndForceEnglish();

                    if (_rptsDoc.RunEstSFRoughDraftXML)
                    {
                        var sfRoomDoc = new SFRoughDraftXml(_estData);
                        sfRoomDoc.Run(fn.ToString());
                    }
                    else if (_rptsDoc.RunEstGenRoughDraftXML)
                    {
                        var roomDoc = new GenRoughDraftXml(_estData, projAB, false);
                        roomDoc.Run(fn.ToString(), false);

                        // handle the case where there is another lang enabled (like RD) - only for "GEN_ROUGH_DRAFT"
                        GenerateSecondaryLangRDXML(_estData, projAB, reportFilenames, reportNames, fn.ToString(), descR);
                    }
                    else
                    {
                        RestoreCulture();

                        return true;
                    }
                    RestoreCulture();

                    reportNames.Enqueue(descR);
                    reportFilenames.Enqueue(fn.ToString());
                }
                else
                {
                        result = CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, multLanguages, tempR, "RGH", descR, fn);
                }
            }
            return result;
        }

        #region Async Methods

        /// <summary>
        /// Generates the secondary lang RDXML.
        /// </summary>
        /// <param name="estData">The est data.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="reportFilename">The report filename.</param>
        /// <param name="baseReportName">Name of the base report.</param>
        private static void GenerateSecondaryLangRDXML(EstData estData, ProjAB projAB, Queue<string> reportFilenames, Queue<string> reportNames, string reportFilename, string baseReportName)
        {
            // Reads the language list stored for RGH in global profile data. For each language it
            // sets the culture, then in the callback given to SetCultureEDAsync sets the
            // translator, writes a rough draft file and queues it. Example: file D\T.RGH and
            // language fr-CA give D\T_fr-CA.RGH named baseReportName_fr-CA. Culture, estimate
            // culture and translator are set back afterwards.
            var type = new GlobalProfileDataType(GlobalProfileDataTypeEnum.Report);

            string tempFilename;
            XactDoc xactDoc;

            if (estData.Xm8State.Xm8Tables.GlobalProfileData.Get(type, "RGH", out tempFilename, out xactDoc))
            {
                var currentCulture = Cultures.CurrentInfo;
                var currentCultureName = currentCulture.Name;

                var doc = new LanguagesDoc();
                doc.CloneReferenceFrom(xactDoc);

                foreach (LanguageDoc langDoc in doc)
                {
                    var lang = langDoc.Language;
                    var reportName = baseReportName + "_" + lang;
                    var filename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(reportFilename),
                        $"{System.IO.Path.GetFileNameWithoutExtension(reportFilename)}_{lang}{System.IO.Path.GetExtension(reportFilename)}");


                    Cultures.Current = lang;
                    estData.SetCultureEDAsync(lang, () =>
                    {
                        if (projAB != null)
                        projAB.Translator.SetCulture(lang, null);

                        var genDoc = new GenRoughDraftXml(estData, projAB, false/*Sending report to client. Customer needs all options*/, forSecondaryLangRD: true);
                        genDoc.Run(filename, false);

                        reportNames.Enqueue(reportName);
                        reportFilenames.Enqueue(filename);
                    });
                }

                Cultures.CurrentInfo = currentCulture;
                estData.SetCultureEDAsync(currentCultureName, null);

                if (projAB != null)
                    projAB.Translator.SetCulture(currentCultureName, null);
            }
        }
        #endregion

        /// <summary>
        /// Creates the PDF report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <param name="engFileName">Name of the eng file.</param>
        /// <returns>
        /// True if did the work, False and sets error message if not
        /// </returns>
        private bool CreatePdfReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames,
            IEstDataAB projAB, bool multLanguages, string reportCode, string fileExt, string engFileName, bool isCustomForm = false)
        {
            XwFilename fn;
            var tempFile = tmpFile;

            // If the name is taken and the extension is OTH, one retry uses tmpFile + "." +
            // reportCode as base (T becomes T.ABC for code ABC); that adjusted base is passed on
            // so numbered language files use it too.
            if (!GetReportFileName(tempFile, fileExt, profilePath, out fn))
            {
                if (fileExt == "OTH")
                {
                    tempFile = tempFile + "." + reportCode;

                    if (!GetReportFileName(tempFile, fileExt, profilePath, out fn))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            using (new WaitIndicator())
            {
                return CreatePdfReport(tempFile, profilePath, reportFilenames, reportNames, projAB, multLanguages, reportCode, fileExt, engFileName, fn, false, isCustomForm);
            }
        }

        /// <summary>
        /// Gets the name of the report file.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilename">The report filename.</param>
        /// <returns></returns>
        private bool GetReportFileName(string tmpFile, string fileExt, string profilePath, out XwFilename reportFilename)
        {
            // Only computes the name: an existing file is refused and recorded in ErrorMsg instead
            // of being overwritten.
            reportFilename = new XwFilename(tmpFile, fileExt, profilePath);
            if (System.IO.File.Exists(reportFilename.ToString()))
            {
                ErrorMsg = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS(reportFilename.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the PDF report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="ab">The ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <param name="engFileName">Name of the eng file.</param>
        /// <param name="reportFilename">The report filename.</param>
        /// <returns>
        /// True if did the work, False and sets error message if not
        /// </returns>
        private bool CreatePdfReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames,
          IEstDataAB ab, bool multLanguages, string reportCode, string fileExt, string engFileName, XwFilename reportFilename)
        {
            // Forwards with forceLandscape false and the default custom-form and embedded-PDF
            // flags.
            return CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, ab, multLanguages, reportCode, fileExt, engFileName, reportFilename, false);
        }

        /// <summary>
        /// Creates the PDF report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="ab">The ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <param name="engFileName">Name of the eng file.</param>
        /// <param name="reportFilename">The report filename.</param>
        /// <param name="forceLandscape">Whether to force landscape</param>
        /// <returns>
        /// True if did the work, False and sets error message if not
        /// </returns>
        private bool CreatePdfReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames,
          IEstDataAB ab, bool multLanguages, string reportCode, string fileExt, string engFileName, XwFilename reportFilename, bool forceLandscape, bool isCustomForm = false, bool stripEmbeddedPdfs = true)
        {
            // Renders reportCode once per report language when multLanguages is set, else once in
            // the first language, and queues only outputs that rendered pages. The culture and
            // translator are set back to the original after the loop.
            if (_rptLanguages == null)
            {
                _rptLanguages = GetReportLanguages();
            }
            // Example: languages en-US and fr-CA with fileExt FIN write T.FIN, then T.FIN1. The
            // caller checked the first name; later names are checked here.
            var cnt = multLanguages ? _rptLanguages.Count : 1;
            var oldTmpl = Cultures.CurrentInfo;
            var curUICulture = oldTmpl.Name;

            var projAB = ab as ProjAB;
            // The language disclaimer is only printed when more than one language is rendered.
            if(projAB != null)
                projAB.PrintSFLangDisclaimer = (cnt > 1);

            var est = ab.EstData;
            for (var i = 0; i < cnt; i++)
            {
                if (i > 0)
                {
                    reportFilename = new XwFilename(tmpFile, fileExt + (i), profilePath);
                    if (System.IO.File.Exists(reportFilename.ToString()))
                    {
                        Cultures.CurrentInfo = oldTmpl;
                        ErrorMsg = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS(reportFilename.ToString());
                        return false;
                    }
                }
                var rptForm = new DataPrinter(Cultures.CurrentCultureInfo, est, PrintFormat.PDF, reportCode, reportFilename.ToString(), true);
                // Unless this is a custom-form render, every custom form is marked for printing;
                // CreateCustomForms relies on the flag to print a single form.
                rptForm.ConfigureParseTemplate += (template) => 
                {
                    if (!isCustomForm)
                        ((ProjAB) template.AB).CustomForms.ForEach((form) => form.PrintMe = true);
                };
                if (forceLandscape)
                    rptForm.Orientation = PaperOrientation.Landscape;

                if (est.GetGeneralDataProvider().IsAvailable(AvailableEnum.XCOLLABORATION_IMAGES)
                    ||
                    (est.GetGeneralDataProvider().IsAvailable(AvailableEnum.XCOLLABORATION_REPORT_SKETCH) && fileExt == "FIN"))
                    rptForm.AddSketch = true;

                // Without multLanguages the first language is always used.
                var locCulture = multLanguages ? _rptLanguages[i] : _rptLanguages[0];
                Cultures.Current = locCulture;
                // Rendering runs in the callback after the translator culture is set, so prefixes
                // and the engine see the target language.
                ab.SetTranslatorCultureAsync(locCulture, () => 
                {
                    if (projAB != null)
                        projAB.SetPrefixSettingsBasedOnEstimate();
                    var ret = rptForm.RunPrintEngine(true, ab, null, LetterHeadEnum.Portrait, curUICulture, stripEmbeddedPdfs, new FormsDataFactory(), PdfPageSize.FromStaticApplicationRegion());
                    if (ret && !rptForm.IsPagesRenderedEmpty)
                    {
                        // Name precedence: a custom form uses its file name; en-US with a
                        // non-empty engFileName uses engFileName; otherwise the report description
                        // in the rendering language.
                        var reportName = (isCustomForm) ? Path.GetFileNameWithoutExtension(reportFilename.ToString())
                                                        : ((SysLang.IsEnglishUS(locCulture) && engFileName.Length > 0) ? engFileName : rptForm.GetReportDesc(locCulture));
                        reportNames.Enqueue(reportName);
                        reportFilenames.Enqueue(reportFilename.ToString());
                    }
                });

            }
            Cultures.CurrentInfo = oldTmpl;
            ab.SetTranslatorCultureAsync(oldTmpl.Name, null);
            return true;
        }


        /// <summary>
        /// Creates the labor material report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="format">The format.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateEstLaborMaterialReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames,
          UploadReportFormat format, ProjAB projAB, bool multLanguages)
        {
            // Not configured means success with nothing queued. XML format writes the labor and
            // materials export under the data culture; PDF goes through CreatePdfReport with the
            // reserved LMR name.
            string tempR, descR;
            if (!_rptsDoc.RunEstReport("LMR", format, out tempR, out descR))
                return true;

            XwFilename fn;
            if (!GetReportFileName(tmpFile, "LMR", profilePath, out fn))
            {
                return false;
            }
            bool result = true;
            using (new WaitIndicator())
            {
                if (format == UploadReportFormat.XML)
                {
                    BackupCultureAndForceEnglish();

                    var lmReport = new LaborMaterialsXml(_estData);
                    lmReport.ExportXml(fn.ToString());

                    RestoreCulture();

                    reportNames.Enqueue(descR);
                    reportFilenames.Enqueue(fn.ToString());
                }
                else
                {
                        result = CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, multLanguages, tempR, "LMR", descR, fn);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the upload rcat XML.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateUploadRCATXML(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames)
        {
            // One name and one path are queued around the export, keeping both queues the same
            // length.
            string tempR, descR, desc;
            if (!_rptsDoc.RunEstReport("RCT", UploadReportFormat.XML, out tempR, out descR))
                return true;

            desc = descR;

            XwFilename fn;
            if (!GetReportFileName(tmpFile, "RCT", profilePath, out fn))
            {
                return false;
            }
            using (new WaitIndicator())
            {
                reportNames.Enqueue(desc);

                BackupCultureAndForceEnglish();
                UploadRCATXml.Run(_estData, fn.ToString());
                RestoreCulture();
            }
            reportFilenames.Enqueue(fn.ToString());

            return true;
        }


        /// <summary>
        /// Creates the customer export XML.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <returns></returns>
        public bool CreateCustomerExportXML(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames)
        {
            // XML is both the report code looked up and the file extension; the export runs under
            // the data culture.
            string tempR, descR;
            if (!_rptsDoc.RunEstReport(XML_CONST, UploadReportFormat.XML, out tempR, out descR))
                return true;

            XwFilename fn;
            if (!GetReportFileName(tmpFile, XML_CONST, profilePath, out fn))
            {
                return false;
            }
            using (new WaitIndicator())
            {
                reportNames.Enqueue(descR);

                BackupCultureAndForceEnglish();
                var rpt = new CustomerExportXml(_estData);
                rpt.Run(fn.ToString());
                RestoreCulture();
            }
            reportFilenames.Enqueue(fn.ToString());

            return true;
        }

        /// <summary>
        /// Combines the report files XML.
        /// </summary>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="estReportFile">The est report file.</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CombineReportFilesXML(Queue<string> reportFilenames, XwFilename estReportFile)
        {
            // With no files nothing is zipped and true returned. Otherwise entry names are built
            // here rather than taken from the builders' name queue: VRML and PDF files keep their
            // file name, others take their XML root element's name. Every JPG in the target's
            // folder is then added under its own name, and all are zipped with XML as default
            // extension.
            if (reportFilenames.Count == 0)
            {
                return true;
            }

            // A copy is walked, so reportFilenames keeps every path for the zip step.
            var fileNames = new Queue<string>(reportFilenames);
            var names = new Queue<string>();
            while (fileNames.Count != 0)
            {
                var fileName = fileNames.Dequeue();
                var doc = new Core.Sys.ScaledXML.Document();
                doc.ReadFromFile(fileName);

                var ext = System.IO.Path.GetExtension(fileName);
                var justName = System.IO.Path.GetFileName(fileName);

                if (string.Compare(ext, ".VRML", ignoreCase: true) == 0 || string.Compare(ext, ".PDF", ignoreCase: true) == 0)
                {
                    names.Enqueue(justName);
                    continue;
                }

                var root = doc.HeadElement;
                if (root != null)
                {
                    names.Enqueue(root.Name);
                }
            }

            // add all the jpegs into the package
            var dir = System.IO.Path.GetDirectoryName(estReportFile.ToString());
            // JPG files are appended to both queues together, keeping names paired with files by
            // position.
            var jpgfiles = System.IO.Directory.GetFiles(dir, "*.JPG");
            foreach (var jpgfile in jpgfiles)
            {
                var justName = System.IO.Path.GetFileName(jpgfile);
                reportFilenames.Enqueue(jpgfile);
                names.Enqueue(justName);
            }

            string reason;
            var result = ZipReportFiles(reportFilenames, estReportFile, names, "XML", out reason);
            if (!result)
                this.ErrorMsg = reason;
            return result;
        }

        /// <summary>
        /// Creates the final draft PDF.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="multLanguages">if set to <c>true</c> [mult languages].</param>
        /// <param name="inProgressUpload">if set to <c>true</c> [in progress upload].</param>
        /// <returns></returns>
        private bool CreateFinalDraftPDF(string tmpFile, string profilePath, Queue<string> reportFilenames,
          Queue<string> reportNames, ProjAB projAB, bool multLanguages, bool inProgressUpload)
        {
            // Not configured for PDF means success with nothing queued.
            string tempR, descR;
            if (!_rptsDoc.RunEstReport("FIN", UploadReportFormat.PDF, out tempR, out descR))
                return true;


            ProjAB ptRptProjAB;
            // A payment tracker template uses the updated-data AB when the upload is in progress
            // or the company type is Galtavex; otherwise the given AB is used.
            if ((inProgressUpload || _estData.Xm8State.CompanyType == CompanyTypeEnum.Galtavex) && IsPaymentTrackerEstReport(tempR))
                GetInfoForEstimatePTReport(true, projAB, out ptRptProjAB);
            else
                ptRptProjAB = projAB;

            // For CompanyTypeEnum.Galtavex the print options are saved, replaced by the package
            // print options for this render and assigned back afterwards.
            PrintOptionSettings printOptionSettings = null;
            // override printOptions defined in profile, if any  created for CARRIER-2286
            if (_estData.Xm8State.CompanyType == CompanyTypeEnum.Galtavex)
            {
                printOptionSettings = new PrintOptionSettings(((EstData)ptRptProjAB.EstData).EstimateDoc.Setting.PrintOpts);
                ((EstData)ptRptProjAB.EstData).EstimateDoc.Setting.PrintOpts.SetPackagePrintOptions(true);
            }

            var result = CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, ptRptProjAB, multLanguages, tempR, "FIN", descR);


            // honor galtavex print options
            if (printOptionSettings != null)
            {
                ((EstData)ptRptProjAB.EstData).EstimateDoc.Setting.PrintOpts = printOptionSettings;
            }
            return result;
        }

        /// <summary>
        /// Creates the payment tracker WS PDF report.
        /// </summary>
        /// <param name="tmpFile">The temporary file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="rptName">Name of the RPT.</param>
        /// <param name="rptDesc">The RPT desc.</param>
        /// <returns></returns>
        private bool CreatePaymentTrackerWSPDFReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames, ProjAB projAB, string rptName, string rptDesc)
        {
            // The print options are saved, package print options are applied with false for this
            // render, and the saved options are assigned back.
            var printOptionSettings = new PrintOptionSettings(((EstData)projAB.EstData).EstimateDoc.Setting.PrintOpts);
            ((EstData)projAB.EstData).EstimateDoc.Setting.PrintOpts.SetPackagePrintOptions(false);
            var result = CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "PTW", rptDesc);
            ((EstData)projAB.EstData).EstimateDoc.Setting.PrintOpts = printOptionSettings;
            return result;
        }

        /// <summary>
        /// Creates the payment tracker HDP PDF report.
        /// </summary>
        /// <param name="tmpFile">The temporary file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="rptName">Name of the RPT.</param>
        /// <param name="rptDesc">The RPT desc.</param>
        /// <returns></returns>
        private bool CreatePaymentTrackerHDPPDFReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames, ProjAB projAB, string rptName, string rptDesc)
        {
            // The extension HDP names the file; all payment tracker variants share
            // CreatePaymentTrackerPDFReport.
            return CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "HDP", rptDesc);
        }

        /// <summary>
        /// Creates the payment tracker EAR PDF report.
        /// </summary>
        /// <param name="tmpFile">The temporary file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="rptName">Name of the RPT.</param>
        /// <param name="rptDesc">The RPT desc.</param>
        /// <returns></returns>
        private bool CreatePaymentTrackerEARPDFReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames, ProjAB projAB, string rptName, string rptDesc)
        {
            return CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "EAR", rptDesc);
        }

        /// <summary>
        /// Creates the payment tracker AO PDF report.
        /// </summary>
        /// <param name="tmpFile">The temporary file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="rptName">Name of the RPT.</param>
        /// <param name="rptDesc">The RPT desc.</param>
        /// <returns></returns>
        private bool CreatePaymentTrackerAOPDFReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames, ProjAB projAB, string rptName, string rptDesc)
        {
            return CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "PAO", rptDesc);
        }

        /// <summary>
        /// Creates the payment tracker pay PDF report.
        /// </summary>
        /// <param name="tmpFile">The temporary file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="rptName">Name of the RPT.</param>
        /// <param name="rptDesc">The RPT desc.</param>
        /// <returns></returns>
        private bool CreatePaymentTrackerPayPDFReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames, ProjAB projAB, string rptName, string rptDesc)
        {
            return CreatePaymentTrackerPDFReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, rptName, "PTP", rptDesc);
        }

        /// <summary>
        /// Creates the payment tracker PDF report.
        /// </summary>
        /// <param name="tmpFile">The TMP file.</param>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="projAB">The proj ab.</param>
        /// <param name="reportCode">The report code.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <param name="engFileName">Name of the eng file.</param>
        /// <returns>
        /// True if did the work, False and sets error message if not
        /// </returns>
        private bool CreatePaymentTrackerPDFReport(string tmpFile, string profilePath, Queue<string> reportFilenames, Queue<string> reportNames,
          ProjAB projAB, string reportCode, string fileExt, string engFileName)
        {
            // Without a payment there is nothing to report, so the step succeeds with nothing
            // queued. Otherwise the report is rendered landscape in every report language, not as
            // a custom form and with embedded PDFs kept.
            if (!_estData.EstimateDoc.PaymentTracker.PaymentMade)
                return true;

            XwFilename fn;
            if (!GetReportFileName(tmpFile, fileExt, profilePath, out fn))
            {
                return false;
            }

            using (new WaitIndicator())
            {
                var result = CreatePdfReport(tmpFile, profilePath, reportFilenames, reportNames, projAB, true, reportCode, fileExt, engFileName, fn, true, false, false);

                return result;
            }
        }

        /// <summary>
        /// Creates the vendor invoice reports.
        /// </summary>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="reportFilenames">The report filenames.</param>
        /// <param name="reportNames">The report names.</param>
        /// <returns></returns>
        private bool CreateVendorInvoiceReports(string profilePath, string fileName, Queue<string> reportFilenames, Queue<string> reportNames)
        {
            using (new WaitIndicator())
            {
                if (_rptLanguages == null)
                {
                    _rptLanguages = GetReportLanguages();
                }

                var tempFile = fileName;
                var VIfiles = new List<string>();
                var VInames = new List<string>();

                string reason;
                // Vendor invoice PDFs and names come back as parallel lists and are queued pair by
                // pair; a failure puts the returned reason into ErrorMsg.
                if (!VendorInvoice.GetCompleteVendorInvoicesPDFs(_estData, profilePath, tempFile, VIfiles, VInames,
                  out reason))
                {
                    ErrorMsg = reason;
                    return false;
                }
                for (var i = 0; i < VIfiles.Count; i++)
                {
                    reportFilenames.Enqueue(VIfiles[i]);
                    reportNames.Enqueue(VInames[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Zips the report files.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        /// <param name="estReportFile">The est report file.</param>
        /// <param name="reportNames">The report names.</param>
        /// <param name="ext">The ext.</param>
        /// <param name="reason">The reason.</param>
        /// <returns></returns>
        private bool ZipReportFiles(Queue<string> filenames, XwFilename estReportFile, Queue<string> reportNames, String ext, out string reason)
        {
            reason = null;
            var fileNames = new Queue<string>(filenames);
            // Opens or creates estReportFile as a zip and adds each file renamed to its display
            // name: the characters " < > | + = / ; : , ? * become underscores, and ext is added
            // when the renamed file has no extension. Example: "Roof: A/B" becomes "Roof_ A_B".
            // Names pair with files by position.
            var names = reportNames.ToArray();
            var filesToDel = new StringCollection();
            try
            {
                // Any exception during zipping returns false with a could-not-save reason; source
                // files are only deleted after a successful commit and close.
                using (var zipFile = new ZipFile(System.IO.File.Open(estReportFile.ToString(), FileMode.OpenOrCreate)))
                {
                    zipFile.BeginUpdate();
                    var nameIndex = 0;
                    while (fileNames.Count != 0)
                    {
                        var fileName = new XwFilename(fileNames.Dequeue());
                        var fn = names[nameIndex++];

                        var ix = fn.IndexOfAny("\"<>|+=/;:,?*".ToCharArray());
                        while (ix != -1)
                        {
                            fn = fn.Remove(ix, 1);
                            fn = fn.Insert(ix, "_");
                            ix = fn.IndexOfAny("\"<>|+=/;:,?*".ToCharArray());
                        }
                        var xwFnew = new XwFilename(fileName);
                        xwFnew.SetFilename(fn);
                        var fileExt = System.IO.Path.GetExtension(xwFnew.ToString());
                        if (fileExt.Length == 0)
                        {
                            xwFnew.SetExtension(ext);
                        }
                        // An existing file with the target name is deleted before the move.
                        if (fileName.ToString() != xwFnew.ToString())
                        {
                            System.IO.File.Delete(xwFnew.ToString());
                            System.IO.File.Move(fileName.ToString(), xwFnew.ToString());
                        }
                        if (System.IO.File.Exists(xwFnew.ToString()))
                        {
                            var fullFileName = xwFnew.ToString();
                            zipFile.Add(fullFileName, System.IO.Path.GetFileName(fullFileName));
                            // While a package zip doc is active, each zipped file is also stored
                            // as an estimate attachment.
                            if (_currentZipDoc != null)
                                AddExtToZip(fullFileName);

                            filesToDel.Add(xwFnew.ToString());
                        }
                    }
                    zipFile.CommitUpdate();
                    zipFile.Close();
                }
            }
            catch
            {
                reason = Jalterel.Core.ResourceStrings.General.RS.GZ_COULD_NOT_SAVE_ZIP_TO_FILE(estReportFile.ToString());
                return false;
            }

            foreach (var fileName in filesToDel)
                System.IO.File.Delete(fileName);

            return true;
        }

        /// <summary>
        /// Lists the file in the current zip doc and stores its bytes as an estimate attachment
        /// under an ID created from the project GUID and the file's extension; _currentZipDoc must
        /// be non-null.
        /// </summary>
        private void AddExtToZip(string fullFileName)
        {
            var file = new XnPackageExternalFileDoc();
            file.Name = Path.GetFileName(fullFileName);
            var rid = file.ExtFileReference.GetOrCreateXSSFilename(new CreateAttachmentOptions(_estData.EstimateDoc.Info.ProjectGUID) { Extension = Core.Data.Util.GetExtensionWithoutDot(fullFileName) });
            _estData.SetAttachment(rid, System.IO.File.ReadAllBytes(fullFileName));

            _currentZipDoc.ExtFilesDoc.Items.Add(file);
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Archives the valuation.
        /// </summary>
        /// <returns>Returns the error msg if failed.</returns>
        public string ArchiveValuation(bool showWaitIndicator = false)
        {
            // The optional wait indicator is disposed after the run. Error handling matches
            // ArchiveEstimate, so an empty return means success.
            WaitIndicator waitIndicator = showWaitIndicator ? new WaitIndicator() : null;
            if (!ArchiveValuation()) ErrorMsg = string.IsNullOrEmpty(ErrorMsg) ? RS.EW2_CANT_PACKAGE_EST : ErrorMsg;
            else ErrorMsg = string.Empty;
            if (waitIndicator != null) waitIndicator.Dispose();
            return ErrorMsg;
        }

        /// <summary>
        /// Archives the valuation.
        /// </summary>
        /// <returns>true if did the work.  Sets error message on error up super if errors.</returns>
        public bool ArchiveValuation()
        {
            // Loads upload settings, saves the project archive to the next free VALARC name,
            // builds the valuation XML and PDF sets and then either attaches them to the estimate
            // or sends them as a smart object. Temporary files are removed in finally blocks.
            if (!GetUploadReport()) return false;

            // An empty assignment code is set to XFLDESTX before IsAsgn is evaluated.
            if (_estData.EstimateDoc.Info.AsgnCode.Length == 0)
            {
                _estData.EstimateDoc.Info.AsgnCode = "XFLDESTX";
            }

            var isFieldCase = _estData.EstimateDoc.Info.IsAsgn();

            var xGreatShaft = XwFilename.GetNewTempFilename();
            try
            {
                var refDoc = new ProjectDoc(_estData.EstimateDoc);
                refDoc.Attachments.Items.Clear();
                refDoc.DoubleZip = false;

                var refProj = refDoc.Info;

                // Only when the address has no space is the archive saved in stripped form and
                // every attachment flagged as archived.
                if (refProj.XactnetAddr.IndexOf(' ') == -1)
                {
                    refProj.RemoveSatelliteImage();
                    var strippedTheXStripSuccesfully = refDoc.SaveCompressedStripArchived(string.Empty, false);

                    if (!strippedTheXStripSuccesfully) return false;

                    // only want to set the arc flag when sending this to the client
                    refDoc.SetArchiveForAllAttachments();
                }

                // CorrectedCnt is raised twice when zero and once otherwise: 0 becomes 2, 3
                // becomes 4.
                if (refProj.CorrectedCnt == 0)
                {
                    refProj.CorrectedCnt++;
                }
                refProj.DateTimeUpload = new XWDateTime(true, SaveFormat.ANSI);
                refProj.CorrectedCnt++;
                refDoc.Save(xGreatShaft.ToString(), true);

                var tmpPath = Paths.TempPath;
                var archiveFileBase = "VALARC";
                // get the next available file
                var tempFileName = new XwFilename(archiveFileBase, ARC_CONST, tmpPath);
                // Same scheme as GetArchiveFileName with base VALARC: VALARC.ARC, then VALARC0,
                // VALARC1 and so on.
                var counter = 0;
                var sFile = archiveFileBase;
                while (System.IO.File.Exists(tempFileName.ToString()) && counter < 99)
                {
                    var sCount = counter.ToString();
                    archiveFileBase = sFile;
                    archiveFileBase += sCount;
                    tempFileName.SetFilename(archiveFileBase);
                    tempFileName.SetExtension(ARC_CONST);

                    counter++;
                }
                if (counter > 99)
                    return false;

                var filename = new XwFilename(archiveFileBase, ARC_CONST, tmpPath);
                var filenameED2 = new XwFilename(archiveFileBase, "ED2", tmpPath);
                var filenameXVR = new XwFilename(archiveFileBase, "XVR", tmpPath);

                // Position matters: [0] archive, [1] ED2 data file, [2] XVR PDF target, all
                // sharing the chosen base.
                var estimateFiles = new StringCollection { filename.ToString(), filenameED2.ToString(), filenameXVR.ToString() };

                SysFile.SafeMoveFile(xGreatShaft.ToString(), filename.ToString());

                try
                {
                    var ok = CreateValuationReports(tmpPath, estimateFiles, archiveFileBase);
                    if (ok)
                    {
                        // CompanyTypeEnum.Galtavex without an assignment stores the reports on the
                        // estimate; every other case sends a valuation smart object.
                        if (_estData.Xm8State.CompanyType == CompanyTypeEnum.Galtavex && !isFieldCase)
                        {
                            ok = AttachValuationCollectedReports(estimateFiles);
                        }
                        else
                        {
                            ok = CreateValuationSmartObject(estimateFiles);
                        }
                    }
                    return ok;
                }
                finally
                {
                    // The .XML and .PDF zips made from entries [1] and [2] share the base and are
                    // deleted here as well.
                    System.IO.File.Delete(estimateFiles[0]);
                    System.IO.File.Delete(estimateFiles[1]);
                    System.IO.File.Delete(estimateFiles[2]);

                    var fn4 = new XwFilename(archiveFileBase, XML_CONST, tmpPath);
                    System.IO.File.Delete(fn4.ToString());
                    var fn5 = new XwFilename(archiveFileBase, PDF_CONST, tmpPath);
                    System.IO.File.Delete(fn5.ToString());
                }
            }
            finally
            {
                // remove it
                SysFile.SafeDeleteFile(xGreatShaft.ToString());
            }
        }

        /// <summary>
        /// Creates the valuation reports.
        /// </summary>
        /// <param name="profilePath">The profile path.</param>
        /// <param name="reportFiles">The report files.</param>
        /// <param name="tmpFile">The TMP file.</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateValuationReports(string profilePath, StringCollection reportFiles, string tmpFile)
        {
            var progressEnabled = true;

            // Uses the XVAB flags. The data report writes base.ED2, since tmpFile is the VALARC
            // base, and is zipped into base.XML under the name EstimateDataReport; the PDF goes to
            // reportFiles[2] and is zipped into base.PDF.
            var doEstimateDataReport = _rptsDoc.RunDataXML(UploadEstType.XVAB);
            var doPdfReport = _rptsDoc.RunPDF(UploadEstType.XVAB);

            var numSteps = 0;
            var step = 0;
            numSteps += doEstimateDataReport ? 1 : 0;
            numSteps += doPdfReport ? 1 : 0;
            SetupProgressProvider(numSteps, out progressEnabled);

            var result = true;
            if (doEstimateDataReport)
            {
                if (_progress != null)
                {
                    _progress.SetN(++step);
                    _progress.SetAction("Creating XML Reports");
                }
                result = CreateEstimateDataReportXml(tmpFile, profilePath);
                if (result)
                {
                    var fn = new XwFilename(reportFiles[1]);
                    fn.SetExtension(XML_CONST);
                    string reason;
                    result = ZipReportFiles(new Queue<string>(new[] { reportFiles[1] }), fn,
                      new Queue<String>(new[] { "EstimateDataReport" }), "XML", out reason);
                    if (!result)
                        ErrorMsg = reason;
                }
            }

            if (result && doPdfReport)
            {
                if (_progress != null)
                {
                    _progress.SetN(++step);
                    _progress.SetAction("Creating PDF Reports");
                }
                var names = new Queue<string>();
                result = CreateValuationPdfReport(reportFiles, names);

                if (result)
                {
                    var fn = new XwFilename(reportFiles[2]);
                    fn.SetExtension(PDF_CONST);
                    string reason;
                    result = ZipReportFiles(new Queue<string>(new[] { reportFiles[2] }), fn, names, "PDF", out reason);
                    if (!result)
                        ErrorMsg = reason;
                }
            }

            if (progressEnabled)
                if (_progress != null) _progress.EnableParent(true);

            return result;
        }

        /// <summary>
        /// Gets the name of the valuation report.
        /// </summary>
        /// <returns>
        /// Valuation report name
        /// </returns>
        private string GetValuationReportName()
        {
            // Maps the valuation type to a template name; profile 9C appends _9C. Example:
            // Agreed_Value on profile 9C gives XV_AGR_REPORT_9C. A type not listed gives an empty
            // name, or just _9C on that profile.
            string repCode = string.Empty;

            switch (_estData.EstimateDoc.Info.ValuationType)
            {
                case ValuationType.Reconstruction_Repair:
                    repCode = "XV_REPORT";
                    break;
                case ValuationType.Reconstruction_Repair_Commercial:
                    repCode = "XV_COMM_REPORT";
                    break;
                case ValuationType.Agreed_Value:
                    repCode = "XV_AGR_REPORT";
                    break;
                case ValuationType.Reconstruction_Repair_Mobile_Home:
                    repCode = "XV_CAB_REPORT";
                    break;
                case ValuationType.BoardingAndSecuringValuation:
                    repCode = "XV_CBWI_REPORT";
                    break;
                case ValuationType.Loss_Of_Use_Valuation:
                    repCode = "XV_MAN_REPORT";
                    break;
            }

            if (_estData.EstimateDoc.Info.ProfileCode == "9C")
                repCode += "_9C";

            return repCode;
        }

        /// <summary>
        /// Creates the valuation PDF report.
        /// </summary>
        /// <param name="reportFiles">The report files.</param>
        /// <param name="reportNames">The report names.</param>
        /// <returns>
        /// true if did the work.  Sets error message on error up super if errors.
        /// </returns>
        private bool CreateValuationPdfReport(StringCollection reportFiles, Queue<string> reportNames)
        {
            using (new WaitIndicator())
            {
                // Renders the valuation template straight to reportFiles[2], with XVAB data from
                // the CreateXVAB delegate, and queues a single name.
                var reportCodeToRun = GetValuationReportName();
                var printEngine = new DataPrinter(Cultures.CurrentCultureInfo, _estData, PrintFormat.PDF, reportCodeToRun, reportFiles[2], false);
                printEngine.RunPrintEngine(true, new FormsDataFactory(), new CreateXVABDelegate(XVABData.CreateXVAB), PdfPageSize.FromStaticApplicationRegion());
                reportNames.Enqueue("Valuation Report");
            }
            return true;
        }


        /// <summary>
        /// Attaches the valuation collected report.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="reportname">The reportname.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="dt">The dt.</param>
        private void AttachValuationCollectedReport(string filename, string reportname, string extension, int id, XWDateTime dt)
        {
            // Reads the whole file and adds it as a report collection entry with the given name,
            // extension, ID and modified time.
            var projReportColsDoc = _estData.EstimateDoc.ProjReportCols;
            var newReport = new ProjReportColDoc();

            var fs = new System.IO.FileStream(filename, System.IO.FileMode.Open);
            var fileData = new byte[fs.Length];

            fs.Read(fileData, 0, (int)fs.Length);
            fs.Close();

            newReport.Name = reportname;
            newReport.Extension = extension;
            newReport.ReportID = id;
            newReport.SetReport(fileData, extension);
            newReport.DateTimeModified = dt.DateTime;

            projReportColsDoc.Items.Add(newReport);
        }

        /// <summary>
        /// Attaches the valuation collected reports.
        /// </summary>
        /// <param name="reportFiles">The report files.</param>
        /// <returns>boolean if done work; else false and sets this.ErrorMsg</returns>
        private bool AttachValuationCollectedReports(StringCollection reportFiles)
        {
            // Both files share one new ID, then earlier reports that are no longer needed relative
            // to that ID are removed.
            var projReportColsDoc = _estData.EstimateDoc.ProjReportCols;
            var id = projReportColsDoc.GetNextAvailID();

            var xmlReport = new XwFilename(reportFiles[1]);
            xmlReport.SetExtension(XML_CONST);

            var pdfReport = new XwFilename(reportFiles[2]);
            pdfReport.SetExtension(PDF_CONST);

            var dt = new XWDateTime(true, SaveFormat.ANSI);

            if (_rptsDoc.RunDataXML(UploadEstType.XVAB))
                AttachValuationCollectedReport(xmlReport.ToString(), XML_CONST, ZEROZEROFOUR_CONST, id, dt);
            if (_rptsDoc.RunPDF(UploadEstType.XVAB))
                AttachValuationCollectedReport(pdfReport.ToString(), PDF_CONST, ZEROZEROSIX_CONST, id, dt);

            projReportColsDoc.RemovePrevNotNeededReports(id);

            return true;
        }

        /// <summary>
        /// Creates the valuation smart object.
        /// </summary>
        /// <param name="reportFiles">The report files.</param>
        /// <returns>true if did the work.  Sets error message on error up super if errors.</returns>
        private bool CreateValuationSmartObject(StringCollection reportFiles)
        {
            var info = _estData.EstimateDoc.Info;
            var addr = info.XactnetAddr = info.XactnetAddr.Trim();
            addr = addr.Trim();

            // Job gives the first-estimate Corcon type; else CorrectedCnt above 0 gives the
            // corrected valuation type, else the plain valuation type.
            var soType = (info.Status == ProjectStatus.Job) ? SmartObjectTypeEnum.OutgoingFirstEstimateCorcon
              : (info.CorrectedCnt > 0) ? SmartObjectTypeEnum.OutgoingCorrectedValuationEQ : SmartObjectTypeEnum.OutgoingValuationEQ;

            var so = new SmartObject(soType, _estData.Xm8State);

            var xnetInfo = _estData.EstimateDoc.XNetInfo;
            var trid1 = xnetInfo.TransactionID;

            // Without a transaction ID the object always goes to the fixed HOME recipient. With
            // one, the address rules match CreateSmartObject, including clearing addr when it has
            // no space, which decides Source.
            if (trid1.Length > 0)
            {
                if (addr.IndexOf(' ') != -1)
                {
                    var add = addr.Split(' ')[0];
                    so.Recipients.Add(add);
                }
                else
                {
                    if (addr.Length == 0)
                        so.Recipients.Add("XACTNET.HOME");
                    else
                        so.Recipients.Add(addr);
                    addr = "";
                }
            }
            else
            {
                so.Recipients.Add("XACTNET.HOME");
            }

            var attaches = so.Files;
            attaches.Add(new AttachedFile(reportFiles[0], ZIP_CONST, ZEROZEROONE_CONST, true, false));
            var fn2 = new XwFilename(reportFiles[1]);
            if (_rptsDoc.RunDataXML(UploadEstType.XVAB))
            {
                fn2.SetExtension(XML_CONST);
                attaches.Add(new AttachedFile(fn2.ToString(), XML_CONST, ZEROZEROFOUR_CONST, true, false));
            }
            if (_rptsDoc.RunPDF(UploadEstType.XVAB))
            {
                var fn3 = new XwFilename(reportFiles[2]);
                fn3.SetExtension(PDF_CONST);
                attaches.Add(new AttachedFile(fn3.ToString(), PDF_CONST, ZEROZEROSIX_CONST, true, false));
            }

            var profileCode = info.ProfileCode;
            var claim = string.Empty;

            // The claim contract ID is only filled for profile 2T; otherwise it is empty text.
            if (profileCode == "2T")
            {
                claim = _estData.EstimateDoc.Adm.CoverageLossInfo.GetClaimUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber_CAP_XX_1000));
            }

            var props = so.Properties;
            props.SetValue(PropertyID.ClaimNumber, info.ProjCode);
            props.SetValue(PropertyID.Application, "Jalterel");
            props.SetValue(PropertyID.Source, (addr.Length == 0) ? "XactCentral" : "Jalterel");
            props.Profile = profileCode;

            // A missing valuation ID is generated once from FLD, the current ticks and the user
            // code, and stored on the estimate so later sends reuse it.
            if (_estData.EstimateDoc.XNetInfo.ValuationID.Length == 0)
            {
                var date = DateTime.Now;
                _estData.EstimateDoc.XNetInfo.ValuationID = "FLD" + (date.Ticks) + _estData.Xm8State.UserCode;
            }
            props.SetValue(PropertyID.ValuationID, _estData.EstimateDoc.XNetInfo.ValuationID);


            props.SetValue(PropertyID.TransactionID, trid1, false);
            props.SetValue(PropertyID.PrivateUsersProperty4, xnetInfo.TransactionID2, false);
            props.SetValue(PropertyID.ClaimContractID, claim, false);
            props.SetValue(PropertyID.CorrectedCnt, info.CorrectedCnt.ToString());
            props.SetValue(PropertyID.PropertyRefID, info.ProjCode);
            if (_estData.Xm8State.IsAvailable(AvailableEnum.CLIENT_UNIQUE_ADMIN_ID))
            {
                props.SetValue(PropertyID.RIBranch, _estData.EstimateDoc.Adm.BranchNumber, false);
                props.SetValue(PropertyID.RIFileNumber, _estData.EstimateDoc.Adm.FileNumber, false);
            }
            // The FLD error group applies only to non-Galtavex company types on non-corrected
            // objects.
            if (!CoreStateBase.IsGaltavexCompanyType(_estData.Xm8State))
            {
                if (soType != SmartObjectTypeEnum.OutgoingCorrectedEstimate && soType != SmartObjectTypeEnum.OutgoingCorrectedValuationEQ)
                {
                    props.SetValue(PropertyID.Error_Group, "FLD");
                }
            }
            props.SetValue(PropertyID.OrderOnlineURL, _estData.EstimateDoc.Prm.OrderOnlineURL, false);
            var asgnCode = info.AsgnCode;

            if (_estData.Xm8State.CompanyType == CompanyTypeEnum.Galtavex && info.IsAsgn() &&
              info.SystemID.Length > 0 && !info.IsFieldAsgn() && asgnCode.CompareTo("XCORESTX") != 0)
            {
                props.Add(new Property(PropertyID.OutgoingStatus, "Recipient Change"));
            }


            // When Create fails, false is returned and the stamp is not stored.
            if (!so.Create(DirectoryType.Outbox, _estData.Xm8Tables.Core))
                return false;
            info.SmartObjFilename = so.Record.Stamp;
            _estData.EstimateDoc.XMLChanged = true;

            return true;
        }

        /// <summary>
        /// Creates the val smart object.
        /// </summary>
        /// <param name="reportFiles">The report files.</param>
        /// <returns>true if did the work.  Sets error message on error up super if errors.</returns>
        private bool DCOLCreateValSmartObject(StringCollection reportFiles)
        {
            // Sentbox collaboration object for a valuation. Its XML and PDF attachments are the
            // archive's base name with those extensions in the archive's folder. A missing
            // valuation ID becomes the current ticks and marks the estimate changed.
            var claim = _estData.EstimateDoc.Adm.CoverageLossInfo.GetClaimUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber_CAP_XX_1000));

            var so = new SmartObject(SmartObjectTypeEnum.From_Busn, _estData.Xm8State)
            {
                DestinationApplication = "Jalterel"
            };
            var xmlFileName = Path.GetDirectoryName(reportFiles[0]);
            var xmlFileCore = Path.GetFileNameWithoutExtension(reportFiles[0]);
            var xmlFile = new XwFilename(xmlFileCore, XML_CONST, xmlFileName);
            var pdfFile = new XwFilename(xmlFileCore, PDF_CONST, xmlFileName);

            var attaches = so.Files;
            attaches.Add(new AttachedFile(reportFiles[0], ZIP_CONST, ZEROZEROONE_CONST, true, false));
            attaches.Add(new AttachedFile(xmlFile.ToString(), XML_CONST, ZEROZEROFOUR_CONST, true, false));
            attaches.Add(new AttachedFile(pdfFile.ToString(), PDF_CONST, ZEROZEROSIX_CONST, true, false));

            var props = so.Properties;
            props.Profile = "2T";
            props.SetValue(PropertyID.ClaimContractID, claim);
            props.SetValue(PropertyID.CorrectedCnt, _estData.EstimateDoc.Info.CorrectedCnt.ToString());
            props.SetValue(PropertyID.PropertyRefID, _estData.EstimateDoc.Info.ProjCode);
            props.SetValue(PropertyID.ClaimNumber, _estData.EstimateDoc.Info.ProjCode);
            if (_estData.EstimateDoc.XNetInfo.ValuationID.Length == 0)
            {
                var date = DateTime.Now;
                _estData.EstimateDoc.XNetInfo.ValuationID = date.Ticks.ToString();
                _estData.EstimateDoc.XMLChanged = true;
            }
            props.SetValue(PropertyID.ValuationID, _estData.EstimateDoc.XNetInfo.ValuationID);


            so.Recipients.Add("FENDANEX.HOME");
            so.Sender = _dataColAddress;
            so.SourceApplication = "Jalterel";

            so.Create(DirectoryType.Sentbox, _estData.Xm8Tables.Core);
            SmartObjName = so.Record.Stamp;

            // we do not need these because we put them in a smart object
            System.IO.File.Delete(reportFiles[0]);
            System.IO.File.Delete(reportFiles[1]);
            System.IO.File.Delete(reportFiles[2]);
            xmlFile.Remove();
            pdfFile.Remove();

            //Save the estimate so that the XML flag for regular est saves the data.
            if (_estData.EstimateDoc.XMLChanged)
            {
                // A changed estimate is written back through the estimate table after the smart
                // object exists and the local files are gone.
                var refDoc = new EstimateDoc(_estData.EstimateDoc);
                var estTable = _estData.Xm8Tables.Estimate;
                estTable.UpdateDoc(_estData.Xm8State, refDoc.Info.ProfileCode,
                  refDoc.Info.ProjCode, refDoc);
            }

            return true;
        }
        #endregion
        #region Mini Update Methods for PSI
        /// <summary>
        /// Creates the automatic mini update.
        /// </summary>
        /// <param name="autoUpdate">The automatic update.</param>
        public void CreateAutoMiniUpdate([NotNull] Busi.EstimateData.AutoUpdateData autoUpdate)
        {
            // Reduces the auto-update data to a project document and sends that as a mini update.
            var xmsg = autoUpdate.CreateReducedXML();
            CreateAutoMiniUpdate(xmsg);
        }


        /// <summary>
        /// Creates the automatic mini update.
        /// </summary>
        /// <param name="projDoc">The proj document.</param>
        public void CreateAutoMiniUpdate([NotNull] ProjectDoc projDoc)
        { 
            // Sends projDoc as a mini update smart object with Error_Group MINI. Collaborate and
            // progress lock are turned off on projDoc before it is saved to a temp file, which is
            // deleted once the object exists.
            var smartObj = new SmartObject(SmartObjectTypeEnum.OutgoingFirstEstimateCorcon, _estData.Xm8State);
            var info = _estData.EstimateDoc.Info;

            var xnetInfo = _estData.EstimateDoc.XNetInfo;

            var addr = info.XactnetAddr = info.XactnetAddr.Trim();
            addr = addr.Trim();

            var props = smartObj.Properties;
            props.SetValue(PropertyID.ClaimNumber, info.ProjCode);
            props.SetValue(PropertyID.Application, "Jalterel");
            props.SetValue(PropertyID.Source, (addr.Length == 0) ? "XactCentral" : "Jalterel");
            props.Profile = info.ProfileCode;
            props.SetValue(PropertyID.ClaimContractID, _estData.EstimateDoc.Adm.CoverageLossInfo.GetClaimUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.ClaimNumber_CAP_XX_1000)));
            props.SetValue(PropertyID.Error_Group, "MINI");

            props.SetValue(PropertyID.TransactionID, xnetInfo.TransactionID, false);
            props.SetValue(PropertyID.PrivateUsersProperty4, xnetInfo.TransactionID2, false);
            props.SetValue(PropertyID.PropertyRefID, info.ProjCode);
            if (_estData.Xm8State.IsAvailable(AvailableEnum.CLIENT_UNIQUE_ADMIN_ID))
            {
                props.SetValue(PropertyID.RIBranch, _estData.EstimateDoc.Adm.BranchNumber);
                props.SetValue(PropertyID.RIFileNumber, _estData.EstimateDoc.Adm.FileNumber);
            }

            // Uses IsFieldEstimate as set on this instance; recipient rules otherwise match
            // CreateSmartObject, while Source was already set above from the trimmed address.
            if (IsFieldEstimate)
            {
                smartObj.Recipients.Add("XACTNET.HOME");
            }
            else
            {
                if (addr.IndexOf(' ') != -1)
                {
                    var add = addr.Split(' ')[0];
                    smartObj.Recipients.Add(add);
                }
                else
                {
                    smartObj.Recipients.Add(addr.Length != 0 ? addr : "XACTNET.HOME");
                }
            }

            var tempFile = XwFilename.GetNewTempFilename();
            try
            {
                projDoc.Info.Collaborate = false;
                projDoc.Info.ProgressLock = false;
                projDoc.DoubleZip = false;
                projDoc.Save(tempFile.ToString(), true);

                smartObj.Files.Add(new AttachedFile(tempFile.ToString(), ZIP_CONST, ZEROZEROONE_CONST, true, false));
                smartObj.Create(DirectoryType.Outbox, _estData.Xm8Tables.Core);

                RemoveSmartObjects(false, false, true);//In case est was previously auto uploaded as full estimate.

                // Stored after the removal call, so the new stamp is not among those deleted.
                info.SmartObjFilenameMiniUpdate = smartObj.Record.Stamp;
            }
            finally
            {
                // remove it
                File.Delete(tempFile.ToString());
            }
        }
       
        /// <summary>
        /// Removes the smart objects.
        /// </summary>
        /// <param name="main">if set to <c>true</c> [main].</param>
        /// <param name="update">if set to <c>true</c> [update].</param>
        /// <param name="mini">if set to <c>true</c> [mini].</param>
        private void RemoveSmartObjects(bool main, bool update, bool mini)
        {
            // Collects the stored stamps for the selected kinds, has the outbox delete those that
            // are not reserved, and clears the selected stamp fields whether or not they were
            // deleted.
            var info = _estData.EstimateDoc.Info;
            var stampsToDelete = new List<string>();
            if (main)
                stampsToDelete.Add(info.SmartObjFilename);
            if (update)
                stampsToDelete.Add(info.SmartObjFilenameUpdate);
            if (mini)
                stampsToDelete.Add(info.SmartObjFilenameMiniUpdate);

            _estData.Xm8Tables.Core.SmartObject.DeleteFromOutboxIfNotReserved(stampsToDelete.ToArray());
            if (main) info.SmartObjFilename = "";
            if (update) info.SmartObjFilenameUpdate = "";
            if (mini) info.SmartObjFilenameMiniUpdate = "";
        }
        #endregion

        /// <summary>
        /// Determines whether the file name does not refer to the company header image.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns><c>true</c> if the file is not the company header image; otherwise, <c>false</c>.</returns>
        private bool IsNotCompanyHeaderImage(string fileName)
        {
            // Removes every EXT from the header image's external file ID and tests whether
            // fileName contains the rest. Example: ID HDREXT gives HDR, so any name containing HDR
            // counts as the header image.
            return !fileName.Contains(Regex.Replace(this._estData.EstimateDoc.Prm.CompanyHeader.ImageExternalFileID, "EXT", ""));
        }
    }
}
