/*
 * Produces PDF output for reports in two ways and builds table-of-contents pages. The report path
 * sets up a PDFRender with watermarks and sketch-image handlers, then hands it to Render. Render
 * picks a temp file, renders, detaches the handlers, saves when at least one page came out, and
 * turns ApplicationException into a PrintStatus. The mapping path stamps each form of each
 * PDFMappingXml into its own numbered file next to the output, merges those files into the output
 * file and deletes them. TableOfContents turns pipe-delimited entry strings into header, footer
 * and two-column row tokens on Page objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

using Jalterel.Core.Project.Report;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.ResourceStrings.Report;
using Jalterel.Core.Report.PDFMapping;
using System.Drawing;

namespace Jalterel.Core.Report.Print {
    public class Print {
        /// <summary>
        /// Only PDF, Preview and File are handled; any other format returns UnhandledFormat with
        /// printFile left empty. The first sketch handler is always attached, and the second only
        /// when it is not null. The using block disposes the renderer after Render returns or
        /// throws.
        /// </summary>
        public static PrintStatus RenderReports(ICurrentCultureInfo currentCultureInfo,
            IGeneralDataProvider provider,
            List<Report> reports,
            PrintFormat format,
            string culture,
            bool stripEmbeddedPdfs,
            PrintProgressHandler progressCloseHandler,
            Jalterel.Core.Project.AnswerBase.SketchImageHandler sketchImageHandler1,
            Jalterel.Core.Project.AnswerBase.SketchImageHandler sketchImageHandler2,
            List<TopSectionInfo> topList,
            string longAngledWaterMark,
            string shortAngledWaterMark,
            out string printFile,
            PageSize pageSize) {

            printFile = "";
            var profileCode = provider.GetProfileCode();
            switch (format) {
                case PrintFormat.PDF:
                case PrintFormat.Preview:
                case PrintFormat.File:
                    using (var renderer = new PDFRender(currentCultureInfo, provider, pageSize.Width, pageSize.Height, topList)) {
                        renderer.LongAngledWaterMark = longAngledWaterMark;
                        renderer.ShortAngledWaterMark = shortAngledWaterMark;
                        renderer.StripEmbeddedPdfs = stripEmbeddedPdfs;
                        renderer.SketchImage1 += sketchImageHandler1;
                        if (sketchImageHandler2 != null) {
                            renderer.SketchImage2 += sketchImageHandler2;
                        }

                        // Only Preview passes true as Render's fromExport flag, which is forwarded
                        // to Save.
                        return Render(renderer, provider, ".pdf", reports, culture, progressCloseHandler, sketchImageHandler1, sketchImageHandler2, format == PrintFormat.Preview, out printFile, profileCode);
                    }
                default:
                    return PrintStatus.UnhandledFormat;
            }
        }

        public static PrintStatus RenderReports(ICurrentCultureInfo currentCultureInfo,
            IGeneralDataProvider provider,
            Report report,
            PrintFormat format,
            string culture,
            PrintProgressHandler progressCloseHandler,
            Jalterel.Core.Project.AnswerBase.SketchImageHandler sketchImageHandler1,
            Jalterel.Core.Project.AnswerBase.SketchImageHandler sketchImageHandler2,
            List<TopSectionInfo> topList,
            string longAngledWaterMark,
            string shortAngledWaterMark,
            out string printFile,
            PageSize pageSize) {

            // Wraps the single report in a one-item list and never strips embedded PDFs.
            return RenderReports(currentCultureInfo,
                provider,
                new List<Report>(1) {
                    report
                },
                format,
                culture,
                false,
                progressCloseHandler,
                sketchImageHandler1,
                sketchImageHandler2,
                topList,
                longAngledWaterMark,
                shortAngledWaterMark,
                out printFile,
                pageSize
            );
        }

        /// <summary>
        /// FileName must be set before Render, because rendering and saving use the renderer's
        /// configured file. printFile gets the temp name even when the result is NoPages, Canceled
        /// or Error.
        /// </summary>
        private static PrintStatus Render(IRenderer renderer, IGeneralDataProvider provider, string fileExt, List<Report> reports, string culture, PrintProgressHandler progressCloseHandler, 
                                                Jalterel.Core.Project.AnswerBase.SketchImageHandler sketchImageHandler1,
                                                Jalterel.Core.Project.AnswerBase.SketchImageHandler sketchImageHandler2, bool fromExport, out string printFile, string profileCode) {
            renderer.ProgressClose += progressCloseHandler;
            renderer.Reports = reports;


            printFile = renderer.FileName = provider.GetTempFilename("", fileExt);
            
            try {
                renderer.Render(culture, profileCode);
                // The sketch handlers are detached right after rendering, so later calls on the
                // renderer no longer reach the caller's handlers.
                var render = renderer as PDFRender;
                if (render != null) {
                    render.SketchImage1 -= sketchImageHandler1;
                    if (sketchImageHandler2 != null) {
                        render.SketchImage2 -= sketchImageHandler2;
                    }
                }

                // With zero pages nothing is saved, so the temp path in printFile may point to no
                // file.
                if (renderer.NumPagesRendered < 1)
                    return PrintStatus.NoPages;

				// Calling Save through the PDFRender type picks PDFRender's own Save member if it
				// differs from IRenderer.Save; other renderers use the interface.
				var pdfRender = renderer as PDFRender;
				if (pdfRender != null) {
					pdfRender.Save(fromExport);
				} else {
					renderer.Save(fromExport);
				}
				
            } catch (ApplicationException e) {
                // Only ApplicationException and its subclasses are caught. The cancel exception
                // becomes Canceled, other ApplicationExceptions become Error, and any other
                // exception reaches the caller.
                return e is PrintProgressCanceledException ? PrintStatus.Canceled : PrintStatus.Error;
            }
            return PrintStatus.Ok;
        }
        public static PrintStatus RenderReports(IEnumerable<Jalterel.Core.Report.PDFMappingXml> reports, Jalterel.Core.Project.Busi.IGeneralDataProvider provider, string fileExt, PrintFormat format, out string printFile) {
            printFile = "";
            switch (format) {
                case PrintFormat.PDF:
                case PrintFormat.Preview:
                case PrintFormat.File:
                    printFile = provider.GetTempFilename("", fileExt);
                    // Render reports every failure as false, so all exceptions collapse into
                    // PrintStatus.Error here.
                    if (!Render(reports, printFile, provider, fileExt))
                    {
                        return PrintStatus.Error;
                    }
                    return PrintStatus.Ok;
                default:
                    return PrintStatus.UnhandledFormat;
            }
        }

        /// <summary>
        /// Each form becomes a temp file in printFile's directory. Those files are appended in
        /// creation order into printFile and then deleted. Any exception anywhere returns false.
        /// </summary>
        public static bool Render(IEnumerable<Jalterel.Core.Report.PDFMappingXml> templates, string printFile, Jalterel.Core.Project.Busi.IGeneralDataProvider provider, string fileExt) {
            try {
                var fileNames = new List<string>();
                string directory = System.IO.Path.GetDirectoryName(printFile);
                int count = 0;

                foreach (var template in templates) {
                    foreach (var form in template.Forms) {
                        string path = form.Name;
                        iTextSharp.text.pdf.PdfReader reader;
                        // Forms whose PDF cannot be opened are skipped and do not advance the
                        // running count.
                        if (ItextsharpExtentions.GetPdfReader(provider, path, out reader)) {
                            // Keeps pages 1 to N-1, dropping the form's last page.
                            reader.SelectPages(string.Format("1-{0}", reader.NumberOfPages - 1));
                            string name = System.IO.Path.GetFileNameWithoutExtension(path) + fileExt;
                            // The suffix is the form's Number, or else the running count. For
                            // example, the form "Invoice.pdf" with no Number and count 0 becomes
                            // "Invoice_0.pdf" in the output directory.
                            string num = form.Number ?? count.ToString();
                            string outFileName = System.IO.Path.GetFileNameWithoutExtension(name) + "_" + num + fileExt;
                            string fileOut = System.IO.Path.Combine(directory, outFileName);
                            // On a name clash, the suffix counts up from the numeric suffix if
                            // there is one, otherwise from the running count, and the count
                            // follows it. For example, if Invoice_0.pdf exists the loop tries
                            // Invoice_1.pdf and sets count to 1; the increment after stamping then
                            // makes it 2.
                            while (System.IO.File.Exists(fileOut)) {
                                int outNumNew;
                                outNumNew = int.TryParse(num, out outNumNew) ? outNumNew : count;
                                outNumNew++;
                                count = outNumNew;
                                num = outNumNew.ToString();
                                outFileName = System.IO.Path.GetFileNameWithoutExtension(name) + "_" + num + fileExt;
                                fileOut = System.IO.Path.Combine(directory, outFileName);
                            }
                            fileNames.Add(fileOut);

                            // Writes the form's field values into the copy through a stamper that
                            // writes to the unique output file.
                            ItextsharpExtentions.FillFromMapping(new iTextSharp.text.pdf.PdfStamper(reader, new System.IO.FileStream(fileOut, System.IO.FileMode.Create)), form.FieldValues);

                            count++;
                        }
                        
                    }
                    
                }
                
                // Builds the combined document at printFile from the stamped copies, in the order
                // they were created.
                var finalDoc = new iTextSharp.text.Document();
                var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(finalDoc, new System.IO.FileStream(printFile, System.IO.FileMode.Create));
                finalDoc.Open();

                //Add pages
                foreach (string file in fileNames) {
                    writer.AddDocument(file, finalDoc);
                }

                finalDoc.Close();
                writer.Close();

                // The per-form copies are deleted only after a successful merge.
                foreach (string path in fileNames) {
                    System.IO.File.Delete(path);
                }
                return true;
            } catch {
                return false;
            }
            
        }
    }

    /// <summary>
    /// Thrown to signal a cancelled print; Render maps it to PrintStatus.Canceled.
    /// </summary>
    public class PrintProgressCanceledException : System.ApplicationException {
        public PrintProgressCanceledException() {

        }
    }

    /// <summary>
    /// A contents entry. _record is parsed by GetRecordInfo as "priceList|code|description";
    /// _pageNumber is the page shown in the row.
    /// </summary>
    public struct TableContentsEntryStruct {
        public string _record;
        public int _pageNumber;

        public TableContentsEntryStruct(string rec, int pageNum) {
            _record = rec;
            _pageNumber = pageNum;
        }
    }

    /// <summary>
    /// Lays out contents entries as positioned text and line tokens on Page objects. Each page has
    /// a title, a rule, a footer, and up to two columns of description, code and page-number rows.
    /// The float constants are positions in the same units as the page size.
    /// </summary>
    public class TableOfContents {

        static System.Drawing.Font HEADER_FONT = FontCache.GetFont("Times New Roman", 36, System.Drawing.FontStyle.Bold);
        static System.Drawing.Font CONTENTS_FONT = FontCache.GetFont("Times New Roman", 9);
        static System.Drawing.Font CONTENTS_FONT_BOLD = FontCache.GetFont("Times New Roman", 9, System.Drawing.FontStyle.Bold);

        float _pageHeight;
        float _pageWidth;
        float _footerTop;
        private List<TableContentsEntryStruct> _contents = new List<TableContentsEntryStruct>();

        //column constants
        const float DESC_1_LEFT = 0.395f;
        const float CAT_1_LEFT = 3.125f;
        const float PAGE_1_LEFT = 3.625f;
        const float DESC_2_LEFT = 4.325f;
        const float CAT_2_LEFT = 7.125f;
        const float PAGE_2_LEFT = 7.625f;

        const float FOOTER_PN_LEFT = 7.5415f;

        const float FOOTER_HEIGHT = 0.5273f;   // Footer height.
		const float DESC_WIDTH = 2.593f;
		const float CAT_OR_PAGE_WIDTH = 0.5f;
		const float LINE_LEFT = 4.225f;
		const float TOK_HEIGHT = 0.166f;

		private PageCollection _pages = new PageCollection();

        /// <summary>
        /// The footer height is subtracted from the page height at once. _pageHeight then marks the
        /// bottom limit for rows, and _footerTop is where the footer text begins.
        /// </summary>
        public TableOfContents(List<TableContentsEntryStruct> contents, float pageHeight, float pageWidth, List<System.Drawing.Color> colorTable, List<System.Drawing.Font> fontTable) {
            _contents = contents;
            _pageHeight = pageHeight;
            _pageHeight -= FOOTER_HEIGHT;
            _footerTop = _pageHeight;
            _pageWidth = pageWidth;
            _pages.ColorTable = colorTable;
            _pages.FontTable = fontTable;
        }

        /// <summary>
        /// Pages are filled entry by entry and added to _pages as each fills. The footer's price
        /// list comes from the first entry placed on each page.
        /// </summary>
        public void CreateTableContents(string cultureName, OrientationData orientation) {
            Page contPage = new Page();

            float top = 0;
            float nextLeft = DESC_1_LEFT;
            float nextLeftCat = CAT_1_LEFT;
            float nextLeftPage = PAGE_1_LEFT;
            bool columnTwo = false;

            // Black and the three fonts are added to the shared tables first, so tokens added
            // below can refer to them; entries already present are not added twice.
            if(!_pages.ColorTable.Contains(Color.Black)) {
                _pages.ColorTable.Add(Color.Black);
            }

            List<Font> fonts = _pages.FontTable;
            if(!fonts.Contains(HEADER_FONT)) {
                fonts.Add(HEADER_FONT);
            }
            if(!fonts.Contains(CONTENTS_FONT)) {
                fonts.Add(CONTENTS_FONT);
            }
            if(!fonts.Contains(CONTENTS_FONT_BOLD)) {
                fonts.Add(CONTENTS_FONT_BOLD);
            }
            for(int i = 0; i < _contents.Count; i++) {
                TableContentsEntryStruct current = _contents[i];

                string desc, cat, prlist;
                GetRecordInfo(current._record, out prlist, out cat, out desc);

				// A page with no tokens is new, so it gets its title, rule and footer, and rows
				// start at 1.24.
				if (contPage.NumTokens == 0) {
					//gen. contPage header stuff

					TextToken contTitle = CreateTextToken(0.55F, 0.25F, 0.6162F, _pageWidth - CAT_OR_PAGE_WIDTH, RS.REP_PRINT_TOC, WrapStyle.NoWrapping, TableOfContents.HEADER_FONT, TextAlign.Center, orientation);

					LineToken blackBar = CreateLineToken(LineDirection.Horizontal, 0.005f, 0.005f, 7.73f, DESC_1_LEFT, 1.08f, orientation);

					contPage.AddToken(contTitle, "", _pages.ColorTable, _pages.FontTable, cultureName);
					contPage.AddToken(blackBar, "", _pages.ColorTable, _pages.FontTable, cultureName);

					//now footer stuff
					contTitle = CreateTextToken(_footerTop + 0.135F, FOOTER_PN_LEFT - 4.0830F, 0, 4.0830F, "", WrapStyle.NoWrapping, CONTENTS_FONT, TextAlign.Right, orientation);
					if (prlist.Length > 0) {
						contTitle.CurrentValue = prlist + " - " + PrintHelper.GetDateString(DateTime.Now, DateFormat.LongDateFormat, cultureName);
					} else {
						contTitle.CurrentValue = PrintHelper.GetDateString(DateTime.Now, DateFormat.TEXT_MONTH_DD_YYYY, cultureName);
					}
					contPage.AddToken(contTitle, "", _pages.ColorTable, _pages.FontTable, cultureName);

					contTitle = CreateTextToken(_footerTop + 0.135F, FOOTER_PN_LEFT, 0, 0.51F, "", WrapStyle.NoWrapping, CONTENTS_FONT_BOLD, TextAlign.Right, orientation);
					// The footer page number is the letter "i" repeated once per page so far, plus
					// one. The third page (_pages.Count 2) shows "iii", and the fourth shows
					// "iiii".
					for (int j = _pages.Count + 1; j > 0; j--) {
						contTitle.CurrentValue += "i";
					}
					contPage.AddToken(contTitle, "", _pages.ColorTable, _pages.FontTable, cultureName);

					top = 1.24F;
				}

				// A full first column moves rows to the second column, restarts them at the top
				// and draws a vertical divider. A full second column stores the page, starts a new
				// one and steps i back, so the same entry is placed again on the fresh page after
				// its header.
				if (top + 0.166F > _pageHeight)
				{
					if (columnTwo) {
						nextLeft = DESC_1_LEFT;
						nextLeftCat = CAT_1_LEFT;
						nextLeftPage = PAGE_1_LEFT;
						columnTwo = false;

						_pages.Add(contPage);

						contPage = new Page();

						i--;
						continue;
					}

					nextLeft = DESC_2_LEFT;
					nextLeftCat = CAT_2_LEFT;
					nextLeftPage = PAGE_2_LEFT;
					columnTwo = true;

					top = 1.24F;

					LineToken vertBar = CreateLineToken(LineDirection.Vertical, 0.005f, _pageHeight - top, 0.005f, LINE_LEFT, 1.175f, orientation);

					contPage.AddToken(vertBar, "", _pages.ColorTable, _pages.FontTable, cultureName);
				}

				//now to create, add and increment
				TextToken desc_Toke = CreateContentEntryToken(top, nextLeft, DESC_WIDTH, desc, TextAlign.Left, orientation);
				TextToken cat_Toke = CreateContentEntryToken(top, nextLeftCat, CAT_OR_PAGE_WIDTH, cat, TextAlign.Left, orientation);
				TextToken page_Toke = CreateContentEntryToken(top, nextLeftPage, CAT_OR_PAGE_WIDTH, current._pageNumber.ToString(), TextAlign.Right, orientation);
				// Rows advance by 0.266 while each token is 0.166 high, which leaves a gap between
				// rows.
				top = top + 0.266F;
				contPage.AddToken(desc_Toke, "", _pages.ColorTable, _pages.FontTable, cultureName);
				contPage.AddToken(cat_Toke, "", _pages.ColorTable, _pages.FontTable, cultureName);
				contPage.AddToken(page_Toke, "", _pages.ColorTable, _pages.FontTable, cultureName);

			}

            // The last page is stored only if it holds tokens, so empty contents produce no pages.
            if(contPage.NumTokens > 0) {
                _pages.Add(contPage);
            }
        }

        private static TextToken CreateContentEntryToken(float top, float left, float width, string value, TextAlign align, OrientationData orientation) {
            return CreateTextToken(top, left, TOK_HEIGHT, width, value, WrapStyle.NoWrapping, CONTENTS_FONT, align, orientation);
        }

        /// <summary>
        /// A height of zero or less keeps TextToken's own default height; the footer tokens rely on
        /// this.
        /// </summary>
        private static TextToken CreateTextToken(float top, float left, float height, float width, string value, WrapStyle wrap, Font font, TextAlign align, OrientationData orientation) {
            TextToken tok = new TextToken(orientation);
            tok.Top = top;
            tok.Left = left;
            if(height > 0)
                tok.Height = height;
            tok.Width = width;
            tok.CurrentValue = value;
            tok.WrappingStyle = wrap;
            tok.Font = font;
            tok.Alignment = align;

            return tok;
        }

        private static LineToken CreateLineToken(LineDirection direction, float lHeight, float height, float width, float left, float top, OrientationData orientation) {
            LineToken tok = new LineToken(orientation);

            tok.Direction = direction;
            tok.LineHeight = lHeight;
            tok.Height = height;
            tok.Width = width;
            tok.Left = left;
            tok.Top = top;

            return tok;
        }

        /// <summary>
        /// Splits on the first two pipes. For example, "PL|A1|front door" gives "PL", "A1" and
        /// "Front Door". With no pipe, all three parts are empty. With only one pipe, the price
        /// list is kept and the other two are empty. The description is title-cased in the current
        /// culture unless it equals one of the two resource strings.
        /// </summary>
        static void GetRecordInfo (string record, out string priceList, out string code, out string description) {

            int indexOfPipe = record.IndexOf('|');
            if (indexOfPipe > -1) {
                priceList = record.Substring(0, indexOfPipe);
            } else {
                priceList = "";
                code = "";
                description = "";
                return;
            }

            indexOfPipe++;
            int endOfCode = record.IndexOf('|', indexOfPipe);
            if (endOfCode > -1) {
                code = record.Substring(indexOfPipe, endOfCode - indexOfPipe);
            } else {
                code = "";
                description = "";
                return;
            }

            endOfCode++;
            description = record.Substring(endOfCode, record.Length - endOfCode);

            if (description != RS.RES_TOK_9716 && description != RS.RES_TOK_2175) {
                description = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(description.ToLower());
            }

        }
        public PageCollection Pages {
            get {
                return _pages;
            }
        }

        /// <summary>
        /// Collects entries depth-first, each section's own entry before its child sections. Every
        /// page number is 0, and sections without TableContent or with an empty entry are skipped.
        /// </summary>
        public static List<TableContentsEntryStruct> GetAllTableOfContents(Section s) {
            List<TableContentsEntryStruct> l = new List<TableContentsEntryStruct>();
            if (s.TableContent && s.ContentsEntry.Length > 0) {
                l.Add(new TableContentsEntryStruct(s.ContentsEntry, 0));
            }

            foreach (TokenBase kid in s.Children) {
                if (kid is Section) {
                    l.AddRange(GetAllTableOfContents(kid as Section));
                }
            }
            return l;
        }
    }

    /// <summary>
    /// A node in a tree of top-level sections, holding a description, a page number and its child
    /// nodes.
    /// </summary>
    public class TopSectionInfo {
        public int _pageNum;
        public string _desc = "";
        private List<TopSectionInfo> _subInfo = new List<TopSectionInfo>(1);

        public TopSectionInfo(string desc) {
            _desc = desc;
        }

        public List<TopSectionInfo> SubInfo {
            get { return _subInfo; }
        }
    }

}
