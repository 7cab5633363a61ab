namespace Core.Sys
{
    /// <summary>
    /// The data side of a window or control that a Presenter works on.
    /// </summary>
    public interface IModel
    {
    }
}
