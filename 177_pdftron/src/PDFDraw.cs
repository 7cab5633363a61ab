using System;

namespace pdftron
{
namespace PDF
{
	/// <summary>
	/// Converts individual PDF pages into raster images.
	/// 
	/// PDFDraw provides a simple and high-level interface for converting between PDF and raster image 
	/// representation (i.e. BMP, TIFF, JPEG, PNG, etc.) of PDF pages. This is useful for displaying PDF documents
	/// in UI controls, generating thumbnail images, or converting PDFs to other raster image formats.
	/// 
	/// Note that PDFDraw does not directly create PDF markup on the pages. To add annotations
	/// (e.g. watermarks, header/footer) you should use Stamper API and / or Annotation API.
	/// </summary>
	public partial class PDFDraw
	{
		/// <summary>
		/// Sole native handle; this wrapper keeps no keep-alive object.
		/// </summary>
		internal unsafe PDFCPP.PDF.PDFDraw* mp_imp;

		/// <summary>
		/// Virtual destructor.  Please do not call directly. Use Destroy() instead.
		/// </summary>
		public void __dtor() { System.GC.SuppressFinalize(this); Finalize(); }

		/// <summary>
		/// Image file formats supported by PDFDraw.
		/// </summary>
		public enum ImageFormat
		{
			/// <summary>
			/// Values are passed to native code as integers; e_null is 0, so a zero-initialised
			/// value means no format.
			/// </summary>
			e_null = 0,
			e_bmp = 1,	///< Uncompressed Windows BITMAP, 24-bit.
			e_emf = 2,	///< Windows Enhanced Meta File, requires GDI+ or MacOS >= 10.5 for loading.
			e_gif = 3,	///< Graphics Interchange Format.
			e_jpeg = 4,	///< Lossy compression.
			e_png = 5,	///< Lossless compression. Best format for displaying PDF pages.
			e_tiff = 6,	///< Tagged Image File Format. 
			e_wmf = 7	///< Windows grapics metafile (vector). Can be used for best quality printing. Not supported under Linux or Mac.
		};

		/// <summary>
		/// Defines the TIFF bit depth. The depth determines the fineness of a tonal gradient - the higher
		/// the bit depth, the smoother the tonal gradation - and also the maximum number of colors available
		/// in an image.
		/// </summary>
		public enum TiffColorDepth
		{
			/// <summary>
			/// 4 bits per pixel (bpp)
			/// </summary>
			e_color_depth4 = 4,
			
			/// <summary>
			/// 8 bits per pixel (bpp)
			/// </summary>
			e_color_depth8 = 8,
			
			/// <summary>
			/// 24 bits per pixel (bpp)
			/// </summary>
			e_color_depth24 = 24,

			/// <summary>
			/// Used of CCITT binary encoders (G3 and G4)
			/// </summary>
			e_color_depth1 = 1,

			/// <summary>
			/// For CMYK images.
			/// </summary>
			e_color_depth32 = 32
		};

		/// <summary>
		/// Defines TIFF encoding, e.g. LZW or CCITT.
		/// </summary>
		public enum TiffCompression
		{
			/// <summary>
			/// No compression.
			/// </summary>
			e_compression_no = 0,

			/// <summary>
			/// TIFF v6. The LZW compression method can provide slight compression 
			/// of continuous-tone images, but it is not as effective for compressing those images as JPEG. 
			/// LZW is a lossless compression method, which means that no data is lost when compressing the 
			/// image. This compression method is most effective for compressing images that have large areas 
			/// of single colors.
			/// </summary>
			e_compression_LZW = 1,

			/// <summary>
			/// TIFF v6. CCITT G3 fax compression. This compression method is used mostly by fax machines.
			/// </summary>
			e_compression_CCITT3 = 2,

			/// <summary>
			/// TIFF v6. CCITT G4 fax compression. This compression method is used mostly by fax machines.
			/// </summary>
			e_compression_CCITT4 = 3,

			/// <summary>
			/// TIFF v6. RLE compression. This compression method is used mostly for bitmaps compression under MS Windows.
			/// </summary>
			e_compression_Rle = 4
		};

		/// <summary>
		/// Specifies TIFF multi-frame save options.
		/// </summary>
		public enum TiffSaveFlag
		{
			/// <summary>
			/// The destination path must identify a single file. If the file exists, it is replaced.
			/// </summary>
			e_saveflag_single_frame = 0,

