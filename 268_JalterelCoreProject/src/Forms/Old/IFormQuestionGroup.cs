using System.Collections.Generic;

namespace Jalterel.Core.Project.Forms.Old
{
    /// <summary>
    /// A group of questions keyed by int.
    /// </summary>
    public interface IFormQuestionGroup
    {
        /// <summary>
        /// Get the collection of questions. 
        /// </summary>
        Dictionary<int, IFormQuestion> Questions { get; }

        /// <summary>
        /// Get and set the group's ID.
        /// </summary>
        int Id { get; set; }
    }
}
