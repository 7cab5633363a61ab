/*
 * Printing contract for a document. It counts flooring materials and pages, and renders 3D views
 * either to bytes or into PDF content. Through a 2D render engine it draws views, rooms, levels,
 * walls, flooring pages and roof reports, and it writes report pages and images into PDF content
 * passed as plain objects. Paged methods take a page number in and give a page count out. Those
 * carrying an XDocument by ref hand scope data back to the caller.
 */
using System;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System.Xml.Linq;
using Sketch.CoreInterface;
namespace Sketch.Busi
{
    public interface IPrint
    {
        /// <summary>
        /// Page count for one material index at a given feet-per-page setting.
        /// </summary>
        int PrintFlooringGetNumPagesMaterial(Document pDoc, int materialIndex, int feetPerPage, bool forReport);

        int PrintFlooringGetNumMaterials(Document pDoc);

        /// <summary>
        /// Returns the 3D view as a byte array, whereas the PDF variant below writes into the given
        /// content objects.
        /// </summary>
        byte[] PrintView3D(Document pDoc, bool useOpenGL, Rect clipRect, View view, bool allowMmts, double scale);

        void PrintView3DPDF(Document pDoc, bool useOpenGL, Rect clipRect, View view, bool allowMmts, double scale, Object directContent, Object directContentUnder);

        void PrintView2D(Document pDoc, RenderBase2d engine, Rect clipRect, SktID viewID, bool allowMmts, double scale);

        void PrintRoom(Document pDoc, RenderBase2d engine, Rect clipRect, int grpID, int subroomNum, uint displayFlags, double scale, bool displayImportedUnderlay);

        void PrintLevelToDisplay(Document pDoc, RenderBase2d engine, Rect clipRect, SktID levelID, uint displayFlags, double scale, double printScale, bool multiPage, out uint pageCount, uint pageNum, bool aciMode, LevelPrintData pLevData, ref XDocument scopeData, bool forReport);
        /// <summary>
        /// Same as the first overload, plus a type filter.
        /// </summary>
        void PrintLevelToDisplay(Document pDoc, RenderBase2d engine, Rect clipRect, SktID levelID, uint displayFlags, double scale, double printScale, bool multiPage, out uint pageCount, uint pageNum, bool aciMode, LevelPrintData pLevData, ref XDocument scopeData, bool forReport, TypeIDs types);
        /// <summary>
        /// Same as the type-filtered overload, plus a set of sketch object IDs.
        /// </summary>
        void PrintLevelToDisplay(Document pDoc, RenderBase2d engine, Rect clipRect, SktID levelID, uint displayFlags, double scale, double printScale, bool multiPage, out uint pageCount, uint pageNum, bool aciMode, LevelPrintData pLevData, ref XDocument scopeData, bool forReport, TypeIDs types, SktIDs sketchObjects);

        void PrintWallToDisplay(Document pDoc, RenderBase2d engine, Rect rect, SktID wallID, uint displayFlags, double scale);

        void PrintFlooring(Document pDoc, RenderBase2d engine, Rect clipRect, bool allowMmts, int materialIndex, int pageNum, double scale, int feetPerPage);

        /// <summary>
        /// Draws one page of a roof report for an annotated roof group; the page count comes back
        /// through out.
        /// </summary>
        void PrintRoofReport(Document pDoc, RenderBase2d engine, Rect clipRect, double clipRectScale, SktID levelID,
            RoofGroupAnnotationInfo group, RoofReportParams rpParams,
            out uint pageCount, uint pageNum, ref XDocument scopeData);

        void PIReportPage2PDF(Document pDoc, RenderBase2d engine, Rect clipRect, Object directContent, Object directContentUnder);
        void PIExtWallReportPDF(Document pDoc, RenderBase2d engine, Rect clipRect, out uint pageCount, uint pageNum, Object directContent, Object directContentUnder);
        void AddImageToPDF(Object directContent, Object directContentUnder, byte[] image, float a, float b,
            float c, float d, float e, float f);
    }
}
