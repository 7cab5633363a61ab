/*
 * Bundles the settings for a print-to-scale request. Everything except FilePath has a private
 * setter and is fixed at construction, while FilePath stays publicly writable after construction.
 * The filePath parameter defaults to an empty string and annotationScale to 1.0.
 */
using System;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public class PrintToScaleEventArgs : EventArgs
    {
        public SktID[] LevelIDs { get; private set; }
        public double PrintScale { get; private set; }
        public PaperSizes PaperSize { get; private set; }
        public bool IsLandscape { get; private set; }
        public double AnnotationScale { get; private set; }
        public string FilePath { get; set; }

        public PrintToScaleEventArgs(SktID[] levelIDs, double printScale, PaperSizes paperSize, bool landscape, string filePath = "", double annotationScale = 1.0)
        {
            LevelIDs = levelIDs;
            PrintScale = printScale;
            PaperSize = paperSize;
            IsLandscape = landscape;
            AnnotationScale = annotationScale;
            FilePath = filePath;
        }
    }
}
