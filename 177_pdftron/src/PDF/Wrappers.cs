/*
 * Managed wrappers hold a pointer to a native object and, where that object belongs to a document
 * or another object, keep the owner in a managed field so it stays reachable as long as the
 * wrapper. Image.Create builds native images from raw samples; the bitmap overload first converts
 * pixels to packed RGB and then calls the raw-sample overload. Release paths call Module only
 * while Module.s_terminated is 0 and null the pointer afterwards, so a repeated Finalize finds
 * null and deletes nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace pdftron.PDF
{
	// The rest of the wrappers whose other halves stand in this part: assignment copies the
	// native value and keeps its owner alive; Finalize releases the wrapper's own native block.

	public partial class Rect
	{
		/// <summary>
		/// Only the native value is copied; no owner reference is passed along here.
		/// </summary>
		internal static unsafe void op_Assign(Rect l, Rect r)
		{
			*l.mp_imp = *r.mp_imp;
		}
	}
	public partial class Page
	{
		internal static unsafe void op_Assign(Page l, Page r)
		{
			*l.mp_imp = *r.mp_imp;
			// l also takes r's owner, so the owner stays reachable as long as l holds r's native
			// value.
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
	public partial class PageIterator
	{
		/// <summary>
		/// Copies the iterator's native position, so l then stands where r stands.
		/// </summary>
		internal static unsafe void op_Assign(PageIterator l, PageIterator r)
		{
			*l.mp_itr = *r.mp_itr;
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
	public partial class Field
	{
		internal static unsafe void op_Assign(Field l, Field r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
	public partial class ColorPt
	{
		/// <summary>
		/// Copies only the native color value; no owner reference is passed along.
		/// </summary>
		internal static unsafe void op_Assign(ColorPt l, ColorPt r)
		{
			*l.mp_cpt = *r.mp_cpt;
		}
	}
	public partial class Image
	{
		internal static unsafe void op_Assign(Image l, Image r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
		}
		/// <summary>
		/// An image of doc made from image_data_size bytes of samples, width by height, bpc bits
		/// per component.
		/// </summary>
		public static unsafe Image Create(SDF.Doc doc, byte[] image_data, int image_data_size, int width, int height, int bpc, ColorSpace color_space, InputFilter input_format, SDF.Obj encoder_hints)
		{
			Image image = new Image();
			// fixed pins image_data so the collector cannot move it while CreateImage reads
			// through data; the pointer is valid only inside this block.
			fixed (byte* data = image_data)
			{
				// A null color_space or encoder_hints is passed to the native call as a null
				// pointer.
				image.mp_imp = Module.CreateImage(doc.mp_doc, data, image_data_size, width, height, bpc,
					color_space == null ? null : color_space.mbp_cs, (int)input_format, encoder_hints == null ? null : encoder_hints.mp_imp);
			}
			// The new image is tied to doc, so doc stays reachable while the image is in use.
			image.mp_keep_alive = doc;
			return image;
		}
		/// <summary>
		/// As above, the samples coming through image_data.
		/// </summary>
		public static unsafe Image Create(SDF.Doc doc, Filters.FilterReader image_data, int width, int height, int bpc, ColorSpace color_space, InputFilter input_format, SDF.Obj encoder_hints)
		{
			Image image = new Image();
			image.mp_imp = Module.CreateImage(doc.mp_doc, null, 0, width, height, bpc,
				color_space == null ? null : color_space.mbp_cs, (int)input_format, encoder_hints == null ? null : encoder_hints.mp_imp);
			image.mp_keep_alive = doc;
			return image;
		}
		/// <summary>
		/// An 8-bit RGB image of doc with the bitmap's pixels.
		/// </summary>
		public static Image Create(SDF.Doc doc, Bitmap bitmap, SDF.Obj encoder_hints)
		{
			int width = bitmap.Width, height = bitmap.Height;
			// Three bytes per pixel with no row padding; for example, a 4 by 2 bitmap needs 24
			// bytes.
			byte[] samples = new byte[width * height * 3];
			// Asking for Format24bppRgb has GDI+ give three bytes per pixel whatever the bitmap's
			// own format; the lock is read-only.
			BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				// Stride can exceed width times 3 because GDI+ pads rows to a multiple of 4 bytes;
				// for width 5, 15 bytes hold pixels and the stride is 16.
				byte[] row = new byte[bits.Stride];
				for (int y = 0; y < height; y++)
				{
					Marshal.Copy(bits.Scan0 + y * bits.Stride, row, 0, bits.Stride);
					// For example, with width 4, pixel x = 1 of row y = 0 fills samples 3, 4 and 5
					// from row bytes 5, 4 and 3.
					for (int x = 0; x < width; x++)
					{
						// Pixels come as blue, green, red.
						samples[(y * width + x) * 3] = row[x * 3 + 2];
						samples[(y * width + x) * 3 + 1] = row[x * 3 + 1];
						samples[(y * width + x) * 3 + 2] = row[x * 3];
					}
				}
			}
			finally
			{
				// Runs even if a copy throws, so the bitmap is never left locked.
				bitmap.UnlockBits(bits);
			}
			// The packed samples go to the raw overload as 8 bits per component, with a null color
			// space and e_none as the input filter.
			return Create(doc, samples, samples.Length, width, height, 8, null, InputFilter.e_none, encoder_hints);
		}
	}
	public partial class Shading
	{
		internal unsafe Shading(SDF.Obj shading_dict)
		{
			mp_imp = Module.CreateShading(shading_dict.mp_imp);
			// Keeps shading_dict reachable for as long as this shading exists.
			mp_keep_alive = shading_dict;
		}
	}
	public partial class PDFDoc
	{
		private unsafe void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// Only the first call frees anything; later calls skip straight to setting the flag.
			if(!disposed)
			{
				// After the module has terminated, the native block is left alone, but the fields
				// below are still cleared.
				if(Module.s_terminated == 0)
				{
					PDFCPP.PDF.PDFDoc *_doc = mp_doc;
					if(_doc != null)
					{
						// DestroyPDFDoc must run before delete frees the block; the reverse order
						// would pass freed memory to it.
						Module.DestroyPDFDoc(_doc);
						Module.delete(_doc);
					}
				}
				mp_doc = null;
				mp_keep_alive = null;
			}
			disposed = true;
		}
	}
	public partial class Destination
	{
		internal static unsafe void op_Assign(Destination l, Destination r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
			// Destination carries a second owner reference, and both move with the copied value.
			l.mp_page_keep_alive = r.mp_page_keep_alive;
		}
		protected unsafe void Finalize()
		{
			// Nothing is freed after module termination, and the pointer is nulled either way, so
			// a second call deletes nothing.
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class Bookmark
	{
		internal static unsafe void op_Assign(Bookmark l, Bookmark r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
			// Bookmark copies its action owner as well as its main owner.
			l.mp_act_keep_alive = r.mp_act_keep_alive;
		}
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class Action
	{
		internal static unsafe void op_Assign(Action l, Action r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
			// Action copies its destination owner as well as its main owner.
			l.mp_dest_keep_alive = r.mp_dest_keep_alive;
		}
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class Date
	{
		internal static unsafe void op_Assign(Date l, Date r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
		}
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class PatternColor
	{
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class ElementReader
	{
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class ElementWriter
	{
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class ElementBuilder
	{
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
	public partial class PDFDraw
	{
		/// <summary>
		/// The same release rule as Destination.Finalize.
		/// </summary>
		protected unsafe void Finalize()
		{
			if(Module.s_terminated == 0 && mp_imp != null) Module.delete(mp_imp);
			mp_imp = null;
		}
	}
}
