/*
 * Exposes a bay window's front and open wall lengths and heights and their distance apart as
 * bindable properties; each get and set passes straight through to BayWinControlModel without
 * checking values.
 */
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
    /// <summary>
    /// Each property casts the inherited _model to BayWinControlModel, which holds because the only
    /// constructor accepts that type.
    /// </summary>
    public class BayWinControlPresenter : BaseDimControlPresenter
    {
        public BayWinControlPresenter(BayWinControlModel model) : base(model)
        {
        }

        public double FrontWall
        {
            get { return ((BayWinControlModel)_model).FrontWall; }
            set { ((BayWinControlModel)_model).FrontWall = value; }
        }
    
        public double OpenWall
        {
            get { return ((BayWinControlModel)_model).OpenWall; }
            set { ((BayWinControlModel)_model).OpenWall = value; }
        }

        public double DistanceApart
        {
            get { return ((BayWinControlModel)_model).DistanceApart; }
            set { ((BayWinControlModel)_model).DistanceApart = value; }
        }

        public double FrontWallHeight
        {
            get { return ((BayWinControlModel)_model).FrontWallHeight; }
            set { ((BayWinControlModel)_model).FrontWallHeight = value; }
        }

        public double OpenWallHeight
        {
            get { return ((BayWinControlModel)_model).OpenWallHeight; }
            set { ((BayWinControlModel)_model).OpenWallHeight = value; }
        }
    }
}
