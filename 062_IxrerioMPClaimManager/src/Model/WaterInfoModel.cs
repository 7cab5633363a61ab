namespace Ixrerio.MP.ClaimManager.Model
{
    using Core.Sys;

    /// <summary>
    /// Contains state relevant to rendering of WaterInfoView.
    /// </summary>
    public class WaterInfoModel : IModel
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the WaterInfoModel class.
        /// </summary>
        public WaterInfoModel()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Value indicating if dialog returns expected result.
        /// </summary>
        public bool DialogResult { get; set; }

        /// <summary>
        /// Gets or sets DateWaterEntered
        /// </summary>
        public XWDateTime WaterEnteredDate { get; set; }

        /// <summary>
        /// Gets or sets DateWaterReceded
        /// </summary>
        public XWDateTime WaterRecededDate { get; set; }

        #endregion
    }
}
