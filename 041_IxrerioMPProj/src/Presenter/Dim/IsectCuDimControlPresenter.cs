/*
 * Exposes the wall lengths and ceiling height of an IsectCuDimControlModel for binding, with every
 * read and write going straight to the model. It also connects two focus callbacks, which the view
 * supplies, to the model's focus events. That connection happens in Initialized, so the view must
 * assign both fields before Initialized runs.
 */
using System.Linq.Expressions;
using Ixrerio.MP.Proj.Model.Dim;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
    public class IsectCuDimControlPresenter : BaseDimControlPresenter
    {
        /// <summary>
        /// Keeps the constructor argument with its concrete type so Initialized can attach to its
        /// events without a cast.
        /// </summary>
        IsectCuDimControlModel _isectCuModel;


        public IsectCuDimControlPresenter(IsectCuDimControlModel model)
            : base(model) { _isectCuModel = model; }

        /// <summary>
        /// Set by the view. It is attached to the model's event only in Initialized.
        /// </summary>
        public System.Action SetFocusLongWallLen;
        public System.Action SetFocusOppWall2;

        private IsectCuDimControlModel IsectCuDimControlModel
        {
            get { return (IsectCuDimControlModel)_model; }
        }

        /// <summary>
        /// Maps to the model's LongestWallLengthLength.
        /// </summary>
        public double LongestWallLength
        {
            get { return IsectCuDimControlModel.LongestWallLengthLength; }
            set { IsectCuDimControlModel.LongestWallLengthLength = value; }
        }

        public double WidestWallLength
        {
            get { return IsectCuDimControlModel.WidestWallLength; }
            set { IsectCuDimControlModel.WidestWallLength = value; }
        }

        public double OppositeWall1Length
        {
            get { return IsectCuDimControlModel.OppositeWall1Length; }
            set { IsectCuDimControlModel.OppositeWall1Length = value; }
        }

        public double OppositeWall2Length
        {
            get { return IsectCuDimControlModel.OppositeWall2Length; }
            set { IsectCuDimControlModel.OppositeWall2Length = value; }
        }

        public double CeilingHeight
        {
            get { return IsectCuDimControlModel.CeilingHeight; }
            set { IsectCuDimControlModel.CeilingHeight = value; }
        }

        /// <summary>
        /// += combines the delegate value the field holds at this moment. A callback assigned to
        /// the field afterwards is never reached from the model. A null field leaves the model's
        /// event unchanged.
        /// </summary>
        public override void Initialized()
        {
            _isectCuModel.SetFocusLongWallLen += SetFocusLongWallLen;
            _isectCuModel.SetFocusOppWall2 += SetFocusOppWall2;
        }
    }
}
