/*
 * Binds a dormer's width, height, overhang, rafter, ridge and fascia lengths, and the number of
 * dormers dimensioned, to DormerDimControlModel. It also passes the model's rafter-length and
 * fascia-length focus requests to the view. The view sets SetFocusRaftLen and SetFocusFasciaLen
 * before Initialized attaches them to the model's events.
 */
namespace Ixrerio.MP.Proj.Presenter.Dim
{
    using System;

    using Ixrerio.MP.Proj.Model.Dim;

    public class DormerDimControlPresenter : BaseDimControlPresenter
    {
        #region Constructors
        public DormerDimControlPresenter(DormerDimControlModel model)
            : base(model)
        {
            _clerestoryModel = model;
        }

        #region private Fields

        /// <summary>
        /// Despite its name, this holds the DormerDimControlModel from the constructor and gives
        /// Initialized typed access to the focus events.
        /// </summary>
        private DormerDimControlModel _clerestoryModel;

        #endregion

        #region Events

        public Action SetFocusRaftLen;
        public Action SetFocusFasciaLen;

        #endregion

        #endregion

        #region Public Properties

        public double DormerWidth
        {
            get { return ((DormerDimControlModel)_model).DormerWidth; }
            set { ((DormerDimControlModel)_model).DormerWidth = value; }
        }

        public double FasciaLength
        {
            get { return ((DormerDimControlModel)_model).FasciaLength; }
            set { ((DormerDimControlModel)_model).FasciaLength = value; }
        }

        /// <summary>
        /// The only integer property here: a count of dormers, where the others are lengths.
        /// </summary>
        public int NumDormersDimensioned
        {
            get { return ((DormerDimControlModel)_model).NumDormersDimensioned; }
            set { ((DormerDimControlModel)_model).NumDormersDimensioned = value; }
        }

        public double DormerHeight
        {
            get { return ((DormerDimControlModel)_model).DormerHeight; }
            set { ((DormerDimControlModel)_model).DormerHeight = value; }
        }

        public double OverhangWidth
        {
            get { return ((DormerDimControlModel)_model).OverhangWidth; }
            set { ((DormerDimControlModel)_model).OverhangWidth = value; }
        }

        public double RafterLength
        {
            get { return ((DormerDimControlModel)_model).RafterLength; }
            set { ((DormerDimControlModel)_model).RafterLength = value; }
        }

        public double RidgeLength
        {
            get { return ((DormerDimControlModel)_model).RidgeLength; }
            set { ((DormerDimControlModel)_model).RidgeLength = value; }
        }

        #endregion

        public override void Initialized()
        {
            // The actions are captured by value when added, so assigning them after this call has
            // no effect, and a null action attaches nothing.
            _clerestoryModel.SetFocusRaftLen += SetFocusRaftLen;
            _clerestoryModel.SetFocusFasciaLen += SetFocusFasciaLen;
        }
    }
}
