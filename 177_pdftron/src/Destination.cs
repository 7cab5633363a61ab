using System;

namespace pdftron
{
namespace PDF
{
	/// <summary>
	/// A destination defines a particular view of a document, consisting of the following items:
	/// 
	/// The page of the document to be displayed.
	/// The location of the document window on that page.
	/// The magnification (zoom) factor to use when displaying the page
	/// </summary>
	public partial class Destination
	{
		/// <summary>
		/// Native destination pointer; the page it names stays alive through mp_page_keep_alive.
		/// </summary>
		internal unsafe PDFCPP.PDF.Destination* mp_imp;
		internal object mp_keep_alive;
		/// <summary>
		/// Holds the page this destination refers to, so the native page reference does not dangle
		/// after the caller drops the page.
		/// </summary>
		internal object mp_page_keep_alive;

		/// <summary>
		/// Set this destination to p.
		/// <param name="p"></param>
		/// </summary>
		public unsafe void Set (Destination p){op_Assign(this, p);}

		#region Destination Fit types.
		/// <summary>
		/// See Destination.FitType
		/// </summary>
		public enum FitType
		{
			/// <summary>
			/// Display the page designated by page, with the coordinates (left, top) positioned at
			/// the upper-left corner of the window and the contents of the page magnified by the factor zoom.
			/// A zoom value of 0 has the same meaning as a missing zoom argument.
			/// </summary>
			e_XYZ = 0,

			/// <summary>
			/// Display the page designated by page, with the page magnified just enough to fit the entire page within the window.
			/// </summary>
			e_Fit = 1,

			/// <summary>
			/// Display the page designated by page, with the vertical coordinate top positioned at the top edge of
			/// the window and the contents of the page magnified just enough to fit the entire width of the page within the window.
			/// </summary>
			e_FitH = 2,

			/// <summary>
			/// Display the page designated by page, with the horizontal coordinate left positioned at the 
			/// left edge of the window and the contents of the page magnified just enough to fit the entire height of the page within the window.
			/// </summary>
			e_FitV = 3,

			/// <summary>
			/// Display the page designated by page, with its contents magnified just enough to fit 
			/// the rectangle specified by the coordinates left, bottom, right, and top entirely within the window both horizontally 
			/// and vertically.If the required horizontal and vertical magnification factors are different, use the smaller of the two,
			/// centering the rectangle within the window in the other dimension.	A value of null for any of the parameters may result
			/// in undefined behavior
			/// </summary>
			e_FitR = 4,

			/// <summary>
			/// Display the page designated by page, with its contents magnified just enough to fit its bounding box 
			/// entirely within the window both horizontally and vertically. If the required horizontal and vertical magnification
			/// factors are different, use the smaller of the two, centering the bounding box within the window in the other
			/// dimension.
			/// </summary>
			e_FitB = 5, // Added in PDF 1.1
			
			/// <summary>
			/// Display the page designated by page, with the vertical coordinate top positioned at the 
			/// top edge of the window and the contents of the page magnified just enough to fit the entire 
			/// height of its bounding box within the window.
			/// </summary>
			e_FitBH = 6, // Added in PDF 1.1

			/// <summary>
			/// Display the page designated by page, with the horizontal coordinate left positioned at the 
			/// left edge of the window and the contents of the page magnified just enough to fit the entire 
			/// width of its bounding box within the window.
			/// </summary>
			e_FitBV = 7 // Added in PDF 1.1
		};
		#endregion

		
		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }

	};
}
}
