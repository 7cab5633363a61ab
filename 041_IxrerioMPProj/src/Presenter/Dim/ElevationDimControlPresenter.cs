/*
 * Exposes an elevation's gable height, height and length to the view, passing each get and set
 * straight to ElevationDimControlModel; the cast of the inherited _model holds because the
 * constructor accepts only that type.
 */
namespace Ixrerio.MP.Proj.Presenter.Dim
{
    using Ixrerio.MP.Proj.Model.Dim;

    public class ElevationDimControlPresenter : BaseDimControlPresenter
    {
        public ElevationDimControlPresenter(ElevationDimControlModel model) : base(model)
        {
        }

        public double GableHeight
        {
            get { return ((ElevationDimControlModel)_model).GableHeight; }
            set { ((ElevationDimControlModel)_model).GableHeight = value; }
        }

        public double ElevationHeight
        {
            get { return ((ElevationDimControlModel)_model).ElevationHeight; }
            set { ((ElevationDimControlModel)_model).ElevationHeight = value; }
        }

        public double ElevationLength
        {
            get { return ((ElevationDimControlModel)_model).ElevationLength; }
            set { ((ElevationDimControlModel)_model).ElevationLength = value; }
        }
    }
}
