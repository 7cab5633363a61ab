using System.Collections.ObjectModel;
using Core.Sys.Windows;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.Sys.NoRes;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// This is the view model that is binded to the SketchImageInspectionUserControl.
    /// </summary>
    public class SketchImageInspectionModel : IModel
    {
        /// <summary>
        /// The list of roof faces. This contains the data displayed in the left side list of roof faces.
        /// </summary>
        public ObservableCollection<ImageInspectionRoofFace> FaceList { get; set; }

        /// <summary>
        /// The list of images for the selected room in the left side list of roof faces.
        /// This is displayed in the right side area of images.
        /// </summary>
        public ObservableCollection<ImageInspectionImageData> ImagesList { get; set; }


        /// <summary>
        /// Set by the constructor but publicly writable, so it can be replaced later.
        /// </summary>
        public EstData EstData { get; set; }

        /// <summary>
        /// Also publicly writable after construction.
        /// </summary>
        public ISketchWorkspace SketchWorkspace { get; set; }

        /// <summary>
        /// Current roof face. This should update whenever a new roof face is selected in the left side list of roof faces.
        /// </summary>
        public ImageInspectionRoofFace CurrentFace { get; set; }

        /// <summary>
        /// Current image of roof face. This should update whenever a new image is select in the right side area of images.
        /// </summary>
        public ImageInspectionImageData CurrentImage { get; set; }

        /// <summary>
        /// Flag indicating whether the sketch associated with this user interface is ReadOnly or not.
        /// Sketch receives all commands from this. Sketch reads this flag to determine whether it is read-only or not.
        /// </summary>
        public bool IsNotReadOnly { get; set; }

        /// <summary>
        /// This is the generated notes for this sketch.
        /// This is updated whenever the user save the data input.
        /// </summary>
        public string AutoNotes { get; set; }


        /// <summary>
        /// CurrentFace and CurrentImage start as empty instances, not null, so code that reads them
        /// before any selection still gets an object. Both lists start empty.
        /// </summary>
        public SketchImageInspectionModel([NotNull]EstData estData, [NotNull]ISketchWorkspace sktWrksp)
        {
            EstData = estData;
            SketchWorkspace = sktWrksp;
            FaceList = new ObservableCollection<ImageInspectionRoofFace>();
            ImagesList = new ObservableCollection<ImageInspectionImageData>();
            CurrentFace = new ImageInspectionRoofFace();
            CurrentImage = new ImageInspectionImageData();
        }
    }
}
