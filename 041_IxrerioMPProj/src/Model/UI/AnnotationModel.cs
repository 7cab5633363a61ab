using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.Proj.Model.UI
{
    /// <summary>
    /// The model of the image annotation editor (AnnotationPresenter; written for this build: the tree lacks it).
    /// It holds the estimate whose user settings keep the last annotation settings (none when the editor is opened
    /// without an estimate), and the settings a new annotation starts from when none are stored: those of a new
    /// Annotation.
    /// </summary>
    public class AnnotationModel : IModel
    {
        internal static readonly Annotation _defaultPropertySettings = new Annotation();

        public AnnotationModel(EstData estData)
        {
            EstData = estData;
        }

        public EstData EstData { get; }
    }
}
