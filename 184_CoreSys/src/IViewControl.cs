namespace Core.Sys
{
    /// <summary>
    /// A control view that is bound to a presenter.
    /// </summary>
    public interface IViewControl<P, M> where P : Presenter<M> where M : IModel
    {
        /// <summary>
        /// Binds the view to its presenter.
        /// </summary>
        void Initialize(P presenter);
    }

    /// <summary>
    /// A dialog view that is bound to a presenter.
    /// </summary>
    public interface IViewDialog<P, M> where P : Presenter<M> where M : IModel
    {
        void Initialize(P presenter);
    }
}
