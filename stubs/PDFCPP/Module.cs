// A stand-in for the native PDF engine that 177_pdftron's managed classes wrap, written for this
// project from those classes' calls: only the functions and fields they use. Native memory is
// taken from and given back to the process heap; the engine's documents hold no content here.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The module's global functions and state, as the wrappers call them.
/// </summary>
public static unsafe class Module
{
    /// <summary>
    /// Nonzero once the library has been shut down; the wrappers then leave native memory alone.
    /// </summary>
    public static int s_terminated;

    private static PDFCPP.SDF.SecurityManager* s_security_manager;

    public static void InitializeLibrary()
    {
        s_terminated = 0;
    }

    public static void* @new(int size)
    {
        return (void*)Marshal.AllocHGlobal(size);
    }

    public static void delete(void* block)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    public static PDFCPP.PDF.Rect* ConstructRect(PDFCPP.PDF.Rect* self)
    {
        *self = new PDFCPP.PDF.Rect();
        return self;
    }

    public static PDFCPP.PDF.Rect* ConstructRect(PDFCPP.PDF.Rect* self, PDFCPP.PDF.Rect* other)
    {
        *self = *other;
        return self;
    }

    public static void DestroyDoc(PDFCPP.SDF.Doc* doc)
    {
    }

    public static void DestroyFDFDoc(PDFCPP.FDF.FDFDoc* doc)
    {
    }

    public static void DestroyPDFDoc(PDFCPP.PDF.PDFDoc* doc)
    {
    }

    /// <summary>
    /// A shading made from its shading dictionary.
    /// </summary>
    public static PDFCPP.PDF.Shading* CreateShading(PDFCPP.SDF.Obj* shading_dict)
    {
        var shading = (PDFCPP.PDF.Shading*)@new(sizeof(PDFCPP.PDF.Shading));
        shading->dict = shading_dict;
        return shading;
    }

    /// <summary>
    /// An image of the document, holding its own copy of the samples (none when data is null).
    /// </summary>
    public static PDFCPP.PDF.Image* CreateImage(PDFCPP.SDF.Doc* doc, byte* data, int data_size, int width, int height, int bpc,
        PDFCPP.PDF.ColorSpace* color_space, int input_format, PDFCPP.SDF.Obj* encoder_hints)
    {
        var image = (PDFCPP.PDF.Image*)@new(sizeof(PDFCPP.PDF.Image));
        image->doc = doc;
        image->width = width;
        image->height = height;
        image->bpc = bpc;
        image->color_space = color_space;
        image->input_format = input_format;
        image->encoder_hints = encoder_hints;
        image->data_size = data == null ? 0 : data_size;
        image->data = null;
        if (image->data_size > 0)
        {
            image->data = (byte*)@new(data_size);
            Buffer.MemoryCopy(data, image->data, data_size, data_size);
        }
        return image;
    }

    public static int ObjGetType(PDFCPP.SDF.Obj* obj)
    {
        return obj->type;
    }

    /// <summary>
    /// Elements of an array, key and value pairs of a dictionary or stream dictionary.
    /// </summary>
    public static int ObjSize(PDFCPP.SDF.Obj* obj)
    {
        return obj->type == PDFCPP.SDF.Obj.e_array ? obj->count : obj->count / 2;
    }

    public static PDFCPP.SDF.Obj* ObjGetAt(PDFCPP.SDF.Obj* obj, int index)
    {
        if (obj->type != PDFCPP.SDF.Obj.e_array || index < 0 || index >= obj->count)
        {
            throw new IndexOutOfRangeException();
        }
        return obj->items[index];
    }

    /// <summary>
    /// The same object, or two null, bool or number objects of the same value.
    /// </summary>
    public static bool ObjIsEqual(PDFCPP.SDF.Obj* l, PDFCPP.SDF.Obj* r)
    {
        if (l == r) return true;
        if (l->type != r->type) return false;
        return l->type <= PDFCPP.SDF.Obj.e_number && l->number == r->number;
    }

    public static PDFCPP.SDF.DictIterator* DictBegin(PDFCPP.SDF.Obj* dict)
    {
        return NewDictIterator(dict, 0);
    }

    public static PDFCPP.SDF.DictIterator* DictEnd(PDFCPP.SDF.Obj* dict)
    {
        return NewDictIterator(dict, dict->count / 2);
    }

    private static PDFCPP.SDF.DictIterator* NewDictIterator(PDFCPP.SDF.Obj* dict, int pos)
    {
        var itr = (PDFCPP.SDF.DictIterator*)@new(sizeof(PDFCPP.SDF.DictIterator));
        itr->dict = dict;
        itr->pos = pos;
        return itr;
    }

    public static PDFCPP.SDF.Obj* DictIteratorKey(PDFCPP.SDF.DictIterator* itr)
    {
        return itr->dict->items[2 * itr->pos];
    }

    public static PDFCPP.SDF.Obj* DictIteratorValue(PDFCPP.SDF.DictIterator* itr)
    {
        return itr->dict->items[2 * itr->pos + 1];
    }

    public static void DictIteratorNext(PDFCPP.SDF.DictIterator* itr)
    {
        itr->pos++;
    }

    public static bool DictIteratorEquals(PDFCPP.SDF.DictIterator* l, PDFCPP.SDF.DictIterator* r)
    {
        return l->dict == r->dict && l->pos == r->pos;
    }

    // The standard security handler. Documents of this stand-in are never encrypted, so every
    // permission is granted and strings pass through unchanged.

    public static void SecHdlrInitialize(PDFCPP.SDF.SecurityHandler* handler, PDFCPP.SDF.Doc* doc, PDFCPP.SDF.Obj* encrypt_dict, int custom_data)
    {
        handler->modified = 0;
    }

    public static bool SecHdlrGetPermission(PDFCPP.SDF.SecurityHandler* handler, int permission)
    {
        return true;
    }

    public static void SecHdlrCryptString(PDFCPP.SDF.SecurityHandler* handler, byte[] in_out_str, int obj_num, int gen_num)
    {
    }

    public static PDFCPP.SDF.SecurityHandler* SecHdlrClone(PDFCPP.SDF.SecurityHandler* handler)
    {
        var clone = (PDFCPP.SDF.SecurityHandler*)@new(sizeof(PDFCPP.SDF.SecurityHandler));
        *clone = *handler;
        return clone;
    }

    public static int SecHdlrGetKeyLength(PDFCPP.SDF.SecurityHandler* handler)
    {
        return handler->key_len;
    }

    public static int SecHdlrGetEncryptionAlgorithmID(PDFCPP.SDF.SecurityHandler* handler)
    {
        return handler->enc_code;
    }

    public static bool SecHdlrIsModified(PDFCPP.SDF.SecurityHandler* handler)
    {
        return handler->modified != 0;
    }

    public static void SecHdlrSetModified(PDFCPP.SDF.SecurityHandler* handler, bool is_modified)
    {
        handler->modified = is_modified ? 1 : 0;
    }

    /// <summary>
    /// The one security manager of the module, made on first use.
    /// </summary>
    public static PDFCPP.SDF.SecurityManager* GetSecurityManager()
    {
        if (s_security_manager == null)
        {
            s_security_manager = (PDFCPP.SDF.SecurityManager*)@new(sizeof(PDFCPP.SDF.SecurityManager));
            *s_security_manager = new PDFCPP.SDF.SecurityManager();
        }
        return s_security_manager;
    }
}
