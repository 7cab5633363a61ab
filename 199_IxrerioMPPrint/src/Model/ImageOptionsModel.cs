#region Usings
using Jalterel.Core.Report;
using Core.Sys.Windows;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Core.Sys.NoRes;
#endregion

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// Model for handling print Imaging Options page UI
	/// </summary>
	public class ImageOptionsModel : IModel
	{
		#region Properties

		/// <summary>
		/// Gets the meat of this application.
		/// </summary>
		public EstData EstData { get; private set; }

		/// <summary>
		/// Gets or sets the state of the checkbox that will show/hide details with images
		/// </summary>
		public bool ImageDetailChecked
		{
			get => EstData.EstimateDoc.Setting.ImageOpts.ImageDetail;
			set => EstData.EstimateDoc.Setting.ImageOpts.ImageDetail = value;
		}

		/// <summary>
		/// Gets or sets if the paper will be printed in portrait mode (as opposed to landscape mode)
		/// </summary>
		public bool IsPortrait
		{
			// Orientation is stored as a string; any value other than the exact "Portrait" reads
			// as landscape, and the setter only ever writes one of the two.
			get => EstData.EstimateDoc.Setting.ImageOpts.ImageLayout.Equals("Portrait");
			set => EstData.EstimateDoc.Setting.ImageOpts.ImageLayout = value ? "Portrait" : "Landscape";
		}

		/// <summary>
		/// Gets or sets the number of images that will print per page
		/// </summary>
		public int NumberOfImages
		{
			get => EstData.EstimateDoc.Setting.ImageOpts.ImageNumberPerPage;
			set => EstData.EstimateDoc.Setting.ImageOpts.ImageNumberPerPage = value;
		}

		/// <summary>
		/// Gets or sets the option that, if checked, will place image details on a separate page from the image itself
		/// </summary>
		public bool DetailOnSeperatePageChecked
		{
			get => EstData.EstimateDoc.Setting.ImageOpts.ImageDetailOnSeparatedPage;
			set => EstData.EstimateDoc.Setting.ImageOpts.ImageDetailOnSeparatedPage = value;
		}

		/// <summary>
		/// Gets or sets if the image annotations should be printed.
		/// </summary>
		public bool ImageAnnotationsChecked
		{
			get => EstData.EstimateDoc.Setting.ImageOpts.PrintAnnotations;
			set => EstData.EstimateDoc.Setting.ImageOpts.PrintAnnotations = value;
		}

		/// <summary>
		/// Gets or sets if UI elements for Printing are visible/enabled
		/// </summary>
		public bool CanPrint { get; set; }

		/// <summary>
		/// Gets or sets whether or not images for a given project are visible
		/// </summary>
		public bool ImagesAvailable { get; set; }

		/// <summary>
		/// Gets or sets text that informs the client why images are not available
		/// </summary>
		public string ImagesNotAvailableMessage { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="ReportDocExt"/> for the currently selected report
		/// </summary>
		public ReportDocExt ReportDocExt { get; set; }

		/// <summary>
		/// Gets or sets whether landscape orientation is available
		/// </summary>
		public bool LandscapeAllowed { get; set; }

		/// <summary>
		/// Gets or sets whether portrait orientation is available
		/// </summary>
		public bool PortraitAllowed { get; set; }

		/// <summary>
		/// Gets or sets whether separate detail pages are available
		/// </summary>
		public bool DetailOnSeparatePageAllowed { get; set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="ImageOptionsModel"/>
		/// </summary>
		/// <param name="estData">An EstData</param>
		public ImageOptionsModel([NotNull] EstData estData)
		{
			// Printing starts disabled until the owner enables it.
			CanPrint = false;
			EstData = estData;
		}
		#endregion Constructors
	}
}
