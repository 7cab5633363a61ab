// A stand-in for the native PDF engine's PDF-level objects, written for this project from the
// layouts 177_pdftron's wrappers read: where a wrapper reads fields, the struct has them at those
// offsets; the others are opaque.
using System.Runtime.InteropServices;

namespace PDFCPP.PDF
{
    /// <summary>
    /// Four coordinates at offsets 0, 8, 16 and 24 in a 40-byte block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    public struct Rect
    {
        public double x1;
        public double y1;
        public double x2;
        public double y2;
    }

    /// <summary>
    /// Up to 8 colorants of 8 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    public struct ColorPt
    {
    }

    /// <summary>
    /// char_code at 0, x at 8, y at 16, bytes at 28.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public struct CharData
    {
        [FieldOffset(0)] public int char_code;
        [FieldOffset(8)] public double x;
        [FieldOffset(16)] public double y;
        [FieldOffset(28)] public int bytes;
    }

    public struct Date
    {
        public short year;
        public sbyte month;
        public sbyte day;
        public sbyte hour;
        public sbyte minute;
        public sbyte second;
        public sbyte UT;
        public sbyte UT_hour;
        public sbyte UT_minutes;
    }

    public struct Page { }
    public struct PageIterator { }
    public struct Field { }
    public struct FieldIterator { }
    public struct PDFDoc { }
    public struct Function { }
    public struct ColorSpace { }
    public unsafe struct Shading
    {
        public PDFCPP.SDF.Obj* dict;
    }
    public struct FontCharCodeIterator { }
    public struct Font { }
    public struct GState { }
    public struct CharIterator { }
    public struct GSChangesIterator { }
    public unsafe struct Image
    {
        public PDFCPP.SDF.Doc* doc;
        public int width;
        public int height;
        public int bpc;
        public ColorSpace* color_space;
        public int input_format;
        public PDFCPP.SDF.Obj* encoder_hints;
        public byte* data;
        public int data_size;
    }
    public struct Destination { }
    public struct Element { }
    public struct ElementReader { }
    public struct ElementWriter { }
    public struct ElementBuilder { }
    public struct PDFDraw { }
    public struct PatternColor { }

    /// <summary>
    /// Two bookmarks are equal when they are the same native bookmark.
    /// </summary>
    public struct Bookmark
    {
        public static unsafe bool Equals(Bookmark* l, Bookmark* r)
        {
            return l == r;
        }
    }

    /// <summary>
    /// Two actions are equal when they are the same native action.
    /// </summary>
    public struct Action
    {
        public static unsafe bool Equals(Action* l, Action* r)
        {
            return l == r;
        }
    }
}
