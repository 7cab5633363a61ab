/*
 * A single form question whose answers live in a dictionary keyed by integer. AddNewAnswer takes
 * the key for the new answer. ClearAnswers and CleanUp act on that answer state. The image folder
 * name and id, together with GetImageCount, serve questions that hold images. Show is read-only
 * here.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms
{
    public interface IFormQuestion
    {
        Dictionary<int, IFormAnswer> Answers { get; }
        string QuestionText { get; set; }
        int Id { get; set; }
        QuestionType Type { get; set; }
        bool LoadEstPathIntoForm { get; }
        bool UseRowLayout { get; }
        bool AllowOther { get; }
        bool HideNoSelection { get; }
        string EstDataPath { get; }
        /// <summary>
        /// If this value is set it stores the images in subfolders
        /// </summary>
        string ImageFolderName { get; }
        string ImageFolderId { get; }

        IFormAnswer AddNewAnswer(int key);
        void ClearAnswers();
        void CleanUp();
        int GetImageCount();

        bool Show { get; }
    }
}
