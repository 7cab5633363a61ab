namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Holds the forms collection.
    /// </summary>
    public interface IFormsContainerDoc
    {
        /// <summary>
        /// Retrieve a reference to the collection of forms.
        /// </summary>
        IFormsDoc Forms { get; }
    }
}
