/*
 * Exposes the six dimension values of a HiRoBoDimControlModel as presenter properties for binding.
 * Each property passes reads and writes straight to the model, with no checks or change
 * notification added here.
 */
using System.Linq.Expressions;
using Ixrerio.MP.Proj.Model.Dim;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
    public class HiRoBoDimControlPresenter : BaseDimControlPresenter
    {
        public HiRoBoDimControlPresenter(HiRoBoDimControlModel model)
            : base(model) { }

        /// <summary>
        /// Casts the base class's _model on each access. The constructor takes only a
        /// HiRoBoDimControlModel, so the cast matches the model passed there.
        /// </summary>
        private HiRoBoDimControlModel HiRoBoDimControlModel
        {
            get { return (HiRoBoDimControlModel)_model; }
        }

        public double EndWallWidth
        {
            get { return HiRoBoDimControlModel.EndWallWidth; }
            set { HiRoBoDimControlModel.EndWallWidth = value; }
        }

        public double SideWallLength
        {
            get { return HiRoBoDimControlModel.SideWallLength; }
            set { HiRoBoDimControlModel.SideWallLength = value; }
        }

        public double SlopeOfRoof
        {
            get { return HiRoBoDimControlModel.SlopeOfRoof; }
            set { HiRoBoDimControlModel.SlopeOfRoof = value; }
        }

        /// <summary>
        /// The public name is shorter than the model property it maps to,
        /// CombinedEndWallEndWallOverhang. Bindings use this name, not the model's.
        /// </summary>
        public double CombinedEndWallOverhang
        {
            get { return HiRoBoDimControlModel.CombinedEndWallEndWallOverhang; }
            set { HiRoBoDimControlModel.CombinedEndWallEndWallOverhang = value; }
        }

        public double WallHeight
        {
            get { return HiRoBoDimControlModel.WallHeight; }
            set { HiRoBoDimControlModel.WallHeight = value; }
        }

        /// <summary>
        /// Maps to the model's CombinedSideWallSideWallOverhang.
        /// </summary>
        public double CombinedSideWallOverhang
        {
            get { return HiRoBoDimControlModel.CombinedSideWallSideWallOverhang; }
            set { HiRoBoDimControlModel.CombinedSideWallSideWallOverhang = value; }
        }

    }
}
