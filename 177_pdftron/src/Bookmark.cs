using System;

namespace pdftron
{
namespace PDF
{
	/// <summary>
	/// Represents a tree of bookmarks (also called outlines) that the user can
	/// open or close interactively, using the mouse, by clicking on the
	/// bookmark's name.
	/// </summary>
	public partial class Bookmark
	{
		/// <summary>
		/// Operators == and != compare through this pointer with the native Equals, not by
		/// reference, and two nulls compare equal.
		/// </summary>
		internal unsafe PDFCPP.PDF.Bookmark* mp_imp;
		internal object mp_keep_alive;
		/// <summary>
		/// Keeps the bookmark's action alive, so an action taken from this bookmark stays valid.
		/// </summary>
		internal object mp_act_keep_alive;

		/// <summary>
		/// Set this bookmark to p.
		/// <param name="p"></param>
		/// </summary>
		public unsafe void Set (Bookmark p){op_Assign(this, p);}

		/// <summary>
		/// Operator == for comparison of equality among values of type T.
		/// <param name="l"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		/// </summary>
		public static unsafe bool operator == (Bookmark l, Bookmark r) { return (object)l == null ? (object)r == null : ((object)r == null ? false : PDFCPP.PDF.Bookmark.Equals(l.mp_imp, r.mp_imp)); }

		/// <summary>
		/// operator != for comparison of inequality among values of type T.
		/// <param name="l"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		/// </summary>
		public static unsafe bool operator != (Bookmark l, Bookmark r) { return (object)l == null ? (object)r != null : ((object)r == null ? true : !(PDFCPP.PDF.Bookmark.Equals(l.mp_imp, r.mp_imp))); }

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }
	};
}
}
