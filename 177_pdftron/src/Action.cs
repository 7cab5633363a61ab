using System;

namespace pdftron
{
namespace PDF
{
	/// <summary>
	/// Represents an action to be performed when the user opens a document or 
	/// performs certain defined operations using the mouse or keyboard.
	/// 
	/// see Section 8.5.3 in PDF Reference (version 1.5)
	/// </summary>
	public partial class Action
	{
		/// <summary>
		/// Equality compares through this native pointer, so two distinct wrappers can compare
		/// equal.
		/// </summary>
		internal unsafe PDFCPP.PDF.Action* mp_imp;
		internal object mp_keep_alive;
		/// <summary>
		/// Keeps a destination referenced by this action alive separately from the action's own
		/// owner.
		/// </summary>
		internal object mp_dest_keep_alive;

		/// <summary>
		/// Set this action to p.
		/// <param name="p"></param>
		/// </summary>
		public unsafe void Set (Action p){op_Assign(this, p);}

		/// <summary>
		/// Operator == for comparison of equality among values of type T.
		/// <param name="l"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		/// </summary>
		public static unsafe bool operator == (Action l, Action r) { return (object)l == null ? (object)r == null : ((object)r == null ? false : PDFCPP.PDF.Action.Equals(l.mp_imp, r.mp_imp)); }

		/// <summary>
		/// operator != for comparison of inequality among values of type T.
		/// <param name="l"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		/// </summary>
		public static unsafe bool operator != (Action l, Action r) { return (object)l == null ? (object)r != null : ((object)r == null ? true : !(PDFCPP.PDF.Action.Equals(l.mp_imp, r.mp_imp))); }

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }
	};
}
}
