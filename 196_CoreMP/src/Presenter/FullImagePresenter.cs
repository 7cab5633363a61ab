namespace Core.MP.Presenter
{
    using Core.MP.Model;
    using Core.Sys;

    /// <summary>
    /// Presenter to popup an full image
    /// </summary>
    public class FullImagePresenter : PresenterDialog<FullImageModel>
    {
        /// <summary>Constructor to create and initialize pointer to FullImage Model</summary>
        public FullImagePresenter(FullImageModel model)
            : base(model)
        {
        }

        /// <summary>Initialized the presenter</summary>
        public override void Initialized()
        {
        }

        /// <summary>Name of the image file</summary>
        public string Name => this._model.Name;

        /// <summary>Data for the image file</summary>
        public byte[] ImageData => this._model.ImageData;

        /// <summary>width in pixels of the image file</summary>        
        public int Width => this._model.Width;

        /// <summary>Height of the image file</summary>
        public int Height => this._model.Height;
    }
}
