/*
 * Collects a list of report sources (tag report, stored report templates, custom files held as
 * bytes, profile template documents and estimate attachments) and expands each one into a concrete
 * file in a temporary folder. It can then convert Word, Excel, image and text outputs to PDF and
 * merge all PDFs into one file. Callers add sources through the Add methods, then call Expand or
 * ExpandAsync; the Add methods, RemoveFile and Expand refuse to act while IsExpanding or
 * IsExpanded is true. Expansion walks _files in order, dispatches on each entry's Source to a
 * private Expand helper, and appends each non-null result to _expanded. The two state flags are
 * read and written under a shared mutex, so they can be polled from another thread while
 * ExpandAsync runs. Progress and completion are reported through the two delegates, and a false
 * answer from the progress callback stops the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PageSize = Core.Rpt.Data.PageSize;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss;
using Ixrerio.MP.Global.Model;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.UI.CovLoss;
using Ixrerio.UI.Global;
using Ixrerio.UI.PrintLib;
using System.Linq;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Class to manage creation of a custom report bundle. It expands all macros and images in report template groups
    /// </summary>
	public class ReportMacroExpander : IDisposable
	{
        #region Delegates
		/// <summary>
		/// During the file loop currentStep runs from 1 to totalSteps; during PDF conversion it is
		/// the zero-based index into the expanded list. Returning false asks Expand to stop.
		/// </summary>
		public delegate bool ExpandProgressUpdated(ReportMacroExpander rme, string stepName, int currentStep, int totalSteps);
		/// <summary>
		/// Expand calls this only after the file loop has started, when the run completes, is
		/// cancelled or throws. The early refusals (already expanding or expanded, temp folder not
		/// created) return false without calling it. The second argument receives Expand's success
		/// flag.
		/// </summary>
		public delegate void ExpandFinished(ReportMacroExpander rme, bool errors, bool cancelled);
        #endregion

        #region Fields
		/// <summary>
		/// Extensions without a leading dot, matched by IsImage against the end of a name ignoring
		/// case, so "scan.JPG" and "scan.jpeg" both count as images.
		/// </summary>
		private static readonly List<string> ImageExtensionList = new List<string>(new [] { "jpg", "jpeg", "tif", "tiff", "gif", "bmp", "png", "wmf" });
        /// <summary>
        /// Output entries produced by Expand, in the order their sources were expanded; after a
        /// merge the PDF entries are replaced by one merged entry appended at the end.
        /// </summary>
        private readonly List<MacroFile> _expanded = new List<MacroFile>();
        /// <summary>
        /// Input entries queued by the Add methods; Expand reads them in list order and never adds
        /// to or removes from this list.
        /// </summary>
        private readonly List<MacroFile> _files = new List<MacroFile>();
	    /// <summary>
	    /// Template table used to look up and render stored reports and the image, TAKEOFFS, SKETCH
	    /// and ROOF_ANNOTATIONS sub-documents; the shorter constructors take it from the estimate's
	    /// core tables.
	    /// </summary>
	    private readonly IReportTemplate _reportTemplate;
		private bool _isExpanded;
        private bool _isExpanding;
        /// <summary>
        /// Guards _isExpanded and _isExpanding only; the lists are not locked. Dispose(true) sets
        /// it to null, after which the flag properties cannot be read or written.
        /// </summary>
        private Mutex _flagMutex = new Mutex();
        /// <summary>
        /// Created afresh by Expand through CreateNew; every expanded, converted and merged file is
        /// written under its Path, and ClearExpandedData deletes it.
        /// </summary>
        private TempFolder _tempFolder = new TempFolder(false);
        #endregion

        #region Properties
		/// <summary>
		/// Returned as a read-only wrapper so callers cannot change the list that IsImage checks.
		/// </summary>
		public static IList<string> ImageExtensions
		{
            [return: NotNull]
			get { return ImageExtensionList.AsReadOnly(); }
		}

	    /// <summary>
	    /// When true, Expand runs ConvertExpandedToPdf after all sources are expanded and before
	    /// any merge.
	    /// </summary>
	    public bool ConvertToPdf { get; set; }

        // Reference to estimate data
		public EstData EstimateData { get; private set; }

		/// <summary>
		/// Read-only view over _expanded that reflects later changes, so it is complete only after
		/// finishCb reports the end.
		/// </summary>
		public IList<MacroFile> Expanded
		{
			get { return _expanded.AsReadOnly(); }
		}
		public IList<MacroFile> Files
		{
			get { return _files.AsReadOnly(); }
		}

		/// <summary>
		/// ReleaseMutex is only called when WaitOne reported the lock as taken, because a Mutex
		/// must be released by the thread that owns it. Nothing in this class sets the flag back to
		/// false, so after a completed Expand the Add methods, RemoveFile and Expand refuse further
		/// work on this instance.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				bool result = _flagMutex.WaitOne();
				bool b = _isExpanded;
				if (result)
				{
					_flagMutex.ReleaseMutex();
				}
				return b;
			}

			private set
			{
				bool result = _flagMutex.WaitOne();
				_isExpanded = value;
				if (result)
				{
					_flagMutex.ReleaseMutex();
				}
			}
		}

        /// <summary>
        /// Uses the same locking pattern as IsExpanded. It is true from the start of Expand until
        /// the run completes, is cancelled or catches an exception; Clear and ClearExpandedData
        /// refuse while it is true.
        /// </summary>
        public bool IsExpanding
        {
            get
            {
                bool result = _flagMutex.WaitOne();
                bool b = _isExpanding;
                if (result)
                {
                    _flagMutex.ReleaseMutex();
                }
                return b;
            }

            private set
            {
                bool result = _flagMutex.WaitOne();
                _isExpanding = value;
                if (result)
                {
                    _flagMutex.ReleaseMutex();
                }
            }
        }

		/// <summary>
		/// When true, Expand calls MergeExpandedPdfs after any conversion, combining every expanded
		/// entry whose Format is Pdf.
		/// </summary>
		public bool MergePdfs { get; set; }

		public string Name { get; set; }
		#endregion

		/// <summary>
		/// Uses the estimate's own core report template and turns conversion and merging off.
		/// estimateData is dereferenced in the constructor chain, so a null value throws before the
		/// body runs.
		/// </summary>
		public ReportMacroExpander([NotNull] string name, [NotNull] EstData estimateData) : this(name, estimateData, estimateData.Xm8State.CoreTables.ReportTemplate, false, false) {}
        public ReportMacroExpander([NotNull] string name, [NotNull] EstData estimateData, IReportTemplate reportTemplate) : this(name, estimateData, reportTemplate, false, false) {}
		public ReportMacroExpander([NotNull] string name, [NotNull] EstData estimateData, bool convertToPdf, bool mergePdfs) : this(name, estimateData, estimateData.Xm8State.CoreTables.ReportTemplate, convertToPdf, mergePdfs) {}

	    /// <summary>
	    /// All shorter overloads end here. The flags are written directly rather than through the
	    /// guarded properties, since no other thread can see the object yet.
	    /// </summary>
	    public ReportMacroExpander([NotNull] string name, [NotNull] EstData estimateData, IReportTemplate reportTemplate, bool convertToPdf, bool mergePdfs)
		{
			_reportTemplate = reportTemplate;
            EstimateData = estimateData;
            _isExpanded = false;
            _isExpanding = false;
			ConvertToPdf = convertToPdf;
            MergePdfs = mergePdfs;
			Name = name;
		}
		/// <summary>
		/// Runs Clear, which deletes the temp folder and empties both lists. Dispose suppresses
		/// this finalizer, so after Dispose the temp folder is removed only by an explicit Clear or
		/// ClearExpandedData call.
		/// </summary>
		~ReportMacroExpander()
		{
			Clear();
		}

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only the mutex is released here; files and the temp folder are left to Clear.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_flagMutex != null)
                {
                    _flagMutex.Dispose();
                    _flagMutex = null;
                }
            }
        }

	    /// <summary>
	    /// FileName is the fixed "TAG", which ExpandTagFile uses as the base of the output name;
	    /// the entry carries TypeCode "AR".
	    /// </summary>
	    public bool AddTagReport([NotNull] string desc)
		{
			if (String.IsNullOrEmpty(desc))
			{
				return false;
			}
			if (IsExpanding || IsExpanded)
			{
				return false;
			}
			MacroFile file = new MacroFile
			{
				Desc = desc,
				FileName = "TAG",
				Format = MacroFileFormat.Pdf,
				IsTemporary = false,
				Source = MacroFileSource.Tag,
				TypeCode = "AR"
			};
			_files.Add(file);
			return true;
		}
		/// <summary>
		/// name must be a report template key, because ExpandStockReport passes FileName to the
		/// template table Get calls; TypeCode starts empty and is set during expansion.
		/// </summary>
		public bool AddStockReport([NotNull] string name, [NotNull] string desc)
		{
			if (String.IsNullOrEmpty(name) || String.IsNullOrEmpty(desc))
			{
				return false;
			}
			if (IsExpanding || IsExpanded)
			{
				return false;
			}
			MacroFile file = new MacroFile
			{
				Desc = desc,
				FileName = name,
				Format = MacroFileFormat.Pdf,
				IsTemporary = false,
				Source = MacroFileSource.Stock,
				TypeCode = string.Empty
			};
			_files.Add(file);
			return true;
		}
		/// <summary>
		/// The bytes stay in memory until ExpandCustomFile writes them to the temp folder. Format
		/// is derived from the extension of fileName, so "notes.PDF" becomes Pdf.
		/// </summary>
		public bool AddCustomReport([NotNull] string fileName, [NotNull] string desc, byte[] externalFileBytes, [NotNull] string typeCode)
		{
            if (String.IsNullOrEmpty(fileName) || String.IsNullOrEmpty(desc) || String.IsNullOrEmpty(typeCode))
			{
				return false;
			}
			if (IsExpanding || IsExpanded)
			{
				return false;
			}
			MacroFile file = new MacroFile
			{
				FileName = fileName,
				Desc = desc,
                TypeCode = typeCode,
				IsTemporary = false,
				Source = MacroFileSource.Custom,
				Format = GetFileFormatFromFilename(fileName),
				ExternalFileBytes = externalFileBytes
			};
			_files.Add(file);
			return true;
		}

		/// <summary>
		/// Unlike name and typeCode, profileCode may be empty; ExpandTemplateDoc uses it to build
		/// the profile data key. Format comes from the extension of name.
		/// </summary>
		public bool AddTemplateDocument(string name, string profileCode, string typeCode)
		{
            if (String.IsNullOrEmpty(name) || String.IsNullOrEmpty(typeCode))
			{
				return false;
			}
			if (IsExpanding || IsExpanded)
			{
				return false;
			}
			MacroFile file = new MacroFile
			{
				Desc = name,
				FileName = name,
				IsTemporary = false,
				Source = MacroFileSource.Template,
				TypeCode = typeCode,
				ProfileCode = profileCode,
				Format = GetFileFormatFromFilename(name)
			};
			_files.Add(file);
			return true;
		}
		/// <summary>
		/// name must be the numeric key of an estimate attachment in text form, because
		/// ExpandAttachedDoc converts it with Convert.ToInt32. The Format set here is later
		/// replaced using the attachment's own file name.
		/// </summary>
		public bool AddAttachedDocument(string name)
		{
			if (String.IsNullOrEmpty(name))
			{
				return false;
			}
			if (IsExpanding || IsExpanded)
			{
				return false;
			}
			MacroFile file = new MacroFile
			{
				Desc = name,
				FileName = name,
				IsTemporary = false,
				Source = MacroFileSource.AttachedDoc,
				Format = GetFileFormatFromFilename(name)
			};
			_files.Add(file);
			return true;
		}
		/// <summary>
		/// Refuses only while expanding, so it also works after a completed expansion; IsExpanded
		/// keeps its value.
		/// </summary>
		public bool Clear()
		{
			if (IsExpanding)
			{
				return false;
			}
            ClearExpandedData();
			_files.Clear();
			return true;
		}
		/// <summary>
		/// This does nothing while expansion is running. It deletes the whole temp folder,
		/// including every expanded and merged file.
		/// </summary>
		public bool ClearExpandedData()
		{
			if (IsExpanding)
			{
				return false;
			}
            if (_tempFolder != null)
            {
                _tempFolder.Delete();
            }
			_expanded.Clear();
			return true;
		}

        /// <summary>
        /// Synchronous core of the expansion and the target of ExpandAsync. A cancel from
        /// progressCb during the file loop returns true. Otherwise the return value is false if any
        /// source failed, the merge failed or an exception was caught.
        /// </summary>
        public bool Expand(ExpandProgressUpdated progressCb, ExpandFinished finishCb, bool includeMergedInDesc, [NotNull] CultureInfo cultureInfo, string currentUICulture, SysDictionary<string> imageFilterIDs)
        {
            if (IsExpanding || IsExpanded)
            {
				return false;
            }
            IsExpanding = true;
            // A fresh temp folder is made for each run; on failure IsExpanding is reset so a later
            // call can retry.
            if (_tempFolder.CreateNew(false) == false)
            {
                IsExpanding = false;
                Log.WriteLog("Failed to create temporary output folder for expansion of macro '{0}'", Name);
                return false;
            }
            // Sets the shared culture before any report is produced, so every expander in the loop
            // works with the caller's culture; ExpandAsync captures this value on the calling
            // thread.
            Cultures.CurrentInfo = cultureInfo;
            bool success = true;
            try
            {
                // Each source is one step: with three files the callback sees steps 1/3, 2/3 and
                // 3/3, each before the matching source is expanded.
                for (int i = 0; i < _files.Count; ++i)
                {
                    MacroFile file = _files[i];
                    string desc = Path.GetFileName(file.FileName);
                    MacroFile expandedFile = null;
                    // A false answer stops before this file is expanded, deletes whatever earlier
                    // files produced and reports cancelled to finishCb.
                    if (progressCb != null && progressCb(this, RS.PRINT_MACRO_EXPANDING_0(desc), i + 1, _files.Count) == false)
                    {
                        IsExpanding = false;
                        // Clear expanded data and return, client does not want button commands for cancelled reports
                        ClearExpandedData();
                        if (finishCb != null)
                        {
                            finishCb(this, success, true);
                        }
                        return true;
                    }

                    // A Source value without a case leaves expandedFile null, which counts as a
                    // failure below.
                    switch (file.Source)
                    {
                        case MacroFileSource.Tag :
                            expandedFile = ExpandTagFile(file, currentUICulture);
                            break;
                        case MacroFileSource.Stock :
                            expandedFile = ExpandStockReport(file, currentUICulture, imageFilterIDs);
                            break;
                            case MacroFileSource.Custom:
						    expandedFile = ExpandCustomFile(file);
						    break;
						case MacroFileSource.Template:
						    expandedFile = ExpandTemplateDoc(file);
						    break;
						case MacroFileSource.AttachedDoc:
						    expandedFile = ExpandAttachedDoc(file);
						    break;
					}

                    // One failed source makes success false, but the loop continues so the other
                    // sources are still produced.
                    success &= expandedFile != null;
                    if (expandedFile == null)
                    {
                Log.WriteLog("Failed to expand file " + file.FileName);
                    }
                    else
                    {
                        _expanded.Add(expandedFile);
                    }
                }
                if (ConvertToPdf)
                {
					bool cancelled = false;
                    // A false result clears all expanded output and ends the run; finishCb gets
                    // false as its success argument here, and the method returns the cancelled
                    // flag.
                    if (ConvertExpandedToPdf(progressCb, ref cancelled) == false)
                    {
                        IsExpanding = false;
                        // Clear expanded data and return, client does not want button commands for incomplete reports
                        ClearExpandedData();
                        if (finishCb != null)
                        {
                            finishCb(this, false, cancelled);
                        }
                        return cancelled;
                    }
                }
                // The merge result is folded into success. The progress callback is told about the
                // merge only afterwards and its answer is ignored, so merging cannot be cancelled.
                if (MergePdfs)
                {
                    success &= MergeExpandedPdfs(includeMergedInDesc);
                    if (progressCb != null)
                    {
                        progressCb(this, RS.PRINT_MACRO_MERGING_PDFS, 1, 1);
                    }
                }

                // IsExpanded is set before IsExpanding is cleared, so a poller never sees both
                // false between the end of work and completion.
                IsExpanded = true;
                IsExpanding = false;
                if (finishCb != null)
                {
					// When at least one file was produced, finishCb is told the run succeeded even
					// if some sources failed, while the return value keeps the failure. With three
					// sources and one failure, finishCb gets true and Expand returns false.
					if (!success && _expanded.Count > 0)
					{
						success = true;
					}
                    finishCb(this, success, false);
                }
            }
            
            catch
            {
                // Any exception from an expander, the conversion or the merge ends the whole run:
                // expanded output is deleted and finishCb gets false for both success and
                // cancelled.
                IsExpanding = false;
                ClearExpandedData();
                if (finishCb != null)
                {
                    finishCb(this, false, false);
                }
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Matches by suffix only, ignoring case, so "photo.PNG" is an image; a null name returns
        /// false.
        /// </summary>
        public static bool IsImage([NotNull] string name)
        {
            if (name != null)
            {
                foreach (string ext in ImageExtensions)
                {
                    if (ext != null && name.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
		/// <summary>
		/// Runs Expand asynchronously through the delegate's BeginInvoke, passing the culture
		/// current on the calling thread and a null UI culture. Results arrive only through the
		/// callbacks, and this instance is passed as the state object.
		/// </summary>
		public void ExpandAsync(ExpandProgressUpdated progressCb, ExpandFinished finishCb, bool includeMergedInDesc, SysDictionary<string> imageFilterIDs)
        {
            ExpandAsyncHelper expander = Expand;
            expander.BeginInvoke(progressCb, finishCb, includeMergedInDesc, Cultures.CurrentInfo, null, imageFilterIDs, null, this);
        }

        /// <summary>
        /// Removes only the first entry whose FileName matches exactly, case included; returns
        /// false when none matches or when the expander is busy or already expanded.
        /// </summary>
        public bool RemoveFile([NotNull] string fileName)
        {
            if (String.IsNullOrEmpty(fileName) || IsExpanding || IsExpanded)
            {
                return false;
            }
            
            for (int i = 0; i < _files.Count; ++i)
            {
                if (_files[i].FileName == fileName)
                {
                    _files.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The flags live on the estimate's user settings object, not on this expander;
        /// GenerateReportFromTemplate reads them when deciding which sub-documents to attach.
        /// </summary>
        public void SetHideImagesAndSketch(bool hideImages, bool hidbrimeRel)
        {
            EstimateData.Xm8State.UserSettings.HideImagesInReportMacroReports = hideImages;
            EstimateData.Xm8State.UserSettings.HidbrimeRelInReportMacroReports = hidbrimeRel;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Converts those expanded files that can be in PDF format to PDF format.
        /// </summary>
        /// <param name="progressCb"></param>
		/// <param name="cancelled"></param>
        /// <returns>True when the process finished or was cancelled</returns>
        private bool ConvertExpandedToPdf(ExpandProgressUpdated progressCb, ref bool cancelled)
        {
            // Keep track of whether we've already opened Word and Excel in case we
            // need to convert multiple files, conserves computer resources.
			bool wordOpened = false;
            // Word and Excel are opened once before the loop and closed after it; each flag
            // records whether this method opened the application, so only those are closed.
            if (MicrosoftOfficeUtil.CanConvertWordToPdf)
            {
                wordOpened = MicrosoftOfficeUtil.OpenWordApplication();
            }

            bool excelOpened = false;
            if (MicrosoftOfficeUtil.CanConvertExcelToPdf)
            {
                excelOpened = MicrosoftOfficeUtil.OpenExcelApplication();
            }

            // Entries are converted in place: a successful conversion rewrites the entry's
            // FileName, Format and IsTemporary.
            for (int i = 0; i < _expanded.Count; ++i)
            {
                MacroFile file = _expanded[i];
                string desc = Path.GetFileName(file.FileName);
                // Stock and tag outputs are skipped, since their expanders already write PDF;
                // entries whose format is Pdf or Unknown pass through the switch unchanged.
                if (file.FileName != null && (file.Source == MacroFileSource.Custom ||
					                          file.Source == MacroFileSource.Template || 
					                          file.Source == MacroFileSource.AttachedDoc))
                {
                    // A cancel here sets cancelled and returns true at once.
                    if (progressCb != null && !progressCb(this, RS.PRINT_MACRO_CONVERTING_TO_PDF_0(desc), i, _expanded.Count))
                    {
                        cancelled = true;
                        return true;
                    }

                    switch (file.Format)
                    {
                        case MacroFileFormat.Word:
                        case MacroFileFormat.Excel:
                            {
                                // The PDF gets a free name in the temp folder derived from the
                                // source name, so report.docx targets report.pdf or a variant if
                                // that exists.
                                string dest = SysFile.GetNextAvailableFileName(Path.Combine(_tempFolder.Path, Path.GetFileNameWithoutExtension(file.FileName) + ".pdf"));
                                // If the helper cannot convert the file, the entry stays in its
                                // original format and the loop moves on without counting an error.
                                if (!MicrosoftOfficeUtil.CanConvertToPdf(file.FileName) || MicrosoftOfficeUtil.ConvertOfficeFileToPdf(file.FileName, ref dest) != PdfConversionResult.Success)
                                {
                                    continue;
                                }
                                // The source is deleted only when it is a temporary file this
                                // expander wrote, so a caller's original file is not removed.
                                if (file.IsTemporary)
                                {
                                    File.Delete(file.FileName);
                                }
                                file.FileName = dest;
                                file.Format = MacroFileFormat.Pdf;
                                file.IsTemporary = true;
                            }
                            break;
                        case MacroFileFormat.Image:
                            {
                                // Unlike the Office branch, no free name is looked for;
                                // ConvertImageToPdf opens dest with FileMode.Create and overwrites
                                // an existing file.
                                string dest = Path.Combine(_tempFolder.Path, Path.GetFileNameWithoutExtension(file.FileName) + ".pdf");
                                if (!ConvertImageToPdf(file.FileName, ref dest))
                                {
                                    continue;
                                }
                                if (file.IsTemporary)
                                {
                                    File.Delete(file.FileName);
                                }
                                file.FileName = dest;
                                file.Format = MacroFileFormat.Pdf;
                                file.IsTemporary = true;
                            }
                            break;
                        case MacroFileFormat.Text:
                            {
                                // PageSize dimensions are in inches and are converted to points
                                // for the iTextSharp rectangle.
                                float pageWidth = Converter.InchesToPoints(PageSize.Width);
                                float pageHeight = Converter.InchesToPoints(PageSize.Height);

                                // create a new docuemnt with the page size we like
                                var doc = new Document(new Rectangle(0, 0, pageWidth, pageHeight));
                                string dest = Path.Combine(_tempFolder.Path, Path.GetFileNameWithoutExtension(file.FileName) + ".pdf");
                                // FileMode.CreateNew throws if dest already exists; the exception
                                // leaves this method and reaches Expand's catch, which discards
                                // the whole run.
                                PdfWriter.GetInstance(doc, new FileStream(dest, FileMode.CreateNew));
                                doc.Open();
                                // Each line of the text file becomes its own paragraph, so blank
                                // lines become empty paragraphs.
                                File.ReadAllLines(file.FileName).ToList().ForEach(line => doc.Add(new Paragraph(line)));
                                doc.Close();
                                if (file.IsTemporary)
                                {
                                    File.Delete(file.FileName);
                                }

                                file.FileName = dest;
                                file.Format = MacroFileFormat.Pdf;
                                file.IsTemporary = true;
                            }
                            break;
                    }
                }
            }
            if (wordOpened)
            {
                MicrosoftOfficeUtil.CloseWordApplication();
            }

            if (excelOpened)
            {
                MicrosoftOfficeUtil.CloseExcelApplication();
            }
            return true;
        }
        /// <summary>
        /// Writes one image into a PDF using one of three layouts: as is, on a rotated page, or
        /// scaled to the printable area. An empty dest is replaced by a temp file name. Exceptions
        /// are logged and turned into false.
        /// </summary>
        private static bool ConvertImageToPdf([NotNull] string source, ref string dest)
        {
            if (String.IsNullOrEmpty(source))
            {
                return false;
            }
            if (String.IsNullOrEmpty(dest))
            {
                dest = Paths.GetTempFilename(".pdf");
                if (String.IsNullOrEmpty(dest))
                {
                    return false;
                }
            }
            bool success;
            var doc = new Document();
            try
            {
                // The writer is attached before Open, as iTextSharp requires.
                PdfWriter.GetInstance(doc, new FileStream(dest, FileMode.Create));

                var img = Image.GetInstance(source);

                doc.Open();

                // The printable area is the page minus its margins, in points, on the Document's
                // default page size.
                float printableWidth = doc.PageSize.Width - (doc.LeftMargin + doc.RightMargin); 
                float printableHeight = doc.PageSize.Height - (doc.BottomMargin + doc.TopMargin); 

                // If the image fits on one page, add it to the document.

                if (img.Width <= printableWidth && img.Height <= printableHeight)
                {
                    doc.Add(img);
                }

                // If the image will fit on one page if we rotate the paper, rotate it and add the image.
                else if (img.Width <= printableHeight && img.Height <= printableWidth)
                {
                    // Example: with a printable area of 500 by 700, a 650 by 450 image is too wide
                    // for portrait but fits once the sides are swapped, so the page is rotated and
                    // the image is added at full size.
                    doc.SetPageSize(doc.PageSize.Rotate());
                    doc.Add(img);
                }

                // Finally, if we must scale, try to fit the image on one page while we scale
                // and add the image if successful. Note that with large images this algorithm
                // can take quite a bit (like 1 minute), but when adding large images we expect
                // it to take a long time.

                else 
                {
                    // imgRatio holds the printable area's width over height and imageRatio the
                    // picture's. When one is landscape and the other portrait, the page is rotated
                    // and the printable sizes are swapped to match.
                    float imgRatio = printableWidth / printableHeight;

                    float imageRatio = img.Width / img.Height;
                    if (imgRatio >= 1 && imageRatio < 1)
                    {
                        doc.SetPageSize(doc.PageSize.Rotate());
                        doc.NewPage();
                        float temp = printableWidth;
                        printableWidth = printableHeight;
                        printableHeight = temp;
                    }
                    else if (imgRatio < 1 && imageRatio >= 1)
                    {
                        doc.SetPageSize(doc.PageSize.Rotate());
                        doc.NewPage();
                        float temp = printableWidth;
                        printableWidth = printableHeight;
                        printableHeight = temp;
                    }
                    float scalePercent;

                    // The side that overflows by more points decides the scale. Example: printable
                    // 500 by 700 and a 2000 by 1000 image; the orientations differ, so the area
                    // becomes 700 by 500, width overflows by 1300 against 500, and the scale is
                    // 100 * 700 / 2000 = 35 percent, giving 700 by 350.
                    if (img.Width - printableWidth >= img.Height - printableHeight)
                    {
                        scalePercent = 100 * (printableWidth / img.Width);
                    }
                    else
                    {
                        scalePercent = 100 * (printableHeight / img.Height);
                    }
                    // Using the same percentage on both axes keeps the aspect ratio.
                    img.ScalePercent(scalePercent, scalePercent);
                    doc.Add(img);
                }

                success = true;
            }
            catch (Exception e)
            {
                Log.LogException(e);
                success = false;
            }
            finally
            {
                // Close finishes the PDF; it is skipped when Open was never reached, for example
                // when the image could not be loaded.
                if (doc.IsOpen())
                    doc.Close();
            }
            return success;
        }
        /// <summary>
        /// Writes the stored bytes to the temp folder under the entry's own file name and prepares
        /// them by format. Encrypted PDFs are decrypted; Word and Excel files go through
        /// CreateFinalDraftOfFile; any other format returns the copy with its original FileName and
        /// flags. A null result counts as a failed source in Expand.
        /// </summary>
        private MacroFile ExpandCustomFile([NotNull] MacroFile file)
		{
			if (file == null || String.IsNullOrEmpty(file.FileName) || file.ExternalFileBytes.Length == 0)
			{
				return null;
			}
			MacroFile expandedFile = new MacroFile(file);
			switch (file.Format)
			{
				case MacroFileFormat.Pdf:
				{
				    // Only the last path segment of FileName is used for the copy.
				    string fique = Path.Combine(_tempFolder.Path, Path.GetFileName(expandedFile.FileName));
                    if (fique == null) return null;
                    File.WriteAllBytes(fique, file.ExternalFileBytes);
					PdfReader reader = new PdfReader(fique);
					// The decrypted copy goes to a side file with a "tmp" suffix, so report.pdf is
					// decrypted to report.pdftmp, which then replaces the written copy.
					if (reader.IsEncrypted())
					{
						try
						{
							string outputFilename = fique + "tmp";
						    Exception decryptionException;
						    PDFEncryption.DecryptPDFFile(fique, outputFilename, out decryptionException);
							File.Delete(fique);
							File.Move(outputFilename, fique);
							expandedFile.FileName = fique;
							expandedFile.IsTemporary = true;
						}
						catch (BadPasswordException)
						{
							// password cannot be removed- attach anyway
							expandedFile.FileName = fique;
							expandedFile.IsTemporary = true;
						}
					}
					else
					{
						expandedFile.FileName = fique;
						expandedFile.IsTemporary = true;
					}
				}
				break;
				case MacroFileFormat.Word:
				{
					string fiq = Path.Combine(_tempFolder.Path, Path.GetFileName(expandedFile.FileName));
					expandedFile.IsTemporary = true;
					File.WriteAllBytes(fiq, file.ExternalFileBytes);
					string dest = null;
					string errorMessage = null;
					// CreateFinalDraftOfFile may change fiq through ref, and the entry points at
					// the resulting path; on failure the error message is logged and the entry is
					// dropped.
					if (WordBusi.CreateFinalDraftOfFile(ref fiq, true, EstimateData, EstimateData.Xm8State, out dest, out errorMessage))
					{
						expandedFile.FileName = fiq;
					}
					else
					{
						Log.WriteLog(LogLevel.Error, "CreateFinalDraftOfFile() error:\nFile: {0}, Error: {1}", file.FileName, errorMessage);
						return null;
					}
				}
				break;
				case MacroFileFormat.Excel:
				{
					string fiqu = Path.Combine(_tempFolder.Path, Path.GetFileName(expandedFile.FileName));
					expandedFile.IsTemporary = true;
					File.WriteAllBytes(fiqu, file.ExternalFileBytes);
					string dest = null;
					string errorMessage = null;
					// Same flow as the Word branch, using the Excel helper.
					if (ExcelBusi.CreateFinalDraftOfFile(ref fiqu, true, EstimateData, EstimateData.Xm8State, out dest, out errorMessage))
					{
						expandedFile.FileName = fiqu;
					}
					else
					{
						Log.WriteLog(LogLevel.Error, "CreateFinalDraftOfFile() error:\nFile: {0}, Error: {1}", file.FileName, errorMessage);
						return null;
					}
				}
				break;
			}
			return expandedFile;
		}
        /// <summary>
        /// Renders one stored report template to PDF in the temp folder. For contents reports it
        /// first swaps the estimate's coverage print filters for one filter per liability coverage,
        /// then restores the saved filters and selection flag after printing. The entry's TypeCode
        /// is set from the template type after rendering.
        /// </summary>
        private MacroFile ExpandStockReport([NotNull] MacroFile file, string currentUICulture, SysDictionary<string> imageFilterIDs)
        {
            if (file == null)
            {
                return null;
            }

            CoveragePrintFilters coveragePrintSettings = new CoveragePrintFilters();
            bool covSelected = false;
            bool isCoveragePage = false;
            ReportTemplateRec reportRecForFile;

            // Whether this is a contents report is decided from the estimate's own template table,
            // while rendering below uses _reportTemplate, which can be a different table passed to
            // the constructor.
            if (EstimateData.Xm8Tables.Core.ReportTemplate.Get(file.FileName, out reportRecForFile))
            {
                isCoveragePage = TemplateType.IsContentsReport(reportRecForFile.DocRec.Type);
            }

            if (isCoveragePage)
            {
                var myCoverageSettings = EstimateData.Setting.CoverageTypes;
                covSelected = myCoverageSettings.CoverageSelect;
				// record the current coverage print settings
                coveragePrintSettings = new CoveragePrintFilters(myCoverageSettings);
				// remove all current coverage print settings  
                myCoverageSettings.CoveragePrintFilters.RemoveAll();

				// find the cov types marked to appear on coverage pages by
				// going through the coverages in the adjuster tab of the estimate.
                var myCoveragesDoc = EstimateData.Adm.CoverageLossInfo.Coverages;
                // Walks every coverage with GetFirst and GetNext, adding a filter only for
                // Liability coverages, each with its additional coverage type or None.
                CoverageDoc tempCovLossDoc = null;

                if (myCoveragesDoc.GetFirst(true, out tempCovLossDoc))
                {
                    do
                    {
                    if (tempCovLossDoc.Type == CovBaseType.Liability)
                    {
                        AdditionalCovType tempAdditionalCovType = tempCovLossDoc.IsAdditionalCoverage ? tempCovLossDoc.AdditionalCoverageType : AdditionalCovType.None;

                        myCoverageSettings.CoveragePrintFilters.Add(tempCovLossDoc.Name, tempCovLossDoc.Type, tempAdditionalCovType);
                    }
                    }
                    while (myCoveragesDoc.GetNext(true, ref tempCovLossDoc));
				// If no coverages match the filter then there will not be any pages created the report
				// so we force the filter to be applied to return coverages.  In such a case it would
				// be best just to print the first 20 coverages but don't know a good way to do that.
                myCoverageSettings.CoverageSelect = true;
                }
            }

            ReportTemplateRec rec;
            // A name that is not in _reportTemplate fails the entry.
            if (!_reportTemplate.Get(file.FileName, out rec))
            {
                return null;
            }

            ReportDocExt rptDocExt = new ReportDocExt(rec.DocRec.Doc);
			TemplateTypeEnum templateType = rec.DocRec.Type;

            ParseTemplate template;
            if (!GenerateReportFromTemplate(rptDocExt, templateType, out template, currentUICulture, imageFilterIDs))
            {
                return null;
            }

            //Code for minimizing number of sketch images created
            SketchImageHandler originalImage;
            // GetSketchImageHandler returns one handler and sets originalImage; both go into the
            // print options.
            SketchImageHandler newImage = template.GetSketchImageHandler(out originalImage);
    
            // The options ask for PDF output of this one template, with the PrintLibUI handlers
            // and this expander as window owner.
            PrintLibOptions printLibOptions = new PrintLibOptions(new [] {template}, this.EstimateData.Xm8State, currentUICulture)
            {
                Format = PrintFormat.PDF,
                WindowOwner = this,
                PreviewHandler = PrintLibUI.PrintPreview,
                PrinterHandler = PrintLibUI.PrintToPrinter,
                ErrorHandler = PrintLibUI.ErrorMessage,
                InfoHandler = PrintLibUI.InfoMessage,
                SketchImageHandler1 = newImage,
                SketchImageHandler2 = originalImage
            };

            // Get next available file name so we don't overwrite others
            string outputFile = SysFile.GetNextAvailableFileName(Path.Combine(_tempFolder.Path, file.FileName + ".pdf"));

            // Run print engine
            Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(printLibOptions, outputFile);

            // Add report transaction to the estimate
            TransactionalEstimateAdmin.AddReportTransaction(EstimateData);

            // Restoring happens only after the print engine returns; the saved copy is wrapped in
            // a new CoveragePrintFilters.
            if (isCoveragePage)
            {
                EstimateData.Setting.CoverageTypes.CoveragePrintFilters = new CoveragePrintFilters(coveragePrintSettings);
                EstimateData.Setting.CoverageTypes.CoverageSelect = covSelected;
            }
            // Success is judged by the output file existing, not by a result from the print
            // engine.
            if (File.Exists(outputFile))
            {
				MacroFile result = new MacroFile(file)
				{
					FileName = outputFile
				    , IsTemporary = true
				};
			    if (_reportTemplate.Get(file.FileName, out rec))
			    {
                    // LevelOfRepair templates get "AR" and every other type "ER"; if the template
                    // can no longer be found the code is "MR".
                    result.TypeCode = rec.DocRec.Type == TemplateTypeEnum.LevelOfRepair ? "AR" : "ER";
			    }
			    else
			    {
                    result.TypeCode = "MR";
			    }
				return result;
            }
            return null;
        }
        /// <summary>
        /// Produces the tag report PDF through FrmTagReport at TAG.pdf in the temp folder for the
        /// entry AddTagReport creates; the form is disposed when the using block ends, and a false
        /// result from GetPDFFile fails the entry.
        /// </summary>
        private MacroFile ExpandTagFile([NotNull] MacroFile file, string currentUICulture)
		{
			if (file == null || file.Source != MacroFileSource.Tag)
			{
				return null;
			}
			MacroFile expandedFile = new MacroFile(file);
			using (FrmTagReport frm = new FrmTagReport())
			{
			    expandedFile.FileName = Path.Combine(_tempFolder.Path, file.FileName + ".pdf");

			    if (expandedFile.FileName == null)
			    {
			        return null;
			    }

				frm.Initialize(EstimateData);
				if (!frm.GetPDFFile(expandedFile.FileName, EstimateData.Translator, currentUICulture))
				{
					return null;
				}
			}
			return expandedFile;
		}
	    /// <summary>
	    /// Builds and runs a ParseTemplate against the estimate, attaching image and sub-documents
	    /// as the template and user settings allow. Returns false, with template null, only when
	    /// reportDocExt or EstimateData is null.
	    /// </summary>
	    private bool GenerateReportFromTemplate(ReportDocExt reportDocExt, TemplateTypeEnum templateType, out ParseTemplate template, string currentUICulture, SysDictionary<string> imageFilterIDs)
        {
            if (reportDocExt != null && EstimateData != null)
            {
                EstData estData = EstimateData;
                bool emptyPaymentTracks = false;
                // Payment tracker reports run against a temporary estimate from ReportUtils; the
                // image and settings checks below still read EstimateData.
                if (templateType == TemplateTypeEnum.PAYMENT_TRACKER)
                {
                    estData = Ixrerio.Busi.ReportUtils.GetTempEstDataWithUpdatedPTInfo(estData, ref emptyPaymentTracks);
                }
                template = new ParseTemplate(estData, reportDocExt, true, currentUICulture);
                // Image pages are added only when the template asks for them and
                // SetHideImagesAndSketch has not hidden them.
                if (reportDocExt.Doc.IncludeImages() && !EstimateData.Xm8State.UserSettings.HideImagesInReportMacroReports)
                {
                    template.FromImagesDocExt = new ReportDocExt(_reportTemplate.GetReportDoc(Ixrerio.Rpt.DataParse.PrintLib.GetImageTemplate(EstimateData)));
                }
                // The TAKEOFFS, SKETCH and ROOF_ANNOTATIONS documents are attached together under
                // the second user setting.
                if (reportDocExt.Doc.IncludbrimeRel() && !EstimateData.Xm8State.UserSettings.HidbrimeRelInReportMacroReports)
                {
                    template.FromTakeoffDocExt = new ReportDocExt(_reportTemplate.GetReportDoc("TAKEOFFS"));
                    template.FromSketchDocExt = new ReportDocExt(_reportTemplate.GetReportDoc("SKETCH"));
                    template.FromSketchRoofAnnotationsDocExt = new ReportDocExt(_reportTemplate.GetReportDoc("ROOF_ANNOTATIONS"));
                }
                template.IsContents = TemplateType.IsContentsReport(templateType);
                template.SetImageFilterIDs(imageFilterIDs);
                // Run is called here, so the template is fully processed before ExpandStockReport
                // builds print options from it.
                template.Run(true, false);

                return true;
            }
            template = null;
            return false;
        }
		/// <summary>
		/// Fetches a profile custom document through TemplateCollectionReplacer and places it in
		/// the temp folder. Global versions key the request by the file name; other versions key it
		/// by the TemplateItem's Code.
		/// </summary>
		private MacroFile ExpandTemplateDoc(MacroFile file)
		{
			string filename;
			TemplateItem ti = new TemplateItem(EstimateData.Xm8State.IsGlobalVersion,
				string.Empty, file.ProfileCode, file.FileName)
			{
				GetProfileNameFromCode = EstimateData.Xm8State.CoreTables.ProfileMethods.GetProfileName
			};
			TemplateCollectionReplacer expander =
				new TemplateCollectionReplacer(EstimateData, EstimateData.Xm8Tables.ProfileData, EstimateData.Xm8Tables.GlobalProfileData);

			List<ProfileDataKey> userKeys = new List<ProfileDataKey>();
			List<GlobalProfileDataKey> globalKeys = new List<GlobalProfileDataKey>();
			if (EstimateData.Xm8State.IsGlobalVersion)
			{
				globalKeys.Add(new GlobalProfileDataKey(file.ProfileCode, new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument), file.FileName));
			}
			else
			{
				userKeys.Add(new ProfileDataKey(file.ProfileCode, new ProfileDataType(ProfileDataTypeEnum.CustomDocument, string.Empty), ti.Code));
			}

            // A free name is chosen before fetching, so an earlier copy of the same document in
            // the temp folder is kept.
            string fique = SysFile.GetNextAvailableFileName(Path.Combine(_tempFolder.Path, file.FileName));

			string filename2;
			byte[] bytes = expander.ReplaceCollection(userKeys, globalKeys, out filename);
			if (bytes != null)
			{
                // When no file exists at that path, an empty .zip placeholder is created, the
                // bytes are loaded and unzipped into the same folder, the placeholder is deleted
                // and the path switches to the archive's first entry. Example: temp\Letter.docx
                // gives the placeholder temp\Letter.zip, and the result points at temp\ plus the
                // first entry name.
                if (!File.Exists(fique))
				{
                    fique = Path.ChangeExtension(fique, ".zip");
                    FileStream tmpStream = File.Create(fique);
					tmpStream.Close();
					XactZip zip = new XactZip();
					zip.Load(bytes, out filename2);
                    zip.Unzip(Path.GetDirectoryName(fique), out filename2);
					File.Delete(fique);
                    fique = Path.GetDirectoryName(fique) + "\\" + zip.CentralHeaderNames[0];
				}
                // FileInfo turns the path into its full absolute form.
                FileInfo info = new FileInfo(fique);
                fique = info.FullName;

			}
			// Marked temporary, so a later conversion or merge deletes the file once it is
			// replaced.
			MacroFile result = new MacroFile(file)
			{
                FileName = fique
				, IsTemporary = true
			};
			return result;
		}
        /// <summary>
        /// Looks up the attachment by the numeric key stored in FileName, writes its bytes under a
        /// free name in the temp folder and takes Format from the attachment's file name. A
        /// non-numeric key makes Convert.ToInt32 throw, and Expand's catch then discards the run.
        /// </summary>
        private MacroFile ExpandAttachedDoc(MacroFile file)
		{
			if (file == null || file.Source != MacroFileSource.AttachedDoc)
			{
				return null;
			}
			AttachedDocument doc;
			if (!EstimateData.AttachedDocs.Get(Convert.ToInt32(file.FileName), out doc))
			{
				return null;
			}
			string destinationFile = SysFile.GetNextAvailableFileName(Path.Combine(_tempFolder.Path, doc.Filename));
			SysFile.WriteAllBytes(destinationFile, doc.Attachment);

			FileInfo info = new FileInfo(destinationFile);
			destinationFile = info.FullName;
			MacroFile result = new MacroFile(file)
			{
                FileName = destinationFile
				, IsTemporary = true
                , Format = GetFileFormatFromFilename(destinationFile)
			};
			return result;
		}

        /// <summary>
        /// Combines every Pdf entry of _expanded into one file named after Name in the temp folder,
        /// then swaps those entries for a single merged entry. Returns false when nothing was
        /// expanded or PDFCombine fails, and on failure _expanded is left as it was.
        /// </summary>
        private bool MergeExpandedPdfs(bool includeMergedInDesc)
        {
            if (_expanded == null || _expanded.Count == 0)
            {
                return false;
            }

            // Get next available merged pdf file name so we don't overwrite other files
            string name = Path.Combine(_tempFolder.Path, Name + ".pdf");
            // An expanded file can already sit at the merged name, for example a stock report
            // whose template name equals Name; it is moved to a free name and its entry updated.
            // First throws if no entry has exactly that path.
            if (File.Exists(name))
            {
                string destName = SysFile.GetNextAvailableFileName(name);
                File.Copy(name, destName);
                File.Delete(name);
                _expanded.First(f => f.FileName == name).FileName = destName;
            }

            // Round up all the non-merged PDFs so we can merge them
            List<int> indexes = new List<int>();
            // indexes runs in parallel with files, recording where each PDF sits in _expanded so
            // it can be removed after merging.
            List<string> files = new List<string>();
            for (int i = 0; i < _expanded.Count; ++i)
            {
                MacroFile file = _expanded[i];
                if (file.Format == MacroFileFormat.Pdf)
                {
                    files.Add(file.FileName);
                    indexes.Add(i);
                }
            }

            // Create a MacroFile object for the merged PDF
            string descr = includeMergedInDesc ? Name + "_" + RS.MERGED : Name;
			// The merged entry is tagged as a Custom source with TypeCode "MR"; its description
			// gets the merged suffix only when includeMergedInDesc is set.
			MacroFile mergedFile = new MacroFile
			{
				FileName = name,
				Desc = descr,
                Format = MacroFileFormat.Pdf,
				IsTemporary = true,
				Source = MacroFileSource.Custom,
				TypeCode = "MR"
			};

            // Merge the files
            bool success = PDFCombine.CombinePDFs(files.ToArray(), mergedFile.FileName, out _, out _);

            // Remove the merged pdfs from the expanded files list
            if (success)
            {
                // Removing from the highest index down keeps the lower recorded indexes valid.
                // Example: PDFs at 0, 2 and 3 are removed as 3, 2, then 0, leaving the non-PDF
                // from index 1 ahead of the appended merged entry.
                for (int i = indexes.Count - 1; i >= 0; --i)
                {
                    MacroFile file = _expanded[indexes[i]];
                    if (file != null && file.FileName != null)
                    {
                        // Only temporary files are deleted from disk; each merged entry with a
                        // file name leaves the list either way.
                        if (file.IsTemporary)
                        {
                            File.Delete(file.FileName);
                        }
                        _expanded.RemoveAt(indexes[i]);
                    }
                }
                _expanded.Add(mergedFile);
            }
            return success;
        }

	    /// <summary>
	    /// Maps an extension to a format, ignoring case for .pdf and .txt and leaving Word and
	    /// Excel checks to MicrosoftOfficeUtil; anything else, including no extension, is Unknown,
	    /// and Image is never returned.
	    /// </summary>
	    private MacroFileFormat GetFileFormatFromFilename(string fileName)
		{
			string ext = Path.GetExtension(fileName);
			if (String.Compare(ext, ".pdf", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return MacroFileFormat.Pdf;
			}
			if (MicrosoftOfficeUtil.IsWord(ext))
			{
				return MacroFileFormat.Word;
			}
			if (MicrosoftOfficeUtil.IsExcel(ext))
			{
				return MacroFileFormat.Excel;
			}
			if (String.Compare(ext, ".txt", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return MacroFileFormat.Text;
			}
			return MacroFileFormat.Unknown;
		}
        #endregion

        #region Nested type: ExpandAsyncHelper
        /// <summary>
        /// Matches Expand's signature, so BeginInvoke can run it with the same arguments plus a
        /// callback and a state object.
        /// </summary>
        private delegate bool ExpandAsyncHelper(ExpandProgressUpdated progressCb, ExpandFinished finishCb, bool includeMergedInDesc, CultureInfo cultureInfo, string currentUICulture, SysDictionary<string> imageFilterIDs);
        #endregion
    }
}
