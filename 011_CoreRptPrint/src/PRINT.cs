/*
 * Turns one or more reports into a temporary PDF file and reports the outcome as a PrintStatus.
 * The public RenderReports overloads pick a renderer from the format, configure it, attach the
 * sketch-image handlers and dispose it afterwards. The private Render wires the progress events,
 * assigns a temp file name, renders, checks the page count and saves. ApplicationException
 * failures come back as Canceled or Error rather than being thrown.
 */
using System;
using System.Collections.Generic;

using iTextSharp.text;
using iTextSharp.text.pdf;

using Core.Rpt.Data;
using Core.Sys.Drawing;
using Core.Win32;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;

namespace Core.Rpt.Print
{
    public class Print
    {
        public static PrintStatus RenderReports(ICoreState coreState, List<Report> reports, PrintFormat format, String culture, bool plType,
            bool stripEmbeddedPdfs, PrintProgressInit progressInitHandler,
            PrintProgressHandler progressStepHandler, PrintProgressHandler progressCloseHandler,
            SketchImageHandler sketchImageHandler1, SketchImageHandler sketchImageHandler2, List<TopSectionInfo> topList, String longAngledWaterMark,
            String shortAngledWaterMark, out string printFile)
        {
            // Cleared up front so the out parameter has a value on the UnhandledFormat path, which
            // returns before Render assigns a real name.
            printFile = "";

            var profileCode = coreState.ProfileCode;

            PDFRender r;
            // Only the three PDF formats have a renderer; any other format returns UnhandledFormat
            // without creating a file.
            switch (format)
            {
                case PrintFormat.PDF:
                case PrintFormat.PDF_LEDGER:
                case PrintFormat.PDF_LEDGER_NO_DETAIL:
                    PDFRender rp = new PDFRender(coreState, Core.Rpt.Data.PageSize.Width, Core.Rpt.Data.PageSize.Height, topList);
                    rp.LongAngledWaterMark = longAngledWaterMark;
                    rp.ShortAngledWaterMark = shortAngledWaterMark;
                    rp.StripEmbeddedPdfs = stripEmbeddedPdfs;
                    r = rp;
                    break;
                default:
                    return PrintStatus.UnhandledFormat;
            }

            // The renderer is disposed whatever status Render returns, and also when an exception
            // escapes it.
            using (r)
            {
                r.SketchImage1 += sketchImageHandler1;
                if (sketchImageHandler2 != null)
                    r.SketchImage2 += sketchImageHandler2;

                // fromExport is true only for PDF_LEDGER_NO_DETAIL and is passed on to Save(bool).
                return Render(r, ".pdf", reports, culture, plType, progressInitHandler, progressStepHandler, progressCloseHandler,
                    sketchImageHandler1, sketchImageHandler2, format == PrintFormat.PDF_LEDGER_NO_DETAIL, out printFile, profileCode);
            }
        }

        /// <summary>
        /// Wraps the single report in a one-item list and never strips embedded PDFs.
        /// </summary>
        public static PrintStatus RenderReports(ICoreState coreState, Report report, PrintFormat format, String culture, bool plType,
            PrintProgressInit progressInitHandler, PrintProgressHandler progressStepHandler,
            PrintProgressHandler progressCloseHandler, SketchImageHandler sketchImageHandler1, SketchImageHandler sketchImageHandler2,
            List<TopSectionInfo> topList, String longAngledWaterMark, String shortAngledWaterMark,
            out string printFile)
        {
            List<Report> reports = new List<Report>(1);

            reports.Add(report);

            return RenderReports(coreState, reports, format, culture, plType,
                false, progressInitHandler, progressStepHandler, progressCloseHandler,
                sketchImageHandler1, sketchImageHandler2, topList, longAngledWaterMark,
                shortAngledWaterMark, out printFile);
        }

        private static PrintStatus Render(IRenderer renderer, String fileExt, List<Report> reports, String culture, bool plType,
            PrintProgressInit progressInitHandler, PrintProgressHandler progressStepHandler,
            PrintProgressHandler progressCloseHandler, SketchImageHandler sketchImageHandler1,
            SketchImageHandler sketchImageHandler2, bool fromExport, out string printFile, string profileCode)
        {
            // The init and step events are wired only when plType is true, while the close event
            // is always wired.
            if (plType)
            {
                renderer.ProgressInit += progressInitHandler;
                renderer.ProgressStep += progressStepHandler;
            }

            renderer.ProgressClose += progressCloseHandler;
            renderer.Reports = reports;
            // The same temp name goes to the renderer and to the caller, so printFile is set even
            // when NoPages or Error is returned.
            renderer.FileName = printFile = Paths.GetTempFilename(fileExt);

            try
            {

                renderer.Render(culture, profileCode);

                // The sketch handlers added by RenderReports are removed once rendering returns,
                // before the page check and the save.
                PDFRender render = renderer as PDFRender;
                if (render != null)
                {
                    render.SketchImage1 -= sketchImageHandler1;
                    if (sketchImageHandler2 != null)
                    {
                        render.SketchImage2 -= sketchImageHandler2;
                    }
                }

                // Nothing is saved when no page was rendered.
                if (renderer.NumPagesRendered < 1)
                    return PrintStatus.NoPages;

                PDFRender render1 = renderer as PDFRender;
                if (render1 != null)
                    render1.Save(fromExport);
                else
                    renderer.Save(fromExport);
            }
            catch (ApplicationException e)
            {
                // Only ApplicationException and its subclasses are caught: a progress cancellation
                // maps to Canceled and anything else to Error, while other exception types
                // propagate to the caller.
                return e is PrintProgressCanceledException ? PrintStatus.Canceled : PrintStatus.Error;
            }

            return PrintStatus.Ok;
        }
    }
}
