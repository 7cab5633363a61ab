// Stand-in for the DWG2ImageX COM library (the Converter interface and its ConverterClass coclass) that Sketch.UI.Controls'
// ImageBytes uses to render a DWG/DXF view as a JPEG. No such COM server is registered here: creating ConverterClass
// fails as an unregistered class does, the path a machine without the converter installed takes.
using System.Runtime.InteropServices;

namespace DWG2IMAGEXLib
{
    public interface Converter
    {
        string InputFile { get; set; }
        int Background { get; set; }
        int ImageFormat { get; set; }
        int ColorMode { get; set; }
        int Width { get; set; }
        int Height { get; set; }

        /// <summary>The number of views the drawing holds.</summary>
        int ViewCount { get; }

        double get_ViewWidth(ref object viewIndex);
        double get_ViewHeight(ref object viewIndex);

        /// <summary>Writes the view as an image file.</summary>
        void Convert(string outputFile, ref object viewIndex);
    }

    public class ConverterClass : Converter
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ConverterClass()
        {
            throw new COMException("The DWG2ImageX COM class is not registered.", REGDB_E_CLASSNOTREG);
        }

        public string InputFile { get; set; }
        public int Background { get; set; }
        public int ImageFormat { get; set; }
        public int ColorMode { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int ViewCount { get { return 0; } }
        public double get_ViewWidth(ref object viewIndex) { return 0; }
        public double get_ViewHeight(ref object viewIndex) { return 0; }
        public void Convert(string outputFile, ref object viewIndex) { }
    }
}
