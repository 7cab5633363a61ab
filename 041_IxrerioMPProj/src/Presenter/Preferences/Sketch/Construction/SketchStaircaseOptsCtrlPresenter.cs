using Sketch.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Core.Sys;
using Ixrerio.MP.Proj.Presenter.Preferences;
using global::Sketch.Interface;
using global::Sketch.CoreInterface;


namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction
{
    /// <summary>
    /// <summary>Staircase options control presenter.</summary>  Control contains two UserControls:  
    /// 	SketchStaircaseConstrCtrl (The staircase dimension values) and 
    /// 	StaircaseRailingConstOpt (The railing staircase dimension values) 
    /// 
    /// Two dependent controls not directly related to the StaircaseOptsCtrl are 
    /// SketchStaircaseImageCtrl and SketchStaircaseRefWin.
    /// </summary>
    public class SketchStaircaseOptsCtrlPresenter : PreferencePagePresenter<SketchStaircaseOptsCtrlModel>
    {
        public SketchStaircaseOptsCtrlPresenter([NotNull]SketchStaircaseOptsCtrlModel model)
            : base(model)
        {
        }

        #region Properties

        /// <summary>
        /// <summary>Gets the state.</summary>
        /// </summary>
        /// <value>The state.</value>
        [NotNull]
        public IXm8State State
        {
            get { return _model.State; }
        }

        /// <summary>
        /// <summary>Gets the price list for pricing.</summary>
        /// </summary>
        /// <value>The price list for pricing.</value>
        [NotNull]
        public Ixrerio.Busi.PL.PriceList PL
        {
            get { return _model.PL; }
        }

        /// <summary>
        /// <summary>Gets the estimate data.</summary>
        /// </summary>
        /// <value>The estimate data.</value>
        [NotNull]
        public Ixrerio.Busi.EDPL.EDPL Edpl
        {
            get { return _model.Edpl; }
        }

        /// <summary>
        /// <summary>Gets or sets the options.</summary>
        /// </summary>
        /// <value>The options.</value>
        [NotNull]
        public StaircaseConstrOpts Opts
        {
            // Reads go through GetOpts(), while writes set the Opts field directly on the model,
            // so the value read back may not be the same object that was assigned.
            get { return _model.GetOpts(); }
            set { _model.Opts = value; }
        }

        /// <summary>
        /// <summary>Gets or sets the source string.</summary>
        /// </summary>
        /// <value>The source string.</value>
        [NotNull]
        public string SourceStr
        {
            get { return _model.SourceStr; }
            set { _model.SourceStr = value; OnChange("SourceStr"); }
        }

        /// <summary>
        /// <summary>Gets the staircase construction presenter.</summary>
        /// </summary>
        /// <value>The staircase construction presenter.</value>
        [NotNull]
        public StaircaseConstructionPresenter StaircaseContrPresenter
        {
            get { return _model.StaircaseConstrPresenter; }
        }


        /// <summary>
        /// <summary>Gets the staircase railing construction presenter.</summary>
        /// </summary>
        /// <value>The staircase railing construction presenter.</value>
        [NotNull]
        public StaircaseRailingConstructionPresenter StaircaseRailingConstrPresenter
        {
            get { return _model.StaircaseRailingConstrPresenter; }
        }

        /// <summary>
        /// <summary>Gets the staircase reference window presenter.</summary>
        /// </summary>
        /// <value>The staircase reference window presenter.</value>
        [NotNull]
        public StaircaseRefWinPresenter StaircaseRefWindowPresenter
        {
            get { return _model.StaircaseRefWindowPresenter; }
        }
        #endregion

        #region public Methods
        /// <summary>
        /// <summary>Compare data.</summary>
        /// </summary>
        /// <param name="skOpts">Options for controlling the operation.</param>
        /// <returns>An int.</returns>
        public int CompareData([NotNull]StaircaseConstrOpts skOpts)
        {
            // The int result is passed through from the model unchanged; its meaning is defined by
            // the model's CompareData.
            return _model.CompareData(skOpts);
        }

        /// <summary>
        /// <summary>Sets the fields.</summary>
        /// </summary>
        /// <param name="opts">Options for controlling the operation.</param>
        public void SetFields([NotNull]IStaircaseConstrOpts opts)
        {
            // This takes the interface type, so options from any IStaircaseConstrOpts
            // implementation can fill the fields.
            _model.SetFields(opts);
        }

        /// <summary> Sets whether the reference window is active. </summary>
        /// <param name="isRefWin"> If true RefWindow control is checked. If false Railing is checked.</param>
        public void SetIsRefWin(bool isRefWin)
        {
            // Both child presenters get the same flag, so the staircase and railing views stay in
            // step. A child that is null is skipped.
            if (StaircaseContrPresenter != null)
            {
                StaircaseContrPresenter.IsRefWin = isRefWin;
            }
            if (StaircaseRailingConstrPresenter != null)
            {
                StaircaseRailingConstrPresenter.IsRefWin = isRefWin;
            }
        }
        #endregion
    }
}
