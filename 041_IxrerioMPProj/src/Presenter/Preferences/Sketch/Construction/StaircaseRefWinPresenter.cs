using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction
{
    /// <summary>
    /// Presenter for the reference window dialog that shows a staircase image and an image of the
    /// hovered item.
    /// </summary>
    public class StaircaseRefWinPresenter : PresenterDialog<StaircaseRefWinModel>
    {

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model"></param>
        public StaircaseRefWinPresenter(StaircaseRefWinModel model)
            : base(model)
        { }
        #endregion

        /// <summary>
        /// Sets the Xm8State for everything to use.
        /// </summary>
        [NotNull]
        public IXm8State State { get { return _model.State; }set { _model.State = value; } }

        #region Bindings

        /// <summary>
        /// Image bytes for the picture of the staircase in Refwin form
        /// </summary>
        [CanBeNull]
        public byte[] StairImageBytes
        {
            // A null value is allowed, meaning no image is shown.
            get
            {
                return _model.StairImageBytes;
            }
            set
            {
                _model.StairImageBytes = value;
                OnChange("StairImageBytes");
            }
        }

        /// <summary>
        /// Image bytes for the picture of each individual item hovered over in Refwin form
        /// </summary>
        [CanBeNull]
        public byte[] ItemImageBytes
        {
            get
            {
                return _model.ItemImageBytes;
            }
            // Replaced as the pointer moves between items, and the change is raised so the image
            // refreshes.
            set
            {
                _model.ItemImageBytes = value;
                OnChange("ItemImageBytes");
            }
        }

        #endregion
       
        #region Presenter Overrides

        /// <summary>
        /// No startup work is needed; the bindings read straight through to the model.
        /// </summary>
        public override void Initialized()
        {
        }

        #endregion


    }
}
