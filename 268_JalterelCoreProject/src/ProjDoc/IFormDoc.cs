using System;
using VALDANOR.Forms.Busi;

namespace Jalterel.Core.Project.ProjDoc
{
	/// <summary>
	/// Stored form in an estimate. IdInEst, CompatibilityNumber, the dates, IsCompleted and the two
	/// data strings are settable, while Title and the template IDs are read-only.
	/// </summary>
	public interface IFormDoc
	{
        /// <summary>
        /// Retrieve/Set the title of the loaded form
        /// </summary>
        string Title { get; }
        /// <summary>
        /// Retrieve/Set the ID of the form in Jalterel
        /// </summary>
        string IdInEst { get; set; }
        /// <summary>
        /// Retrieve/Set the ID of the form template
        /// </summary>
        string TemplateId { get; }
        /// <summary>
        /// Retrieve/Set the ID of the form version
        /// </summary>
        string FormTemplateVersionId { get; }
        /// <summary>
        /// Retrieve/Set the Lordevex compatibility of the current form
        /// </summary>
        int CompatibilityNumber { get; set; }
        /// <summary>
        /// Retrieve/Set the date of the current form
        /// </summary>
        DateTime CreatedOn { get; set; }
        /// <summary>
        /// Retrieve/Set the last time the form was edited
        /// </summary>
        DateTime UpdatedOn { get; set; }
        /// <summary>
        /// Retrieve/Set the value of whether the form has been fully completed
        /// </summary>
        bool IsCompleted { get; set; }
        /// <summary>
        /// Form estimate data kept as a JSON string.
        /// </summary>
        string JsonFormEstDataStr { get; set; }
        /// <summary>
        /// Retrieve a set of looping data about the form template itself
        /// </summary>
        string FormData {get; set;}
    }
}
