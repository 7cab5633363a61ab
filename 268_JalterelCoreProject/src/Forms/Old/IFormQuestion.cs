using System.Collections.Generic;

namespace Jalterel.Core.Project.Forms.Old
{
    /// <summary>
    /// Question holding its answers keyed by int. AddNewAnswer takes the key the caller supplies.
    /// CleanUp and ClearAnswers both act on the answers collection.
    /// </summary>
    public interface IFormQuestion
    {
        /// <summary>
        /// Clear out all of the answers that are connected to the question.
        /// </summary>
        void CleanUp();

        /// <summary>
        /// Create and reserve a new answer that can added to the question.
        /// </summary>
        /// <returns>Returns a created empty reserved answer.</returns>
        IFormAnswer AddNewAnswer(int key);

        /// <summary>
        /// Empty the collection of answers.
        /// </summary>
        void ClearAnswers();

        /// <summary>
        /// Get the collections of answers. 
        /// </summary>
        Dictionary<int, IFormAnswer> Answers { get; }

        /// <summary>
        /// Get and set the ID of the question.
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Get the shown display form of the question's answer.
        /// </summary>
        string QuestionText { get; }

        /// <summary>
        /// Get the question's form answer type.
        /// </summary>
        QuestionType Type { get; }

        /// <summary>
        /// Get whether the value of the expression is loaded into the form.
        /// </summary>
        bool LoadEstPathIntoForm { get; }

        /// <summary>
        /// Get the folder path of where all the images that are used inside the question.
        /// </summary>
        string ImageFolderName { get; }

        /// <summary>
        /// Get the folder id of of where the root folder that puts the image path together.
        /// </summary>
        string ImageFolderId { get; }

        /// <summary>
        /// Get the boolean value of whether the question currently is being displayed.
        /// </summary>
        bool Show { get; }
    }
}
