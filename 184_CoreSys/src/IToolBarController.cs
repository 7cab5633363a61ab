namespace Core.Sys
{
    /// <summary>
    /// An entry of a toolbar: a button, a separator and the like, each with its own controller.
    /// </summary>
    public interface IToolBarController
    {
    }
}
