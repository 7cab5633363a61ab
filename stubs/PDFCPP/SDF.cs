// A stand-in for the native PDF engine's low-level (SDF and FDF) objects and its smart pointer,
// written for this project from 177_pdftron's wrappers: opaque structs the wrappers hold pointers to.
namespace PDFCPP.SDF
{
    /// <summary>
    /// An object of a document: null, bool, number, name, string, dictionary, array or stream.
    /// Bool and number hold their value in number; an array holds its elements in items, a
    /// dictionary or stream its keys and values in turn.
    /// </summary>
    public unsafe struct Obj
    {
        public const int e_null = 0, e_bool = 1, e_number = 2, e_name = 3, e_string = 4, e_dict = 5, e_array = 6, e_stream = 7;

        public int type;
        public double number;
        public int count;
        public Obj** items;
    }

    /// <summary>
    /// A position among a dictionary's key and value pairs.
    /// </summary>
    public unsafe struct DictIterator
    {
        public Obj* dict;
        public int pos;
    }

    public struct SecurityHandler
    {
        public int key_len;
        public int enc_code;
        public int modified;
    }
    public struct SecurityManager { }
    public struct Doc { }
    public struct XRefRebuilder { }
    public struct NameTreeIterator { }
    public struct NameTree { }
    public struct NumberTreeIterator { }
    public struct NumberTree { }
}

namespace PDFCPP.FDF
{
    public struct FDFField { }
    public struct FDFFieldIterator { }
    public struct FDFDoc { }
}

namespace std
{
    /// <summary>
    /// An owning pointer slot: its first field is the object pointer.
    /// </summary>
    public unsafe struct ObjPtr
    {
        public PDFCPP.SDF.Obj* ptr;
    }
}
