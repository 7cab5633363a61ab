/*
 * Passes a box room's height, width and length between the view and BoxDimControlModel, casting
 * the inherited _model back to the type the constructor requires.
 */
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
    public class BoxDimControlPresenter : BaseDimControlPresenter
    {
        public BoxDimControlPresenter(BoxDimControlModel model) : base(model)
        {
        }

        /// <summary>
        /// No checks are made here; the dimension form checks values later through CheckForZero and
        /// ValidateValues.
        /// </summary>
        public double RoomHeight
        {
            get { return ((BoxDimControlModel)_model).RoomHeight; }
            set { ((BoxDimControlModel)_model).RoomHeight = value; }
        }

        public double RoomWidth
        {
            get { return ((BoxDimControlModel)_model).RoomWidth; }
            set { ((BoxDimControlModel)_model).RoomWidth = value; }
        }

        public double RoomLength
        {
            get { return ((BoxDimControlModel)_model).RoomLength; }
            set { ((BoxDimControlModel)_model).RoomLength = value; }
        }
    }
}
