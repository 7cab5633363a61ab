/*
 * Declares the callback delegate types used by the print code; a SketchImageHandler receives a
 * target rectangle, document, page and item identifiers, flags, and two iTextSharp content layers
 * to draw into.
 */
using System;
using System.Collections.Generic;

using Core.Rpt.Data;
using Core.Data.Res;
using Core.Data;

namespace Core.Rpt.Print {
    public delegate void SignatureHandler( object frmPreview , object projAB );
    public delegate void SketchImageHandler( double recHeight , double recWidth , double recX , double redY ,
        int docIdx , int imageType , int pageIdx , long itemID , long structID , uint sketchFlags , iTextSharp.text.pdf.PdfContentByte directContent ,
        iTextSharp.text.pdf.PdfContentByte directContentUnder );
    public delegate void SentToPrinterHandler( List<String> fileNames );
}
