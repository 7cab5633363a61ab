using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A document attached to the project. ID starts at 1, never 0, and stays unique.
    /// </summary>
    public interface IAttachedDocument
    {
        string Title { get; set; }
        string Filename { get; set; }   // Filename to be used for email attachment, etc.
        int ID { get; set; }      // unique, not zero based. Sequential with a, b, c...
        long FileSize { get; set; }
        /// <summary>
        /// Tells which memorialized report, if any, this document holds.
        /// </summary>
        MemorializedTypeEnum MemorializedType { get; set; }

        IExtFileReference FileReference { get; }
    }
}
