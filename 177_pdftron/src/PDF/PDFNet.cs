/*
 * Managed wrappers for native PDF objects such as rectangles, pages, fields, colours, fonts,
 * graphics state and images. Each wrapper holds a raw pointer into native memory and usually a
 * keep-alive reference to whatever owns that memory. Rect, ColorPt and CharData expose their
 * members by reading and writing doubles or ints at fixed byte offsets from that pointer.
 * Iterators compare through Equals after handling nulls, and the nested enums supply the numeric
 * codes exchanged with the native library.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Reflection;
using pdftron;
using pdftron.Common;
namespace pdftron.PDF
{
	public partial class Rect
	{
		internal unsafe PDFCPP.PDF.Rect *mp_imp;
		/// <summary>
		/// Allocates 40 bytes of native memory and constructs a native rectangle in it from rect.
		/// If construction throws, the block is deleted before rethrowing so it is not leaked. A
		/// null allocation leaves mp_imp null.
		/// </summary>
		internal unsafe Rect(PDFCPP.PDF.Rect *rect)
		{
			PDFCPP.PDF.Rect *to_new = ((PDFCPP.PDF.Rect *)Module.@new(40));
			PDFCPP.PDF.Rect *_mp_imp;
			try
			{
				if(to_new != null)
				{
					_mp_imp = Module.ConstructRect(to_new, rect);
				}
				else _mp_imp = null;
			}
			catch
			{
				Module.delete(to_new);
				throw;
			}
			mp_imp = _mp_imp;
		}
		/// <summary>
		/// Uses the same allocate-then-construct pattern with the native default constructor. A
		/// failed construction deletes the block and rethrows.
		/// </summary>
		public unsafe Rect()
		{
			PDFCPP.PDF.Rect *to_new = ((PDFCPP.PDF.Rect *)Module.@new(40));
			PDFCPP.PDF.Rect *_mp_imp;
			try
			{
				if(to_new != null)
				{
					_mp_imp = Module.ConstructRect(to_new);
				}
				else _mp_imp = null;
			}
			catch
			{
				Module.delete(to_new);
				throw;
			}
			mp_imp = _mp_imp;
		}
		public void Set(Rect p)
		{
			op_Assign(this, p);
		}
		/// <summary>
		/// The four coordinates are consecutive doubles at byte offsets 0, 8, 16 and 24, so x1
		/// occupies the first 8 bytes of the native rectangle and y2 bytes 24 to 31.
		/// </summary>
		public unsafe double x1
		{
			get {return *((double *) ((byte *) mp_imp + (int)0));}
			set {*((double *) ((byte *) mp_imp + (int) 0)) = value;}
		}
		public unsafe double y1
		{
			get {return *((double *) ((byte *) mp_imp + (int)8));}
			set {*((double *) ((byte *) mp_imp + (int) 8)) = value;}
		}
		public unsafe double x2
		{
			get {return *((double *) ((byte *) mp_imp + (int)16));}
			set {*((double *) ((byte *) mp_imp + (int) 16)) = value;}
		}
		public unsafe double y2
		{
			get {return *((double *) ((byte *) mp_imp + (int)24));}
			set {*((double *) ((byte *) mp_imp + (int) 24)) = value;}
		}
	}
	public partial class Page
	{
		internal unsafe PDFCPP.PDF.Page *mp_imp;
		internal bool m_owner;
		internal object mp_keep_alive;
		public void Set(Page p)
		{
			op_Assign(this, p);
		}
	}
	public partial class PageIterator
	{
		internal unsafe PDFCPP.PDF.PageIterator *mp_itr;
		internal object mp_keep_alive;
		public void Set(PageIterator p)
		{
			op_Assign(this, p);
		}
		/// <summary>
		/// Null equals only null; two non-null iterators are compared by Equals, and the cast to
		/// object keeps the null test from calling this operator again.
		/// </summary>
		public static bool operator == (PageIterator l, PageIterator r)
		{
			if((object)l == null) return (object)r == null;
			if((object)r == null) return false;
			return l.Equals(r);
		}
		public static bool operator != (PageIterator l, PageIterator r)
		{
			if((object)l == null) return (object)r != null;
			if((object)r == null) return true;
			return !(l.Equals(r));
		}
	}
	public partial class Field
	{
		internal unsafe PDFCPP.PDF.Field *mp_imp;
		internal object mp_keep_alive;
		public enum FieldFlag
		{
			e_read_only = 0,
			e_required = 1,
			e_no_export = 2
		}
		public enum FieldType
		{
			e_button,
			e_text,
			e_choice,
			e_signature,
			e_null
		}
		public void Set(Field p)
		{
			op_Assign(this, p);
		}
	}
	public class FieldIterator
	{
		internal unsafe PDFCPP.PDF.FieldIterator *mp_itr;
		internal object mp_keep_alive;
		/// <summary>
		/// Same null rules as the other iterators: a null on one side only gives false, and
		/// otherwise Equals decides.
		/// </summary>
		public static bool operator == (FieldIterator l, FieldIterator r)
		{
			if((object)l == null) return (object)r == null;
			if((object)r == null) return false;
			return l.Equals(r);
		}
		public static bool operator != (FieldIterator l, FieldIterator r)
		{
			if((object)l == null) return (object)r != null;
			if((object)r == null) return true;
			return !(l.Equals(r));
		}
	}
	public partial class PDFDoc: IDisposable
	{
		internal unsafe PDFCPP.PDF.PDFDoc *mp_doc;
		internal object mp_keep_alive;
		private bool disposed = false;
		public void Close()
		{
			this.Dispose();
		}
		/// <summary>
		/// Calls Dispose(true), then GC.SuppressFinalize so the runtime skips finalization of this
		/// object afterwards.
		/// </summary>
		public virtual void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
	public class Function
	{
		internal unsafe PDFCPP.PDF.Function *mp_imp;
		internal object mp_keep_alive;
		public enum MaxCardinality
		{
			e_max_icardinality = 8,
			e_max_ocardinality = 8
		}
		public enum FunctionType
		{
			e_sampled = 0,
			e_exponential = 2,
			e_stitching = 3,
			e_postscript = 4
		}
	}
	public partial class ColorPt
	{
		internal unsafe PDFCPP.PDF.ColorPt *mp_cpt;
		/// <summary>
		/// IndexerName makes this indexer appear to other .NET languages under the name c instead
		/// of the default Item.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("c")]
		public unsafe double this[int i]
		{
			// Component i is the double at byte offset i*8, so i=3 reads bytes 24 to 31. Nothing
			// here checks i, so callers must keep it within the native colour point. GC.KeepAlive
			// keeps this wrapper reachable until the access finishes.
			get {double result = *((double *) ((byte *) mp_cpt + i * 8)); GC.KeepAlive(this); return(result);}
			set {*((double *) ((byte *) mp_cpt + i * 8)) = value; GC.KeepAlive(this);}
		}
		public enum MaxColornats
		{
			max_colorants = 8
		}
		public void Set(ColorPt p)
		{
			op_Assign(this, p);
		}
	}
	public class ColorSpace
	{
		internal unsafe PDFCPP.PDF.ColorSpace *mbp_cs;
		internal object mp_keep_alive;
		public enum ColorSpaceType
		{
			e_device_gray,
			e_device_rgb,
			e_device_cmyk,
			e_cal_gray,
			e_cal_rgb,
			e_lab,
			e_icc,
			e_indexed,
			e_pattern,
			e_separation,
			e_device_n,
			e_null
		}
	}
	public partial class Shading
	{
		internal unsafe PDFCPP.PDF.Shading *mp_imp;
		internal object mp_keep_alive;
		public enum ShadingType
		{
			e_function_shading,
			e_axial_shading,
			e_radial_shading,
			e_free_gouraud_shading,
			e_lattice_gouraud_shading,
			e_coons_shading,
			e_tensor_shading,
			e_null,
		}
		/// <summary>
		/// Forwards the dictionary straight to the constructor; this method does no checking of its
		/// own.
		/// </summary>
		public static Shading Create(SDF.Obj shading_dict)
		{
			return new Shading(shading_dict);
		}
	}
	public class FontCharCodeIterator
	{
		internal unsafe PDFCPP.PDF.FontCharCodeIterator *mp_itr;
		internal object mp_keep_alive;
	}
	public class Font
	{
		internal unsafe PDFCPP.PDF.Font *mbp_f;
		internal object mp_keep_alive;
		public enum StandardType1Font
		{
			e_times_roman,
			e_times_bold,
			e_times_italic,
			e_times_bold_italic,
			e_helvetica,
			e_helvetica_bold,
			e_helvetica_oblique,
			e_helvetica_bold_oblique,
			e_courier,
			e_courier_bold,
			e_courier_oblique,
			e_courier_bold_oblique,
			e_symbol,
			e_zapf_dingbats,
			e_null
		}
		public enum FontType
		{
			e_Type1,
			e_TrueType,
			e_MMType1,
			e_Type3,
			e_Type0,
			e_CIDType0,
			e_CIDType2
		}
	}
	public class GState
	{
		internal unsafe PDFCPP.PDF.GState *mp_gs;
		internal object mp_keep_alive;
		/// <summary>
		/// Stores the pointer as given and keeps keep_alive referenced, so the object owning the
		/// native graphics state stays reachable while this wrapper exists.
		/// </summary>
		internal unsafe GState(PDFCPP.PDF.GState *gs, object keep_alive)
		{
			{
				mp_gs = gs;
				mp_keep_alive = keep_alive;
			}
		}
		public enum LineCap
		{
			e_butt_cap = 0,
			e_round_cap = 1,
			e_square_cap = 2
		}
		public enum LineJoin
		{
			e_miter_join = 0,
			e_round_join = 1,
			e_bevel_join = 2
		}
		public enum TextRenderingMode
		{
			e_fill_text = 0,
			e_stroke_text = 1,
			e_fill_stroke_text = 2,
			e_invisible_text = 3,
			e_fill_clip_text = 4,
			e_stroke_clip_text = 5,
			e_fill_stroke_clip_text = 6,
			e_clip_text = 7,
		}
		public enum GStateAttribute
		{
			e_transform = 0,
			e_rendering_intent = 1,
			e_stroke_cs = 2,
			e_stroke_color = 3,
			e_fill_cs = 4,
			e_fill_color = 5,
			e_line_width = 6,
			e_line_cap = 7,
			e_line_join = 8,
			e_flatness = 9,
			e_miter_limit = 10,
			e_dash_pattern = 11,
			e_char_spacing = 12,
			e_word_spacing = 13,
			e_horizontal_scale = 14,
			e_leading = 15,
			e_font = 16,
			e_font_size = 17,
			e_text_render_mode = 18,
			e_text_rise = 19,
			e_text_knockout = 20,
			e_text_pos_offset = 21,
			e_text_mtx = 22,
			e_null = 23,
		}
		public enum RenderingIntent
		{
			e_absolute_colorimetric = 0,
			e_relative_colorimetric = 1,
			e_saturation = 2,
			e_perceptual = 3,
		}
	}
	public class CharData
	{
		internal unsafe PDFCPP.PDF.CharData *mp_imp;
		/// <summary>
		/// Members sit at fixed offsets of the native record: char_code is an int at 0, x a double
		/// at 8, y a double at 16 and bytes an int at 28. Each accessor calls GC.KeepAlive after
		/// the access so the wrapper cannot be collected during it.
		/// </summary>
		public unsafe int char_code
		{
			get {int result = *((int *) ((byte *) mp_imp + (int)0)); GC.KeepAlive(this); return(result);}
			set {*((int *) ((byte *) mp_imp + (int)0)) = value; GC.KeepAlive(this);}
		}
		public unsafe double x
		{
			get {double result = *((double *) ((byte *) mp_imp + (int)8)); GC.KeepAlive(this); return(result);}
			set {*((double *) ((byte *) mp_imp + (int)8)) = value; GC.KeepAlive(this);}
		}
		public unsafe double y
		{
			get {double result = *((double *) ((byte *) mp_imp + (int)16)); GC.KeepAlive(this); return(result);}
			set {*((double *) ((byte *) mp_imp + (int)16)) = value; GC.KeepAlive(this);}
		}
		public unsafe int bytes
		{
			get {int result = *((int *) ((byte *) mp_imp + (int)28)); GC.KeepAlive(this); return(result);}
			set {*((int *) ((byte *) mp_imp + (int)28)) = value; GC.KeepAlive(this);}
		}
	}
	public class CharIterator
	{
		internal unsafe PDFCPP.PDF.CharIterator *mp_itr;
		/// <summary>
		/// Null equals only null; otherwise the comparison is left to Equals.
		/// </summary>
		public static bool operator == (CharIterator l, CharIterator r)
		{
			if((object)l == null) return (object)r == null;
			if((object)r == null) return false;
			return l.Equals(r);
		}
		public static bool operator != (CharIterator l, CharIterator r)
		{
			if((object)l == null) return (object)r != null;
			if((object)r == null) return true;
			return !(l.Equals(r));
		}
	}
	public class GSChangesIterator
	{
		internal unsafe PDFCPP.PDF.GSChangesIterator *mp_itr;
		/// <summary>
		/// Same null-aware pattern as CharIterator: references are tested first, then Equals.
		/// </summary>
		public static bool operator == (GSChangesIterator l, GSChangesIterator r)
		{
			if((object)l == null) return (object)r == null;
			if((object)r == null) return false;
			return l.Equals(r);
		}
		public static bool operator != (GSChangesIterator l, GSChangesIterator r)
		{
			if((object)l == null) return (object)r != null;
			if((object)r == null) return true;
			return !(l.Equals(r));
		}
	}
	public partial class Image
	{
		internal unsafe PDFCPP.PDF.Image *mp_imp;
		internal object mp_keep_alive;
		public enum InputFilter
		{
			e_none,
			e_jpeg,
			e_flate,
			e_ascii_hex,
		};
		/// <summary>
		/// The shorter Create overloads fill in the omitted trailing arguments, InputFilter.e_none
		/// and a null SDF.Obj, and forward to the full overloads. For example, the byte-array form
		/// that already takes an input filter adds only the null object.
		/// </summary>
		public static Image Create(SDF.Doc doc,  byte[] image_data,  int image_data_size,  int width,  int height,  int bpc,  ColorSpace color_space,  InputFilter input_format) { return Create(doc, image_data, image_data_size, width, height, bpc, color_space, input_format, (SDF.Obj) null); }
		public static Image Create(SDF.Doc doc,  byte[] image_data,  int image_data_size,  int width,  int height,  int bpc,  ColorSpace color_space) { return Create(doc, image_data, image_data_size, width, height, bpc, color_space, InputFilter.e_none, (SDF.Obj) null); }
		public static Image Create(SDF.Doc doc,  Filters.FilterReader image_data,  int width,  int height,  int bpc,  ColorSpace color_space,  InputFilter input_format) { return Create(doc, image_data, width, height, bpc, color_space, input_format, (SDF.Obj) null); }
		public static Image Create(SDF.Doc doc,  Filters.FilterReader image_data,  int width,  int height,  int bpc,  ColorSpace color_space) { return Create(doc, image_data, width, height, bpc, color_space, InputFilter.e_none, (SDF.Obj) null); }
		public static Image Create(SDF.Doc doc,  System.Drawing.Bitmap bitmap) { return Create(doc, bitmap, (SDF.Obj)null); }
		/// <summary>
		/// Leaves both the native pointer and the keep-alive reference null.
		/// </summary>
		internal unsafe Image()
		{
			mp_imp = null;
			mp_keep_alive = null;
		}
		public void Set(Image p)
		{
			op_Assign(this, p);
		}
	}
}
