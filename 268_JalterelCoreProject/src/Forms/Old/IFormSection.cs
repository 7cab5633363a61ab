using System.Collections.Generic;

namespace Jalterel.Core.Project.Forms.Old
{
    /// <summary>
    /// Section holding question groups keyed by int. Show controls whether its questions are
    /// displayed.
    /// </summary>
    public interface IFormSection
    {
        /// <summary>
        /// Get the boolean value for whether the question in any given sections are currently being displayed.
        /// </summary>
        bool Show { get; }

        /// <summary>
        /// Get the collection of question groups.
        /// </summary>
        Dictionary<int, IFormQuestionGroup> QuestionGroups { get; }

        /// <summary>
        /// Get the description of the section.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Get the boolean value of whether the section's questions can be duplicated.
        /// </summary>
        bool CanDuplicateQuestions { get; }
    }
}
