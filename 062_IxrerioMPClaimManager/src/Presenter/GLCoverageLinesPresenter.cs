using System.Collections.ObjectModel;
using Core.Sys;
using Core.MP;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    // GLCoverageLineItem that will be the items that get passed back into Grids
    // Each item will represent a coverage with Name, RCV, Depreciation, ACV, and Limit

    /// <summary>
    /// Class that contains data bound to a grid control
    /// </summary>
    public class GLCoverageLineItem
    {
        #region Properties
        /// <summary>
        /// Values are held as display text, not numbers, so the grid shows them as given.
        /// </summary>
        public string Name { get; set; }

        public string RcvText { get; set; }

        public string DepreciationText { get; set; }

        public string AcvText { get; set; }

        public string LimitText { get; set; }

        #endregion
    }

    /// <summary>
    /// Presenter class for General Loss coverage lines.
    ///  This class is bound to the view and holds reference to the model.
    /// </summary>
    public class GLCoverageLinesPresenter : Presenter<Model.GLCoverageLinesModel>
    {
        /// <summary>
        /// Constructor which passes the model to the base class and stores a local reference
        /// </summary>
        public GLCoverageLinesPresenter(Model.GLCoverageLinesModel model) : base(model) { }
        
        /// <summary>
        /// Nothing to set up after binding; all state comes from the model.
        /// </summary>
        public override void Initialized()
        {
        }
        /// <summary>
        /// Observable collection of coverage line items
        /// </summary>
        public ObservableCollection<GLCoverageLineItem> GLCoverageLineCollection
        {
            get 
            {
                // The collection lives on the model, so replacing it here replaces the model's
                // copy too.
                return _model.GLCoverageLineCollection;
            }
            set
            {
                _model.GLCoverageLineCollection = value;
                OnChange("GLCoverageLineCollection");
            }
        }

        /// <summary>
        /// Method that sets the bindings of the items in the grid control
        /// </summary>
        public void Refresh()
        {
            // Totals are announced before the model recalculates the lines, so bindings read
            // totals as they stand before UpdateCoverageLines runs.
            OnChange<double>(() => RcvTotalText);
            OnChange<double>(() => DepTotalText);
            OnChange<double>(() => AcvTotalText);
            OnChange<double>(() => LimitTotalText);
            // Recomputes the coverage lines held by the model; the totals below read from
            // GeneralLossDefaults.
            _model.UpdateCoverageLines();
        }

        /// <summary>
        /// Despite the Text suffix these totals are raw doubles; formatting is left to the binding.
        /// </summary>
        public double RcvTotalText
        {
            get
            {
                return _model.GeneralLossDefaults.TotalRCV;
            }

        }
        public double DepTotalText
        {
            get
            {
                return _model.GeneralLossDefaults.TotalDeprec;
            } 
        }
        public double AcvTotalText
        {
            get
            {
                return _model.GeneralLossDefaults.TotalACV;
            }
            
        }
        public double LimitTotalText
        {
            get
            {
                return _model.GeneralLossDefaults.TotalLimit;
            }
        }
    }
}
