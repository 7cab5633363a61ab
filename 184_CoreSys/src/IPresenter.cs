namespace Core.Sys
{
    /// <summary>
    /// A presenter, told once its view is bound to it.
    /// </summary>
    public interface IPresenter
    {
        void Initialized();
    }
}