			/// <summary>
			/// The destination path must reference a single file that will be optionally prepended by page number.
			/// If the file exists, it is replaced.
			/// </summary>
			e_saveflag_multi_frame = 1,

			/// <summary>
			/// The destination path must reference an existing directory, or a folder
			/// that will be created in the same parent directory as the current
			/// document. Each page is converted to a separate TIFF file stored in the destination folder. 
			/// If one or more pages with the same name already exist in the destination folder, they are replaced.
			/// </summary>
			e_saveflag_frame_dimension_page = 2,

			/// <summary>
			/// Listed outside the three documented modes and passed to native code as the integer
			/// 3.
			/// </summary>
			e_saveflag_flush = 3
		};

		/// <summary>
		/// Marks the struct for the native C++ interop layout; field order and types must match the
		/// native parameter struct.
		/// </summary>
		[Microsoft.VisualC.MiscellaneousBits(1)]
		public struct ImageParameters
		{
			/// <summary>
			/// Defaults to 75; other values are passed to the native encoder unchecked here.
			/// </summary>
			public int jpeg_quality;
			public TiffColorDepth tiff_color_depth;
			public TiffCompression tiff_compression;
			public TiffSaveFlag tiff_save_flag;

			/// <summary>
			/// A parameterless struct constructor is not legal in plain C#, so this relies on the
			/// C++/CLI toolchain. With default(ImageParameters) the constructor does not run, every
			/// field is 0 and jpeg_quality is 0.
			/// </summary>
			public ImageParameters() 
			{ 
				jpeg_quality = 75; 
				// 24 bits per pixel combined with LZW gives lossless colour output by default.
				tiff_color_depth = TiffColorDepth.e_color_depth24;
				tiff_compression = TiffCompression.e_compression_LZW ;
				// Single frame by default, so an existing file at the target path is replaced
				// rather than added to.
				tiff_save_flag = TiffSaveFlag.e_saveflag_single_frame; 
			}
		}


		/// <summary>
		/// The 'Region' type identifies bounding boxes, described in PDF Ref. Third Ed v. 1.4 section 4.10
		/// Examples of bounding boxes that a PDF may define:
		/// 
		/// To Set Page Dimensions: The rectangle used to display the page media is the PB and it can be partially or fully off of the Media Box (sometimes it may preferred to use the Trim Box when displaying the page).
		/// 
		/// To Define a Cropping Area: The rectangle used to define a cropping area is known as the CB.
		/// 
		/// To Prepare a PDF for Printing: The rectangle for the page content in a composite PDF layout is the TB (in the case of prepress and printing this represents the PB plus the BB) when preparing a page for print production like instructions on how to set up bleeds so that there is a minimum margin around the bleed and trim.
		/// </summary>
		public enum Region
		{
			/// <summary>
			/// e_media_box is the region corresponding to the physical medium. 
			/// It defines the boundaries of the physical medium on which the page is 
			/// to be printed. It may include any extended area surrounding the finished 
			/// page for bleed, printing marks, or other such purposes. It has the effect 
			/// of defining the default size of the page and the coordinate system for the 
			/// page.
			/// </summary>
			e_media_box = 0,

			/// <summary>
			/// e_crop_box is the region to which the contents of the page should be clipped when 
			/// displayed or printed. PDF Viewer applications may display a cropped page centered 
			/// at the same position as its uncropped page, or they may use a different positioning 
			/// scheme. The default value is the value of the media box.
			/// </summary>
            e_crop_box = 1,

			/// <summary>
			/// e_bleed_box is the region to which the contents of the page should be clipped 
			/// when output in a production environment. This may include any extra “bleed area” 
			/// needed to accommodate the physical limitations of cutting, folding, and trimming 
			/// equipment. The actual printed page may include printer’s marks that fall outside 
			/// the bleed box. The default value is the value of the crop box.
			/// </summary>
            e_bleed_box = 2,

			/// <summary>
			/// e_trim_box defines the intended dimensions of the finished page after trimming. 
			/// It may be smaller than the media box, to allow for print- ers’ marks or ornaments 
			/// that lie outside the “physical” page. The default value is the value of the crop box.
			/// </summary>
            e_trim_box = 3,

			/// <summary>
			/// e_art_box defines the page’s meaningful content (including potential white space) 
			/// as intended by the page’s creator. The default value is the value of the crop box.
			/// </summary>
			e_art_box = 4
		};
	}
}	// End of PDF namespace
}	// End of pdftron namespace
