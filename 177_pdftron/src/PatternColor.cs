using System;

namespace pdftron
{
namespace PDF
{
	/// <summary>
	/// A class for various patterns. Currently only tiling (uncolored and colored) 
	/// and shading patterns are supported.
	/// </summary>
	public partial class PatternColor
	{
		/// <summary>
		/// Native pattern pointer; mp_keep_alive below keeps its owning object reachable.
		/// </summary>
		internal unsafe PDFCPP.PDF.PatternColor* mp_imp;
		internal object mp_keep_alive;

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }

		/// <summary>
		/// Pattern types (all other types are currently treated as e_null). Please
		/// instead use IsTilingPattern(), and IsShadingPattern().
		/// </summary>
		public enum PatternColorType
		{
			/// <summary>
			/// A tiling (uncolored) pattern.
			/// </summary>
			e_uncolored_tiling_pattern = 0,
			/// <summary>
			/// A tiling (colored) pattern.
			/// </summary>
			e_colored_tiling_pattern = 1,
			/// <summary>
			/// A shading pattern.
			/// </summary>
			e_shading = 2,
			/// <summary>
			/// All other patterns are not currently supported. Treated as null.
			/// </summary>
			e_null = 3
		};

		/// <summary>
		/// Values are passed through to native code as integers, so the numbering must stay as
		/// shown.
		/// </summary>
		public enum TilingType
		{
			e_constant_spacing = 0,
			e_no_distortion = 1,
			e_constant_spacing_fast_fill = 2
		};

	}	// End of class PatternColor
}	// End of namespace PDF
}	// End of namespace pdftron
