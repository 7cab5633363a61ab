/*
 * Binds a clerestory's seven wall and distance measurements to ClerestoryDimControlModel and
 * passes the model's four focus requests on to the view. The view assigns the SetFocus actions,
 * and Initialized then adds each one to the matching model event, so the model can move focus to a
 * field by raising its event.
 */
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
    using System;

    public class ClerestoryDimControlPresenter : BaseDimControlPresenter
    {
        #region Constructors
        public ClerestoryDimControlPresenter(ClerestoryDimControlModel model) : base(model)
        {
            // A typed reference kept so Initialized can reach the model's focus events without
            // casting _model.
            _clerestoryModel = model;
        }

        #region private Fields

        private ClerestoryDimControlModel _clerestoryModel;

        #endregion

        #region Events

        /// <summary>
        /// These are read only when Initialized runs: an action assigned later is never attached,
        /// and one that is still null adds nothing to the model event.
        /// </summary>
        public Action SetFocusHW;
        public Action SetFocusDistHighPoint;
        public Action SetFocusHighLowTrans;
        public Action SetFocusDistApart;

        #endregion

        #endregion

        #region Public Properties

        public double ConstantWall
        {
            get { return ((ClerestoryDimControlModel)_model).ConstantWall; }
            set { ((ClerestoryDimControlModel)_model).ConstantWall = value; }
        }

        public double HighSupportWall
        {
            get { return ((ClerestoryDimControlModel)_model).HighSupportWall; }
            set { ((ClerestoryDimControlModel)_model).HighSupportWall = value; }
        }

        public double DistanceApart
        {
            get { return ((ClerestoryDimControlModel)_model).DistanceApart; }
            set { ((ClerestoryDimControlModel)_model).DistanceApart = value; }
        }

        public double IrregularWall
        {
            get { return ((ClerestoryDimControlModel)_model).IrregularWall; }
            set { ((ClerestoryDimControlModel)_model).IrregularWall = value; }
        }

        public double LowSupportWall
        {
            get { return ((ClerestoryDimControlModel)_model).LowSupportWall; }
            set { ((ClerestoryDimControlModel)_model).LowSupportWall = value; }
        }

        public double DistanceToHighestPoint
        {
            get { return ((ClerestoryDimControlModel)_model).DistanceToHighestPoint; }
            set { ((ClerestoryDimControlModel)_model).DistanceToHighestPoint = value; }
        }

        public double HighLowTransitionWall
        {
            get { return ((ClerestoryDimControlModel)_model).HighLowTransitionWall; }
            set { ((ClerestoryDimControlModel)_model).HighLowTransitionWall = value; }
        }

        #endregion

        public override void Initialized()
        {
            // The delegates are added by their current value, so reassigning a field later does
            // not change what the model invokes; a second Initialized call attaches every action
            // again.
            _clerestoryModel.SetFocusHW += SetFocusHW;
            _clerestoryModel.SetFocusDistApart += SetFocusDistApart;
            _clerestoryModel.SetFocusDistHighPoint += SetFocusDistHighPoint;
            _clerestoryModel.SetFocusHighLowTrans += SetFocusHighLowTrans;
        }
    }
}
