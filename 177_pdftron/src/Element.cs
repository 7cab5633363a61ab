using System;

namespace pdftron
{
namespace PDF
{
	/// <summary>
	/// Thin wrapper over a native element pointer; it does not free the element itself, which
	/// belongs to whatever keep_alive refers to.
	/// </summary>
	public class Element
	{
		/// <summary>
		/// Not owned by this wrapper; it stays valid only while mp_keep_alive is reachable.
		/// </summary>
		internal unsafe PDFCPP.PDF.Element* mp_elem;
		/// <summary>
		/// Holds the owner, usually a reader or builder, so its native memory outlives this
		/// element.
		/// </summary>
		internal object mp_keep_alive;
		/// <summary>
		/// Both arguments are stored as given, with no null check and no copy of the native
		/// element.
		/// </summary>
		internal unsafe Element (PDFCPP.PDF.Element* elem, object keep_alive){ mp_elem = elem; mp_keep_alive = keep_alive; }

		/// <summary>
		/// Values match the native element type codes and must not be renumbered.
		/// </summary>
		public enum ElementType
		{
			e_null = 0,
			e_path = 1,
			e_text_begin = 2,
			e_text = 3,
			e_text_new_line = 4,
			e_text_end = 5,
			e_image = 6,
			e_inline_image = 7,
			e_shading = 8,
			e_form = 9,
			e_group_begin = 10,
			e_group_end = 11,
			e_marked_content_begin = 12,
			e_marked_content_end = 13,
			e_marked_content_point = 14
		};

		/// <summary>
		/// Numbered from 1 to match the native path segment codes, so a zero value is not a valid
		/// segment.
		/// </summary>
		public enum PathSegmentType
		{
			e_moveto = 1,
			e_lineto = 2,
			e_cubicto = 3,
			e_conicto = 4,
			e_rect = 5,
			e_closepath = 6
		};
	};

	public partial class ElementReader
	{
		internal unsafe PDFCPP.PDF.ElementReader* mp_imp;
		internal object mp_keep_alive;
		/// <summary>
		/// Keeps the page being read alive separately from the owner, so the native page content
		/// stays valid while the reader walks it.
		/// </summary>
		internal object mp_page_keep_alive;

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }
	};

	public partial class ElementWriter
	{
		internal unsafe PDFCPP.PDF.ElementWriter* mp_imp;
		internal object mp_keep_alive;
		/// <summary>
		/// Keeps the target page alive while the native writer may still write content into it.
		/// </summary>
		internal object mp_page_keep_alive;

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }
	};

	public partial class ElementBuilder
	{
		internal unsafe PDFCPP.PDF.ElementBuilder* mp_imp;

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }
	}

	public partial class Image2RGB : pdftron.Filters.Filter
	{
		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public new void __dtor() { System.GC.SuppressFinalize(this); base.Finalize(); }
	};

}	// PDF
}	// pdftron
