/*
 * Exposes the six dimension values of a GaRoBoDimControlModel as presenter properties for binding.
 * Each getter and setter reads or writes the model directly. The presenter keeps no copy of its
 * own, and it adds no validation or change notification of its own.
 */
using System.Linq.Expressions;
using Ixrerio.MP.Proj.Model.Dim;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
    public class GaRoBoDimControlPresenter : BaseDimControlPresenter
    {

        public GaRoBoDimControlPresenter(GaRoBoDimControlModel model) : base(model) { }

        /// <summary>
        /// Casts the base class's _model on every access. The constructor accepts only a
        /// GaRoBoDimControlModel, which is the type this cast expects.
        /// </summary>
        private GaRoBoDimControlModel GaRoBoDimControlModel
        {
            get { return (GaRoBoDimControlModel)_model; }
        }

        public double GableEndWallWidth
        {
            get { return GaRoBoDimControlModel.GableEndWallWidth; }
            set { GaRoBoDimControlModel.GableEndWallWidth = value; }
        }

        public double SideWallLength
        {
            get { return GaRoBoDimControlModel.SideWallLength; }
            set { GaRoBoDimControlModel.SideWallLength = value; }
        }

        /// <summary>
        /// Written through unchanged, so any double, including zero or a negative value, reaches
        /// the model without a range check here.
        /// </summary>
        public double SlopeOfRoof
        {
            get { return GaRoBoDimControlModel.SlopeOfRoof; }
            set { GaRoBoDimControlModel.SlopeOfRoof = value; }
        }

        public double CombinedOverhangAtGableEnds
        {
            get { return GaRoBoDimControlModel.CombinedOverhangAtGableEnds; }
            set { GaRoBoDimControlModel.CombinedOverhangAtGableEnds = value; }
        }

        public double SideWallHeight
        {
            get { return GaRoBoDimControlModel.SideWallHeight; }
            set { GaRoBoDimControlModel.SideWallHeight = value; }
        }

        public double CombinedOverhangOfSideWalls
        {
            get { return GaRoBoDimControlModel.CombinedOverhangOfSideWalls; }
            set { GaRoBoDimControlModel.CombinedOverhangOfSideWalls = value; }
        }

    }
}
