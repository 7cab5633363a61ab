using System.Collections.Generic;

namespace Jalterel.Core.Project.Forms.Old
{
    /// <summary>
    /// Form in the older model. Sections are keyed by int, and CleanUp empties them. DbCode is the
    /// key used to look up form data and settings.
    /// </summary>
    public interface IForm
    {
        /// <summary>
        /// Empty the collection of sections.
        /// </summary>
        void CleanUp();

        /// <summary>
        /// Get the collection of sections. 
        /// </summary>
        Dictionary<int, IFormSection> Sections { get; }

        /// <summary>
        /// Get the description of the form. 
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Get and set the id of the form. 
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Get the maximum number of times to allow this form context to be added to the estimate.
        /// </summary>
        int? MaxAllowed { get; }

        /// <summary>
        /// Get the title of the form being inherited. 
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Get the key to be used when retrieving the form data and settings from the database.
        /// </summary>
        string DbCode { get; }
    }
}
