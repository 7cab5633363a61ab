/*
 * Exposes a round room's diameter and ceiling height to the view, reading and writing through
 * CircleDimControlModel; the cast holds because the constructor accepts only that type.
 */
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
    public class CircleDimControlPresenter : BaseDimControlPresenter
    {
        public CircleDimControlPresenter(CircleDimControlModel model) : base(model)
        {
        }

        public double RoomDiameter
        {
            get { return ((CircleDimControlModel)_model).RoomDiameter; }
            set { ((CircleDimControlModel)_model).RoomDiameter = value; }
        }

        public double CeilingHeight
        {
            get { return ((CircleDimControlModel)_model).CeilingHeight; }
            set { ((CircleDimControlModel)_model).CeilingHeight = value; }
        }
    }
}
