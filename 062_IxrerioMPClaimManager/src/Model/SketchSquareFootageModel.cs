namespace Ixrerio.MP.ClaimManager.Model
{
    using System.Collections.ObjectModel;
    using Core.Sys;
    using Presenter = Ixrerio.MP.ClaimManager.Presenter;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;

    /// <summary>
    /// Model to store square footage data for the Sketch
    /// </summary>
    public class SketchSquareFootageModel : IModel
    {
        /// <summary>
        /// Estimate Data
        /// </summary>
        [NotNull]
        internal EstData EstimateData { get; set; }

        /// <summary>
        /// Represents each account's square footage item and holds data for binding to the UI
        /// </summary>
        [NotNull]
        internal ObservableCollection<Presenter.SketchSquareFootageItem> SquareFootageItem { get; set; }

        /// <summary>
        /// DialogResult.
        /// If user chooses OK, true, else, false
        /// </summary>
        [NotNull]
        public bool DialogResult { get; set; }

        /// <summary>
        /// Gets or sets the total square feet.
        /// </summary>
        /// <value>The total square feet.</value>
        public int TotalSquareFeet { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SketchSquareFootageModel"/> class.
        /// </summary>
        /// <param name="estimateData">Estimate Data</param>
        public SketchSquareFootageModel([NotNull] EstData estimateData)
        {
            // The estimate is held by reference; the list of square footage items starts empty and
            // is filled by the presenter.
            EstimateData = estimateData;
            SquareFootageItem = new ObservableCollection<Presenter.SketchSquareFootageItem>();
        }
    }
}
